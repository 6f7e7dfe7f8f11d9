using System;
using System.Linq;
using System.Text.RegularExpressions;
using ELDANOR.App.Core.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Controls
{
    /// <summary>
    /// A Label whose web addresses can be opened: a tap opens the address in the text, or, when
    /// the text holds several, the one the user picks from a list. Text without an address
    /// ignores taps.
    /// </summary>
    public class LinkLabel : Label
    {
        /// <summary>
        /// An address starts with http://, https:// or www. and runs to the next white space or
        /// angle bracket.
        /// </summary>
        private static readonly Regex LinkPattern = new Regex(@"(https?://|www\.)[^\s<>""]+", RegexOptions.IgnoreCase);

        public LinkLabel()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += LinkLabel_Tapped;
            GestureRecognizers.Add(tap);
        }

        private async void LinkLabel_Tapped(object sender, EventArgs e)
        {
            // Punctuation that ends a sentence is not part of the address.
            var links = LinkPattern.Matches(Text ?? string.Empty)
                .Cast<Match>()
                .Select(m => m.Value.TrimEnd('.', ',', ';', ':', '!', '?', ')'))
                .Distinct()
                .ToArray();

            if (links.Length == 0)
            {
                return;
            }

            var link = links[0];
            if (links.Length > 1)
            {
                // A cancelled choice returns the cancel text, which is no address.
                var cancel = Translator.Instance.GetText("Cancel");
                link = await Application.Current.MainPage.DisplayActionSheet(null, cancel, null, links);
                if (!links.Contains(link))
                {
                    return;
                }
            }

            // "www." addresses have no scheme, which a Uri needs.
            if (!link.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                link = "http://" + link;
            }

            await Launcher.OpenAsync(new Uri(link));
        }
    }
}
