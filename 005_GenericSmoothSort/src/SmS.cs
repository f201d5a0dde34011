/*
 * Sorts an array in place, ascending, with smoothsort: the first loop builds heap-ordered
 * stretches whose sizes are Leonardo numbers, and the second takes the largest root off the end
 * and splits its stretch in two. State sits in static fields, so Sift, Trinkle and SemiTrinkle
 * take no positions and read r1, b1, c1, p, b, c and r as the caller left them. Up and Down step
 * the size pairs.
 */
using System;
using LPlib;

using UtilSortLib;
using SUtil = UtilSortLib.UntypedUfn;

namespace GenericSmoothSort
{
    public static partial class SmS
    {
        /// <summary>
        /// r is the last stretch's root index, b and c are its size and the next smaller Leonardo
        /// size, and the bits of p mark which sizes are present.
        /// </summary>
        static int q;
        static int r;
        static int p;
        static int b;
        static int c;
        static int r1;
        static int b1;
        static int c1;
        static int N;

        public static void SmoothSort<T> (T[] m)
            where T : IComparable<T>
        {
            N = m.Length;
            b1 = c1 = r1 = -1;
            q = 1;
            r = 0;
            p = b = c = 1;
            // first while loop
            while (q != N) {
                r1 = r;
                // Low bits 011 mean the last two stretches have adjacent sizes and the new element
                // becomes their root, so the old last stretch is sifted first. Example: p = 3, (b,
                // c) = (1, -1) gives p = 1 and (b, c) = (3, 1).
                if (p % 8 == 3) {
                    b1 = b;
                    c1 = c;
                    Sift(m);
                    p = (p + 1) >> 2;
                    Up(ref b, ref c);
                    Up(ref b, ref c);
                } else if (p % 4 == 1) {
                    // With fewer than c elements left, too few remain for this stretch to become a
                    // child, so its root is also ordered against earlier roots.
                    if (q + c < N) {
                        b1 = b;
                        c1 = c;
                        Sift(m);
                    }
                    else Trinkle(m);

                    // Down repeats until b is 1, shifting p left each step; ++p then marks the new
                    // size-1 stretch.
                    Down(ref b, ref c);
                    p = p << 1;  // P *= 2
                    while (b != 1) {
                        Down(ref b, ref c);
                        p = p << 1;
                    }
                    ++p;
                }
                ++q;
                ++r;
            }
            r1 = r;
            Trinkle(m);
            Console.WriteLine("\n----- end of first {while} loop -----\n");
            TypedUfn<T>.DisplayTree("before second {while} loop in {SmoothSort}", m);
            // second while loop.
            while (q != 1) {
                --q;
                // A size-1 stretch drops off; each trailing zero shifted out of p pairs with an Up
                // to recover the previous stretch size.
                if (b == 1) {
                    --r;
                    --p;
                    while (p % 2 == 0) {
                        p = p >> 1;  // p /= 2;
                        Up(ref b, ref c);
                    }
                }
                else {
                    if (b >= 3) {
                        --p;
                        // r moves to the left child's root, which is ordered against earlier
                        // stretches; then Down and r += c move r to the right child at the old r -
                        // 1.
                        r -= b - c;
                        if (p > 0) SemiTrinkle(m);
                        Down(ref b, ref c);
                        p = (p << 1) + 1;  // p = 2*p + 1
                        r += c;
                        SemiTrinkle(m);
                        Down(ref b, ref c);
                        p = (p << 1) + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the next Leonardo pair: (1, 1) becomes (3, 1), then (5, 3). Down reverses this.
        /// </summary>
        static void Up(ref int b, ref int c)
        {
            int t = b;
            b = b + c + 1;
            c = t;
        }

        static void Down(ref int b, ref int c)
        {
            int t = b;
            b = c;
            c = t - c - 1;  // c = t - c_orig - 1
        }

        static void Sift<T>(T[] m) where T : IComparable<T>
        {
            while (b1 >= 3)
            {
                // This is the left child's root, and the right child's root is at r1 - 1. Picking
                // the right child adds a Down, so after the swap b1 is b1 - c1 - 1, otherwise c1.
                int r2 = r1 - b1 + c1;
                if (SUtil.IsLT(m[r2].CompareTo(m[r1 - 1])))
                {
                    r2 = r1 - 1;
                    Down(ref b1, ref c1);
                }
                if (SUtil.IsGE(m[r1].CompareTo(m[r2])))
                {
                    b1 = 1;
                }
                else
                {
                    TypedUfn<T>.Swap("Sift", m, r1, r2);
                    r1 = r2;
                    Down(ref b1, ref c1);
                }
            }
            if (Uvar.outMode == OutMode.Visual || Uvar.outMode == OutMode.Detailed) DisplayState(m);
        }

        /// <summary>
        /// Moves the root at r1 left past earlier roots that exceed both it and its children, then
        /// sifts it; p1 walks p's bits so b1 holds each earlier stretch's size.
        /// </summary>
        static void Trinkle<T>(T[] m) where T : IComparable<T>
        {
            int p1 = p;
            b1 = b;
            c1 = c;
            while (p1 > 0)
            {
                while (p1 % 2 == 0)
                {
                    p1 = p1 >> 1;
                    Up(ref b1, ref c1);
                }
                int r3 = r1 - b1;
                if (p1 == 1 || SUtil.IsLE(m[r3].CompareTo(m[r1])))
                {
                    p1 = 0;
                }
                else
                {
                    --p1;
                    if (b1 == 1)
                    {
                        TypedUfn<T>.Swap("Trinkle", m, r1, r3);
                        r1 = r3;
                    }
                    else
                    {
                        int r2 = r1 - b1 + c1;
                        if (SUtil.IsLT(m[r2].CompareTo(m[r1 - 1])))
                        {
                            r2 = r1 - 1;
                            Down(ref b1, ref c1);
                            // Shifting p1 with each Down lets the later Up calls recover the size
                            // of the next stretch to the left.
                            p1 = p1 << 1;
                        }
                        if (SUtil.IsGE(m[r3].CompareTo(m[r2])))
                        {
                            TypedUfn<T>.Swap("Trinkle", m, r1, r3);
                            r1 = r3;
                        }
                        else
                        {
                            TypedUfn<T>.Swap("Trinkle", m, r1, r2);
                            r1 = r2;
                            Down(ref b1, ref c1);
                            p1 = 0;
                        }
                    }
                }
            }
            Sift(m);
        }

        static void SemiTrinkle<T>(T[] m) where T : IComparable<T>
        {
            // If the previous root is larger, the two swap, and Trinkle places the smaller value,
            // now at r1, among the earlier stretches.
            r1 = r - c;
            if (SUtil.IsGT(m[r1].CompareTo(m[r])))
            {
                TypedUfn<T>.Swap("SemiTrinkle", m, r, r1);
                Trinkle(m);
            }
        }

        static void DisplayState<T>(T[] m) where T : IComparable<T>
        {
            LPtree<T> t = new LPtree<T>(m, b, c);
            if (Uvar.outMode == OutMode.Detailed) DisplayVars();
            t.TrySaveAndDisplay(false);
        }

        static void DisplayVars ()
        {
            var i = 0;
            // p is also shown in binary, since its bits mark the stretch sizes present.
            int k = LPfn.InvLP(b);
            string ff = Uvar.elementFormat;
            string LPfrm = "LP({0})";

            SUtil.SkipOB(out i);
            SUtil.DisplayStr(" ", ref i, b);
            Console.Write(ff, "b");
            Console.WriteLine(LPfrm, k);

            SUtil.SkipOB(out i);
            SUtil.DisplayStr(" ", ref i, c);
            Console.Write(ff, "c");
            Console.WriteLine(LPfrm, k - 1);

            Console.WriteLine("p: {0} ({1})", p, SUtil.ToBinaryStr(p));

            SUtil.SkipOB(out i);
            SUtil.DisplayStr(" ", ref i, r);
            Console.Write(ff, "r");
            Console.WriteLine(ff, "q");

            Console.WriteLine();
        }
    }
}
