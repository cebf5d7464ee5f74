/*
 * Parses three HTML color strings, such as "#FF0000" or a named color, into list colors once in
 * the constructor; the properties are read-only afterwards.
 */
using System.Drawing;

namespace SiteHawkPCTool.Reports.JSApi
{
    public sealed class JSApiListColors
    {
        public JSApiListColors(string mainColor, string altColor, string textColor)
        {
            MainColor = ColorTranslator.FromHtml(mainColor);
            AltColor = ColorTranslator.FromHtml(altColor);
            TextColor = ColorTranslator.FromHtml(textColor);
        }

        public Color MainColor { get; }

        public Color AltColor { get; }

        public Color TextColor { get; }
    }
}
