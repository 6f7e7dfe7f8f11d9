// Stand-in for the Rg.Plugins.Popup package (not served here): the stack of open popups. The top
// of PopupStack is the dialog a phone shows above the current page; the console device reads it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Unlike the package's interface, this one has no RemovePageAsync for taking out a popup that
    /// is not on top.
    /// </summary>
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }

    public class PopupNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> stack = new List<PopupPage>();

        public static IPopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (stack)
                {
                    return stack.ToList();
                }
            }
        }

        /// <summary>
        /// animate is ignored and the returned task is already complete, whereas the package
        /// animates the popup before its task completes.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (stack)
            {
                if (stack.Contains(page))
                {
                    throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
                }

                stack.Add(page);
            }

            // A popup lives outside the page tree; the app is its parent so app resources apply.
            if (page.Parent == null)
            {
                page.Parent = Application.Current;
            }

            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page;
            lock (stack)
            {
                if (stack.Count == 0)
                {
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                }

                page = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
            }

            Remove(page);
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            List<PopupPage> pages;
            lock (stack)
            {
                if (stack.Count == 0)
                {
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                }

                pages = stack.ToList();
                stack.Clear();
            }

            for (var i = pages.Count - 1; i >= 0; i--)
            {
                Remove(pages[i]);
            }

            return Task.CompletedTask;
        }

        private static void Remove(PopupPage page)
        {
            page.SendDisappearing();
            if (page.Parent == Application.Current)
            {
                page.Parent = null;
            }
        }
    }
}
