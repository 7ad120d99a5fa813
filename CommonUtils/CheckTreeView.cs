// CommonUtils.CheckTreeView: a TreeView whose state images (unchecked, checked, partly checked)
// show each node's check; checking a node checks or clears all below it, and the parents show
// whether all, some or none of their children are checked.
using System.Windows.Forms;

namespace CommonUtils
{
	public class CheckTreeView : TreeView
	{
		public const int StateUnchecked = 0;
		public const int StateChecked = 1;
		public const int StateIntermediate = 2;

		private bool updating;
		private ImageList stateImageList;

		public CheckTreeView()
		{
			CheckBoxes = true;
		}

		/// <summary>The state images (unchecked, checked, partly checked). Kept here: the checks are
		/// drawn as check boxes, which Mono replaces by the state images when the tree has them.</summary>
		public new ImageList StateImageList {
			get { return stateImageList; }
			set { stateImageList = value; }
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck(e);
			if (updating)
				return;
			updating = true;
			try {
				SetChildren(e.Node, e.Node.Checked);
				e.Node.StateImageIndex = e.Node.Checked ? StateChecked : StateUnchecked;
				for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
					UpdateParent(parent);
			} finally {
				updating = false;
			}
		}

		private void SetChildren(TreeNode node, bool check)
		{
			foreach (TreeNode child in node.Nodes) {
				child.Checked = check;
				child.StateImageIndex = check ? StateChecked : StateUnchecked;
				SetChildren(child, check);
			}
		}

		private void UpdateParent(TreeNode parent)
		{
			int checkedCount = 0;
			bool partly = false;
			foreach (TreeNode child in parent.Nodes) {
				if (child.StateImageIndex == StateIntermediate)
					partly = true;
				else if (child.Checked)
					checkedCount++;
			}
			bool all = checkedCount == parent.Nodes.Count;
			parent.Checked = all;
			parent.StateImageIndex = all ? StateChecked : (partly || checkedCount > 0 ? StateIntermediate : StateUnchecked);
		}
	}
}
