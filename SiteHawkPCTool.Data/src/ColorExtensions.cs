/*
 * Converts a System.Drawing color to an Eto color by passing its packed ARGB value through
 * unchanged.
 */
using System.Drawing;

using Eto.Drawing;

namespace SiteHawkPCTool.Data
{
    public static class ColorExtensions
    {
        public static Eto.Drawing.Color ToEtoColor(this System.Drawing.Color color)
        {
            return Eto.Drawing.Color.FromArgb(color.ToArgb());
        }
    }
}
