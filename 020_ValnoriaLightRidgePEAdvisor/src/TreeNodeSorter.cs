using System.Collections;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Implements the IComparer interface for tree nodes to implement the tree sorting based on the node text.
	/// </summary>
	public class TreeNodeSorter: IComparer 
	{
		#region IComparer Members
		public int Compare(object x,object y)
		{
			return Compare(x,y,0);
		}

		private int Compare(object x,object y, int sortKey)
		{
			TreeNode treeNodeX = x as TreeNode;
			TreeNode treeNodeY = y as TreeNode;

			if (sortKey == 0)
			{
				// When exactly one of the two nodes has children, the node with children sorts
				// first. For example, counts 3 and 0 give 0.CompareTo(3), which is -1, so x comes
				// before y.
				if((treeNodeY.Nodes.Count == 0 && treeNodeX.Nodes.Count != 0) ||
					(treeNodeX.Nodes.Count == 0 && treeNodeY.Nodes.Count != 0) )
				{
					return treeNodeY.Nodes.Count.CompareTo(treeNodeX.Nodes.Count);
				}
				else
				{
					// When both nodes have children, or neither does, the order falls back to
					// comparing the node text.
					return Compare(x, y, 1);
				}
			}
			else if (sortKey == 1)
			{
				// The text comparison uses string.CompareTo, which is culture-sensitive. Both
				// nodes must be TreeNodes, or the casts give null.
				return treeNodeX.Text.CompareTo(treeNodeY.Text);
			}

			// Sort keys other than 0 and 1 treat the nodes as equal. Only 0 is passed in from
			// outside.
			return 0;
		}
		#endregion
	}
}
