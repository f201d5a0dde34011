/*
 * Tests the generic smooth sort through SortArray. Random arrays with duplicates, plus sorted and
 * reversed runs, must match Array.Sort. Ascending input must cost no swaps and few comparisons,
 * and points and strings must sort. Each output mode must print only its own parts, checked
 * against the shared static Uvar counters read after each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using _2DpointsLib;
using GenericSmoothSort;
using UtilSortLib;
using Xunit;

namespace ProofsAndAlgorithms.Tests
{
    public class SmoothSortTests
    {
        [Fact]
        public void SortsLikeArraySort()
        {
            // A fixed seed keeps the arrays the same on every run; values from 0 to n/2 force
            // duplicates, so n = 10 draws from 0..5.
            Random random = new Random(796);
            List<int[]> arrays = new List<int[]>();
            for (int n = 1; n <= 100; n++)
            {
                arrays.Add(Enumerable.Range(0, n).Select(i => random.Next(n / 2 + 1)).ToArray());
            }
            // Sorted and reversed runs of 100 cover the two extremes of input order.
            arrays.Add(Enumerable.Range(0, 100).ToArray());
            arrays.Add(Enumerable.Range(0, 100).Reverse().ToArray());

            foreach (int[] m in arrays)
            {
                int[] expected = (int[])m.Clone();
                Array.Sort(expected);
                Capture.Run(() => TypedUfn<int>.SortArray("", SmS.SmoothSort<int>, m));
                Assert.Equal(expected, m);
            }
        }

        [Fact]
        public void AscendingInputTakesLinearTime()
        {
            Capture.Run(() => TypedUfn<int>.SortArray("", SmS.SmoothSort<int>, Enumerable.Range(0, 60).ToArray()));

            // The 60 ascending values must be sorted with no swap and with fewer than two
            // comparisons per element.
            Assert.Equal(0, Uvar.swapCount);
            Assert.True(Uvar.compCount < 120);
        }

        [Fact]
        public void PointsAndStringsComeOutOrdered()
        {
            _2Dpoint[] points = _2Dpoint._2DpointArray(5, 1, 2, 7, 9, 3, 2, 4, 0, 8, 5, 0, 2, 7);
            string[] words = { "pear", "apple", "fig", "kiwi", "apple", "date" };
            string[] sortedWords = (string[])words.Clone();
            Array.Sort(sortedWords);

            Capture.Run(() =>
            {
                TypedUfn<_2Dpoint>.SortArray("", SmS.SmoothSort<_2Dpoint>, points);
                TypedUfn<string>.SortArray("", SmS.SmoothSort<string>, words);
            });

            // Points compare by x then y, and the duplicate {2 7} points end up side by side.
            Assert.Equal("{0 8} {2 4} {2 7} {2 7} {5 0} {5 1} {9 3}", string.Join(" ", points.Select(p => p.ToString())));
            Assert.Equal(sortedWords, words);
        }

        /// <summary>
        /// Each row gives a mode, whether Leonardo trees are expected in the output, and whether
        /// variable lines such as p: are expected.
        /// </summary>
        [Theory]
        [InlineData(OutMode.Detailed, true, true)]
        [InlineData(OutMode.Visual, true, false)]
        [InlineData(OutMode.quiet, false, false)]
        [InlineData(OutMode.verbose, false, false)]
        public void OutModeChoosesWhatIsDrawn(OutMode mode, bool trees, bool vars)
        {
            // Values differ per mode, as a tree already drawn in this process is not drawn again.
            int[] m = Enumerable.Range(0, 12).Select(i => (int)mode * 100 + i * 7 % 12).ToArray();

            // (i*7)%12 walks 0..11 in shuffled order (0, 7, 2, 9, ...) because 7 and 12 share no
            // factor.
            string output = Capture.Run(() => TypedUfn<int>.SortArray("", SmS.SmoothSort<int>, m, mode));

            Assert.Equal(trees, output.Contains("Leonardo tree"));
            Assert.Equal(vars, output.Contains("p: "));
            // Only verbose mode prints one swap( line per counted swap; the other modes print
            // none.
            Assert.Equal(mode == OutMode.verbose ? Uvar.swapCount : 0, Regex.Matches(output, @"swap\(").Count);
            // The shuffled input is expected to need swaps in every mode.
            Assert.True(Uvar.swapCount > 0);
        }
    }
}
