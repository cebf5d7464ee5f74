/*
 * Builds a graph color provider from a script-side colors object and answers color lookups by
 * index. Create reads the list colors plus three arrays of HTML color strings through the JS
 * layer, converting each entry with ColorTranslator.FromHtml, and the values stay fixed after
 * construction. Index lookups wrap around each array's length, and an empty array falls back to
 * the list text color.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SiteHawkPCTool.Reports.JSApi
{
    public sealed class JSApiColors : SiteHawkPCTool.Data.IGraphColorProvider
    {
        public JSApiColors(JSApiListColors listColors, IReadOnlyList<Color> markerColors,
            IReadOnlyList<Color> limitLineColors, IReadOnlyList<Color> traceColors)
        {
            ListColors = listColors;
            MarkerColors = markerColors;
            LimitLineColors = limitLineColors;
            TraceColors = traceColors;
        }

        private JSApiListColors ListColors { get; }
        private IReadOnlyList<Color> MarkerColors { get; }
        private IReadOnlyList<Color> LimitLineColors { get; }
        private IReadOnlyList<Color> TraceColors { get; }

        /// <summary>
        /// Both arguments are late-bound: colors must carry listColors, markerColors,
        /// limitLineColors and traceColors members, and jsLayer is used to read each array element.
        /// </summary>
        public static JSApiColors Create(dynamic jsLayer, dynamic colors)
        {
            return new JSApiColors(listColors: CreateListColors(colors.listColors),
                markerColors: CreateColorArray(jsLayer, colors.markerColors),
                limitLineColors: CreateColorArray(jsLayer, colors.limitLineColors),
                traceColors: CreateColorArray(jsLayer, colors.traceColors));
        }

        private static JSApiListColors CreateListColors(dynamic listColors)
        {
            return new JSApiListColors(mainColor: listColors.mainColor,
                altColor: listColors.altColor, textColor: listColors.textColor);
        }

        private static IReadOnlyList<Color> CreateColorArray(object jsLayer, object colors)
        {
            // Each element is cast to string, so a non-string entry throws InvalidCastException
            // here rather than at lookup time.
            return JSArrayConverter.FromJSArray(jsLayer, colors).Cast<string>().Select(ColorTranslator.FromHtml).ToList();
        }

        public Color ListMainColor => ListColors.MainColor;

        public Color ListAltColor => ListColors.AltColor;

        public Color ListTextColor => ListColors.TextColor;

        /// <summary>
        /// Example: with three marker colors, index 4 picks entry 1 (4 % 3); the limit line and
        /// trace lookups below follow the same rule.
        /// </summary>
        public Color MarkerColorForIndex(int i)
        {
            if (MarkerColors.Count > 0)
                return MarkerColors[i % MarkerColors.Count];

            return ListTextColor;
        }

        public Color LimitLineColorForIndex(int i)
        {
            if (LimitLineColors.Count > 0)
                return LimitLineColors[i % LimitLineColors.Count];

            return ListTextColor;
        }

        public Color TraceColorForIndex(int i)
        {
            if (TraceColors.Count > 0)
                return TraceColors[i % TraceColors.Count];

            return ListTextColor;
        }
    }
}
