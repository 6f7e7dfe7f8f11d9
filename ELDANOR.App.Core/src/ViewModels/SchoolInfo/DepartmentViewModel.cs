/*
 * Presents one department both as a school-info detail page and as a selectable list entry. Init
 * stores the department and turns its contact fields into an ordered array of tappable cells, each
 * pairing an icon and text with a tel:, mailto:, map-search or web link. The Address and Twitter
 * properties reshape raw fields before they reach the cells. Init must run before any other member
 * is read, because the properties read the stored item directly.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.Data.Models.SchoolInformation;
using ELDANOR.App.Core.Resources.JsonParse;

namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
    public class DepartmentViewModel : SchoolInfoDetailsViewModel, ISchoolInfoItem
    {
        private DepartmentItem item;
        private readonly ITranslator textSource;
        /// <summary>
        /// Stays null when the department has no contact data at all, so Cells returns null rather
        /// than an empty array.
        /// </summary>
        private SchoolInfoDetailCell[] cells;

        public DepartmentViewModel(ITranslator textSource)
        {
            this.textSource = textSource;
        }

        /// <summary>
        /// Cells are appended in a fixed order (phone, email, address, Facebook, Twitter), and each
        /// appears only when its source value is present; the array is built once here, so later
        /// reads of Cells return this same snapshot.
        /// </summary>
        public void Init(DepartmentItem department)
        {
            item = department;

            var cells = new List<SchoolInfoDetailCell>();

            if (!StringHelper.IsNullOrEmpty(this.PhoneNumber))
            {
                cells.Add(new SchoolInfoDetailCell
                {
                    Icon = "phone.png",
                    Text = PhoneNumber,
                    Uri = "tel:" + this.PhoneNumber,
                });
            }

            if (!StringHelper.IsNullOrEmpty(this.Email))
            {
                cells.Add(new SchoolInfoDetailCell
                {
                    Icon = "email.png",
                    Text = this.Email,
                    Uri = "mailto:" + this.Email,
                });
            }

            // HasAddress requires a street plus a postal code or city, which keeps an address made
            // of a street and a bare line break out of the cells.
            if (this.HasAddress)
            {
                // Line breaks become spaces and spaces become %20 for the query string, e.g. "Main
                // St 1", a line break and "1234 Town" give Main%20St%201%201234%20Town.
                var qAddress = this.Address.Replace(Environment.NewLine, " ").Replace(" ", "%20");
                cells.Add(new SchoolInfoDetailCell
                {
                    Icon = "location.png",
                    Text = this.Address,
                    Uri = $"https://www.google.com/maps/search/?api=1&query={qAddress}",
                });
            }

            if (!StringHelper.IsNullOrEmpty(this.Facebook))
            {
                cells.Add(new SchoolInfoDetailCell
                {
                    Icon = "facebook.png",
                    Text = textSource.GetText("Facebook"),
                    Uri = this.Facebook,
                });
            }

            // The label shows the @-prefixed handle while the link is rebuilt from the bare parsed
            // handle.
            if (!StringHelper.IsNullOrEmpty(this.FullTwitterHandle))
            {
                cells.Add(new SchoolInfoDetailCell
                {
                    Icon = "twitter.png",
                    Text = this.FullTwitterHandle,
                    Uri = this.GetTwitterUrl()
                });
            }

            this.cells = cells.Any() ? cells.ToArray() : null;
        }

        public override string Title => item.Name;
        public override string Icon { get; } = null;
        public override string ImageUrl => item.ImageUrlLarge ?? item.ImageUrlSmall;

        public override string Description => HtmlHelper.ReplaceHtml(item.ShortDescription);

        public override SchoolInfoDetailCell[] Cells => this.cells;

        /// <summary>
        /// Street on the first line, postal code and city on the second: "1234" and "Town" give
        /// "1234 Town", a missing postal code leaves just "Town", and a missing city leaves just
        /// the postal code.
        /// </summary>
        public string Address
        {
            get
            {
                var hasPostalCode = !string.IsNullOrEmpty(this.PostalCode);
                var hasCity = !string.IsNullOrEmpty(this.City);
                var address = item.Address;

                address += Environment.NewLine;
                if (hasPostalCode)
                {
                    address += this.PostalCode;
                    if (hasCity)
                        address += " " + this.City;
                }
                else
                {
                    address += this.City;
                }

                return address;
            }
        }
        public string City => item.City;
        public string PostalCode => item.PostalCode;
        public string PhoneNumber => item.PhoneNumber;
        public string Email => item.Email;
        public string Twitter => item.Twitter;
        /// <summary>
        /// Collapses an empty parse result, such as an input that was only a URL prefix or slashes,
        /// to null.
        /// </summary>
        public string TwitterHandle
        {
            get
            {
                var handle = this.ParseHandle();

                if (string.IsNullOrEmpty(handle))
                    return null;

                return handle;
            }
        }

        public string FullTwitterHandle
        {
            get
            {
                var handle = this.TwitterHandle;

                if (string.IsNullOrEmpty(handle))
                    return null;

                return "@" + handle;
            }
        }
        public string Facebook => item.Facebook;

        public bool HasAddress
        {
            get
            {
                var hasPostalCode = !string.IsNullOrEmpty(this.PostalCode);
                var hasCity = !string.IsNullOrEmpty(this.City);

                return !string.IsNullOrEmpty(item.Address) && (hasPostalCode || hasCity);
            }
        }

        private string ParseHandle()
        {
            var handle = this.Twitter;

            if (StringHelper.IsNullOrEmpty(handle))
                return null;

            if (handle.StartsWith("http://twitter.com"))
                handle = handle.Substring("http://twitter.com".Length);

            if (handle.StartsWith("https://twitter.com"))
                handle = handle.Substring("https://twitter.com".Length);

            if (handle.StartsWith("http://www.twitter.com"))
                handle = handle.Substring("http://www.twitter.com".Length);

            if (handle.StartsWith("https://www.twitter.com"))
                handle = handle.Substring("https://www.twitter.com".Length);

            if (handle.StartsWith("@"))
                handle = handle.Substring("@".Length);

            while (handle.StartsWith("/"))
                handle = handle.Substring(1);

            return handle;
        }

        /// <summary>
        /// Skips the null check done by TwitterHandle, so Init calls it only after
        /// FullTwitterHandle has proved non-empty.
        /// </summary>
        public string GetTwitterUrl()
        {
            var handle = this.ParseHandle();

            return "https://twitter.com/" + handle;
        }


        /// <summary>
        /// Departments carry no numeric identity; Id and ParentId are both fixed at -1, and
        /// CanBeSelected always returns true.
        /// </summary>
        public int Id => -1;

        public bool CanBeSelected()
        {
            return true;
        }

        public int ParentId => -1;

    }
}
