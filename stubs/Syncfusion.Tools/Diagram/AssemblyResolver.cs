// Stand-in for Syncfusion's diagram package (Syncfusion namespace): finds the diagram classes when saved
// symbols name the assembly they were written from.
using System;
using System.Reflection;

namespace Syncfusion
{
    public static class DiagramBaseAssembly
    {
        /// <summary>For an AppDomain.AssemblyResolve handler: an assembly already loaded with the asked
        /// simple name, else this assembly for any Syncfusion diagram assembly, else null.</summary>
        public static Assembly AssemblyResolver(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (string.Equals(assembly.GetName().Name, name, StringComparison.OrdinalIgnoreCase))
                    return assembly;
            if (name.StartsWith("Syncfusion.Diagram", StringComparison.OrdinalIgnoreCase))
                return typeof(DiagramBaseAssembly).Assembly;
            return null;
        }
    }
}
