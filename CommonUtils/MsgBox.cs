// CommonUtils.MsgBox: message boxes with the caption of the running program.
using System.Windows.Forms;

namespace CommonUtils
{
	public static class MsgBox
	{
		public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, Application.ProductName, buttons, icon);
		}

		/// <summary>
		/// With a Form as owner the box takes that window's title as caption; any other owner, such
		/// as a bare control, gets the running program's name as with the first overload.
		/// </summary>
		public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Form form = owner as Form;
			return MessageBox.Show(owner, text, form != null ? form.Text : Application.ProductName, buttons, icon);
		}
	}
}
