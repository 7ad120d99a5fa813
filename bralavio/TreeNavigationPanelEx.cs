using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace bralavio
{
    /// <summary>
    /// Provides a panel that features the standard navigation elements management.
    /// To use a more restrictive or customized navigation scheme, manage nodes with normal
    /// methods using the NavigationNodes property.
    /// </summary>
    public class TreeNavigationPanelEx : GfiAppFramework.UI.TreeNavigationPanel
    {
        #region P-Invoke.
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(
              IntPtr hWnd,
              Messages uMsg,
              int wParam,
              IntPtr lParam);

        /// <summary>
        /// Sequential layout must match the native TVITEMEX record field for field, since it is
        /// copied into unmanaged memory and read by the tree view.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct TVITEMEX
        {
            public MaskFlag mask;

            public IntPtr hItem;
            public StateFlag state;
            public StateFlag stateMask;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszText;

            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;

            public IntPtr lParam;

            // Only used if comctl32.dll version is 6 or greater.
            public int iIntegral;
        }

        private enum MaskFlag
        {
            TVIF_HANDLE = 0x0010,
            TVIF_STATE = 0x0008
        }

        private enum StateFlag
        {
            TVIS_CUT = 0x0004,
            TVIS_BOLD = 0x0010
        }

        private enum Messages
        {
            TV_FIRST = 0x1100 /*TVM_FIRST*/,
            /// <summary>
            /// Wide-character set-item message, matching the LPWStr text field of the record.
            /// </summary>
            TVM_SETITEMW = (TV_FIRST + 63)
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        public TreeNavigationPanelEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called to remove bold from a node (and all subnodes)
        /// </summary>
        /// <param name="node"></param>
        private void UnboldSubnodes(TreeNode node)
        {
            SetNodeBoldMode(node.Handle, navigationTree, false);

            foreach (TreeNode subnode in node.Nodes)
                UnboldSubnodes(subnode);
        }

        /// <summary>
        /// Walks every root node and its descendants, clearing bold on each one through the native
        /// handle.
        /// </summary>
        public void UnBoldAll()
        {
            foreach (TreeNode node in navigationTree.Nodes)
                UnboldSubnodes(node);
        }


        /// <summary>
        /// Clears bold everywhere before setting it on the new selection, so only the selected
        /// entry stays bold.
        /// </summary>
        private void navigationTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //  Unbold all nodes first.
            UnBoldAll();

            //  Bold the selected node.
            SetNodeBoldMode(e.Node.Handle, navigationTree, true);
        }

        /// <summary>
        /// Sets the bold field for a particular node in a navigation
        /// tree view.
        /// </summary>
        /// <param name="nodeHandle">The node.</param>
        /// <param name="treeView">The tree view.</param>
        /// <param name="isBold">Should the node be bold?</param>
        private void SetNodeBoldMode(IntPtr nodeHandle, TreeView treeView, bool isBold)
        {
            // Only the state fields are marked valid, so the tree view leaves the text, images and
            // other fields unchanged.
            TVITEMEX itemex = new TVITEMEX();
            itemex.mask = MaskFlag.TVIF_STATE;
            itemex.hItem = nodeHandle;
            itemex.state = (StateFlag)(isBold ? StateFlag.TVIS_BOLD : 0);
            // The state mask includes the cut bit as well as bold, so cut is always cleared by
            // this call; state never sets it.
            itemex.stateMask = StateFlag.TVIS_BOLD | StateFlag.TVIS_CUT;

            // The record is copied into unmanaged memory, because the message takes a pointer as
            // its lParam.
            IntPtr lParam = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(TVITEMEX)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(itemex, lParam, false);

            //  By sending the SetItem message, the bold setting is propogated
            //  immediately.
            SendMessage(treeView.Handle, Messages.TVM_SETITEMW, 0, lParam);

            //  Free the allocated space.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(lParam);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // navigationTree
            // 
            this.navigationTree.LineColor = System.Drawing.Color.Black;
            this.navigationTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navigationTree_AfterSelect);
            // 
            // TreeNavigationPanelEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TreeNavigationPanelEx";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
