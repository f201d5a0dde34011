/*
 * Tests the Leonardo-number helpers and the Leonardo tree display. LP maps an order to its number,
 * InvLP maps a number back to its order, and LPnumbers works with a pair of adjacent numbers in
 * either direction. LPtree draws a tree over an array slice and checks its heap order.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using LPlib;
using UtilSortLib;
using Xunit;

namespace ProofsAndAlgorithms.Tests
{
    public class LPlibTests
    {
        [Fact]
        public void LeonardoNumbersAndTheirOrders()
        {
            // Asked first, so the cache has not been grown this far by LP.
            Assert.Equal(18, LPfn.InvLP(8361));
            // LP(k) = LP(k-1) + LP(k-2) + 1, starting from LP(0) = LP(1) = 1; for example 25 = 15
            // + 9 + 1.
            Assert.Equal(new[] { 1, 1, 3, 5, 9, 15, 25, 41 }, Enumerable.Range(0, 8).Select(LPfn.LP));
            Assert.Equal(-1, LPfn.LP(-1));
            // 1 is both LP(0) and LP(1), and order 1 is the answer expected; 0 is not a Leonardo
            // number, so it gives -1.
            Assert.Equal(1, LPfn.InvLP(1));
            Assert.Equal(-1, LPfn.InvLP(0));
            // For an adjacent pair the order of the larger number comes back (15 = LP(5)); 15 and
            // 5 are not adjacent, so the result is -1.
            Assert.Equal(5, LPfn.LPnumbers(15, 9));
            Assert.Equal(-1, LPfn.LPnumbers(15, 5));
            // The out form goes the other way: order 5 yields LP(5) = 15 and LP(4) = 9.
            LPfn.LPnumbers(5, out int n, out int n1);
            Assert.Equal(15, n);
            Assert.Equal(9, n1);
        }

        [Fact]
        public void TreeIsDrawnWholeOnceAndCheckedForHeapOrder()
        {
            // 41 = LP(7) elements, with a c sub-tree of 25 = LP(6) and a b sub-tree over the
            // remaining 16; ascending values are expected to pass the heap-order check.
            int[] m = Enumerable.Range(50000, 41).ToArray();
            TypedUfn<int>.SetVariables(m, OutMode.quiet);

            string output = Capture.Run(() => new LPtree<int>(m, 41, 25).TrySaveAndDisplay(true));
            Assert.Contains("c sub-tree triples [0, 25)", output);
            Assert.Contains("b sub-tree triples [25, 41)", output);
            Assert.Equal(20, Regex.Matches(output, @"< \([^)]*\): ").Count);
            Assert.Single(Regex.Matches(output, "Valid Leonardo tree"));
            // Called again with false on the same valid tree, it is expected to print nothing at
            // all.
            Assert.Equal("", Capture.Run(() => new LPtree<int>(m, 41, 25).TrySaveAndDisplay(false)));

            // Putting 60000 at index 0 breaks heap order, and the check reports this even with
            // false.
            m[0] = 60000;
            output = Capture.Run(() => new LPtree<int>(m, 41, 25).TrySaveAndDisplay(false));
            Assert.Contains("Invalid Leonardo tree", output);
        }

        [Fact]
        public void TripleTakesSixInts()
        {
            // The triple takes six ints, so three must throw.
            Assert.Throws<Exception>(() => new LPtriple<int>(1, 2, 3));
        }
    }
}
