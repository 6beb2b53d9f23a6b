// Part of the PerpetuumSoft stand-in (see Instrumentation.cs and Charts.cs): the XML form in
// which an instrument or a chart is kept as a stream. One XML element per part, named by the
// part's class, with its settable values as attributes and its parts inside.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace PerpetuumSoft.Framework
{
    internal interface IStreamPart
    {
        IList Children { get; }
        void AddPart(IStreamPart child);
    }

    internal static class PartStream
    {
        /// <summary>Reads the parts of a stream; their classes are those of baseType's namespace and kind.</summary>
        public static IStreamPart Read(string xml, Type baseType)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return ReadPart(doc.DocumentElement, baseType);
        }

        private static IStreamPart ReadPart(XmlElement node, Type baseType)
        {
            Type type = baseType.Assembly.GetType(baseType.Namespace + "." + node.Name);
            if (type == null || !baseType.IsAssignableFrom(type)) throw new FormatException("Unknown part: " + node.Name);
            IStreamPart part = (IStreamPart)Activator.CreateInstance(type);
            foreach (XmlAttribute attr in node.Attributes)
            {
                PropertyInfo pi = type.GetProperty(attr.Name);
                if (pi == null || !pi.CanWrite) throw new FormatException("Unknown value " + attr.Name + " of " + node.Name);
                pi.SetValue(part, FromText(pi.PropertyType, attr.Value), null);
            }
            foreach (XmlNode child in node.ChildNodes)
                if (child is XmlElement) part.AddPart(ReadPart((XmlElement)child, baseType));
            return part;
        }

        public static string Write(IStreamPart root)
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter w = XmlWriter.Create(sw, settings)) WritePart(w, root);
            return sw.ToString();
        }

        private static void WritePart(XmlWriter w, IStreamPart part)
        {
            w.WriteStartElement(part.GetType().Name);
            foreach (PropertyInfo pi in part.GetType().GetProperties())
            {
                if (!pi.CanWrite || !pi.CanRead) continue;
                object value = pi.GetValue(part, null);
                if (value != null) w.WriteAttributeString(pi.Name, ToText(value));
            }
            foreach (IStreamPart child in part.Children) WritePart(w, child);
            w.WriteEndElement();
        }

        private static object FromText(Type type, string text)
        {
            if (type.IsEnum) return Enum.Parse(type, text);
            MethodInfo parse = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string) }, null);
            if (parse != null && type.Assembly == typeof(PartStream).Assembly) return parse.Invoke(null, new object[] { text });
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static string ToText(object value)
        {
            if (value is IFormattable && !(value is Enum)) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }
}
