/*
 * Runs a sorting function on a generic array and prints the array before and after, optionally
 * also as a binary tree drawn level by level, then reports swap and comparison totals. SortArray
 * first calls SetVariables, which fills the shared Uvar fields: a padded column format sized to
 * the widest element, zeroed counters and the output mode. Every display method prints through
 * that one format, so the rows of indices, elements and swap arrows line up column for column. The
 * counting Swap overload adds to the swap tally and, in verbose mode, draws the array and the swap
 * before exchanging.
 */
using System;


namespace UtilSortLib
{
    public static class TypedUfn<T>
    {
        public delegate void SortingFunction(T[] arr);

        public static void SortArray(string msg, SortingFunction SortFn, T[] arr, OutMode mode = OutMode.quiet, bool dispTree = false)
        {
            // Must come first: the display calls below need elementFormat, and the counters are
            // reset here so the totals printed at the end cover this sort only. The width is taken
            // from the array's contents before sorting.
            SetVariables(arr, mode);
            Console.WriteLine();

            if (!String.IsNullOrEmpty(msg))
                Console.WriteLine("{0}\n", msg);
        
            if(dispTree)
                DisplayTree("before " + msg, arr);
            DisplayArray("Original", arr);
            Console.WriteLine();

            SortFn(arr);

            DisplayArray("Sorted", arr);
            if(dispTree)
                DisplayTree("after "+msg, arr);

            Console.WriteLine("\n{0} swaps; {1} comparisons", Uvar.swapCount, Uvar.compCount);
            Console.WriteLine();
        }

        public static void SetVariables(T[] arr, OutMode mode)
        {
            Uvar.elementWidth   = MaxElementWidth(arr);
            // For a width of 4 this builds "{0,4} ", which right-aligns every value in a
            // 4-character field followed by one space.
            Uvar.elementFormat  = "{0" + String.Format(",{0}", Uvar.elementWidth) + "} ";
            Uvar.elementParams  = String.Format("\nElement width: {0}, element format string: '{1}'", Uvar.elementWidth, Uvar.elementFormat);
            Uvar.swapCount      = 0;
            Uvar.compCount      = 0;
            Uvar.outMode        = mode;
        }

        /// <summary>
        /// Reads arr[0], so the array must hold at least one element. The element type is tested on
        /// the first element only.
        /// </summary>
        private static int MaxElementWidth(T[] arr)
        {
            var maxWidth = Int32.MinValue;
            if (arr[0] is char)
            {
                // Every char prints as 'x', so its width is fixed at 3 and the loop is skipped.
                maxWidth = 3;                                           // account for single quotes around type char
            } else
            {
                int N           = arr.Length,
                    lenOf       = 0,
                    i           = 0;

                string str;
                for(; i < N;)
                {
                    str = arr[i].ToString();
                    lenOf = str.Length;
                    if (lenOf > maxWidth)
                        maxWidth = lenOf;
                    i++;
                }

                // ElementToString wraps strings in double quotes, so two more characters are
                // needed. For example, "ab" and "abcd" give 4 + 2 = 6.
                if(arr[0] is string)
                    maxWidth += 2;                                      // account for surrounding quotes
            }

            return maxWidth;
        }

        public static void Swap(ref T x, ref T y)
        {
            T temp      = x;
            x           = y;
            y           = temp;
        }

        /// <summary>
        /// The swap is counted before the display, so the swapCount printed for this swap already
        /// includes it. In verbose mode the array is printed as it stands before the exchange, with
        /// arrows under the two positions.
        /// </summary>
        public static void Swap(string fName, T[] m, int i, int j)
        {
            ++Uvar.swapCount;
            if(Uvar.outMode == OutMode.verbose)
            {
                DisplayArray("", m);
                DisplaySwap(fName, m, i, j);
            }
            Swap( ref m[i], ref m[j] );
        }

        public static void DisplaySwap(string fName, T[] m, int idx1, int idx2)
        {
            int k, lower, upper;

            if (idx1 > idx2)
            {
                lower = idx2;
                upper = idx1;
            } else
            {
                lower = idx1;
                upper = idx2;
            }

            // position the ↑ arrows below the swapped elements
            UntypedUfn.SkipOB(out k);                                       // skip opening bracket for display of array
            UntypedUfn.DisplayStr(" ", ref k, lower);
            Console.Write(Uvar.elementFormat, "↑");
            // Counts the arrow's own field, so the blanks that follow stop under element upper.
            k++;
            UntypedUfn.DisplayStr(" ", ref k, upper);
            Console.WriteLine(Uvar.elementFormat, "↑");

            // Format: method, index1, element at that index, (this.ToString()), index2, element at index2, swap count
            const string OUT_PARAMS =
                "\t{0}: swap( m[ {1,2} ]:{2,2}, m[ {3,2} ]:{4,2} ), swapCount: {5}\n";
            Console.WriteLine(OUT_PARAMS, fName, 
                                idx1,     ElementToString(m, idx1), 
                                idx2,     ElementToString(m, idx2),
                                Uvar.swapCount);
        }

        public static void DisplayArray(string msg, T[] arr, string leadSpace = "")
        {
            int N = arr.Length;

            if (!String.IsNullOrEmpty(msg))
                Console.WriteLine("\n{0} array:\n", msg);

            // Indices are printed with the same element format, so each index sits above its
            // element.
            DisplayIndices(N, leadSpace);                               // indices above 1d elements

            if (!String.IsNullOrEmpty(leadSpace))
                Console.Write(leadSpace);

            Console.Write("[ ");
                for (int i = 0; i < N; i++)
            {
                Console.Write(Uvar.elementFormat, ElementToString(arr, i));
            }
            Console.WriteLine("]");
        }

        private static void DisplayIndices(int N, string leadSpace = "")
        {
            int i;

            if (!String.IsNullOrEmpty(leadSpace))
                Console.Write(leadSpace);

            Console.Write("  ");
            for (i = 0; i < N; i++)
            {
                Console.Write(Uvar.elementFormat, i);
            }

            Console.WriteLine();
        }

        public static void DisplayTree(string msg, T[] a)
        {
            int N = a.Length,
                nodesInLevel = 1,
                maxLevels, lapseWS, addWS, node, level;
            int nodesInCurLevel;

            if (!String.IsNullOrEmpty(msg))
                Console.WriteLine("\nTree {0}:", msg);

            nodesInLevel = 1;
            lapseWS = 0;
            maxLevels = Int32.MinValue;
            // For N = 7 this returns 4 with maxLevels 2, so the do loop prints levels 0 to 2
            // holding 1, 2 and 4 nodes.
            addWS = UntypedUfn.CeilPof2forTree(N, out maxLevels);
            node = 0;
            level = 0;

            string elementStr;
            do
            {
                Console.WriteLine();
                UntypedUfn.Spaces(addWS);

                nodesInCurLevel = 1;
                while (nodesInCurLevel <= nodesInLevel && node < N)
                {
                    elementStr = ElementToString(a, node);
                    Console.Write(Uvar.elementFormat, elementStr);
                    node++;

                    // On the root level lapseWS is 0, so Spaces(-2) writes nothing. On later
                    // levels the gap is the previous level's lead-in less two fields.
                    UntypedUfn.Spaces(lapseWS - 2);

                    nodesInCurLevel++;
                }
                Console.WriteLine("\n");

                // Each level's lead-in is halved and the next level's gap between nodes takes the
                // old lead-in, so deeper levels start further left and sit closer together.
                lapseWS = addWS;
                addWS >>= 1;

                level++;
                nodesInLevel <<= 1;

            } while (level <= maxLevels);

            Console.WriteLine();
        }

        public static string ElementToString(T[] arr, int i)
        {
            string ret = arr[i].ToString();
            if (arr[i] is char)
            {
                return Uvar._1quote + ret + Uvar._1quote;
            }
            else if (arr[i] is string)
            {
                return Uvar._2quote + ret + Uvar._2quote;
            }
            else
                return ret;
        }
    }
}
