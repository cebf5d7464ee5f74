using System.Linq;
using HtmlAgilityPack;

namespace SiteHawkPCTool.Reports
{
    public static class HtmlStripper
    {
        /// <summary>
        /// Removes every element that carries the data-report-exclude attribute, with its content.
        /// </summary>
        public static void StripExcludedHtml(HtmlDocument document)
        {
            foreach (var node in document.DocumentNode.Descendants().Where(node => node.Attributes.Contains("data-report-exclude")).ToList())
            {
                node.Remove();
            }
        }
    }
}
