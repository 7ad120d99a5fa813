/*
 * Exercises the scan-profiles page through its own menu items and the modal dialogs they open. The
 * engine state goes to a per-test temporary folder, so profiles written by one test never reach
 * another. Answer hooks Application.Idle to fill and close the dialog that a click opens
 * synchronously. PressButton finds a button by caption, and FreshPage builds a page the way the
 * host does. Each new page therefore rereads the persisted state, and Profiles reads the names
 * back from the profile tree through the Field helper imported from AnalyzeTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CRMIMODULELib;
using scanprofproxy;
using Xunit;
using static Tests.AnalyzeTests;

namespace Tests
{
	public class ScanProfilesTests : IDisposable
	{
		/// <summary>
		/// xUnit builds one instance of the class per test, so the new Guid gives every test its
		/// own folder.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "profiletests_" + Guid.NewGuid().ToString("N"));

		public ScanProfilesTests()
		{
			Directory.CreateDirectory(dir);
			// The profile config classes used below read and write through this path, which is why
			// it is set before any page exists.
			EngineStore.StatePath = Path.Combine(dir, "engine.xml");
		}

		public void Dispose()
		{
			// The redirection is cleared before the folder goes, so nothing later points at the
			// deleted path.
			EngineStore.StatePath = null;
			// A failed delete is ignored so that cleanup cannot fail a test that passed.
			try { Directory.Delete(dir, true); } catch { }
		}

		// Answers the next modal dialog the page opens (the page calls ShowDialog itself) and
		// closes it whatever happens, so no dialog stays open.
		internal static void Answer(Action<Form> fill, Action click)
		{
			// Declared null first so the handler can refer to itself when it unsubscribes.
			EventHandler idle = null;
			idle = delegate
			{
				// Idle runs inside the modal loop of ShowDialog, so the first modal form found is
				// the dialog the click opened.
				foreach (Form form in Application.OpenForms)
				{
					if (!form.Modal)
						continue;
					// Unsubscribed before fill runs, because pressing a button pumps messages and
					// raises Idle again, which would re-enter the handler.
					Application.Idle -= idle;
					try { fill(form); }
					finally { if (form.Visible) form.Close(); }
					return;
				}
			};
			Application.Idle += idle;
			// click returns only after the dialog closes; the finally removes the handler when no
			// modal form ever appeared, so it cannot fire in later code.
			try { click(); }
			finally { Application.Idle -= idle; }
		}

		static void PressButton(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				Button b = c as Button;
				// Ampersands are stripped so a mnemonic caption such as "&OK" matches "OK".
				if (b != null && b.Text.Replace("&", "") == text)
				{
					b.PerformClick();
					return;
				}
				PressButton(c, text);
			}
		}

		static List<string> Profiles(ScanProfilesProxy page)
		{
			List<string> names = new List<string>();
			foreach (TreeNode node in Field<bralavio.TreeNavigationPanelEx>(page, "treeNavProfiles").Nodes)
				names.Add((string)node.Tag);
			return names;
		}

		static ScanProfilesProxy FreshPage()
		{
			ScanProfilesProxy page = new ScanProfilesProxy();
			page.ID = "idScanProfiles_Complete";
			IntPtr shown = page.Handle; // its trees fire their selections once it has its window, as on screen
			page.OnSelect();
			return page;
		}

		[Fact]
		public void CreatedProfileIsListedByAFreshPageRenamedThenDeleted()
		{
			using (ScanProfilesProxy page = FreshPage())
			{
				Answer(form =>
				{
					DlgAddNewProfile dlg = (DlgAddNewProfile)form;
					// The name is padded with spaces, and the next page lists "Weekly", so the
					// saved name has been trimmed.
					dlg.edProfileName.Text = " Weekly ";
					dlg.edProfileDescription.Text = "weekly scan";
					PressButton(dlg, "OK");
				}, Field<ToolStripMenuItem>(page, "newScanningProfileToolStripMenuItem").PerformClick);
			}

			// A second page proves the profile was written to the state file, not only shown on
			// the first page.
			using (ScanProfilesProxy page = FreshPage())
			{
				Assert.Equal(new[] { "Weekly" }, Profiles(page));
				Assert.False(Field<ToolStripMenuItem>(page, "deleteToolStripMenuItem").Enabled);

				Answer(form =>
				{
					DlgRenameProfile dlg = (DlgRenameProfile)form;
					// The rename dialog opens already filled with the description given at
					// creation.
					Assert.Equal("weekly scan", dlg.edProfileDescription.Text);
					dlg.edProfileName.Text = "Nightly";
					PressButton(dlg, "OK");
				}, Field<ToolStripMenuItem>(page, "renameToolStripMenuItem").PerformClick);
				Assert.Equal(new[] { "Nightly" }, Profiles(page));
			}

			// The only profile of a category is not deleted, so a second one is added first.
			ProfileConfig profiles = new ProfileConfigClass();
			profiles.Add("Daily");
			// Category 1 is the one the page lists, as the next assertion shows both names
			// together.
			profiles.SetProfileCategoryID(1);
			using (ScanProfilesProxy page = FreshPage())
			{
				Assert.Equal(new[] { "Nightly", "Daily" }, Profiles(page));
				Answer(form => PressButton(form, "Yes"), Field<ToolStripMenuItem>(page, "deleteToolStripMenuItem").PerformClick);
				Assert.Equal(new[] { "Daily" }, Profiles(page));
			}

			using (ScanProfilesProxy page = FreshPage())
				Assert.Equal(new[] { "Daily" }, Profiles(page));
		}

		[Fact]
		public void LoadProfileSelectsTheNamedProfileInItsCategory()
		{
			ProfileConfig profiles = new ProfileConfigClass();
			profiles.Add("Full");
			profiles.SetProfileCategoryID(1);
			profiles.Add("Vulns");
			profiles.SetProfileCategoryID(2);
			using (ScanProfilesProxy page = FreshPage())
			{
				// "VULNS" selects the profile stored as "Vulns", so the name lookup ignores case;
				// category 2 is the second node of the category tree.
				page.OnRequest("idAnalyzeUI", "LoadProfile", "VULNS");
				Assert.Equal(1, Field<bralavio.TreeNavigationPanelEx>(page, "treeNavigationPanelEx1").SelectedNode.Index);
				Assert.Equal("Vulns", (string)Field<bralavio.TreeNavigationPanelEx>(page, "treeNavProfiles").SelectedNode.Tag);
			}
		}
	}
}
