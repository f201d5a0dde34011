/*
 * Builds ten 2-D points from twenty integers read as x,y pairs and sorts them with the generic
 * smooth sort, printing detailed output.
 */
using _2DpointsLib;
using GenericSmoothSort;
using UtilSortLib;

namespace SmoothSortExample
{
    class Program
    {
        static void Main(string[] args)
        {
            _2Dpoint[] points = _2Dpoint._2DpointArray(5, 1, 2, 7, 9, 3, 2, 4, 0, 8, 7, 7, 5, 0, 1, 1, 3, 3, 6, 2);
            TypedUfn<_2Dpoint>.SortArray("Smooth Sort of 2-D points", SmS.SmoothSort<_2Dpoint>,
                 points, OutMode.Detailed, true);
        }
    }
}
