/*
 * Holds one point as X and Y coordinates with a value W, for samples and grid points.
 */
using System;

namespace IDW
{
    public class XYW
    {
        public Double X { get; set; }
        public Double Y { get; set; }
        public Double W { get; set; }
        public  XYW(double x, double y, double w)
        {
            this.X = x;
            this.Y = y;
            this.W = w;

        }
    }
}
