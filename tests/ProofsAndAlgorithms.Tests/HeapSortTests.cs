/*
 * Checks the generic heap sort through the shared SortArray driver. Strings and ints with
 * duplicates must end in the same order Array.Sort gives. The chosen output mode decides whether
 * tree drawings and swap lines are printed, with the shared static counters read after the runs.
 */
using System;
using System.Text.RegularExpressions;
using GenericHeapSort;
using UtilSortLib;
using Xunit;

namespace ProofsAndAlgorithms.Tests
{
    public class HeapSortTests
    {
        [Fact]
        public void StringsAndIntsWithDuplicatesComeOutAscending()
        {
            string[] words = { "pear", "apple", "fig", "apple", "kiwi", "fig", "date" };
            int[] numbers = { 5, 3, 9, 3, 1, 9, 0, 5, 7, 1 };
            // The copies are sorted with Array.Sort to give the expected result, because SortArray
            // sorts the given arrays in place.
            string[] sortedWords = (string[])words.Clone();
            int[] sortedNumbers = (int[])numbers.Clone();
            Array.Sort(sortedWords);
            Array.Sort(sortedNumbers);

            Capture.Run(() =>
            {
                TypedUfn<string>.SortArray("words", HS.HeapSort<string>, words);
                TypedUfn<int>.SortArray("numbers", HS.HeapSort<int>, numbers);
            });

            Assert.Equal(sortedWords, words);
            Assert.Equal(sortedNumbers, numbers);
        }

        [Fact]
        public void OutModeChoosesWhatIsShown()
        {
            string visual = Capture.Run(() => TypedUfn<int>.SortArray("", HS.HeapSort<int>, new[] { 4, 8, 1, 6 }, OutMode.Visual));
            // The call with no mode argument is expected to print neither tree drawings nor swap
            // lines.
            string quiet = Capture.Run(() => TypedUfn<int>.SortArray("", HS.HeapSort<int>, new[] { 4, 8, 1, 6 }));
            string verbose = Capture.Run(() => TypedUfn<int>.SortArray("", HS.HeapSort<int>, new[] { 4, 8, 1, 6 }, OutMode.verbose));

            Assert.Contains("Tree after {BuildHeap}", visual);
            Assert.DoesNotContain("Tree after {BuildHeap}", quiet);
            Assert.DoesNotContain("swap(", quiet);
            // The counter is read after the verbose run, which is the last of the three, so
            // verbose output must show one swap( line per counted swap.
            Assert.True(Uvar.swapCount > 0);
            Assert.Equal(Uvar.swapCount, Regex.Matches(verbose, @"swap\(").Count);
        }
    }
}
