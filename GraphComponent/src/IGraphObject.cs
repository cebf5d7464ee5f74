namespace GraphComponent
{
    /// <summary>
    /// Interface that all graph objects are derived from.
    /// </summary>
    public interface IGraphObject
    {
        /// <summary>
        /// Visits the IGraphObjectVisitor instance with visitor.
        /// </summary>
        /// <typeparam name="TResult">Type of the return value.</typeparam>
        /// <param name="visitor">IGraphObjectVisitor instance.</param>
        /// <returns>Value determined by the Visit* method associated with this object type.</returns>
        TResult Visit<TResult>(IGraphObjectVisitor<TResult> visitor);

        /// <summary>
        /// Visits the IGraphObjectVisitor instance with visitor.
        /// </summary>
        /// <param name="visitor">IGraphObjectVisitor instance.</param>
        void Visit(IGraphObjectVisitor visitor);
    }
}
