/*
 * An integer 2D point that prints as "{x y}", sorts by x and then by y, and can be built in bulk
 * from a flat list of coordinate pairs.
 */
using System;

namespace _2DpointsLib
{
	public class _2Dpoint : IComparable<_2Dpoint>
	{
		private int x;
		private int y;

		public _2Dpoint(int _x, int _y)
		{
			x = _x;
			y = _y;
		}

		public override string ToString ()
		{
			return "{" + String.Format("{0} {1}", x, y) + "}";
		}

		public int CompareTo(_2Dpoint p)
		{
			// y is compared only when x ties, so (1,5) comes before (2,0).
			return x < p.x ? -1 : x > p.x ? 1 : y < p.y ? -1 : y > p.y ? 1 : 0;
		}

		public static _2Dpoint[] _2DpointArray(params int[] xyPairs)
		{
			int Len = xyPairs.Length;
			bool isEven = Len % 2 == 0;
			if (!isEven)
			{
				throw new Exception ("_2DpointArray: argument list length must be even");
			}

			// Len >> 1 halves the length: the inputs 1,2,3,4 give the points {1 2} and {3 4}.
			_2Dpoint[] arr = new _2Dpoint[Len >> 1];
			int i = 0, j = 0;
			while(i < Len)
			{
				arr[j++] = new _2Dpoint(xyPairs[i], xyPairs[i + 1]);
				i += 2;
			}

			return arr;
		}
	}
}
