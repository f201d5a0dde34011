/*
 * Holds the tree value maps shared by all LPtree instances.
 */
using System.Collections.Generic;

namespace LPlib
{
    public static class LPvar
    {
        public static List<Dictionary<string, string[]>> nodeValuesDictList = null;
    }
}
