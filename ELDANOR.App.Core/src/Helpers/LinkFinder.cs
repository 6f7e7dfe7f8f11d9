/*
 * Pulls anchor elements out of HTML into LinkItem values that hold the href and the visible text,
 * in document order and with duplicates kept. LinkItemComparer lets callers compare or
 * de-duplicate items by both fields.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ELDANOR.App.Core.Helpers
{
    public static class LinkFinder
    {
        public struct LinkItem
        {
            public string Href;
            public string Text;

            public override string ToString()
            {
                return Href + "\n\t" + Text;
            }
        }

        public class LinkItemComparer : IEqualityComparer<LinkItem>
        {
            public bool Equals(LinkItem x, LinkItem y)
            {
                return x.Href == y.Href && x.Text == y.Text;
            }

            public int GetHashCode(LinkItem obj)
            {
                // Uses the struct's own hash; items this comparer calls equal have equal fields,
                // so their hashes agree.
                return obj.GetHashCode();
            }
        }

        public static List<LinkItem> Find(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return new List<LinkItem>();
            }

            var list = new List<LinkItem>();

            // The pattern is non-greedy with Singleline, so each match ends at the first closing
            // tag and may span several lines.
            foreach (Match m in Regex.Matches(html, @"(<a.*?>.*?</a>)", RegexOptions.Singleline))
            {
                var value = m.Groups[1].Value;
                var item = new LinkItem();

                var hrefMatch = Regex.Match(value, @"href=\""(.*?)\""", RegexOptions.Singleline);
                // Only a double-quoted href value is captured; otherwise Href stays null.
                if (hrefMatch.Success)
                {
                    item.Href = hrefMatch.Groups[1].Value;
                }

                // Tags are stripped together with the whitespace around them, so <a href="x">Go
                // <b>now</b></a> gives the Text "Gonow".
                var t = Regex.Replace(value, @"\s*<.*?>\s*", "", RegexOptions.Singleline);
                item.Text = t;

                list.Add(item);
            }

            return list;
        }
    }
}
