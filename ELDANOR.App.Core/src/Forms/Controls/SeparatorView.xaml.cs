/*
 * Shows a separator only when it sits between visible siblings in a Layout<View> parent. It hides
 * itself when it is at either end of the parent's VisualElement children, when the sibling before
 * it is hidden, or when every non-separator sibling after it is hidden. When the parent is set, it
 * subscribes to the parent's child added and removed events and to each sibling's PropertyChanged,
 * and these events rerun the visibility check. Three bindable properties set the spacing on each
 * side and can keep the view visible.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeparatorView : ContentView
    {
        public SeparatorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The layout whose events are subscribed, kept so the handlers can be removed when the
        /// view moves to another parent or is detached.
        /// </summary>
        private Layout<View> currentParent;

        protected override void OnParentSet()
        {
            // Unsubscribing from the old parent first stops a previous layout's child events from
            // rerunning the check after a move.
            if (currentParent != null)
            {
                currentParent.ChildAdded -= Parent_ChildAdded;
                currentParent.ChildRemoved -= Parent_ChildRemoved;
                currentParent = null;
            }

            base.OnParentSet();
            // A parent that is not a Layout<View> leaves currentParent null, so no check runs and
            // visibility stays as it is.
            if ((currentParent = Parent as Layout<View>) == null)
                return;

            currentParent.ChildAdded += Parent_ChildAdded;
            currentParent.ChildRemoved += Parent_ChildRemoved;

            Rehook();
            CheckVisibility();
        }

        private void Rehook()
        {
            foreach (var visualElement in System.Linq.Enumerable.Where(System.Linq.Enumerable.OfType<VisualElement>(currentParent.Children), t => !(t is SeparatorView)))
            {
                var el = visualElement as BindableObject;
                // Removing before adding keeps each child subscribed only once when Rehook runs
                // again for the same children.
                el.PropertyChanged -= VisualPropertyChanged;
                el.PropertyChanged += VisualPropertyChanged;
            }
        }

        private void CheckVisibility()
        {
            // ForceVisible overrides position, but it is only read when a check runs on a parent
            // or sibling event.
            if (ForceVisible)
            {
                base.IsVisible = true;
                return;
            }

            if (currentParent == null)
                return;

            var children = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<VisualElement>(currentParent.Children));

            for (var i = 0; i < children.Count; i++)
            {
                var child = children[i];
                if (child != this)
                    continue;

                // In [A, separator, B] the separator is at index 1, so this check and the next one
                // pass, while index 0 or the last index hides it.
                if (i == 0)
                {
                    IsVisible = false;
                    return;
                }

                if (i == children.Count - 1)
                {
                    IsVisible = false;
                    return;
                }

                var prev = children[i - 1];
                // A separator that follows another separator leaves its own visibility unchanged.
                if (prev is SeparatorView)
                    return;

                // In [A, separator, B] with A visible and B hidden, AnyVisible finds no visible
                // non-separator from index 1 on, so the separator is hidden.
                IsVisible = prev.IsVisible && AnyVisible(children, i);
                return;
            }
        }

        /// <summary>
        /// The scan starts at the separator's own index, and the separator check below skips that
        /// entry.
        /// </summary>
        private static bool AnyVisible(System.Collections.Generic.List<VisualElement> children, int start)
        {
            for (var i = start; i < children.Count; i++)
            {
                if (children[i] is SeparatorView)
                    continue;
                if (children[i].IsVisible)
                    return true;
            }
            return false;
        }

        private void VisualPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsVisible changes matter, and ChildAdded subscribes to any added child, so
            // separators are filtered out here.
            if (e.PropertyName != "IsVisible")
                return;
            if (sender is SeparatorView)
                return;

            CheckVisibility();
        }

        private void Parent_ChildRemoved(object sender, ElementEventArgs e)
        {
            if (!(e.Element is VisualElement element))
                return;

            ((BindableObject)element).PropertyChanged -= VisualPropertyChanged;
            // Removing a neighbour can leave this separator at an end or next to a hidden sibling,
            // so visibility is rechecked.
            CheckVisibility();
        }

        private void Parent_ChildAdded(object sender, ElementEventArgs e)
        {
            if (!(e.Element is VisualElement element))
                return;

            ((BindableObject)element).PropertyChanged += VisualPropertyChanged;
            CheckVisibility();
        }

        /// <summary>
        /// The default is 8 absolute units, the same as RightSpacing.
        /// </summary>
        public static readonly BindableProperty LeftSpacingProperty =
            BindableProperty.Create("LeftSpacing", typeof(GridLength), typeof(SeparatorView), new GridLength(8));

        public GridLength LeftSpacing
        {
            get => (GridLength)GetValue(LeftSpacingProperty);
            set
            {
                // An equal value returns early, and bindings go through SetValue directly rather
                // than this setter.
                if (Equals(LeftSpacing, value))
                    return;
                SetValue(LeftSpacingProperty, value);
                OnPropertyChanged(nameof(LeftSpacing));
            }
        }

        public static readonly BindableProperty RightSpacingProperty =
            BindableProperty.Create("RightSpacing", typeof(GridLength), typeof(SeparatorView), new GridLength(8));

        public GridLength RightSpacing
        {
            get => (GridLength)GetValue(RightSpacingProperty);
            set
            { 
                if (Equals(RightSpacing, value))
                    return;
                SetValue(RightSpacingProperty, value); 
                OnPropertyChanged(nameof(RightSpacing));
            }
        }

        public static readonly BindableProperty ForceVisibleProperty =
            BindableProperty.Create("ForceVisible", typeof(bool), typeof(SeparatorView), false);

        /// <summary>
        /// A change here does not rerun the check itself, so it applies at the next parent or
        /// sibling event.
        /// </summary>
        public bool ForceVisible
        {
            get => (bool)GetValue(ForceVisibleProperty);
            set
            {
                if (ForceVisible == value)
                    return;
                SetValue(ForceVisibleProperty, value);
                OnPropertyChanged(nameof(ForceVisible));
            }
        }
    }
}
