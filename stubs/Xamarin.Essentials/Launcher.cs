// Stand-in for Xamarin.Essentials' Launcher (the served package throws): no browser or other app
// exists here, so every opened address is recorded in a public static list that a device program
// can show.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        private static readonly object Sync = new object();
        private static readonly List<Uri> opened = new List<Uri>();

        /// <summary>Every address opened so far, oldest first.</summary>
        public static IReadOnlyList<Uri> Opened
        {
            get
            {
                lock (Sync)
                {
                    return opened.ToArray();
                }
            }
        }

        public static Task<bool> OpenAsync(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            lock (Sync)
            {
                opened.Add(uri);
            }

            return Task.FromResult(true);
        }
    }
}
