/*
 * Offers integer helpers, comparison tests that count one comparison each, padding writers for the
 * shared column format, and a binary-string conversion. The comparison tests and the padding
 * writers rely on the Uvar fields set up before a sort.
 */
using System;
using System.Linq;
using System.Text;

namespace UtilSortLib
{
    public static class UntypedUfn
    {
        public static int Digits(int i)
        {
            int digits = 0;
            // Integer division truncates toward zero, so Digits(-123) is 3, and Digits(0) is 0
            // because the loop never runs.
            for(; i != 0; digits++ ) i /= 10;
            return digits;
        }

        public static bool IsEven(int i)
        {
            return (i % 2 == 0);
        }

        /// <summary>
        /// Each of these tests takes the result of a CompareTo call and adds one to compCount, so
        /// comparisons are tallied whenever they go through these methods.
        /// </summary>
        public static bool IsLE(int cmp)                                // this.CompareTo( that ) <= 0
        {
            Uvar.compCount++;
            return (cmp <= 0);
        }

        public static bool IsLT(int cmp)                                // this.CompareTo( that ) < 0
        {
            Uvar.compCount++;
            return (cmp < 0);
        }

        public static bool IsEQ(int cmp)                                // this.CompareTo( that ) == 0
        {
            Uvar.compCount++;
            return (cmp == 0);
        }

        public static bool IsGE(int cmp)                                // this.CompareTo( that ) >= 0
        {
            Uvar.compCount++;
            return (cmp >= 0);
        }

        public static bool IsGT(int cmp)                                // this.CompareTo( that ) > 0
        {
            Uvar.compCount++;
            return (cmp > 0);
        }

        /// <summary>
        /// Adds level sizes 1, 2, 4 and so on until they cover nodes, then returns the size of the
        /// last level. For 5 nodes it returns 4 with maxLevel 2, and for 1 node it returns 1 with
        /// maxLevel 0.
        /// </summary>
        public static int CeilPof2forTree(int nodes, out int maxLevel)
        {
            maxLevel = 0;
            int nodesInLevel = 1;
            int treeNodes = 1;                                          // on tree level 0
            while (treeNodes < nodes)
            {
                maxLevel += 1;
                nodesInLevel <<= 1;
                treeNodes += nodesInLevel;
            }
            return nodesInLevel;
        }

        public static void SkipOB(out int k)                            // skip opening bracket '['
        {
            k = 0;
            Console.Write("  ");
        }

        public static void DisplayStr(string str, ref int k, int stop)
        {
            while(k < stop)
            {
                Console.Write(Uvar.elementFormat, str);
                k++;
            }
        }

        /// <summary>
        /// Writes n + 1 padded fields because the loop test is i &lt;= n. Any n below 0 writes
        /// nothing.
        /// </summary>
        public static void Spaces(int n)
        {
            for(int i=0; i <= n; i++)
                Console.Write(Uvar.elementFormat, " ");
        }

        public static string ToBinaryStr(int n)
        {
            // For 5 the loop gathers "101", the sign bit makes "1010", and the reversal gives
            // "0101". For 0 the loop is skipped and the result is "0".
            uint N = (uint)n;
            StringBuilder binStr = new StringBuilder();
            while(N != 0)
            {
                if ((N & 1) == 1)
                    binStr.Append('1');
                else
                    binStr.Append('0');
                N >>= 1;
            }
            // Bits are collected least significant first, hence the appended sign bit and the
            // reversal. A negative number's 32 bits already end in its sign bit.
            if (n >= 0) binStr.Append('0');                         // most significant bit for sign of the number
            ReverseCharacters(binStr);

            return binStr.ToString();
        }

        static private void ReverseCharacters(StringBuilder sb)
        {
            int i = 0;
            int j = sb.Length - 1;
            while (i < j)
            {
                char temp = sb[i];
                sb[i++] = sb[j];
                sb[j--] = temp;
            }
        }
    }
}
