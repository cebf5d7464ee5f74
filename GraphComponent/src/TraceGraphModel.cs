/*
 * Keeps a trace graph's settings and data, and does its painting and mouse handling. OnPaint fills
 * the background and draws grid lines. It then cuts each visible point set into line segments and
 * passes every segment through the markers and limit lines in priority order; these may split it
 * at their value and colour each piece. Point circles, marker lines and limit lines are drawn on
 * top. OnMouseDown picks the nearest shown object within a few pixels and keeps a mover for it,
 * OnMouseMove drags it and raises MarkerMoved, and OnMouseUp ends the drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Eto.Drawing;

namespace GraphComponent
{
    /// <summary>
    /// As a value type, its settings and drag state live in whichever copy receives the calls, so
    /// OnMouseDown, OnMouseMove and OnMouseUp must all reach the same stored instance for a drag to
    /// work.
    /// </summary>
    internal struct TraceGraphModel
    {
        Brush brush;
        Pen linePen;
        Pen gridLinePen;
        /// <summary>
        /// Never null once constructed, since the TraceData setter rejects null; painting and hit
        /// testing dereference it without checks.
        /// </summary>
        TraceData traceData;

        /// <summary>
        /// The this() call zeroes every field first, so ShowMarkers, ShowLimitLines, ShowGridLines
        /// and DrawPoints start false and PointRadius at 0, while both move options are switched on
        /// here.
        /// </summary>
        public TraceGraphModel(Brush brush, Pen linePen, Pen gridLinePen)
            : this()
        {
            this.brush = brush;
            this.linePen = linePen;
            this.gridLinePen = gridLinePen;
            this.traceData = new TraceData();
            this.EnableMoveMarker = true;
            this.EnableMoveLimitLine = true;
        }

        public TraceData TraceData
        {
            get
            {
                return traceData;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this.traceData = value;
            }
        }

        /// <summary>
        /// Recomputed on each call from the control size, so painting and mouse handling always map
        /// with the size they are given.
        /// </summary>
        public DisplayRange CurrentDisplayRange(Size size)
        {
            return TraceData.CurrentDisplayRange(size);
        }

        /// <summary>
        /// Endpoints are in data units, not pixels; pointSet is carried along so pieces cut from a
        /// segment still fall back to their set's colour.
        /// </summary>
        struct LineSegment
        {
            public readonly DataPoint start;
            public readonly DataPoint end;
            public readonly PointSet pointSet;

            public LineSegment(DataPoint start, DataPoint end, PointSet pointSet) {
                this.start = start;
                this.end = end;
                this.pointSet = pointSet;
            }

            public LineSegment Reverse()
            {
                return new LineSegment(end, start, pointSet);
            }

            /// <summary>
            /// A vertical segment gives an infinite slope, or NaN when both ends coincide. The
            /// marker divider only asks for it when start.X is strictly below the value and end.X
            /// strictly above, so the run is positive there.
            /// </summary>
            public double Slope
            {
                get
                {
                    return (end.Y - start.Y) / (end.X - start.X);
                }
            }

            /// <summary>
            /// Euclidean length in data units.
            /// </summary>
            public double Length
            {
                get
                {
                    double xDiff = end.X - start.X;
                    double yDiff = end.Y - start.Y;
                    return Math.Sqrt((xDiff) * (xDiff) + (yDiff) * (yDiff));
                }
            }
        }

        /// <summary>
        /// Pairs consecutive points, so n points give n - 1 segments and a set with fewer than two
        /// points gives none; the sequence is lazy and reads Points as it is enumerated.
        /// </summary>
        static IEnumerable<LineSegment> CreateLineSegments(PointSet pointSet)
        {
            var points = pointSet.Points;
            for (int i = 1; i < points.Count; i++)
            {
                yield return new LineSegment(points[i - 1], points[i], pointSet);
            }
        }

        interface IGraphDivider
        {
            int Priority
            {
                get;
            }

            /// <summary>
            /// Returning a pen claims the segment. Through ref the divider may shrink it to the
            /// part it colours and enqueue the rest; returning null hands the segment, possibly
            /// reordered, to the next divider.
            /// </summary>
            Pen HandleLine(ref LineSegment segment, Queue<LineSegment> segmentQueue);

            Pen HandlePoint(DataPoint point);
        }

        /// <summary>
        /// Divides segments by X at a marker's vertical line and colours the side chosen by
        /// ColorApplication.
        /// </summary>
        class GraphDividerMarker : IGraphDivider
        {
            readonly Marker marker;

            public GraphDividerMarker(Marker marker)
            {
                this.marker = marker;
            }

            public int Priority
            {
                get
                {
                    return marker.Priority;
                }
            }

            /// <summary>
            /// Evaluates the segment's line at intersectX as slope times x plus intercept. Example:
            /// for (0,0)-(10,20) and x = 4 the slope is 2 and the intercept 0, giving y = 8.
            /// </summary>
            private double Intersection(LineSegment segment, double intersectX)
            {
                double slope = segment.Slope;
                double yIntersect = segment.start.Y - slope * segment.start.X;
                return slope * intersectX + yIntersect;
            }

            public Pen HandleLine(ref LineSegment segment, Queue<LineSegment> segmentQueue)
            {
                // A non-finite marker value claims nothing, so the segment passes on unchanged.
                if (double.IsNaN(marker.Value) || double.IsInfinity(marker.Value))
                {
                    return null;
                }

                // Orders the ends so start.X is not greater than end.X; the tests below rely on
                // this, and the reordered segment is what the caller ends up drawing.
                if (segment.start.X > segment.end.X)
                {
                    segment = segment.Reverse();
                }

                if (marker.ColorApplication == MarkerColorApplication.BeforeMarker &&
                    segment.start.X < marker.Value)
                {
                    // Example: segment (0,0)-(10,20) with the marker at 4 queues (4,8)-(10,20) and
                    // keeps (0,0)-(4,8) in the marker colour. When the queued piece comes back,
                    // its start.X equals 4, not less, so this marker lets it pass to later
                    // dividers or to the set colour.
                    if (segment.end.X > marker.Value) {
                        double intersectX = marker.Value;
                        double intersectY = Intersection(segment, intersectX);
                        DataPoint middle = new DataPoint(intersectX, intersectY);
                        segmentQueue.Enqueue(new LineSegment(middle, segment.end, segment.pointSet));
                        segment = new LineSegment(segment.start, middle, segment.pointSet);
                    }
                    return new Pen(marker.Color, 1);
                }

                // Mirror case: the part left of the marker is queued and the part right of it is
                // kept and coloured.
                if (marker.ColorApplication == MarkerColorApplication.AfterMarker &&
                    segment.end.X > marker.Value)
                {
                    if (segment.start.X < marker.Value)
                    {
                        double intersectX = marker.Value;
                        double intersectY = Intersection(segment, intersectX);
                        DataPoint middle = new DataPoint(intersectX, intersectY);
                        segmentQueue.Enqueue(new LineSegment(segment.start, middle, segment.pointSet));
                        segment = new LineSegment(middle, segment.end, segment.pointSet);
                    }
                    return new Pen(marker.Color, 1);
                }

                return null;
            }

            /// <summary>
            /// Uses strict comparisons, so a point lying exactly on the marker value is not
            /// coloured by it.
            /// </summary>
            public Pen HandlePoint(DataPoint point)
            {
                if ((marker.ColorApplication == MarkerColorApplication.BeforeMarker && point.X < marker.Value) ||
                    (marker.ColorApplication == MarkerColorApplication.AfterMarker && point.X > marker.Value))
                {
                    return new Pen(marker.Color, 1);
                }
                return null;
            }
        }

        /// <summary>
        /// Same scheme as the marker divider, but on Y against a horizontal limit line.
        /// </summary>
        class GraphDividerLimitLine : IGraphDivider
        {
            readonly LimitLine limitLine;

            public GraphDividerLimitLine(LimitLine limitLine)
            {
                this.limitLine = limitLine;
            }

            public int Priority
            {
                get
                {
                    return limitLine.Priority;
                }
            }

            /// <summary>
            /// Solves the segment's line for x at intersectY using the inverse slope. Example: for
            /// (0,0)-(10,20) and y = 5 the inverse slope is 0.5, giving x = 2.5. A vertical segment
            /// has slope +∞ after the reorder, so the inverse is 0 and x is start.X.
            /// </summary>
            private double Intersection(LineSegment segment, double intersectY)
            {
                double slope = 1 / segment.Slope;
                double xIntersect = segment.start.X - slope * segment.start.Y;
                return slope * intersectY + xIntersect;
            }

            public Pen HandleLine(ref LineSegment segment, Queue<LineSegment> segmentQueue)
            {
                if (double.IsNaN(limitLine.Value) || double.IsInfinity(limitLine.Value))
                {
                    return null;
                }

                // Orders the ends by Y so start.Y is not greater than end.Y before the comparisons
                // below.
                if (segment.start.Y > segment.end.Y)
                {
                    segment = segment.Reverse();
                }

                if (limitLine.ColorApplication == MarkerColorApplication.BeforeMarker &&
                    segment.start.Y < limitLine.Value)
                {
                    // Keeps the part below the value and queues the part above it, the piece with
                    // larger Y.
                    if (segment.end.Y > limitLine.Value)
                    {
                        double intersectY = limitLine.Value;
                        double intersectX = Intersection(segment, intersectY);
                        DataPoint middle = new DataPoint(intersectX, intersectY);
                        segmentQueue.Enqueue(new LineSegment(middle, segment.end, segment.pointSet));
                        segment = new LineSegment(segment.start, middle, segment.pointSet);
                    }
                    return new Pen(limitLine.Color, 1);
                }

                // Keeps and colours the part above the value and queues the part below it.
                if (limitLine.ColorApplication == MarkerColorApplication.AfterMarker &&
                    segment.end.Y > limitLine.Value)
                {
                    if (segment.start.Y < limitLine.Value)
                    {
                        double intersectY = limitLine.Value;
                        double intersectX = Intersection(segment, intersectY);
                        DataPoint middle = new DataPoint(intersectX, intersectY);
                        segmentQueue.Enqueue(new LineSegment(segment.start, middle, segment.pointSet));
                        segment = new LineSegment(middle, segment.end, segment.pointSet);
                    }
                    return new Pen(limitLine.Color, 1);
                }

                return null;
            }

            public Pen HandlePoint(DataPoint point)
            {
                // Strict comparisons again: a point exactly at the limit value stays uncoloured by
                // this line.
                if ((limitLine.ColorApplication == MarkerColorApplication.BeforeMarker && point.Y < limitLine.Value) ||
                    (limitLine.ColorApplication == MarkerColorApplication.AfterMarker && point.Y > limitLine.Value))
                {
                    return new Pen(limitLine.Color, 1);
                }
                return null;
            }
        }

        /// <summary>
        /// Drawing order sets what lies on top: background, grid, traces, point circles, then
        /// marker lines and limit lines.
        /// </summary>
        public void OnPaint(Graphics g, Size size)
        {
            g.FillRectangle(brush, 0, 0, size.Width, size.Height);
            var displayRange = CurrentDisplayRange(size);

            PaintGridLines(g, displayRange);

            // Markers and limit lines are merged into one list sorted by ascending Priority, so a
            // lower number is asked first. OrderBy is stable, so on equal priority markers come
            // before limit lines. As in hit testing, only shown and enabled ones take part.
            var dividerObjects = this.AllGraphObjects.OfType<Marker>()
                .Select((marker) => (IGraphDivider)new GraphDividerMarker(marker))
                .Concat(this.AllGraphObjects.OfType<LimitLine>()
                    .Select((limitLine) => (IGraphDivider)new GraphDividerLimitLine(limitLine)))
                .OrderBy((dividerObj) => dividerObj.Priority)
                .ToList();

            // Dividers append to this same queue, so each split-off piece later runs through the
            // whole divider list from the start. A segment crossing several values is therefore
            // cut once per value.
            var lineSegments = new Queue<LineSegment>();
            foreach (var pointSet in this.TraceData.PointSets)
            {
                if (!pointSet.IsVisible)
                {
                    continue;
                }
                foreach (var lineSegment in CreateLineSegments(pointSet))
                {
                    lineSegments.Enqueue(lineSegment);
                }
            }

            while (lineSegments.Count > 0)
            {
                var curSegment = lineSegments.Dequeue();
                Pen segmentDrawPen = null;
                // The first divider that returns a pen wins; later dividers are not asked about
                // that piece.
                foreach (var dividerObj in dividerObjects)
                {
                    segmentDrawPen = dividerObj.HandleLine(ref curSegment, lineSegments);
                    if (segmentDrawPen != null)
                    {
                        break;
                    }
                }
                // With no divider claiming the piece, it takes its point set's own Color if set,
                // otherwise the shared linePen.
                if (segmentDrawPen == null)
                {
                    var lineColor = curSegment.pointSet.Color;
                    if (lineColor.HasValue)
                    {
                        segmentDrawPen = new Pen(lineColor.Value, 1);
                    }
                    else
                    {
                        segmentDrawPen = linePen;
                    }
                }
                // A pen made for this segment alone is released when the segment is done.
                using var segmentPen = segmentDrawPen == linePen ? null : segmentDrawPen;
                
                var startX = (float)TraceGraphHelpers.PointXValue(curSegment.start.X, displayRange);
                var startY = (float)TraceGraphHelpers.PointYValue(curSegment.start.Y, displayRange);
                var endX = (float)TraceGraphHelpers.PointXValue(curSegment.end.X, displayRange);
                var endY = (float)TraceGraphHelpers.PointYValue(curSegment.end.Y, displayRange);

                // Skips a segment only when both ends lie beyond the same edge; one that crosses
                // the view with both ends outside is still drawn.
                if ((startX < 0 && endX < 0) || (startX > size.Width && endX > size.Width) ||
                    (startY < 0 && endY < 0) || (startY > size.Height && endY > size.Height))
                {
                    continue;
                }
                // The float casts can yield NaN or infinity from the mapping; such segments are
                // dropped instead of drawn.
                if (double.IsNaN(startX) || double.IsInfinity(startX) ||
                    double.IsNaN(startY) || double.IsInfinity(startY) ||
                    double.IsNaN(endX) || double.IsInfinity(endX) ||
                    double.IsNaN(endY) || double.IsInfinity(endY))
                {
                    continue;
                }
                g.DrawLine(segmentDrawPen, startX, startY, endX, endY);
                
            }

            if (DrawPoints)
            {
                double pointRadius = PointRadius;
                foreach (var point in this.TraceData.PointSets.Where((pointSet) => pointSet.IsVisible).SelectMany((pointSet) => pointSet.Points))
                {
                    // Asks the dividers in the same priority order as the lines; a point no
                    // divider claims is drawn with linePen, not its set's Color.
                    var pointDrawPen = dividerObjects.Select((divider) => divider.HandlePoint(point)).Where((p) => p != null).FirstOrDefault();
                    if (pointDrawPen == null) {
                        pointDrawPen = linePen;
                    }
                    using var pointPen = pointDrawPen == linePen ? null : pointDrawPen;
                    // The circle is centred on the point's pixel position.
                    var pointX = TraceGraphHelpers.PointXValue(point.X, displayRange);
                    var pointY = TraceGraphHelpers.PointYValue(point.Y, displayRange);
                    g.DrawEllipse(pointDrawPen, (float)(pointX - pointRadius), (float)(pointY - pointRadius), (float)(pointRadius * 2), (float)(pointRadius * 2));
                }
            }

            if (ShowMarkers)
            {
                foreach (var marker in this.TraceData.Markers)
                {
                    if (!marker.Enabled)
                    {
                        continue;
                    }
                    var markerX = (float)TraceGraphHelpers.PointXValue(marker.Value, displayRange);
                    // Markers outside the canvas width or with a non-finite pixel position are not
                    // drawn; each drawn one spans the full height.
                    if (markerX < 0 || markerX > size.Width || double.IsNaN(markerX) || double.IsInfinity(markerX))
                    {
                        continue;
                    }
                    using var markerPen = new Pen(marker.Color, 1);
                    g.DrawLine(markerPen, markerX, 0, markerX, size.Height);
                }
            }

            if (ShowLimitLines)
            {
                foreach (var limitLine in this.TraceData.LimitLines)
                {
                    if (!limitLine.Enabled)
                    {
                        continue;
                    }
                    var limitLineY = (float)TraceGraphHelpers.PointYValue(limitLine.Value, displayRange);
                    // Limit lines outside the canvas height or non-finite are skipped; each drawn
                    // one spans the full width.
                    if (limitLineY < 0 || limitLineY > size.Height || double.IsNaN(limitLineY) || double.IsInfinity(limitLineY))
                    {
                        continue;
                    }
                    using var limitLinePen = new Pen(limitLine.Color, 1);
                    g.DrawLine(limitLinePen, 0, limitLineY, size.Width, limitLineY);
                }
            }
        }

        /// <summary>
        /// The label providers give data values for the available width and height; each is mapped
        /// to a pixel and drawn as a full-length line under the traces.
        /// </summary>
        private void PaintGridLines(Graphics g, DisplayRange displayRange)
        {
            if (this.ShowGridLines)
            {
                foreach (var vert in this.TraceData.XLabels.XLabels(this.TraceData, displayRange.Size.Width))
                {
                    double x = TraceGraphHelpers.PointXValue(vert, displayRange);
                    if (double.IsNaN(x) || double.IsInfinity(x))
                    {
                        continue;
                    }
                    g.DrawLine(gridLinePen, (float)x, 0, (float)x, displayRange.Size.Height);
                }
                foreach (var horz in this.TraceData.YLabels.YLabels(this.TraceData, displayRange.Size.Height))
                {
                    double y = TraceGraphHelpers.PointYValue(horz, displayRange);
                    if (double.IsNaN(y) || double.IsInfinity(y))
                    {
                        continue;
                    }
                    g.DrawLine(gridLinePen, 0, (float)y, displayRange.Size.Width, (float)y);
                }
            }
        }

        /// <summary>
        /// Set by OnMouseDown, used by OnMouseMove and cleared by OnMouseUp; null means no drag is
        /// in progress.
        /// </summary>
        ILineMover currentLineMover;

        /// <summary>
        /// Only the primary button starts a drag. Pressing away from any object, on a point set, or
        /// on a type whose moving is disabled leaves no mover.
        /// </summary>
        public void OnMouseDown(MouseEventArgs e, Size size)
        {
            if (e.Buttons != MouseButtons.Primary)
            {
                return;
            }
            var graphObject = FindGraphObject(e.Location, size);
            this.currentLineMover = graphObject == null ? null : graphObject.Visit(new LineMoverFactory(this.EnableMoveMarker, this.EnableMoveLimitLine));
        }

        interface ILineMover
        {
            void UpdatePosition(PointF point, DisplayRange displayRange);
        }

        class MarkerLineMover : ILineMover
        {
            readonly Marker marker;
            public MarkerLineMover(Marker marker)
            {
                this.marker = marker;
            }

            /// <summary>
            /// Positions outside [0, width) are ignored, so when the pointer leaves the area the
            /// value stays at its last in-range position.
            /// </summary>
            public void UpdatePosition(PointF point, DisplayRange displayRange)
            {
                if (point.X >= 0 && point.X < displayRange.Size.Width)
                {
                    marker.Value = TraceGraphHelpers.ValueFromPointX(point.X, displayRange);
                }
            }
        }

        class LimitLineMover : ILineMover
        {
            readonly LimitLine limitLine;
            public LimitLineMover(LimitLine limitLine)
            {
                this.limitLine = limitLine;
            }

            public void UpdatePosition(PointF point, DisplayRange displayRange)
            {
                if (point.Y >= 0 && point.Y < displayRange.Size.Height)
                {
                    // Converts the pixel row back to a data value, the inverse of the mapping used
                    // when painting.
                    limitLine.Value = TraceGraphHelpers.ValueFromPointY(point.Y, displayRange);
                }
            }
        }

        /// <summary>
        /// A marker or limit line gets a mover only while moving it is enabled.
        /// </summary>
        class LineMoverFactory : IGraphObjectVisitor<ILineMover>
        {
            readonly bool enableMoveMarker;
            readonly bool enableMoveLimitLine;
            public LineMoverFactory(bool enableMoveMarker, bool enableMoveLimitLine)
            {
                this.enableMoveMarker = enableMoveMarker;
                this.enableMoveLimitLine = enableMoveLimitLine;
            }

            public ILineMover VisitMarker(Marker marker)
            {
                return enableMoveMarker ? new MarkerLineMover(marker) : null;
            }

            public ILineMover VisitLimitLine(LimitLine limitLine)
            {
                return enableMoveLimitLine ? new LimitLineMover(limitLine) : null;
            }

            public ILineMover VisitPointSet(PointSet pointSet)
            {
                return null;
            }
        }

        /// <summary>
        /// MarkerMoved is raised after every update while a mover is held, for limit lines as well
        /// as markers, and even when the pointer is out of range and nothing changed.
        /// </summary>
        public void OnMouseMove(MouseEventArgs e, Size size)
        {
            if (this.currentLineMover != null)
            {
                this.currentLineMover.UpdatePosition(e.Location, CurrentDisplayRange(size));
                var handler = MarkerMoved;
                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Only releasing the primary button ends the drag; other buttons leave it running.
        /// </summary>
        public void OnMouseUp(MouseEventArgs e, Size size)
        {
            if (e.Buttons != MouseButtons.Primary)
            {
                return;
            }
            this.currentLineMover = null;
        }

        /// <summary>
        /// Measured in pixels, since the distance visitor works on mapped pixel coordinates.
        /// </summary>
        const double distanceThreshold = 5;

        /// <summary>
        /// Yields enabled markers, then enabled limit lines, then visible point sets, and
        /// FindGraphObject breaks distance ties by this order. Being an iterator in a struct, it
        /// works on a copy of the model taken when it is called.
        /// </summary>
        private IEnumerable<IGraphObject> AllGraphObjectsInternal()
        {
            if (this.ShowMarkers) {
                foreach (var marker in TraceData.Markers) {
                    if (marker.Enabled)
                    {
                        yield return marker;
                    }
                }
            }
            if (this.ShowLimitLines) {
                foreach (var limitLine in TraceData.LimitLines) {
                    if (limitLine.Enabled)
                    {
                        yield return limitLine;
                    }
                }
            }
            foreach (var pointSet in TraceData.PointSets) {
                if (pointSet.IsVisible)
                {
                    yield return pointSet;
                }
            }
        }

        public IEnumerable<IGraphObject> AllGraphObjects {
            get
            {
                return AllGraphObjectsInternal();
            }
        }

        /// <summary>
        /// Example: a marker 3 px away and a point set 2 px away select the point set. On equal
        /// distances the earlier object in AllGraphObjects wins, and a NaN distance fails the
        /// threshold test and is never picked.
        /// </summary>
        public IGraphObject FindGraphObject(PointF point, Size size)
        {
            var range = this.CurrentDisplayRange(size);
            var distanceVisitor = new GraphObjectDistanceVisitor(point, range);
            var nearestItem =
                from graphObject in AllGraphObjects
                select new { graphObject, distance = graphObject.Visit(distanceVisitor) }
                into e
                where e.distance <= distanceThreshold
                orderby e.distance
                select e.graphObject;

            return nearestItem.FirstOrDefault();
        }

        class GraphObjectDistanceVisitor : IGraphObjectVisitor<double>
        {
            readonly PointF point;
            readonly DisplayRange displayRange;

            public GraphObjectDistanceVisitor(PointF point, DisplayRange displayRange)
            {
                this.point = point;
                this.displayRange = displayRange;
            }

            /// <summary>
            /// Only the horizontal gap counts, as a marker line spans the whole height.
            /// </summary>
            public double VisitMarker(Marker marker)
            {
                double markerX = TraceGraphHelpers.PointXValue(marker.Value, displayRange);
                return Math.Abs(point.X - markerX);
            }

            /// <summary>
            /// Only the vertical gap counts, as a limit line spans the whole width.
            /// </summary>
            public double VisitLimitLine(LimitLine limitLine)
            {
                double limitY = TraceGraphHelpers.PointYValue(limitLine.Value, displayRange);
                return Math.Abs(point.Y - limitY);
            }

            private static double PointsDistance(DataPoint p1, DataPoint p2)
            {
                double xDiff = p2.X - p1.X;
                double yDiff = p2.Y - p1.Y;
                return Math.Sqrt((xDiff) * (xDiff) + (yDiff) * (yDiff));
            }

            private static double Distance(double x1, double y1, double x2, double y2)
            {
                double xDiff = x2 - x1;
                double yDiff = y2 - y1;
                return Math.Sqrt((xDiff) * (xDiff) + (yDiff) * (yDiff));
            }

            /// <summary>
            /// For each segment the perpendicular distance is used when intersectX lies between x1
            /// and x2. Otherwise it is the distance to the start point when intersectX is left of
            /// x1, and to the end point when it is right of it.
            /// </summary>
            public double VisitPointSet(PointSet pointSet)
            {
                var nearestItems =
                    from lineSegment in CreateLineSegments(pointSet)
                    let x1 = TraceGraphHelpers.PointXValue(lineSegment.start.X, displayRange)
                    let y1 = TraceGraphHelpers.PointYValue(lineSegment.start.Y, displayRange)
                    let x2 = TraceGraphHelpers.PointXValue(lineSegment.end.X, displayRange)
                    let y2 = TraceGraphHelpers.PointYValue(lineSegment.end.Y, displayRange)
                    let lineLength = Distance(x1, y1, x2, y2) // calculating the distance between the two endpoints of the segment
                    let lineDistance = Math.Abs((y2 - y1) * point.X - (x2 - x1) * point.Y + x2 * y1 - y2 * x1) / lineLength // the distance between point P and the line defined by the two endpoints of the segment
                    let intersectX = point.X - lineDistance * Math.Sin(Math.PI / 2 + Math.Atan2(y2 - y1, x2 - x1)) // the x coord. of the intersection of segment and the line defined by P and perpendicular to the line defined by the two endpoints of the segment
                    let distance =
                        intersectX >= x1 && intersectX <= x2 ?
                            lineDistance :
                            intersectX < x1 ? 
                                Distance(x1, y1, point.X, point.Y) :
                                Distance(x2, y2, point.X, point.Y)
                    orderby distance
                    select distance;

                // Yields the smallest distance over all segments. A set with fewer than two points
                // has no segments and is never near.
                return nearestItems.DefaultIfEmpty(double.PositiveInfinity).First();
            }
        }

        /// <summary>
        /// Brush and pens are shared by reference, but LineColor is assigned after linePen, so the
        /// copy ends up with a new width-1 pen of the same colour. MarkerMoved subscribers and any
        /// drag in progress are not carried over.
        /// </summary>
        public TraceGraphModel Copy()
        {
            return new TraceGraphModel
            {
                brush = this.brush,
                linePen = this.linePen,
                gridLinePen = this.gridLinePen,
                TraceData = this.TraceData.Copy(),
                DrawPoints = this.DrawPoints,
                PointRadius = this.PointRadius,
                LineColor = this.LineColor,
                ShowMarkers = this.ShowMarkers,
                ShowLimitLines = this.ShowLimitLines,
                ShowGridLines = this.ShowGridLines,
                EnableMoveMarker = this.EnableMoveMarker,
                EnableMoveLimitLine = this.EnableMoveLimitLine,
            };
        }
        
        bool drawPoints;
        double pointRadius;
        public bool DrawPoints { get { return this.drawPoints; } set { this.drawPoints = value; } }
        public double PointRadius { get { return this.pointRadius; } set { this.pointRadius = value; } }
        public event EventHandler<EventArgs> MarkerMoved;
        /// <summary>
        /// The setter always builds a width-1 pen, so any other width set through the constructor's
        /// linePen is lost.
        /// </summary>
        public Color LineColor { get { return this.linePen.Color; } set { this.linePen = new Pen(value, 1); } }
        bool showMarkers;
        public bool ShowMarkers { get { return this.showMarkers; } set { this.showMarkers = value; } }
        bool showLimitLines;
        public bool ShowLimitLines { get { return this.showLimitLines; } set { this.showLimitLines = value; } }
        bool showGridLines;
        public bool ShowGridLines { get { return this.showGridLines; } set { this.showGridLines = value; } }
        bool enableMoveMarker;
        /// <summary>
        /// Read only when OnMouseDown builds a mover; changing it during a drag does not stop the
        /// mover already held.
        /// </summary>
        public bool EnableMoveMarker { get { return enableMoveMarker; } set { enableMoveMarker = value; } }
        bool enableMoveLimitLine;
        public bool EnableMoveLimitLine { get { return enableMoveLimitLine; } set { enableMoveLimitLine = value; } }
    }
}
