/*
 * Checks the formatting and counting helpers. Chars and strings are printed quoted and numbers
 * plain, and ToBinaryStr and CeilPof2forTree return fixed results for small inputs. Every Is
 * comparison adds one to the shared comparison counter.
 */
using UtilSortLib;
using Xunit;

namespace ProofsAndAlgorithms.Tests
{
    public class UtilSortLibTests
    {
        [Fact]
        public void CharsAndStringsAreQuotedNumbersAreNot()
        {
            Assert.Equal("'a'", TypedUfn<char>.ElementToString(new[] { 'a' }, 0));
            Assert.Equal("\"ab\"", TypedUfn<string>.ElementToString(new[] { "ab" }, 0));
            Assert.Equal("42", TypedUfn<int>.ElementToString(new[] { 42 }, 0));
        }

        [Fact]
        public void BinaryStringsAndTreeWidths()
        {
            // 5 is padded to four digits as 0101, while 0 stays 0; -1 shows all 32 bits set.
            Assert.Equal("0101", UntypedUfn.ToBinaryStr(5));
            Assert.Equal("0", UntypedUfn.ToBinaryStr(0));
            Assert.Equal(new string('1', 32), UntypedUfn.ToBinaryStr(-1));
            // For 6 the result is 4 with maxLevel 2, which is 2 to the power maxLevel.
            Assert.Equal(4, UntypedUfn.CeilPof2forTree(6, out int maxLevel));
            Assert.Equal(2, maxLevel);
        }

        [Fact]
        public void EachComparisonIsCounted()
        {
            // The counter is reset first so that the seven calls below make up the whole count.
            Uvar.compCount = 0;
            // Each helper judges a comparison result by its sign: IsLT(-1) is true and IsGT(0) is
            // false.
            Assert.True(UntypedUfn.IsLT(-1));
            Assert.False(UntypedUfn.IsLT(0));
            Assert.True(UntypedUfn.IsLE(0));
            Assert.True(UntypedUfn.IsEQ(0));
            Assert.True(UntypedUfn.IsGE(0));
            Assert.False(UntypedUfn.IsGT(0));
            Assert.True(UntypedUfn.IsGT(1));
            Assert.Equal(7, Uvar.compCount);
        }
    }
}
