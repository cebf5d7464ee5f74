namespace GraphComponent
{
    /// <summary>
    /// Interface for visitors of IGraphObject instances.
    /// </summary>
    public interface IGraphObjectVisitor
    {
        /// <summary>
        /// Visits a Marker instance.
        /// </summary>
        /// <param name="marker">Marker to visit.</param>
        void VisitMarker(Marker marker);

        /// <summary>
        /// Visits a LimitLine instance.
        /// </summary>
        /// <param name="limitLine">LimitLine to visit.</param>
        void VisitLimitLine(LimitLine limitLine);

        /// <summary>
        /// Visits a PointSet instance.
        /// </summary>
        /// <param name="pointSet">PointSet to visit.</param>
        void VisitPointSet(PointSet pointSet);
    }
}
