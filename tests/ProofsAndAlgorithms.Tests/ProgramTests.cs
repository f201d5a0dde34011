/*
 * Runs the TestHeapSort program's entry point with its output captured. It then finds each
 * original and sorted array pair and checks the sorted row against Array.Sort of the original.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace ProofsAndAlgorithms.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ProgramPrintsSevenSortedArraysWithTheirCounts()
        {
            string output = Capture.Run(() =>
                Assembly.Load("TestHeapSort").EntryPoint.Invoke(null, new object[] { new string[0] }));

            // Singleline lets .*? cross line breaks; each match needs the swaps and comparisons
            // line after the sorted row, and seven such cases are expected.
            MatchCollection cases = Regex.Matches(output,
                @"Original array:[^\[]*\[ (?<o>[^\]]*)\].*?Sorted array:[^\[]*\[ (?<s>[^\]]*)\]\s*\d+ swaps; \d+ comparisons",
                RegexOptions.Singleline);
            Assert.Equal(7, cases.Count);
            foreach (Match c in cases)
            {
                int[] original = Numbers(c.Groups["o"].Value);
                Array.Sort(original);
                Assert.Equal(original, Numbers(c.Groups["s"].Value));
            }
        }

        static int[] Numbers(string row)
        {
            // Splitting on spaces with empty entries removed turns a printed row back into its
            // numbers.
            return row.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }
    }
}
