using Eto.Drawing;

namespace GraphComponent
{
    /// <summary>
    /// A vertical line at an X value. A new marker starts enabled, since callers never set
    /// Enabled and only enabled markers are drawn.
    /// </summary>
    public class Marker : IGraphObject
    {
        public Marker()
        {
            Enabled = true;
        }

        public double Value { get; set; }

        public Color Color { get; set; }

        public MarkerColorApplication ColorApplication { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Lower values are asked first when the trace colour is divided.
        /// </summary>
        public int Priority { get; set; }

        public Marker Copy()
        {
            return (Marker)MemberwiseClone();
        }

        public TResult Visit<TResult>(IGraphObjectVisitor<TResult> visitor)
        {
            return visitor.VisitMarker(this);
        }

        public void Visit(IGraphObjectVisitor visitor)
        {
            visitor.VisitMarker(this);
        }
    }
}
