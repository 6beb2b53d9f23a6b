/*
 * Tests the static FunctionsLib formula functions on numbers, on mixed lists and on empty input,
 * and checks which names FillMethodList puts in MethodList.
 */
using System.Collections;
using FunctionsLibrary;
using Xunit;

namespace Valnoria.Tests
{
    public class FunctionsLibraryTests
    {
        [Fact]
        public void FormulaFunctionsComputeOverArraysAndLists()
        {
            Assert.Equal(6.0, FunctionsLib.MAX(2, 6, 4));
            Assert.Equal(2.0, FunctionsLib.MIN(2, 6, 4));
            Assert.Equal(48.0, FunctionsLib.MULTIPLICATION(2, 6, 4));
            // Worked example: the mean is 4 and the squared deviations sum to 8. Dividing by n − 1
            // = 2 gives a variance of 4 and an SD of 2, which shows the sample formula is used.
            Assert.Equal(2.0, FunctionsLib.STDEV(2, 4, 6), 10);
            // An int, a double and a numeric string are all taken as numbers, so 2 + 4 + 6 = 12
            // gives an average of 4.
            Assert.Equal(2.0, FunctionsLib.STDEV(new ArrayList { 2, 4.0, "6" }), 10);
            Assert.Equal(4.0, FunctionsLib.AVERAGE(new ArrayList { 2, 4.0, "6" }));
        }

        [Fact]
        public void EmptyInputsFollowEachFunctionsRule()
        {
            Assert.Equal(0.0, FunctionsLib.MAX(new double[0]));
            Assert.Throws<System.IndexOutOfRangeException>(() => FunctionsLib.MIN(new double[0]));
            Assert.True(double.IsNaN(FunctionsLib.AVERAGE(new double[0])));
            // With a single value, n − 1 is 0, so the variance is 0/0 and the result is NaN.
            Assert.True(double.IsNaN(FunctionsLib.STDEV(5.0)));
        }

        [Fact]
        public void MethodListNamesEveryPublicStaticFunction()
        {
            // MethodList is read only after FillMethodList has filled it.
            FunctionsLib.FillMethodList();
            var names = new System.Collections.Generic.List<string>();
            foreach (LogicalFunctions f in FunctionsLib.MethodList) names.Add(f.FunctionName);
            Assert.Contains("STDEV", names);
            Assert.Contains("PowerOfXToY", names);
            Assert.DoesNotContain("ToString", names);
        }

        [Fact]
        public void MethodListLeavesOutTheListFillerAndItsAccessors()
        {
            FunctionsLib.FillMethodList();
            var names = new System.Collections.Generic.List<string>();
            foreach (LogicalFunctions f in FunctionsLib.MethodList) names.Add(f.FunctionName);
            Assert.Contains("SIN", names);
            Assert.DoesNotContain("FillMethodList", names);
            // Property accessors compile to get_ and set_ methods; they are left out like
            // FillMethodList itself.
            Assert.DoesNotContain("get_MethodList", names);
            Assert.DoesNotContain("set_MethodList", names);
        }
    }
}
