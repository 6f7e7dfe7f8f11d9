/*
 * Flattens forests of SchoolInfoCellItem nodes into the rows a list view shows. Each change to
 * UnderlyingCollection rebuilds the trees in ReloadData and subscribes to every node's
 * ExpandedChanged. RefreshView then lists the roots plus the descendants of expanded nodes. A
 * toggle later patches only that node's rows through ToggleVisible. Changes go straight to Items
 * and are followed by a single Reset notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using ELDANOR.App.Core.Collections;

namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
	public sealed class SchoolInfoCellsViewModel<T> : ObservableCollection<SchoolInfoCellItem<T>> where T : ISchoolInfoItem
	{
		private List<SchoolInfoCellItem<T>> allItems = new List<SchoolInfoCellItem<T>>();

		public SchoolInfoCellsViewModel()
		{
			// Runs once while the collection is still empty, so it only clears the rows; later
			// rebuilds come from the subscription below.
			ReloadData();
			UnderlyingCollection.CollectionChanged += (s, e) => ReloadData();
		}

		public ObservableRangeCollection<T> UnderlyingCollection { get; } = new ObservableRangeCollection<T>();

		private void ReloadData()
		{
			var parentList = new List<SchoolInfoCellItem<T>>();
			if (!UnderlyingCollection.Any())
			{
				allItems.Clear();
				RefreshView();
				return;
			}

			// Sorting by depth puts roots (ParentId 0 or less) first and every parent before its
			// children, so they are in parentList before any child looks for them.
			foreach (var educationInfoItem in UnderlyingCollection.OrderBy(ParentDepth).ThenBy(e => e.ParentId))
			{
				SchoolInfoCellItem<T> item = null;
				// An item with a non-positive ParentId or Id becomes a root.
				if (educationInfoItem.ParentId <= 0 || educationInfoItem.Id <= 0)
				{
					parentList.Add(item = new SchoolInfoCellItem<T>(educationInfoItem));
				}
				else
				{
					// The parent is looked for among the roots first, then inside each root's
					// subtree.
					foreach (var cellItem in parentList)
					{
						if (cellItem.Item.Id >= 0 &&
							cellItem.Item.Id == educationInfoItem.ParentId)
						{
							item = SchoolInfoCellItem<T>.Add(cellItem, educationInfoItem);
							break;
						}

						var child = cellItem.FindChild(educationInfoItem.ParentId);
						if (child != null)
						{
							item = SchoolInfoCellItem<T>.Add(child, educationInfoItem);
						}
					}
				}

				if (item == null)
				{
					// Thrown when ParentId names an item that is absent or not yet placed.
					throw new InvalidOperationException($"Did not find a parent for cell {educationInfoItem.Id}");
				}
			}

			allItems = parentList;
			var allChildren = allItems.SelectMany(i => IterateEducations(i, c => true));
			foreach (var item in allChildren)
			{
				item.ExpandedChanged += (s, e) => ToggleVisible((SchoolInfoCellItem<T>)s);
			}

			RefreshView();
		}

		/// <summary>
		/// Counts ancestors: for A (Id 1, ParentId 0), B (Id 2, ParentId 1) and C (Id 3, ParentId
		/// 2) the depths are 0, 1 and 2. The Count cap ends the walk if the parent links form a
		/// cycle, and a missing parent stops it early.
		/// </summary>
		private int ParentDepth(T educationInfoItem)
		{
			var depth = 0;
			var current = educationInfoItem;
			while (current.ParentId > 0 && current.Id > 0 && depth < UnderlyingCollection.Count)
			{
				var parentId = current.ParentId;
				var parent = UnderlyingCollection.FirstOrDefault(p => p.Id == parentId);
				if (parent == null)
					break;
				current = parent;
				depth++;
			}

			return depth;
		}

		private void ToggleVisible(SchoolInfoCellItem<T> item)
		{
			// Builds the flattened rows as if item were shown with its subtree. Everything before
			// item matches Items, so i is also item's index in Items.
			var allItemsList = allItems.SelectMany(i => IterateEducations(i, c => c.Expanded || c == item ))
				.ToList();

			for (var i = 0; i < allItemsList.Count; i++)
			{
				var entry = allItemsList[i];
				if (entry != item)
					continue;

				// Skip(1) drops item itself, leaving only the descendants that are visible under
				// it.
				var rows = IterateEducations(item, c => c.Expanded || c == item).Skip(1).ToList();
				if(item.Expanded)
				{
					for (var j = 0; j < rows.Count; j++)
					{
						// For example, an item at index 2 with two visible descendants gets them
						// inserted at 3 and 4.
						Items.Insert(i + 1 + j, rows[j]);
					}
				}
				else
				{
					// Remove children to item
					for (var j = rows.Count - 1; j >= 0; j--)
					{
						// Removes from the last row backwards so the earlier indices stay valid.
						Items.RemoveAt(i + 1 + j);
					}
				}

				// Items was changed directly, which raises no per-row events, so one Reset tells
				// the view to reload.
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
				break;
			}
		}

		public void RefreshView()
		{
			Items.Clear();
			foreach (var item in allItems.SelectMany(i => IterateEducations(i, c => c.Expanded)))
			{
				Items.Add(item);
			}

			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Pre-order walk that always yields item but goes into its children only when predicate
		/// accepts item.
		/// </summary>
		private static IEnumerable<SchoolInfoCellItem<T>> IterateEducations(SchoolInfoCellItem<T> item, Func<SchoolInfoCellItem<T>, bool> predicate)
		{
			yield return item;

			if (!predicate(item))
				yield break;

			foreach (var child in item.Children)
			{
				foreach (var c in IterateEducations(child, predicate))
				{
					yield return c;
				}
			}
		}
	}
}
