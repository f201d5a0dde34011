/*
 * Sorts an array ascending with a max-heap: BuildHeap heapifies it, the UtilSortLib counters are
 * printed, then SortNodes moves the root to a shrinking end. Both phases sift down through
 * ReheapDown, which uses MaxChildIndex.
 */
using Ufn = UtilSortLib.UntypedUfn;

namespace GenericHeapSort
{ public static class HS
{
    public static void HeapSort <T> (T[] arr) where T : System.IComparable<T>
    {
        // An empty array gives bottom -1, so neither loop runs.
        int bottom = arr.Length - 1;

        // Starting at bottom/2 covers every parent; with 7 items root 3 is a leaf and ReheapDown
        // returns at once.
        BuildHeap       <T> (arr, bottom >> 1, bottom);

        System.Console.Write("After {BuildHeap}: ");
        System.Console.WriteLine("{0} swaps; {1} comparisons", UtilSortLib.Uvar.swapCount, UtilSortLib.Uvar.compCount);

        if (UtilSortLib.Uvar.outMode == UtilSortLib.OutMode.Visual)
            UtilSortLib.TypedUfn<T>.DisplayTree("after {BuildHeap}", arr);

        SortNodes       <T> (arr, bottom);
    }

    static void BuildHeap <T> (T[] arr, int root, int bottom) where T : System.IComparable<T>
    {
        for ( ; root > -1; ReheapDown <T> (arr, root--, bottom));
    }

    static void ReheapDown <T> (T[] arr, int parent, int bottom) where T : System.IComparable<T>
    {
        int leftChild = (parent << 1) + 1;
        // Recomputed from the moved parent, so the value keeps sinking until no child lies within
        // bottom.
        for (       ; leftChild <= bottom; leftChild = (parent << 1) + 1)
        {
            int child = MaxChildIndex <T> (arr, leftChild, bottom);

            if (Ufn.IsLT(arr [parent].CompareTo (arr [child])))
            { UtilSortLib.TypedUfn<T>.Swap ("ReheapDown", arr, parent, child); parent = child; }
            else
                return;
        }
    }

    static int MaxChildIndex <T> (T[] arr, int leftChild, int bottom) where T : System.IComparable<T>
    {
        int rightChild = leftChild + 1;
        if (leftChild == bottom)
            return leftChild;
        // When the children are equal, IsGT is false, so the right child is picked.
        if (Ufn.IsGT(arr [leftChild].CompareTo (arr [rightChild])))
            return leftChild;
        return rightChild;
    }

    static void SortNodes <T> (T[] arr, int bottom) where T : System.IComparable<T>
    {
        for (       ; bottom > 0;   --bottom)
        {
            UtilSortLib.TypedUfn<T>.Swap (" SortNodes", arr, 0, bottom);
            // Passing bottom - 1 keeps the sorted tail out of the heap.
            ReheapDown <T> (arr, 0, bottom - 1);
        }
    }
}
}
