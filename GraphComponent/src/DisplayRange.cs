using Eto.Drawing;

namespace GraphComponent
{
    /// <summary>
    /// The pixel size of a plot area and the data values at its edges.
    /// </summary>
    public class DisplayRange
    {
        public DisplayRange(Size size, double xMax, double xMin, double yMax, double yMin)
        {
            Size = size;
            XMax = xMax;
            XMin = xMin;
            YMax = yMax;
            YMin = yMin;
        }

        public Size Size { get; private set; }

        public double XMin { get; private set; }

        public double XMax { get; private set; }

        public double YMin { get; private set; }

        public double YMax { get; private set; }
    }
}
