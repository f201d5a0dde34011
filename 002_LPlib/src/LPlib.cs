/*
 * Computes Leonardo numbers 1, 1, 3, 5, 9, 15, ... and models Leonardo tree nodes. The numbers
 * come from a static cache that LP extends on demand and InvLP extends until it reaches its
 * argument. LP_Index pairs a subtree size with the array index of its root, and its padded text
 * serves as a key elsewhere. LPtriple groups a parent with its left and right children,
 * precomputes their key strings and display text, and checks heap order against an element array.
 * The two LPnumbers overloads rerun the same recurrence from a seed of 1 and -1 without touching
 * the cache.
 */
using System;
using System.Collections.Generic;
using UtilSortLib;

namespace LPlib
{
    public static class LPfn // Leonardo period helpers
    {
        // LP is 1, 1, 3, 5, 9, 15, ...  f(k) = f(k-1) + f(k - 2) + 1
        public static int LP(int k)
        {
            int i;
            // Negative orders give -1, and orders already cached skip the loop below.
            if (k < 0)
            {
                return -1;
            }
            // Extends from the last cached order up to k, each new entry being the sum of the two
            // before plus one; with {1, 1, 3} cached, LP(4) appends 5 then 9 and returns 9.
            for (i = LPnumber.Count - 1; i < k; i++)
            {
                LPnumber.Add(LPnumber[i] + LPnumber[i - 1] + 1);
            }
            return LPnumber[k];
        }

        // min k for Leonardo f(k) == lp, growing the cache until it reaches lp
        public static int InvLP(int lp)
        {
            while (LPnumber[LPnumber.Count - 1] < lp) LP(LPnumber.Count);
            int len = LPnumber.Count;
            int i = -1;

            // After the loop above, the last cached value is at least lp, so this scan stops
            // before len. It starts at order 1, so lp = 1 gives 1. A value that is not a Leonardo
            // number gives the order of the next larger one, e.g. 4 gives 3 since LP(3) = 5. Zero
            // or negative lp gives -1.
            if (lp > 0)
            {
                for (i = 1; i < len && LPnumber[i] != lp; i++)
                {
                    if (LPnumber[i] > lp)
                    {
                        break;
                    }
                }
            }
            return i;
        }

        // returns j with LP(j) == b and LP(j-1) == c, or -1 if there is none
        public static int LPnumbers(int b, int c)
        {
            int j = 0;
            int LPb = 1;
            // Seeding with 1 and -1 makes step j hold LPb = LP(j) and LPb_1 = LP(j-1): step 1
            // gives 1, 1; step 2 gives 3, 1; step 4 gives 9, 5.
            int LPb_1 = -1;

            // At most b + 1 steps are tried; b = 9, c = 5 stops at j = 4, while b = 9, c = 3 finds
            // no matching pair and returns -1.
            while ((j <= b) && !(LPb == b && LPb_1 == c))
            {
                j++;
                int LPmax = LPb;
                LPb = LPb + LPb_1 + 1;
                LPb_1 = LPmax;
            }
            if (j > b)
            {
                j = LPb = LPb_1 = -1;
            }
            return j;
        }

        // Useful for offset computation
        public static void LPnumbers(int k, out int LPn, out int LPn_1)
        {
            int j = 0;
            LPn = 1;
            LPn_1 = -1;

            // After k steps LPn = LP(k) and LPn_1 = LP(k-1), e.g. k = 3 gives 5 and 3; k of zero
            // or less leaves the seed 1 and -1.
            while (j < k)
            {
                j++;
                int LPmax = LPn;
                LPn = LPn + LPn_1 + 1;
                LPn_1 = LPmax;
            }
        }

        // members
        private static List<int> LPnumber = new List<int> { 1, 1, 3 };

    }

    //
    // LeonardoPer triple class
    //
    public class LPtriple<T> where T : IComparable<T>
    {
        // members
        private LP_Index parent;
        private LP_Index leftChild;
        private LP_Index rightChild;
        /// <summary>
        /// Key strings are the ToString text of each index, set once by the six-int constructor;
        /// the default constructor leaves them null and Copy fills them from its source.
        /// </summary>
        private string pKey;
        private string lChKey;
        private string rChKey;
        private string strRepr;   // for display
        /// <summary>
        /// Set by LPtree.DisplayNodes when the triple's parent is drawn.
        /// </summary>
        private bool displayed;

        public LPtriple()
        {
            rightChild = leftChild = parent = null;
            rChKey = lChKey = pKey = null;
            displayed = false;
            strRepr = null;
        }

        // Construct from arbitrary list of integers of even length 6, 
        //   which makes 3 2-tuples(LP,Index).
        public LPtriple(params int[] pairs)
        {
            rightChild = leftChild = parent = null;
            rChKey = lChKey = pKey = null;

            // Argument order is parent, left child, right child, each as (LP size, index); any
            // other count throws.
            if (pairs.Length != 6)
            {
                throw new Exception("LPtriple constructor: 6 {int} parameters expected");
            }
            parent = new LP_Index(pairs[0], pairs[1]);
            leftChild = new LP_Index(pairs[2], pairs[3]);
            rightChild = new LP_Index(pairs[4], pairs[5]);
            displayed = false;
            pKey = parent.ToString();
            lChKey = leftChild.ToString();
            rChKey = rightChild.ToString();
            // Computed after the keys are set so the cached text contains them; it is never
            // refreshed, so StrRepr and Width do not change with Displayed.
            strRepr = ToString();
        }

        public LP_Index Parent { get { return parent; } }
        public LP_Index LeftChild { get { return leftChild; } }
        public LP_Index RightChild { get { return rightChild; } }
        public string ParentKey { get { return pKey; } }
        public string LchildKey { get { return lChKey; } }
        public string RchildKey { get { return rChKey; } }
        public bool Displayed { get { return displayed; } set { displayed = value; } }
        public int Width { get { return strRepr.Length; } }  // string length
        public string StrRepr { get { return strRepr; } }
        // Displayables

        public override string ToString()
        {
            // Prints the children before the parent: left key, right key, then parent key.
            return string.Format("< {0} {1} {2} >",
                        LchildKey, RchildKey, ParentKey, (Displayed ? " *" : ""));
        }

        public string ToLongString(T[] m)
        {
            // Each key is followed by the element of m at that index, and a trailing star marks a
            // displayed triple.
            return string.Format("< {0}: {1}, {2}: {3}, {4}: {5} >{6}",
                                       LchildKey, TypedUfn<T>.ElementToString(m, leftChild.Index),
                                       RchildKey, TypedUfn<T>.ElementToString(m, rightChild.Index),
                                       ParentKey, TypedUfn<T>.ElementToString(m, parent.Index),
                                       (Displayed ? " *" : ""));
        }

        // Heap order: the parent's element is not less than either child's element.
        public bool IsValid(T[] m)
        {
            // CompareTo >= 0 lets equal elements pass; all three indexes must lie inside m.
            return m[parent.Index].CompareTo(m[leftChild.Index]) >= 0 &&
                   m[parent.Index].CompareTo(m[rightChild.Index]) >= 0;
        }

        public LPtriple<T> Copy()
        {
            // The copy shares the same LP_Index objects as the source instead of new ones.
            LPtriple<T> triple = new LPtriple<T>();

            triple.parent = parent;
            triple.leftChild = leftChild;
            triple.rightChild = rightChild;
            triple.pKey = pKey;
            triple.lChKey = lChKey;
            triple.rChKey = rChKey;
            triple.strRepr = strRepr;
            triple.Displayed = Displayed;
            return triple;
        }
    }

    /// <summary>
    /// Pairs a Leonardo subtree size with the array index of that subtree's root.
    /// </summary>
    public class LP_Index
    {
        // members
        private int lp;
        private int index;

        // get accessors
        public int LP {  get { return lp; } }
        public int Index { get { return index; } }

        // constructor
        public LP_Index( int _lp, int _index)
        {
            lp = _lp;
            index = _index;
        }

        public override string ToString()
        {
            // Each number is padded to width 2, so (9, 8) prints as "( 9  8)"; LPtree uses this
            // text as dictionary keys, so equal pairs share a key.
            return string.Format("({0,2} {1,2})", lp, index);
        }

        public int CompareTo(LP_Index other)
        {
            // Orders by size first, then by index.
            if (lp < other.lp || lp == other.lp && index < other.index)
            {
                return -1;
            }
            if (lp == other.lp && index == other.index)
            {
                return 0;
            }

            return 1;
        }

        public bool Is_Singleton()
        {
            // Size 1 is a single element with no children.
            return lp == 1;
        }
    }
}
