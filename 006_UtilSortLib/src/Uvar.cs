/*
 * Holds the static state that the display helpers and the counters share across one sort, set by
 * SetVariables and changed by Swap and the comparison tests.
 */
using System;

namespace UtilSortLib
{
    /// <summary>
    /// Swap checks only for verbose, and quiet is the default.
    /// </summary>
    public enum OutMode { quiet, verbose, Screen_Only, Visual, Detailed }

    public static class Uvar
    {
        public static int elementWidth      = 0;
        public static string elementFormat  = String.Empty;
        public static string elementParams  = String.Empty;
        public static string _2quote        = "\"";
        public static string _1quote        = "'";

        public static int swapCount         = 0;
        public static int compCount         = 0;
        public static OutMode outMode       = OutMode.quiet;
    }
}
