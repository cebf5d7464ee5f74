using Eto.Drawing;

namespace GraphComponent
{
    /// <summary>
    /// One trace. With no Color the graph draws it with its default line pen.
    /// </summary>
    public class PointSet : IGraphObject
    {
        public PointSet()
        {
            IsVisible = true;
            Points = new SortedList<DataPoint>(new DataPoint[0]);
        }

        public bool IsVisible { get; set; }

        public SortedList<DataPoint> Points { get; set; }

        public Color? Color { get; set; }

        /// <summary>
        /// The points are immutable, so the copy shares them.
        /// </summary>
        public PointSet Copy()
        {
            return new PointSet { IsVisible = IsVisible, Points = Points, Color = Color };
        }

        public TResult Visit<TResult>(IGraphObjectVisitor<TResult> visitor)
        {
            return visitor.VisitPointSet(this);
        }

        public void Visit(IGraphObjectVisitor visitor)
        {
            visitor.VisitPointSet(this);
        }
    }
}
