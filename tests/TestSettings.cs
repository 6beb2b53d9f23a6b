using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// Mono's Windows Forms sets up its X11 connection once per process and crashes when test classes
// open windows from several threads at once, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// The program's model is static, so the test classes run in one order, by name, wherever the
// checkout lies (xunit's own order follows the assembly's path).
[assembly: TestCollectionOrderer("Valnoria.Tests.ByName", "Valnoria.Tests")]

namespace Valnoria.Tests
{
    public sealed class ByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
        }
    }
}
