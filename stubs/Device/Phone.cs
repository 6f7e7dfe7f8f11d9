// Stand-in for an Android phone (no Android here): it does what Android does when the app is
// launched (creates MainActivity with an intent, runs its create and start steps on the main
// looper), shows the current screen as text and carries out a user's taps and typing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.Content;
using Android.OS;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Droid;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Net.Mobile.Forms;
using Platform = Xamarin.Forms.Platform.Android.Forms;

namespace ELDANOR.Device
{
    public class Phone
    {
        private readonly List<(string Label, Action Act, Action<string> Type)> targets = new List<(string, Action, Action<string>)>();

        private Phone(MainActivity activity)
        {
            Activity = activity;
        }

        public MainActivity Activity { get; }

        public EldanorApp App => Run(() => Xamarin.Forms.Application.Current as EldanorApp);

        /// <summary>
        /// The phone's language setting, which the app reads as the current culture.
        /// </summary>
        public static string Language { get; set; } = "en-US";

        /// <summary>
        /// Launches the app as Android does: a new MainActivity with the intent (a launcher intent
        /// by default), then its create and start steps. Waits until the app has started.
        /// </summary>
        public static Phone Launch(Intent intent = null, int timeoutSeconds = 30)
        {
            // A phone takes the app's culture from the system locale. Here it comes from Language
            // and becomes the default for every thread that starts afterwards.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo(Language);
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            var looper = Looper.PrepareMainLooper();
            // What the phone gives MSAL: its browser tab and network, here the device's window and
            // the route to the server stand-in.
            MicrosoftSignIn.Install();
            MainActivity activity = null;
            RunOn(looper, () =>
            {
                activity = new MainActivity { Intent = intent ?? new Intent(Intent.ActionMain) };
                // Android passes a null saved state only on a fresh launch. This launch always
                // passes null, so it never recreates the activity from saved state.
                activity.PerformCreate(null);
                // On Android, the start step is followed by a resume step. Launch itself calls no
                // resume step.
                activity.PerformStart();
            });
            var phone = new Phone(activity);
            var app = phone.App;
            if (!app.InitializeOp.Task.Wait(TimeSpan.FromSeconds(timeoutSeconds)))
                throw new TimeoutException("The app did not start");
            phone.Settle();
            return phone;
        }

        private static T RunOn<T>(Looper looper, Func<T> func)
        {
            if (looper.IsCurrentThread)
                return func();
            var result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                looper.Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw error;
            return result;
        }

        private static void RunOn(Looper looper, Action action) => RunOn(looper, () => { action(); return 0; });

        public T Run<T>(Func<T> func) => RunOn(Looper.MainLooper, func);

        public void Run(Action action) => RunOn(Looper.MainLooper, action);

        /// <summary>
        /// Waits until the main looper has had nothing to do for a short while.
        /// </summary>
        public void Settle(int quietMilliseconds = 400, int timeoutSeconds = 15)
        {
            var end = DateTime.Now.AddSeconds(timeoutSeconds);
            var quietSince = DateTime.Now;
            while (DateTime.Now < end)
            {
                if (!Looper.MainLooper.IsIdle)
                    quietSince = DateTime.Now;
                else if ((DateTime.Now - quietSince).TotalMilliseconds >= quietMilliseconds)
                    return;
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Waits until the screen shows the text; false when it does not within the time.
        /// </summary>
        public bool WaitFor(string text, int timeoutSeconds = 20)
        {
            var end = DateTime.Now.AddSeconds(timeoutSeconds);
            while (DateTime.Now < end)
            {
                if (Screen().Contains(text))
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// The current screen as text: what is on top (a dialog, a popup, the open menu or the
        /// page), with the things a user can act on numbered.
        /// </summary>
        public string Screen() => Run(() =>
        {
            targets.Clear();
            var sb = new StringBuilder();
            var app = Xamarin.Forms.Application.Current;

            // The Microsoft sign-in window covers the app, as the browser tab does on a phone.
            if (MicrosoftSignIn.Window != null)
            {
                sb.AppendLine($"== {MicrosoftSignIn.Window.Title} ==");
                Walk(MicrosoftSignIn.Window, sb);
                return sb.ToString();
            }

            if (UserDialogs.Loading != null)
                sb.AppendLine($"(loading) {UserDialogs.Loading}");
            if (UserDialogs.CurrentToast != null)
                AddTarget(sb, $"(toast) {UserDialogs.CurrentToast.Message}", () => UserDialogs.TapToast());

            // The Forms class that Xamarin.Forms has on Android keeps no Dialogs list, because
            // alerts, action sheets and prompts appear there as native dialogs. Here their
            // arguments are read from this list, and Close takes an answered one off it.
            var dialog = Platform.Dialogs.FirstOrDefault();
            if (dialog != null)
            {
                ShowDialog(sb, dialog);
                return sb.ToString();
            }

            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                sb.AppendLine("== popup ==");
                Walk(popup.Content, sb);
                return sb.ToString();
            }

            var pages = Activity.VisiblePages();
            var flyout = pages.OfType<FlyoutPage>().FirstOrDefault();
            var page = flyout != null && flyout.IsPresented ? flyout.Flyout : pages.LastOrDefault();
            if (page == null)
                return sb.ToString();

            sb.AppendLine($"== {page.Title ?? page.GetType().Name} ==");
            var tabs = pages.OfType<TabbedPage>().LastOrDefault();
            if (tabs != null && !(flyout?.IsPresented ?? false))
                foreach (var child in tabs.Children)
                    AddTarget(sb, $"(tab{(child == tabs.CurrentPage ? ", shown" : "")}) {child.Title}", () => tabs.CurrentPage = child);
            foreach (var item in page.ToolbarItems)
                AddTarget(sb, $"(toolbar) {item.Text}", () => ((IMenuItemController)item).Activate());
            Walk(page, sb);
            return sb.ToString();
        });

        private void ShowDialog(StringBuilder sb, object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    sb.AppendLine($"== alert: {alert.Title} ==").AppendLine(alert.Message);
                    if (alert.Accept != null)
                        AddTarget(sb, $"(button) {alert.Accept}", () => Close(dialog, () => alert.SetResult(true)));
                    if (alert.Cancel != null)
                        AddTarget(sb, $"(button) {alert.Cancel}", () => Close(dialog, () => alert.SetResult(false)));
                    break;
                case ActionSheetArguments sheet:
                    sb.AppendLine($"== choose: {sheet.Title} ==");
                    foreach (var button in new[] { sheet.Destruction }.Concat(sheet.Buttons ?? new string[0]).Concat(new[] { sheet.Cancel }).Where(b => b != null))
                        AddTarget(sb, $"(button) {button}", () => Close(dialog, () => sheet.SetResult(button)));
                    break;
                case PromptArguments prompt:
                    sb.AppendLine($"== prompt: {prompt.Title} ==").AppendLine(prompt.Message);
                    string typed = prompt.InitialValue;
                    targets.Add(($"(field) {prompt.Placeholder}", null, text => typed = text));
                    sb.AppendLine($"[{targets.Count}] (field) {prompt.Placeholder}");
                    AddTarget(sb, $"(button) {prompt.Accept}", () => Close(dialog, () => prompt.SetResult(typed)));
                    AddTarget(sb, $"(button) {prompt.Cancel}", () => Close(dialog, () => prompt.SetResult(null)));
                    break;
            }
        }

        private static void Close(object dialog, Action answer)
        {
            Platform.Dialogs.Remove(dialog);
            answer();
        }

        private void AddTarget(StringBuilder sb, string label, Action act, Action<string> type = null)
        {
            targets.Add((label, act, type));
            sb.AppendLine($"[{targets.Count}] {label}");
        }

        private void Walk(Element element, StringBuilder sb)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;

            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null)
            {
                // An input-transparent view takes no tap; it is shown so.
                if (((View)element).InputTransparent)
                    AddTarget(sb, $"(tap, blocked) {Texts(element)}", null);
                else
                    AddTarget(sb, $"(tap) {Texts(element)}", TapAction((View)element));
                // A switch inside a tappable row is a target of its own, as on the phone.
                foreach (var toggle in Inner(element).OfType<Switch>())
                    AddTarget(sb, $"(switch {(toggle.IsToggled ? "on" : "off")}) {Texts(element)}", () => toggle.IsToggled = !toggle.IsToggled);
                return;
            }

            var pan = (element as View)?.GestureRecognizers.OfType<PanGestureRecognizer>().FirstOrDefault();
            if (pan != null)
            {
                // A slider's thumb: the finger drags it to the far end and lets go. Nothing lays out
                // the headless page, so the thumb gets the size it asks for and what holds it a
                // phone screen's width first.
                AddTarget(sb, $"(slide) {Texts(element.Parent)}", () =>
                {
                    var thumb = (View)element;
                    thumb.Layout(new Rectangle(Point.Zero, thumb.Measure(360, 640).Request));
                    for (var holder = thumb.Parent as View; holder != null; holder = holder.Parent as View)
                        holder.Layout(new Rectangle(0, 0, 360, Math.Max(thumb.Height, holder.Height)));
                    pan.SendPanStarted(element, 1);
                    pan.SendPan(element, 10000, 0, 1);
                    pan.SendPanCompleted(element, 1);
                });
                return;
            }

            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    if (!string.IsNullOrWhiteSpace(text))
                        sb.AppendLine(text);
                    return;
                case Button button:
                    // A disabled button is shown so and does nothing when tapped.
                    if (!button.IsEnabled)
                        AddTarget(sb, $"(button, disabled) {button.Text}", null);
                    else
                        AddTarget(sb, $"(button) {button.Text}", () => ((IButtonController)button).SendClicked());
                    return;
                case SearchBar search:
                    AddTarget(sb, $"(field) {search.Placeholder}: {search.Text}", () => search.OnSearchButtonPressed(), t => search.Text = t);
                    return;
                case Entry entry:
                    AddTarget(sb, $"(field) {entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}", () => entry.SendCompleted(), t => entry.Text = t);
                    return;
                case Editor editor:
                    AddTarget(sb, $"(field) {editor.Placeholder}: {editor.Text}", () => editor.SendCompleted(), t => editor.Text = t);
                    return;
                case Switch toggle:
                    AddTarget(sb, $"(switch {(toggle.IsToggled ? "on" : "off")})", () => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case CheckBox check:
                    AddTarget(sb, $"(check {(check.IsChecked ? "on" : "off")})", () => check.IsChecked = !check.IsChecked);
                    return;
                case Picker picker:
                    AddTarget(sb, $"(picker) {picker.Title}: {picker.SelectedItem}", null, t => picker.SelectedIndex = picker.Items.IndexOf(t));
                    return;
                case global::SegmentedControl.FormsPlugin.Abstractions.SegmentedControl segments:
                    for (var i = 0; i < segments.Children.Count; i++)
                    {
                        var segment = i;
                        AddTarget(sb, $"(segment{(segment == segments.SelectedSegment ? ", chosen" : "")}) {segments.Children[segment].Text}", () => segments.SelectedSegment = segment);
                    }
                    return;
                case WebView web:
                    sb.AppendLine($"(web) {(web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.Html}");
                    return;
                case ListView grouped when grouped.IsGroupingEnabled:
                    // A grouped list: each group's header, then its rows.
                    var groups = ((ITemplatedItemsView<Cell>)grouped).TemplatedItems;
                    for (var g = 0; g < groups.Count; g++)
                    {
                        var group = groups.GetGroup(g);
                        sb.AppendLine(CellText(group.HeaderContent));
                        for (var i = 0; i < group.Count; i++)
                        {
                            var (groupIndex, index, cell) = (g, i, group[i]);
                            AddTarget(sb, $"(row) {CellText(cell)}", () => grouped.NotifyRowTapped(groupIndex, index, cell));
                        }
                    }
                    return;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                    {
                        var index = i;
                        var cell = cells[i];
                        AddTarget(sb, $"(row) {CellText(cell)}", () => list.NotifyRowTapped(index, cell));
                        // Taps and check boxes inside a row are targets of their own, after it.
                        var n = 0;
                        foreach (var inner in Inner(cell).OfType<View>().Where(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()))
                            AddTarget(sb, $"(row tap {++n}) {CellText(cell)}", TapAction(inner));
                        foreach (var check in Inner(cell).OfType<CheckBox>())
                            AddTarget(sb, $"(check {(check.IsChecked ? "on" : "off")}) {CellText(cell)}", () => check.IsChecked = !check.IsChecked);
                        foreach (var toggle in Inner(cell).OfType<Switch>())
                            AddTarget(sb, $"(switch {(toggle.IsToggled ? "on" : "off")}) {CellText(cell)}", () => toggle.IsToggled = !toggle.IsToggled);
                    }
                    return;
                case TableView table:
                    // Each section's title, then its cells; a tapped cell hears it through OnTapped,
                    // as the platform's table tells it.
                    foreach (var section in table.Root)
                    {
                        if (!string.IsNullOrWhiteSpace(section.Title))
                            sb.AppendLine(section.Title);
                        foreach (var cell in section)
                        {
                            if (cell is SwitchCell switchCell)
                                AddTarget(sb, $"(switch {(switchCell.On ? "on" : "off")}) {switchCell.Text}", () => switchCell.On = !switchCell.On);
                            else if (cell is EntryCell entryCell)
                                AddTarget(sb, $"(field) {entryCell.Label}: {entryCell.Text}", () => entryCell.SendCompleted(), t => entryCell.Text = t);
                            else
                                AddTarget(sb, $"(row) {CellText(cell)}", () => typeof(Cell).GetMethod("OnTapped", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(cell, null));
                        }
                    }
                    return;
                case CollectionView collection:
                    foreach (var item in collection.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        var view = Inflate(collection.ItemTemplate, item, collection);
                        AddTarget(sb, $"(row) {(view == null ? item?.ToString() : Texts(view))}", () => collection.SelectedItem = item);
                    }
                    return;
                case StackLayout stack when BindableLayout.GetItemTemplate(stack) != null:
                    foreach (var child in stack.Children)
                        Walk(child, sb);
                    return;
            }

            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, sb);
        }

        /// <summary>
        /// SendTapped runs the gesture's command and raises Tapped, once each.
        /// </summary>
        private static Action TapAction(View view) => () => view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);

        /// <summary>
        /// The visible elements inside an element, not the element itself.
        /// </summary>
        private static IEnumerable<Element> Inner(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement v && !v.IsVisible)
                    continue;
                yield return child;
                foreach (var inner in Inner(child))
                    yield return inner;
            }
        }

        private static View Inflate(DataTemplate template, object item, BindableObject container)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, container);
            var content = template?.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view != null)
                view.BindingContext = item;
            return view;
        }

        private static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell text:
                    return string.Join(" | ", new[] { text.Text, text.Detail }.Where(t => !string.IsNullOrWhiteSpace(t)));
                case SwitchCell toggle:
                    return $"{toggle.Text} ({(toggle.On ? "on" : "off")})";
                case ViewCell view:
                    return Texts(view.View);
                default:
                    return cell.GetType().Name;
            }
        }

        private static string LabelText(Label label) =>
            label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

        /// <summary>
        /// The visible texts inside an element, on one line.
        /// </summary>
        private static string Texts(Element element)
        {
            var texts = new List<string>();
            void Collect(Element e)
            {
                if (e == null || e is VisualElement v && !v.IsVisible)
                    return;
                switch (e)
                {
                    case Label l:
                        texts.Add(LabelText(l));
                        return;
                    case Button b:
                        texts.Add(b.Text);
                        return;
                    case Entry en:
                        texts.Add(en.Text ?? en.Placeholder);
                        return;
                }
                foreach (var child in ((IElementController)e).LogicalChildren)
                    Collect(child);
            }
            Collect(element);
            return string.Join(" | ", texts.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim().Replace('\n', ' ')));
        }

        private (string Label, Action Act, Action<string> Type) Target(int number)
        {
            if (number < 1 || number > targets.Count)
                throw new ArgumentException($"There is no [{number}] on the screen");
            return targets[number - 1];
        }

        private int Find(string text)
        {
            Screen();
            var index = targets.FindIndex(t => t.Label.Contains(text));
            if (index < 0)
                throw new ArgumentException($"Nothing on the screen says \"{text}\"");
            return index + 1;
        }

        public void Tap(int number)
        {
            var target = Target(number);
            var act = target.Act ?? throw new ArgumentException($"[{number}] {(target.Label.Contains(", disabled)") ? "is disabled" : "cannot be tapped")}");
            Run(act);
            Settle();
        }

        public void Tap(string text) => Tap(Find(text));

        public void Type(int number, string text)
        {
            var type = Target(number).Type ?? throw new ArgumentException($"[{number}] is not a field");
            Run(() => type(text));
            Settle();
        }

        public void Type(string field, string text) => Type(Find(field), text);

        /// <summary>
        /// The user leaves the app: Android stops the activity, and the app goes to sleep.
        /// </summary>
        public void Stop()
        {
            // Android pauses an activity before it stops it. Stop calls only the stop step.
            Run(() => Activity.PerformStop());
            Settle();
        }

        public void Back()
        {
            Run(() =>
            {
                // The back key closes the Microsoft sign-in window before it reaches the app.
                if (!MicrosoftSignIn.Back())
                    Activity.PerformBackPressed();
            });
            Settle();
        }

        /// <summary>
        /// Opens or closes the side menu.
        /// </summary>
        public void Menu()
        {
            Run(() =>
            {
                if (Xamarin.Forms.Application.Current.MainPage is FlyoutPage flyout)
                    flyout.IsPresented = !flyout.IsPresented;
            });
            Settle();
        }

        /// <summary>
        /// Points the camera at a code: the scanner on the screen reads the text.
        /// </summary>
        public bool Scan(string text)
        {
            var read = Run(() => ZXingScannerView.Current?.RaiseScanResult(text) ?? false);
            Settle();
            return read;
        }

        /// <summary>
        /// Takes a photo with the camera the app has opened: the picture file at path is handed to
        /// it. False when no camera was open.
        /// </summary>
        public bool Photo(string path)
        {
            // Xamarin.Essentials' MediaPicker has no Pending or Deliver members; on a phone, the
            // camera app hands the photo back to the waiting capture call itself. Pending is read
            // before Deliver so that the result still reports whether a camera was waiting.
            var waiting = Xamarin.Essentials.MediaPicker.Pending != null;
            Xamarin.Essentials.MediaPicker.Deliver(path);
            Settle();
            return waiting;
        }

        /// <summary>
        /// The user taps a push notification while the app runs: Android hands the activity the
        /// notification's intent.
        /// </summary>
        public void TapNotification(string notificationJson)
        {
            Run(() => Activity.PerformNewIntent(NotificationIntent(notificationJson)));
            Settle();
        }

        public static Intent NotificationIntent(string notificationJson) =>
            new Intent(Android.App.Application.Context, typeof(MainActivity)).PutExtra(ELDANOR.App.Droid.PlatformSpecific.Fcm.FirebaseService.NOTIFICATION, notificationJson);

        public static Intent LinkIntent(string uri) => new Intent(Intent.ActionView) { Data = Android.Net.Uri.Parse(uri) };
    }
}
