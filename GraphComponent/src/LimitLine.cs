using Eto.Drawing;

namespace GraphComponent
{
    /// <summary>
    /// A horizontal line at a Y value. BeforeMarker colours the trace below it, AfterMarker the
    /// trace above it. A new limit line starts enabled.
    /// </summary>
    public class LimitLine : IGraphObject
    {
        public LimitLine()
        {
            Enabled = true;
        }

        public double Value { get; set; }

        public Color Color { get; set; }

        public MarkerColorApplication ColorApplication { get; set; }

        public bool Enabled { get; set; }

        public int Priority { get; set; }

        public LimitLine Copy()
        {
            return (LimitLine)MemberwiseClone();
        }

        public TResult Visit<TResult>(IGraphObjectVisitor<TResult> visitor)
        {
            return visitor.VisitLimitLine(this);
        }

        public void Visit(IGraphObjectVisitor visitor)
        {
            visitor.VisitLimitLine(this);
        }
    }
}
