/*
 * Converts an HTML fragment to plain text. Paragraph starts and line breaks become newlines, every
 * other tag and each &nbsp; is removed, and the result is trimmed. Null or empty input gives an
 * empty string.
 */
using System;
using System.Text.RegularExpressions;

namespace ELDANOR.App.Core.Helpers
{
    public static class HtmlHelper
    {
        public static string ReplaceHtml(string html)
        {
            if (String.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            string NormalNewline = Environment.NewLine;
            string SpecialHTMLSpaceCharacter = string.Empty;

            html = html.Replace("<p>", NormalNewline);
            html = html.Replace("</p>", SpecialHTMLSpaceCharacter);
            html = html.Replace("<br />", NormalNewline);
            html = html.Replace("<br/>", NormalNewline);
            html = html.Replace("<br>", NormalNewline);
            // For example, "<p>Hi&nbsp;there</p>" becomes a newline plus "Hithere", which trims to
            // "Hithere".
            html = Regex.Replace(html, "<[^>]+>|&nbsp;", SpecialHTMLSpaceCharacter).Trim();

            return html;
        }
    }
}
