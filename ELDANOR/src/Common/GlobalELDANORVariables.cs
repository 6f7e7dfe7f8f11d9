/*
 * Wraps plain URLs in text in HTML anchor tags, and defines an error record that serializes to
 * XML.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace ELDANOR.Common
{
    public static class GlobalELDANORVariables
    {
        /// <summary>
        /// The lookbehinds and the negative lookahead skip URLs that are already inside anchors.
        /// The final lookahead matches only where the rest of the text holds quotes as whole
        /// href="..." pairs.
        /// </summary>
        public const string FindURLs = @"((?>(((?<!>)http(s)?://)|((?<!>http(s)?://)www\.)|((?<!>)www\.))([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?)(?!</a>))(?=(?:(href=[^""]*""[^""]*"")*[^""]*)$)";
        public static String ConvertLinksToHref(String str)
        {
            var myRegex = new Regex(FindURLs, RegexOptions.IgnoreCase);
            var matches = myRegex.Matches(str);
            // Match indexes refer to the original string, so offset keeps track of how much
            // earlier replacements have lengthened it.
            var offset = 0;

            foreach (Match match in matches)
            {
                var link = match.Value;
                if (!link.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) && !link.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
                {
                    link = "http://" + link;
                }
                var href = "<a href=\"" + link + "\" target=\"_blank\">" + match.Value + "</a>";
                str = str.Remove(offset + match.Index, match.Length);
                str = str.Insert(offset + match.Index, href);
                offset = offset + href.Length - match.Length;


            }

            return str;

        }
    }

    [XmlRoot("Error", IsNullable = true)]
    public class AppCodeError
    {
        public int ErrorNumber;
        public string ErrorText = "";

        private AppCodeError()
        {
        }

        /// <summary>
        /// The optional _ErrorText defaults to an empty string, so ErrorText is null only if null
        /// is passed.
        /// </summary>
        public AppCodeError(int _ErrorNumber, string _ErrorText = "")
        {
            ErrorNumber = _ErrorNumber;
            ErrorText = _ErrorText;
        }
    }
}
