using System;
using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for OrgenizeViewScreenTreeSorter.
	/// </summary>
	public class OrgenizeViewScreenTreeSorter : System.Collections.IComparer
	{
		#region IComparer Members

		/// <summary>
		/// Root menu items are BarItems and tree entries are TreeNodes. Both x and y must be the
		/// same kind, and each Tag must be a ListItem.
		/// </summary>
		public int Compare(object x, object y)
		{
			 return Compare (x, y, 0);
		}
		private int Compare (object x, object y, int sortKey)
		{
			TreeNode xNode = x as TreeNode;
			TreeNode yNode = y as TreeNode;
			if (xNode == null && yNode == null)
			{
				// Root level items are of type BarItem
				BarItem xItem = x as BarItem;
				BarItem yItem = y as BarItem;
				// For BarItems the order is ListItemType first, then Text.
				if (sortKey == 0)
				{
					//First sort by ListItem type
					ListItem xtLItem = xItem.Tag as ListItem;
					ListItem yLItem = yItem.Tag as ListItem;
					if (xtLItem.ListItemType != yLItem.ListItemType)
					{
						return xtLItem.ListItemType.CompareTo (yLItem.ListItemType);
					}
					else
						return Compare (x, y, 1);				
				}
				else if (sortKey == 1)
				{
					return xItem.Text.CompareTo (yItem.Text);
				}
				// Should never go here
				return 0;
			}
			// For tree nodes the order is child count, then ListItemType, then Text.
			if (sortKey == 0)
			{
				//Screen group with out any screen is to be displayed at the end
				if ( (yNode.Nodes.Count == 0 && xNode.Nodes.Count != 0) || (xNode.Nodes.Count == 0 && yNode.Nodes.Count != 0))
				{
					// The counts are reversed so a node with children sorts first. For example,
					// with x=3 children and y=0, 0.CompareTo(3) is -1, so x comes first. Two nodes
					// that both have children are not ordered by count.
					return yNode.Nodes.Count.CompareTo (xNode.Nodes.Count);
				}
				else
				{
					return Compare (x, y, 1);
				}
				
			}
			else if (sortKey == 1)
			{
				//Sort by list item type
				ListItem xtLItem = xNode.Tag as ListItem;
				ListItem yLItem = yNode.Tag as ListItem;
				if (xtLItem.ListItemType != yLItem.ListItemType)
				{
					return xtLItem.ListItemType.CompareTo (yLItem.ListItemType);
				}
				else
					return Compare (x, y, 2);				
			}
			else if (sortKey == 2)
			{
				//Finnally sort by text
				return xNode.Text.CompareTo (yNode.Text);
			}
			// Should never go here
			return 0;
		}

		#endregion
	}
}
