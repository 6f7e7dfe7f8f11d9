/*
 * Merges SmsUserItem records that share a login and domain into one selectable row. The row shows
 * the first record's name and a comma-joined list of activities. GenerateWrappers does the
 * grouping, and the constructor rejects an empty group. State rates the whole group: Default when
 * every record can get SMS, Warning when SMS fails for some record but every record has an email,
 * and Error otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ELDANOR.Data.Models.Sms;
using ELDANOR.App.Core.General;

namespace ELDANOR.App.Core.ViewModels.Sms
{
    public class SmsUserItemWrapper : ViewModel
    {
        /// <summary>
        /// Rows start checked.
        /// </summary>
        private bool _checked = true;

        public SmsUserItemWrapper(SmsUserItem[] users)
        {
            // Rejects both null and empty arrays, so Users[0] in DisplayName always exists.
            if (users?.Any() != true)
            {
                throw new InvalidOperationException("Cannot create empty sms wrapper");
            }

            Users = users;
        }

        public SmsUserItem[] Users { get; }

        public string DisplayName
        {
            get { return Users[0].DisplayName; }
        }

        public string Schemas
        {
            get { return string.Join(", ", Users.Select(i => i.Activity)); }
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                OnPropertyChanged();
            }
        }

        public bool ReceiveSms
        {
            // A single record marked NeverReceiveSms, or one with no mobile number, makes the
            // whole group false.
            get { return Users.All(i => !i.NeverReceiveSms) && Users.All(i => !string.IsNullOrEmpty(i.MobilePhone)); }
        }

        public bool ReceiveMail
        {
            get { return Users.All(i => !string.IsNullOrEmpty(i.Email)); }
            
        }

        /// <summary>
        /// For example, take two records that both have emails, where one is marked
        /// NeverReceiveSms. ReceiveSms is false and ReceiveMail is true, so State is Warning.
        /// </summary>
        public UiState State => ReceiveSms 
            ? UiState.Default 
            : (ReceiveMail
                ? UiState.Warning
                : UiState.Error);

        public static SmsUserItemWrapper[] GenerateWrappers(IEnumerable<SmsUserItem> items)
        {
            var groups = new Dictionary<string, List<SmsUserItem>>();

            foreach (var item in items)
            {
                // Login "ab" and Domain "cd" give the key "ab_cd". Records with equal keys end up
                // in one wrapper.
                var key = item.Login + "_" + item.Domain;
                if (!groups.ContainsKey(key))
                {
                    groups.Add(key, new List<SmsUserItem>());
                }

                groups[key].Add(item);
            }

            return groups
                .Select(p => new SmsUserItemWrapper(p.Value.ToArray())).ToArray();
        }
    }
}
