/*
 * Runs a console demonstration that hands fixed integer arrays to a generic heap sort through
 * TypedUfn<int>.SortArray, labelling each run and using screen-only output with a false flag.
 */
using GenericHeapSort;
using UtilSortLib;

namespace TestHeapSort
{
    class Program
    {
        static void Main(string[] args)
        {
            string sentence = "Anita lava la tina";
            string sentence2 = "a sample string";

            char[] ch = sentence.ToCharArray();
            char[] ch2 = sentence2.ToCharArray();
            // Holds the 25 primes from 2 to 97 in strictly descending order.
            int[] a1 = new int[] { 97, 89, 83, 79, 73, 71, 67, 61, 59, 53, 47, 43, 41, 37, 31, 29, 23, 19, 17, 13, 11, 7, 5, 3, 2 };
            // Same 25 values as three runs: 2 up to 19, 59 down to 23, then 61 up to 97.
            int[] a2 = new int[] { 2, 3, 5, 7, 11, 13, 17, 19, 59, 53, 47, 43, 41, 37, 31, 29, 23, 61, 67, 71, 73, 79, 83, 89, 97 };
            // Runs of 97 down to 61, 23 up to 59, then 19 down to 2.
            int[] a3 = new int[] { 97, 89, 83, 79, 73, 71, 67, 61, 23, 29, 31, 37, 41, 43, 47, 53, 59, 19, 17, 13, 11, 7, 5, 3, 2 };
            // Runs of 19 down to 2, 23 up to 59, then 97 down to 61.
            int[] a4 = new int[] { 19, 17, 13, 11, 7, 5, 3, 2, 23, 29, 31, 37, 41, 43, 47, 53, 59, 97, 89, 83, 79, 73, 71, 67, 61 };
            // Fifty primes from 229 down to 2, all descending, a longer input of the same shape as
            // a1.
            int[] a5 = new int[] { 229, 227, 223, 211, 199, 197, 193, 191, 181, 179, 173, 167, 163, 157, 151, 149, 139, 137, 131, 127, 113, 109, 107, 103, 101, 97, 89, 83, 79, 73, 71, 67, 61, 59, 53, 47, 43, 41, 37, 31, 29, 23, 19, 17, 13, 11, 7, 5, 3, 2 };

            string testName = "Smooth Sort a1 (worst case)";
            // HeapSort<int> goes in as a method group, so SortArray receives the sort as a
            // delegate.
            TypedUfn<int>.SortArray(testName, GenericHeapSort.HS.HeapSort<int>,
                 a1, OutMode.Screen_Only, false);
            testName = "Smooth Sort a1 (best case)";
            // The same a1 reference is passed again, so its order here depends on whether the
            // earlier call sorted it in place.
            TypedUfn<int>.SortArray(testName, GenericHeapSort.HS.HeapSort<int>,
                 a1, OutMode.Screen_Only, false);

            testName = "Smooth Sort a2 (mixed case 1)";
            TypedUfn<int>.SortArray(testName, GenericHeapSort.HS.HeapSort<int>,
                 a2, OutMode.Screen_Only, false);

            testName = "Smooth Sort a3 (mixed case 2)";
            TypedUfn<int>.SortArray(testName, GenericHeapSort.HS.HeapSort<int>,
                 a3, OutMode.Screen_Only, false);

            testName = "Smooth Sort a4 (mixed case 3)";
            TypedUfn<int>.SortArray(testName, GenericHeapSort.HS.HeapSort<int>,
                 a4, OutMode.Screen_Only, false);

            testName = "Smooth Sort a5 (worst case)";
            TypedUfn<int>.SortArray(testName, GenericHeapSort.HS.HeapSort<int>,
                 a5, OutMode.Screen_Only, false);

            testName = "Smooth Sort a5 (best case)";
            TypedUfn<int>.SortArray(testName, GenericHeapSort.HS.HeapSort<int>,
                 a5, OutMode.Screen_Only, false);
        }
    }
}
