/*
 * Checks that _2DpointArray reads its integers as x,y pairs, that points sort by x then y, and
 * that an odd count throws.
 */
using System;
using System.Linq;
using _2DpointsLib;
using Xunit;

namespace ProofsAndAlgorithms.Tests
{
    public class PointsTests
    {
        [Fact]
        public void PairsMakePointsOrderedByXThenY()
        {
            _2Dpoint[] points = _2Dpoint._2DpointArray(3, 1, 0, 2, 3, 0);
            Array.Sort(points);

            Assert.Equal("{0 2} {3 0} {3 1}", string.Join(" ", points.Select(p => p.ToString())));
            Assert.Throws<Exception>(() => _2Dpoint._2DpointArray(3, 1, 0));
        }
    }
}
