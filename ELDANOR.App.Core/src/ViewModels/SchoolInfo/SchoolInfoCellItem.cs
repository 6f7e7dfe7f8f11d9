/*
 * A node in a tree of school info items. Each node knows its parent and children and keeps an
 * Expanded flag, and it raises ExpandedChanged when that flag flips. SchoolInfoCellsViewModel
 * builds these trees and listens to that event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
	public class SchoolInfoCellItem<T> where T : ISchoolInfoItem
	{
		private readonly List<SchoolInfoCellItem<T>> children = new List<SchoolInfoCellItem<T>>();

		public SchoolInfoCellItem(T item)
		{
			Item = item;
		}

		public SchoolInfoCellItem<T> Parent { get; private set; }
		public T Item { get; }

		public bool Expanded { get; private set; }

		public event EventHandler ExpandedChanged;

		public void ToggleExpand()
		{
			Expanded = !Expanded;

			// The owning list uses this event to insert or remove the visible descendants of this
			// cell.
			ExpandedChanged?.Invoke(this, EventArgs.Empty);
		}

		public IReadOnlyList<SchoolInfoCellItem<T>> Children => children;

		/// <summary>
		/// Counts ancestors recursively: a root is 0 and a grandchild is 2.
		/// </summary>
		public int GetLevel()
		{
			if (Parent == null)
			{
				return 0;
			}

			return Parent.GetLevel() + 1;
		}

		/// <summary>
		/// With a null parent the new node is a parentless root that no list holds.
		/// </summary>
		public static SchoolInfoCellItem<T> Add(SchoolInfoCellItem<T> item, T educationItem)
		{
			var child = new SchoolInfoCellItem<T>(educationItem) { Parent = item };
			child.Parent?.children.Add(child);
			return child;
		}

		/// <summary>
		/// Depth-first search that includes this node. It returns null when nothing matches or when
		/// this node's Item is null.
		/// </summary>
		public SchoolInfoCellItem<T> FindChild(int id)
		{
			if (Item == null)
			{
				return null;
			}

			if (Item.Id == id)
			{
				return this;
			}

			return Children
				.Select(item => item.FindChild(id))
				.FirstOrDefault(e => e != null);
		}

		public bool CanBeSelected()
		{
			return Item.CanBeSelected();
		}
	}
}
