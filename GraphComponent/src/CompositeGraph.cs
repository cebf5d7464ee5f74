/*
 * Draws a trace graph as one control: a TraceGraphModel paints the plot area, and the margins
 * around it hold the axis labels and captions. Draw paints the background, then runs the model in
 * a shifted and clipped space so the model sees the plot area at (0, 0). It then places each label
 * by mapping its value through the display range. Mouse events and hit tests are shifted by
 * PlotOrigin and passed on with the plot size, so the model works only in plot coordinates. The
 * display flags and TraceData live in the model and are only passed through here.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

namespace GraphComponent
{
    /// <summary>
    /// A trace graph with its caption, axis captions and axis labels. The plot area is a
    /// TraceGraphModel; around it YAxisLabelsWidth is kept on the left, XAxisLabelsHeight below,
    /// TopPadding above and RightPadding on the right.
    /// </summary>
    public class CompositeGraph : Drawable
    {
        /// <summary>
        /// Made in the constructor; it holds the trace data and the show flags that the properties
        /// below pass through.
        /// </summary>
        private TraceGraphModel model;
        private readonly Font labelFont;
        private readonly Font captionFont;
        private readonly Font axisCaptionFont;
        /// <summary>
        /// One brush for every label and caption.
        /// </summary>
        private readonly SolidBrush textBrush = new SolidBrush(Colors.Black);

        public CompositeGraph(float labelFontSize, float captionFontSize, float axisCaptionFontSize)
        {
            labelFont = new Font(SystemFont.Default, labelFontSize);
            captionFont = new Font(SystemFont.Default, captionFontSize);
            axisCaptionFont = new Font(SystemFont.Default, axisCaptionFontSize);

            // The model draws with these brushes and pens, while the margins here take the
            // control's BackgroundColor instead.
            model = new TraceGraphModel(new SolidBrush(Colors.White), new Pen(Colors.Black, 1), new Pen(Colors.LightGrey, 1));
            // Without this handler, a moved marker would not reach MarkerMoved subscribers and the
            // control would not repaint.
            model.MarkerMoved += Model_MarkerMoved;
        }

        /// <summary>
        /// The margins are in pixels, and all four start at 0, so the plot then fills the control.
        /// </summary>
        public int YAxisLabelsWidth { get; set; }

        public int XAxisLabelsHeight { get; set; }

        public int TopPadding { get; set; }

        public int RightPadding { get; set; }

        public bool RotateYAxisCaption { get; set; }

        public bool ShowMarkers
        {
            get { return model.ShowMarkers; }
            set { model.ShowMarkers = value; }
        }

        public bool ShowLimitLines
        {
            get { return model.ShowLimitLines; }
            set { model.ShowLimitLines = value; }
        }

        public bool ShowGridLines
        {
            get { return model.ShowGridLines; }
            set { model.ShowGridLines = value; }
        }

        public TraceData TraceData
        {
            get { return model.TraceData; }
            set { model.TraceData = value; }
        }

        public event EventHandler<EventArgs> MarkerMoved;

        /// <summary>
        /// The event is raised again with this control as sender, and Invalidate repaints the whole
        /// control, margins included.
        /// </summary>
        private void Model_MarkerMoved(object sender, EventArgs e)
        {
            MarkerMoved?.Invoke(this, e);
            Invalidate();
        }

        /// <summary>
        /// The top-left corner of the plot area, in control coordinates.
        /// </summary>
        private Point PlotOrigin
        {
            get { return new Point(YAxisLabelsWidth, TopPadding); }
        }

        /// <summary>
        /// Each side is clamped to at least 1, so the model never gets a zero or negative size. For
        /// example, a control 100 wide with margins of 60 and 50 gives width 1, not -10.
        /// </summary>
        private Size PlotSize(Size size)
        {
            return new Size(Math.Max(1, size.Width - YAxisLabelsWidth - RightPadding),
                Math.Max(1, size.Height - TopPadding - XAxisLabelsHeight));
        }

        /// <summary>
        /// Nearest marker, limit line or trace within a few pixels of a point given in control
        /// coordinates, or null.
        /// </summary>
        public IGraphObject FindGraphObject(PointF point)
        {
            // Subtracting PlotOrigin turns the point into plot coordinates, the space the model
            // searches in.
            return model.FindGraphObject(point - PlotOrigin, PlotSize(Size));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Uses the control's own Size; callers that paint to a bitmap pass their own size to
            // Draw instead.
            Draw(e.Graphics, Size);
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints the whole graph at the given size, on screen or on a bitmap.
        /// </summary>
        public void Draw(Graphics g, Size size)
        {
            var plotSize = PlotSize(size);
            var origin = PlotOrigin;
            var traceData = TraceData;

            // The whole area is filled first, and the model then paints the plot area over it.
            g.FillRectangle(BackgroundColor, 0, 0, size.Width, size.Height);

            // The translation and clip let the model draw from (0, 0) without spilling into the
            // margins. Both are undone before the labels, which are placed in control coordinates.
            g.SaveTransform();
            g.TranslateTransform(origin.X, origin.Y);
            g.SetClip(new RectangleF(0, 0, plotSize.Width, plotSize.Height));
            model.OnPaint(g, plotSize);
            g.ResetClip();
            g.RestoreTransform();

            var range = traceData.CurrentDisplayRange(plotSize);
            // An X label that would run into the one before it is left out.
            float lastLabelEnd = float.MinValue;
            // The labels are asked for with the plot width, which AutoLabelsXAxis uses to limit
            // how many it gives.
            foreach (var value in traceData.XLabels.XLabels(traceData, plotSize.Width))
            {
                var x = TraceGraphHelpers.PointXValue(value, range);
                // NaN positions and positions outside the plot are skipped; at the left edge half
                // a pixel of rounding is let through.
                if (double.IsNaN(x) || x < -0.5 || x > plotSize.Width)
                {
                    continue;
                }
                var text = FormatLabel(traceData.XLabelFormatter, traceData, value);
                var textSize = g.MeasureString(labelFont, text);
                // The label is centred under its value. With origin.X = 60, x = 100 and a text 30
                // wide, it starts at 145, and lastLabelEnd becomes 179, so the next label must
                // start at 179 or later.
                var labelStart = origin.X + (float)x - textSize.Width / 2;
                if (labelStart < lastLabelEnd)
                {
                    continue;
                }
                lastLabelEnd = labelStart + textSize.Width + 4;
                g.DrawText(labelFont, textBrush, labelStart, origin.Y + plotSize.Height + 2, text);
            }
            foreach (var value in traceData.YLabels.YLabels(traceData, plotSize.Height))
            {
                var y = TraceGraphHelpers.PointYValue(value, range);
                if (double.IsNaN(y) || y < -0.5 || y > plotSize.Height)
                {
                    continue;
                }
                var text = FormatLabel(traceData.YLabelFormatter, traceData, value);
                var textSize = g.MeasureString(labelFont, text);
                // The label is right-aligned 4 pixels left of the plot and centred vertically on
                // its value.
                g.DrawText(labelFont, textBrush, origin.X - textSize.Width - 4, origin.Y + (float)y - textSize.Height / 2, text);
            }

            var captionSize = g.MeasureString(captionFont, traceData.Caption);
            // The caption is centred over the plot and vertically within TopPadding, held at 0
            // when it is taller than the padding.
            g.DrawText(captionFont, textBrush, origin.X + (plotSize.Width - captionSize.Width) / 2, Math.Max(0, (origin.Y - captionSize.Height) / 2), traceData.Caption);

            var xCaptionSize = g.MeasureString(axisCaptionFont, traceData.XAxisCaption);
            // The X caption sits 2 pixels above the bottom edge, centred under the plot.
            g.DrawText(axisCaptionFont, textBrush, origin.X + (plotSize.Width - xCaptionSize.Width) / 2, size.Height - xCaptionSize.Height - 2, traceData.XAxisCaption);

            var yCaptionSize = g.MeasureString(axisCaptionFont, traceData.YAxisCaption);
            if (RotateYAxisCaption)
            {
                // Turned a quarter to the left, it reads upward along the left edge.
                g.SaveTransform();
                // Moving down by half the text width past the plot's middle centres the
                // upward-running text on the plot's height.
                g.TranslateTransform(2, origin.Y + (plotSize.Height + yCaptionSize.Width) / 2);
                g.RotateTransform(-90);
                g.DrawText(axisCaptionFont, textBrush, 0, 0, traceData.YAxisCaption);
                g.RestoreTransform();
            }
            else
            {
                // Unrotated, the caption sits just above the plot's top edge at the left, held at
                // 0 when TopPadding is too small.
                g.DrawText(axisCaptionFont, textBrush, 2, Math.Max(0, origin.Y - yCaptionSize.Height), traceData.YAxisCaption);
            }
        }

        private static string FormatLabel(ILabelFormatter formatter, TraceData traceData, double value)
        {
            // With no formatter, G5 gives five significant digits. For example, 123456.7 becomes
            // "1.2346E+05".
            return formatter == null ? value.ToString("G5") : formatter.FormatDouble(traceData, value);
        }

        private MouseEventArgs ToPlotArea(MouseEventArgs e)
        {
            // Only Location is moved into plot coordinates; buttons, modifiers, wheel delta and
            // pressure are kept.
            return new MouseEventArgs(e.Buttons, e.Modifiers, e.Location - PlotOrigin, e.Delta, e.Pressure);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The model handles the event first, and the base call then raises the control's own
            // event.
            model.OnMouseDown(ToPlotArea(e), PlotSize(Size));
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            model.OnMouseMove(ToPlotArea(e), PlotSize(Size));
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            model.OnMouseUp(ToPlotArea(e), PlotSize(Size));
            base.OnMouseUp(e);
        }
    }
}
