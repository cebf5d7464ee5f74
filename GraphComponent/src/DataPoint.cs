using System;

namespace GraphComponent
{
    /// <summary>
    /// One point of a trace. Points are ordered by X alone, so a SortedList of them runs left to
    /// right.
    /// </summary>
    public struct DataPoint : IComparable<DataPoint>
    {
        private readonly double x;
        private readonly double y;

        public DataPoint(double xValue, double yValue)
        {
            this.x = xValue;
            this.y = yValue;
        }

        public double X
        {
            get { return x; }
        }

        public double Y
        {
            get { return y; }
        }

        public int CompareTo(DataPoint other)
        {
            return X.CompareTo(other.X);
        }
    }
}
