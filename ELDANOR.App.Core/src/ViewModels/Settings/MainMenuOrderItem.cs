/*
 * Represents one row in a reorderable main-menu list. The row keeps no position of its own:
 * CanMoveUp and CanMoveDown come from the row's index in the parent view model's Items, so any
 * change to that collection makes every row re-raise both flags. The move commands shift the row
 * by one place. They then refresh the row and the neighbour it swapped with, so their button
 * opacities update too.
 */
using System.Windows.Input;
using static ELDANOR.Common.App;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.Settings
{
    public class MainMenuOrderItem : ViewModel
    {
        private readonly SettingsMenuOrderViewModel viewModel;

        /// <summary>
        /// Every row subscribes to the shared Items collection, so a move anywhere re-evaluates the
        /// enabled state of all rows.
        /// </summary>
        public MainMenuOrderItem(SettingsMenuOrderViewModel viewModel, MenuType item)
        {
            this.viewModel = viewModel;
            Item = item;
            this.viewModel.Items.CollectionChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(CanMoveUp));
                OnPropertyChanged(nameof(CanMoveDown));
            };

            MoveDownCommand = new Command(MoveDown);
            MoveUpCommand = new Command(MoveUp);
        }

        /// <summary>
        /// Raises the opacity properties as well, which the collection-change handler does not
        /// raise.
        /// </summary>
        private void Refresh()
        {
            OnPropertyChanged(nameof(CanMoveUp));
            OnPropertyChanged(nameof(CanMoveDown));
            OnPropertyChanged(nameof(MoveUpOpacity));
            OnPropertyChanged(nameof(MoveDownOpacity));
        }

        private void MoveUp()
        {
            if (!CanMoveUp)
            {
                return;
            }
            // After the move, index currentIndex holds the former upper neighbour. For example,
            // moving from 2 to 1 puts the old item at 1 into slot 2, and that item is refreshed
            // next.
            var currentIndex = viewModel.Items.IndexOf(this);
            viewModel.Items.Move(currentIndex, currentIndex - 1);
            Refresh();
            viewModel.Items[currentIndex].Refresh();
        }

        private void MoveDown()
        {
            if (!CanMoveDown)
            {
                return;
            }
            var currentIndex = viewModel.Items.IndexOf(this);
            viewModel.Items.Move(currentIndex, currentIndex + 1);
            Refresh();
            viewModel.Items[currentIndex].Refresh();
        }

        public MenuType Item { get; }
        /// <summary>
        /// Builds the resource key from the enum name. A member named Home gives "MenuHome".
        /// </summary>
        public string Text => viewModel.TextSource.GetText($"Menu{Item:G}");
        /// <summary>
        /// The first row (index 0) cannot move up, and the last (Count - 1) cannot move down.
        /// </summary>
        public bool CanMoveUp => viewModel.Items.IndexOf(this) > 0;
        public bool CanMoveDown => viewModel.Items.IndexOf(this) < viewModel.Items.Count - 1;
        /// <summary>
        /// A direction that is unavailable is drawn at half opacity.
        /// </summary>
        public double MoveUpOpacity => CanMoveUp ? 1 : 0.5;
        public double MoveDownOpacity => CanMoveDown ? 1 : 0.5;
        public ICommand MoveUpCommand { get; }
        public ICommand MoveDownCommand { get; }
    }
}
