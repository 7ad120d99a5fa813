/*
 * Confirmation dialog built in code. The caller assigns toRemoveApp and affectedAppsList, then
 * shows the form modally. OnLoad turns them into a heading and one row per affected application,
 * with its unauthorized profiles before and after. The buttons' DialogResult values close the form
 * and return the choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AppsInventory {

	// Shows which inventory entries change when toRemoveApp is removed; OK goes on, Cancel keeps it.
	public class RemoveEffects : Form
	{
		public List<TCompareAppItem> affectedAppsList = new List<TCompareAppItem>();
		/// <summary>
		/// Must be set before the form loads, because OnLoad dereferences it.
		/// </summary>
		public TAppItem toRemoveApp;

		private Label labelInfo = new Label();
		private ListView listAffected = new ListView();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();

		public RemoveEffects()
		{
			Text = Commons.DialogCaption;
			ClientSize = new Size(480, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			labelInfo.SetBounds(12, 12, 456, 32);
			listAffected.SetBounds(12, 48, 456, 206);
			listAffected.View = View.Details;
			listAffected.FullRowSelect = true;
			listAffected.Columns.Add("Application", 180);
			listAffected.Columns.Add("Before", 130);
			listAffected.Columns.Add("After", 130);
			btnOK.SetBounds(312, 266, 75, 23);
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			// The right edges line up with the label and the list: 393 + 75 = 468 = 12 + 456.
			btnCancel.SetBounds(393, 266, 75, 23);
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { labelInfo, listAffected, btnOK, btnCancel });
		}

		protected override void OnLoad(EventArgs e)
		{
			labelInfo.Text = "Removing " + toRemoveApp.GetApplicationString() + " changes the unauthorized profiles of these applications:";
			foreach (TCompareAppItem app in affectedAppsList) {
				// Copies the fields into a throwaway TAppItem only to reuse its formatting. For
				// example, name "Viewer", version "2.1" and publisher "Pub" show as "Viewer 2.1
				// (Pub)".
				ListViewItem item = listAffected.Items.Add(new TAppItem { name = app.name, version = app.version, publisher = app.publisher }.GetApplicationString());
				// Profile names are joined with ", ", so an empty list gives an empty cell.
				item.SubItems.Add(Commons.GetStringFromSL(app.beforeUnauthorizedList));
				item.SubItems.Add(Commons.GetStringFromSL(app.afterUnauthorizedList));
			}
			base.OnLoad(e);
		}
	}
}
