/*
 * A Windows Forms column header cell that shows a caption link, a drop-down picture button, an
 * optional filter text box and a clear picture button, and reports user actions to its owner
 * through events. The drop-down button moves between Normal, Checked (hovered) and Pushed, and
 * each change swaps in an image loaded from this class's resources. In text-box style, pushing the
 * button shows the filter box and raises HeaderSizeChanged with true, and pushing again hides it
 * and raises it with false. Typing shows or hides the clear button and raises FilterChanged, and
 * the owner can reset the visuals through CloseFilter, ShowClearFilter and HideClearFilter.
 */
namespace statistics.UserControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class RichColumnHeaderItem : System.Windows.Forms.UserControl
	{
		public const int SMALL_HEIGHT = 20;
		public const int BIG_HIGHT = 40;

		private float widthPercent;
		private System.Windows.Forms.TextBox filterTextBox;
		private System.Windows.Forms.PictureBox pushButtonPicture;
		private System.Windows.Forms.PictureBox clearButtonPicture;
		private System.Windows.Forms.LinkLabel descTextLink;
		/// <summary>
		/// Visual state of the drop-down picture: Normal when idle, Checked while hovered or after
		/// a click closes the filter, and Pushed while the filter is open.
		/// </summary>
		private ButtonState pushButtonState;
		private ButtonState clearButtonState;
		private bool isSortable = true;
		/// <summary>
		/// Set from the constructor argument; when true, a click on the drop-down shows and hides
		/// the built-in text box, otherwise the click only raises ButtonPushed.
		/// </summary>
		private bool isTextBoxStyle; 
		private bool isFilterDisplayed;
		
		#region Event declarations

		public event FilterChangedEventHandler FilterChanged;
		public event HeaderSizeChangedEventHandler HeaderSizeChanged;
		public event SortRequestedEventHandler SortRequested;
		public event ButtonPushedEventHandler ButtonPushed;
		public event ClearPushedEventHandler ClearPushed;
		#endregion

		public float WidthPercent
		{
			get
			{
				return widthPercent;
			}

			set
			{
				widthPercent = value;
			}
		}

		public string Text
		{
			get
			{
				return descTextLink.Text;
			}

			set
			{
				descTextLink.Text = value;
			}
		}
		
		public bool IsSortable
		{
			get
			{
				return isSortable;
			}

			set
			{
				isSortable = value;
				// A link area over the whole caption makes clicks raise SortRequested, and a
				// zero-length area leaves plain text; the length is taken when this setter runs,
				// so a caption "Count" gives LinkArea(0,5).
				if (isSortable)
					descTextLink.LinkArea = new LinkArea(0,descTextLink.Text.Length);
				else 
					descTextLink.LinkArea = new LinkArea(0,0);
			}
		}
		public bool IsTextBoxStyle
		{
			get
			{
				return isTextBoxStyle;
			}

			set
			{
				isTextBoxStyle = value;
			}
		}

		public bool IsFilterDisplayed
		{
			get
			{
				return isFilterDisplayed;
			}

			set
			{
				isFilterDisplayed = value;
			}
		}

		public string TextBoxFilterValue
		{
			get
			{
				// Trimmed, so a filter of only spaces reads as empty here, although TextChanged
				// still shows the clear button because it checks the untrimmed length.
				return filterTextBox.Text.Trim();
			}
		}

		private System.ComponentModel.IContainer components;

		public RichColumnHeaderItem(bool isSingleFilterChoice)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// InitializeComponent must run first, because the child controls used below are
			// created there.
			this.isTextBoxStyle = isSingleFilterChoice;

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
			pushButtonPicture.Image =(Image) ((resources.GetObject("filterDropDown")) as Bitmap); 
			pushButtonState = ButtonState.Normal;
			filterTextBox.Visible = false;
			clearButtonPicture.Visible = false;
			clearButtonState = ButtonState.Normal;
			isFilterDisplayed = false;
		}

		#region Button graphic handling
		private void pushButtonPicture_MouseEnter(object sender, System.EventArgs e)
		{
			// Only Normal changes to Checked, so a Pushed button keeps its pushed image while the
			// mouse passes over it.
			if(pushButtonState == ButtonState.Normal)
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				pushButtonPicture.Image =(Image) ((resources.GetObject("filterDropDownRaised")) as Bitmap);
				pushButtonState = ButtonState.Checked;
			}
		}

		private void pushButtonPicture_MouseLeave(object sender, System.EventArgs e)
		{
			if(pushButtonState == ButtonState.Checked)
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				pushButtonPicture.Image =(Image) ((resources.GetObject("filterDropDown")) as Bitmap);
				pushButtonState = ButtonState.Normal;
			}
		}

		private void pushButtonPicture_Click(object sender, System.EventArgs e)
		{
			// Clicking from Checked opens the filter (Checked to Pushed), and clicking from any
			// other state closes it (Pushed to Checked, keeping the raised image because the
			// pointer is still over it).
			if(pushButtonState == ButtonState.Checked)
			{
				pushButtonState = ButtonState.Pushed;
				System.Resources.ResourceManager resources = new 
					System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				pushButtonPicture.Image =(Image) ((resources.GetObject("filterDropDownPushed")) as Bitmap);
				isFilterDisplayed = true;
			
				if(isTextBoxStyle)
				{
					// HeaderSizeChanged is raised before the box becomes visible and takes focus.
					if(HeaderSizeChanged != null)
						HeaderSizeChanged(this, true);
					
					filterTextBox.Visible = true;
					filterTextBox.Focus();
				}
				// Raised in both styles, with the style flag, so the owner can tell whether the
				// built-in text box took part.
				if(ButtonPushed != null)
					ButtonPushed(this, ButtonState.Pushed, isTextBoxStyle); 
			}
			else
			{
				pushButtonState = ButtonState.Checked;
				System.Resources.ResourceManager resources = new 
					System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				pushButtonPicture.Image =(Image) ((resources.GetObject("filterDropDownRaised")) as Bitmap);
				isFilterDisplayed = false;
				
				// As in the opening branch, only text-box style raises HeaderSizeChanged (here
				// with false) and touches the box.
				if(isTextBoxStyle)
				{
					if(HeaderSizeChanged != null)
						HeaderSizeChanged(this, false);
					
					filterTextBox.Visible = false;
				}
				if(ButtonPushed != null)
					ButtonPushed(this, ButtonState.Checked, isTextBoxStyle); 
			}
		}

		/// <summary>
		/// Runs on typing and also on programmatic changes, such as the clear button setting the
		/// text to empty, so FilterChanged follows either kind of change.
		/// </summary>
		private void filterTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(filterTextBox.Text.Length > 0)
			{
				clearButtonPicture.Visible = true;
				System.Resources.ResourceManager resources = new 
					System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				clearButtonPicture.Image =(Image) ((resources.GetObject("filterClear")) as Bitmap);
				clearButtonState = ButtonState.Normal;
			}
			else
			{
				clearButtonPicture.Visible = false;
			}
			if(FilterChanged != null)
			{
				
				FilterChanged(this); 
			}
		}
		#endregion

		#region Clear button graphic handling
		private void clearButtonPicture_MouseEnter(object sender, System.EventArgs e)
		{
			if(clearButtonState == ButtonState.Normal)
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				clearButtonPicture.Image =(Image) ((resources.GetObject("filterClearRaised")) as Bitmap);
				clearButtonState = ButtonState.Checked;
			}
		}

		private void clearButtonPicture_MouseLeave(object sender, System.EventArgs e)
		{
			if(clearButtonState == ButtonState.Checked)
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				clearButtonPicture.Image =(Image) ((resources.GetObject("filterClear")) as Bitmap);
				clearButtonState = ButtonState.Normal;
			}
		}

		private void clearButtonPicture_Click(object sender, System.EventArgs e)
		{
			// If the text was not already empty, this assignment triggers
			// filterTextBox_TextChanged, which hides the clear button and raises FilterChanged
			// before ClearPushed is raised below.
			filterTextBox.Text = "";
			if(ClearPushed != null)
				ClearPushed(this, isTextBoxStyle); 
		}
		#endregion

		/// <summary>
		/// Resets the box and drop-down visuals without raising any event and without changing
		/// isFilterDisplayed, so IsFilterDisplayed keeps its old value.
		/// </summary>
		public void CloseFilter()
		{
			filterTextBox.Visible= false; 
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
			pushButtonPicture.Image =(Image) ((resources.GetObject("filterDropDown")) as Bitmap); 
			pushButtonState = ButtonState.Normal;
		}

		/// <summary>
		/// Lets the owner show the clear button for a filter applied outside the text box, starting
		/// from the un-hovered image.
		/// </summary>
		public void ShowClearFilter()
		{
			clearButtonPicture.Visible = true;
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
			clearButtonPicture.Image =(Image) ((resources.GetObject("filterClear")) as Bitmap);
			clearButtonState = ButtonState.Normal;
		}
		
		/// <summary>
		/// When raisePushButton is true, the drop-down also returns to Normal with its idle image,
		/// which closes the pushed look without hiding the text box.
		/// </summary>
		public void HideClearFilter( bool raisePushButton )
		{
			clearButtonState = ButtonState.Normal;
			clearButtonPicture.Visible = false;
			if (raisePushButton)
			{
				pushButtonState = ButtonState.Normal;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RichColumnHeaderItem)); 
				pushButtonPicture.Image =(Image) ((resources.GetObject("filterDropDown")) as Bitmap);
			}
		}

		/// <summary>
		/// Fires only for clicks inside the link area, so a header with IsSortable false raises no
		/// SortRequested.
		/// </summary>
		private void descTextLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(SortRequested != null)
				SortRequested(this); 
		}

		#region Component Designer generated code
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on explicit disposal, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichColumnHeaderItem));
			this.filterTextBox = new System.Windows.Forms.TextBox();
			this.pushButtonPicture = new System.Windows.Forms.PictureBox();
			this.clearButtonPicture = new System.Windows.Forms.PictureBox();
			this.descTextLink = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pushButtonPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clearButtonPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// filterTextBox
			// 
			resources.ApplyResources(this.filterTextBox, "filterTextBox");
			this.filterTextBox.Name = "filterTextBox";
			this.filterTextBox.TextChanged += new System.EventHandler(this.filterTextBox_TextChanged);
			// 
			// pushButtonPicture
			// 
			resources.ApplyResources(this.pushButtonPicture, "pushButtonPicture");
			this.pushButtonPicture.Name = "pushButtonPicture";
			this.pushButtonPicture.TabStop = false;
			this.pushButtonPicture.MouseLeave += new System.EventHandler(this.pushButtonPicture_MouseLeave);
			this.pushButtonPicture.Click += new System.EventHandler(this.pushButtonPicture_Click);
			this.pushButtonPicture.MouseEnter += new System.EventHandler(this.pushButtonPicture_MouseEnter);
			// 
			// clearButtonPicture
			// 
			resources.ApplyResources(this.clearButtonPicture, "clearButtonPicture");
			this.clearButtonPicture.Name = "clearButtonPicture";
			this.clearButtonPicture.TabStop = false;
			this.clearButtonPicture.MouseLeave += new System.EventHandler(this.clearButtonPicture_MouseLeave);
			this.clearButtonPicture.Click += new System.EventHandler(this.clearButtonPicture_Click);
			this.clearButtonPicture.MouseEnter += new System.EventHandler(this.clearButtonPicture_MouseEnter);
			// 
			// descTextLink
			// 
			this.descTextLink.ActiveLinkColor = System.Drawing.Color.Gray;
			resources.ApplyResources(this.descTextLink, "descTextLink");
			this.descTextLink.ForeColor = System.Drawing.Color.Gray;
			this.descTextLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.descTextLink.LinkColor = System.Drawing.Color.Gray;
			this.descTextLink.Name = "descTextLink";
			this.descTextLink.TabStop = true;
			this.descTextLink.VisitedLinkColor = System.Drawing.Color.Black;
			this.descTextLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.descTextLink_LinkClicked);
			// 
			// RichColumnHeaderItem
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.clearButtonPicture);
			this.Controls.Add(this.pushButtonPicture);
			this.Controls.Add(this.filterTextBox);
			this.Controls.Add(this.descTextLink);
			this.Name = "RichColumnHeaderItem";
			((System.ComponentModel.ISupportInitialize)(this.pushButtonPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clearButtonPicture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
