namespace GraphComponent
{
    /// <summary>
    /// Interface for visitors of IGraphObject instances.
    /// </summary>
    /// <typeparam name="TResult">Type to return from the Visit* methods.</typeparam>
    public interface IGraphObjectVisitor<out TResult>
    {
        /// <summary>
        /// Visits a Marker instance.
        /// </summary>
        /// <param name="marker">Marker to visit.</param>
        TResult VisitMarker(Marker marker);

        /// <summary>
        /// Visits a LimitLine instance.
        /// </summary>
        /// <param name="limitLine">LimitLine to visit.</param>
        TResult VisitLimitLine(LimitLine limitLine);

        /// <summary>
        /// Visits a PointSet instance.
        /// </summary>
        /// <param name="pointSet">PointSet to visit.</param>
        TResult VisitPointSet(PointSet pointSet);
    }
}
