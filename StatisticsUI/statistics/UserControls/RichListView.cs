/*
 * Shows a list of rows with a custom header strip whose columns can filter and sort those rows.
 * Every row added is kept in a master list, and the inner ListView only shows the rows that pass
 * all column filters, up to MaxItemsInListView. Text-box columns filter by a case-insensitive
 * prefix of the cell text. List-box columns filter through a CheckedListBox of values whose first
 * entry is "Check All". Header events resize the header panel, open or close filter popups,
 * trigger re-filtering and set a ListViewItemComparer for sorting. Drag, drop and key events of
 * the inner list are re-raised with this control as sender.
 */
namespace statistics.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;

    /// <summary>
    /// CRMListView with ColumnHeader with Filter functionality
    /// </summary>
    public class RichListView : UserControl
    {
        #region Private Variables

        /// <summary>
        /// Container for Headers
        /// </summary>
        private List<RichColumnHeaderItem> columnHeads = new List<RichColumnHeaderItem>();

        /// <summary>
        /// Container for Header filters
        /// </summary>
        private Dictionary<string, CheckedListBox> checkedListBoxes = new Dictionary<string, CheckedListBox>();

        /// <summary>
        /// List of original items 
        /// </summary>
        private List<ListViewItem> richItems = new List<ListViewItem>();

        /// <summary>
        /// Up board height
        /// </summary>
        private const int UP_BORDURE_HIGHT = 3;

        /// <summary>
        /// Checkedlistbox degfault height
        /// </summary>
        private const int CHECKED_LISTBOX_HEIGHT = 150;

        /// <summary>
        /// Sort Order
        /// </summary>
        private SortOrder currentSortOrder = SortOrder.Ascending;

        /// <summary>
        /// To store the current width of the control
        /// </summary>
        private int currentWidth;

        /// <summary>
        /// indicates that the message has been suspended
        /// </summary>
        private bool susspendCheckedMessages = false;

        /// <summary>
        /// Indicates the current column being used for sorting
        /// </summary>
        private int currentSortColumnIndex;

        /// <summary>
        /// indicates if can be sorted by columns
        /// </summary>
        private bool isSortable = true;

        /// <summary>
        /// max number of rows visible
        /// </summary>
        private int maxItemsInListView = int.MaxValue;
        #endregion

        #region Public Properties
        /// <summary>
        /// Can be sorted by columns
        /// </summary>
        public bool IsSortable
        {
            // Reports only the flag; the header items hold their own IsSortable, which is set per
            // column when the column is added.
            get { return this.isSortable; }
            set
            {
                // Turning sorting on or off also resets the display order to None, so the next
                // sort click on the remembered column starts again at Descending.
                this.isSortable = value;
                this.innerListView.Sorting = SortOrder.None;
            }
        }

        /// <summary>
        /// Caps how many rows Add and ApplyFilters put into the visible list; rows past the cap are
        /// still kept in the master list and can appear after re-filtering. The default
        /// int.MaxValue means no practical cap.
        /// </summary>
        public int MaxItemsInListView
        {
            get { return this.maxItemsInListView; }
            set { this.maxItemsInListView = value; }
        }

        /// <summary>
        /// Maps to the inner list's small image list, which is the set the Details view draws row
        /// icons from.
        /// </summary>
        public ImageList ImageList
        {
            get { return this.innerListView.SmallImageList; }
            set { this.innerListView.SmallImageList = value; }
        }

        /// <summary>
        /// Returns the inner list's live selection, so it only holds rows that are currently
        /// visible after filtering.
        /// </summary>
        public System.Windows.Forms.ListView.SelectedListViewItemCollection SelectedItems
        {
            get { return this.innerListView.SelectedItems; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public RichListView()
        {
            // The designer setup must run first, because the handlers below attach to
            // innerListView, which it creates.
            this.InitializeComponent();
            // Clicking or focusing the rows closes every open filter popup, so a popup does not
            // stay over the list.
            innerListView.Click += new EventHandler(innerListView_Click);
            innerListView.GotFocus += new EventHandler(innerListView_GotFocus);
            
            // currentWidth is the left offset where the next added column header is placed; it
            // starts at the left edge.
            this.currentWidth = 0;
            // 23 is the collapsed header height that the filter handlers restore; 43 is used while
            // a text-box filter row is shown.
            this.headerPanel.Height = 23;
        }

        /// <summary>
        /// the selected item changed so the filters are closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void innerListView_GotFocus(object sender, EventArgs e)
        {
            // Same effect as a click, so keyboard focus also dismisses open filters.
            CloseFilters();
        }

        /// <summary>
        /// Close all the filters of each column
        /// </summary>
        private void CloseFilters()
        {
            // Each header closes its own filter, but the CheckedListBox popups belong to this
            // control and are hidden separately below.
            if(this.columnHeads != null)
            {
                foreach (RichColumnHeaderItem item in this.columnHeads)
                {
                    item.CloseFilter();
                }
            }

            foreach (CheckedListBox c in this.checkedListBoxes.Values)
            {
                c.Visible = false;
            }
            // Collapses the header strip back to one row after any expanded text-box filter is
            // closed.
            this.headerPanel.Height = 23;
        }

        /// <summary>
        /// The user clicked on innerListview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void innerListView_Click(object sender, EventArgs e)
        {
            CloseFilters();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Removes every the rows from the list
        /// </summary>
        public void ClearItems()
        {
            // Both lists are cleared: the master list, so filters cannot bring old rows back, and
            // the visible list.
            this.richItems.Clear();
            this.innerListView.Items.Clear();
            this.innerListView.Refresh();
            
        }

        /// <summary>
        /// The names are compared with ListViewItem.Name. They stay hidden only until the next
        /// filter change, because the filter handlers call ApplyFilters with null.
        /// </summary>
        public void HideListItems(string[] itemsToHide)
        {
            this.ApplyFilters(itemsToHide);
        }

        /// <summary>
        /// Add a list to the control
        /// </summary>
        /// <param name="listViewitem"></param>
        public void Add(ListViewItem listViewitem)
        {
            // Every row is kept in the master list, which ApplyFilters rebuilds the view from.
            this.richItems.Add(listViewitem);

            // The row is shown at once without being checked against the current filters; it is
            // only filtered on the next ApplyFilters call.
            if (this.innerListView.Items.Count < this.MaxItemsInListView)
                this.innerListView.Items.Add(listViewitem);
        }

        /// <summary>
        /// Creates a text-box type columnheader and its filter and then add them to the control 
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="columnText"></param>
        /// <param name="widthPercent">double between 0 and 100</param>
        public void AddTextBoxColumnHeader(string columnName, string columnText, int widthPercent, bool isSortable)
        {
 
            // Width is a share of the header panel's current width using integer math; for example
            // a width of 281 and 30 percent gives 281*30/100 = 84 pixels.
            this.SuspendLayout();
            // true makes a text-box style header, whose filter is typed text rather than a checked
            // list, so no CheckedListBox is created for it.
            RichColumnHeaderItem columnHead = new RichColumnHeaderItem(true);
            columnHead.Location = new Point(this.currentWidth, UP_BORDURE_HIGHT);
            columnHead.Size = new Size(this.headerPanel.Width * widthPercent / 100, 20);
            columnHead.Name = columnName;
            columnHead.Text = columnText;
            columnHead.IsSortable = isSortable;
  

            //add events
            columnHead.HeaderSizeChanged += new HeaderSizeChangedEventHandler(newColumnHead_HeaderSizeChanged);
            // Only text-box columns subscribe to FilterChanged and HeaderSizeChanged, since typing
            // and growing the header for the filter row only apply to them.
            columnHead.ButtonPushed += new ButtonPushedEventHandler(newColumnHead_EmptyFilterButtonPushed);
            columnHead.FilterChanged += new FilterChangedEventHandler(newColumnHead_FilterChanged);
            columnHead.ClearPushed += new ClearPushedEventHandler(newColumnHead_ClearPushed);
            columnHead.SortRequested += new SortRequestedEventHandler(newColumnHead_SortRequested);

            // The percent is stored so RichListView_Resize can recompute the width from the list's
            // width later.
            columnHead.WidthPercent = widthPercent;
            this.headerPanel.Controls.Add(columnHead);
            columnHead.Show();
            
       
            this.ResumeLayout();

            // Headers are appended in the same order as the ListView columns, so index i in
            // columnHeads, Columns and SubItems refer to the same column.
            this.columnHeads.Add(columnHead);
            // The next column starts where this one ends; the same truncated width is used so
            // headers and list columns line up.
            this.currentWidth += this.headerPanel.Width * widthPercent / 100;
            this.innerListView.Columns.Add(columnName, this.headerPanel.Width * widthPercent / 100);
            

        }

        /// <summary>
        /// The field's filter button was pushed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="buttonState"></param>
        /// <param name="displayTextBox"></param>
        void newColumnHead_EmptyFilterButtonPushed(object sender, ButtonState buttonState, bool displayTextBox)
        {
            // Opening one column's filter closes every other column's filter, matched by Name.
            foreach (RichColumnHeaderItem column in this.columnHeads)
            {
                if (column.Name != (sender as RichColumnHeaderItem).Name)
                    column.CloseFilter();
            }

            // A text-box filter hides every list popup; otherwise the sender's popup follows the
            // button state and the strip is collapsed.
            if (displayTextBox)
            {
                foreach (CheckedListBox c in this.checkedListBoxes.Values)
                {
                    c.Visible = false;
                }
            }
            else
            {
                this.headerPanel.Height = 23;
                // The popup is looked up by the column name it was stored under in
                // AddListBoxColumnHeader.
                checkedListBoxes[((RichColumnHeaderItem)sender).Name].Visible = buttonState == ButtonState.Pushed;
                checkedListBoxes[((RichColumnHeaderItem)sender).Name].Focus();
            }
        }

        /// <summary>
        /// The header's title was pushed, the list gets sorted
        /// </summary>
        /// <param name="sender"></param>
        void newColumnHead_SortRequested(object sender)
        {
            // When the control-level flag is off, sort clicks from any column are ignored.
            if (this.isSortable)
            {
                // Finds the position of the clicked header by reference. That position is also the
                // SubItems index the comparer reads.
                int curColumn = 0;

                for (int i = 0; i < this.columnHeads.Count; i++)
                {
                    if (this.columnHeads[i] == (sender as RichColumnHeaderItem))
                    {
                        curColumn = i;
                        break;
                    }
                }

                // Clicking the remembered column again flips the order; None counts as ascending,
                // so the first click gives Descending. Clicking a different column keeps the
                // current order for the new column.
                if (this.currentSortColumnIndex == curColumn)
                {
                    if (this.innerListView.Sorting == SortOrder.Ascending || this.innerListView.Sorting == SortOrder.None)
                        this.innerListView.Sorting = SortOrder.Descending;
                    else
                        this.innerListView.Sorting = SortOrder.Ascending;
                }

                this.currentSortColumnIndex = curColumn;
                // The comparer is given the order directly. Any order other than Ascending,
                // including None, compares in reverse and so sorts descending.
                this.innerListView.ListViewItemSorter = new ListViewItemComparer(curColumn, this.innerListView.Sorting);
                this.innerListView.Sort();
            }
        }

        #region Filter type of ListBox

        /// <summary>
        /// Adds items to an already created listbox
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="listBoxItems"></param>
        public void SetListBoxColumnHeaderItems(string columnName, string[] listBoxItems)
        {
            // An unknown column name, including a text-box column, is ignored silently.
            if (this.checkedListBoxes.ContainsKey(columnName))
            {
                this.checkedListBoxes[columnName].Items.Clear();
                // The entry at index 0 is always "Check All"; the ItemCheck handler and
                // ApplyFilters depend on real values starting at index 1.
                this.checkedListBoxes[columnName].Items.Add("Check All", true);
                foreach (string item in listBoxItems)
                {
                    this.checkedListBoxes[columnName].Items.Add(item, true);
                }
            }
        }

        /// <summary>
        /// Creates a new list-box type column and its 
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="columnText"></param>
        /// <param name="widthPercent"></param>
        /// <param name="listBoxItems"></param>
        public void AddListBoxColumnHeader(string columnName, string columnText, int widthPercent,bool isSortable, string[] listBoxItems)
        {
            // Builds the header the same way as a text-box column, but passes false so its filter
            // is the CheckedListBox made below.
            this.SuspendLayout();

            RichColumnHeaderItem columnHead = new RichColumnHeaderItem(false);
            columnHead.Location = new Point(this.currentWidth, UP_BORDURE_HIGHT);
            columnHead.Size = new Size(this.headerPanel.Width * widthPercent / 100, 20);
            columnHead.Text = columnText;
            columnHead.IsSortable = isSortable;
            columnHead.Name = columnName;
            // Every value starts checked, so a new list-box column hides nothing until the user
            // unchecks a value.
            columnHead.WidthPercent = widthPercent;

            columnHead.ButtonPushed += newColumnHead_EmptyFilterButtonPushed;
            columnHead.ClearPushed += newColumnHead_ClearPushed;
            columnHead.SortRequested += new SortRequestedEventHandler(newColumnHead_SortRequested);
            this.headerPanel.Controls.Add(columnHead);
            columnHead.Show();
            
            this.ResumeLayout();

            // The popup sits just under the header, at y 21, and is added to this control rather
            // than the header panel, so it can overlap the rows.
            CheckedListBox checkedList = new CheckedListBox();
            checkedList.Location = new Point(this.currentWidth, 21);
            checkedList.Size = new Size(this.headerPanel.Width * widthPercent / 100, CHECKED_LISTBOX_HEIGHT);
            checkedList.Items.Add("Check All", true);
            foreach (string item in listBoxItems)
            {
                checkedList.Items.Add(item, true);
            }
            // All checking goes through newCheckList_ItemCheck, which keeps "Check All" consistent
            // and re-filters.
            checkedList.ItemCheck += new ItemCheckEventHandler(newCheckList_ItemCheck);
            checkedList.CheckOnClick = true;
            this.Controls.Add(checkedList);
            // BringToFront keeps the popup above the list area; it is then hidden until the filter
            // button is pushed.
            checkedList.BringToFront();
            checkedList.Show();
            checkedList.Visible = false;

            this.ResumeLayout();

            // The popup is stored under the column name, which is how the handlers and
            // ApplyFilters find it from a header.
            this.checkedListBoxes.Add(columnName, checkedList);
            this.columnHeads.Add(columnHead);
            this.currentWidth += this.headerPanel.Width * widthPercent / 100;
            this.innerListView.Columns.Add(columnName, this.headerPanel.Width * widthPercent / 100);

        }

        /// <summary>
        /// this field's clear filter button was pushed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hideTextBox"></param>
        void newColumnHead_ClearPushed(object sender, bool hideTextBox)
        {
            // true comes from a text-box column; false from a list-box column, whose checks are
            // reset below.
            if (hideTextBox)
            {
                (sender as RichColumnHeaderItem).CloseFilter();

                // The header strip is only collapsed if no other text-box column still shows its
                // filter row.
                bool textBoxColumnOpen = false;

                foreach (RichColumnHeaderItem column in this.columnHeads)
                {
                    if (column.IsTextBoxStyle && (column.IsFilterDisplayed) && column != (sender as RichColumnHeaderItem))
                        textBoxColumnOpen = true;
                }

                if (textBoxColumnOpen == false)
                {
                    this.headerPanel.Height = 23;
                    (sender as RichColumnHeaderItem).Height = 20;
                }
            }
            else
            {
                // For a list-box column, clearing means hiding the popup and checking every value
                // again.
                RichColumnHeaderItem headerSender = sender as RichColumnHeaderItem;
                //close the filter
                checkedListBoxes[headerSender.Name].Visible = false;
                // The flag is cleared so that checking "Check All" runs the ItemCheck handler.
                // That handler checks every value and calls ApplyFilters.
                this.susspendCheckedMessages = false;
                checkedListBoxes[headerSender.Name].SetItemChecked(0, true);
                headerSender.HideClearFilter(true);
            }
        }

        /// <summary>
        /// An value was selected/unselected from a filter's list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void newCheckList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Set while this handler changes checks itself, because SetItemChecked raises
            // ItemCheck again and would recurse.
            if (this.susspendCheckedMessages)
                return;
            
            // The sender is matched back to its column by reference through the dictionary.
            CheckedListBox checkedListBox = (sender as CheckedListBox);
            string columnChecked = "";

            //get the related column
            foreach (string key in this.checkedListBoxes.Keys)
            {
                if (this.checkedListBoxes[key] == checkedListBox)
                {
                    columnChecked = key;
                }

            }

            // A placeholder header is used if no column matches, so the calls on columnHead below
            // never hit null.
            RichColumnHeaderItem columnHead = new RichColumnHeaderItem(false);
            foreach (RichColumnHeaderItem c in this.columnHeads)
            {
                if (c.Name == columnChecked)
                {
                    columnHead = c;
                }
            }


            Trace.WriteLine("Item checked : " + e.Index);
            // Checking "Check All" at index 0 checks every value and hides the clear-filter
            // button, since nothing is filtered.
            if (e.Index == 0 && e.NewValue == CheckState.Checked)
            {
                this.susspendCheckedMessages = true;
                //se a opção checktudo for selecionada selecciona tudo
                for (int i = 1; i < checkedListBox.Items.Count; i++)
                {
                    checkedListBox.SetItemChecked(i, true);
                }
                this.susspendCheckedMessages = false;
                columnHead.HideClearFilter(false);
            }
            // Unchecking "Check All" unchecks every value, which hides every row, and shows the
            // clear-filter button.
            if (e.Index == 0 && e.NewValue == CheckState.Unchecked)
            {
                this.susspendCheckedMessages = true;
                //se a opção checktudo for deselecionada deselecciona tudo
                for (int i = 1; i < checkedListBox.Items.Count; i++)
                {
                    checkedListBox.SetItemChecked(i, false);
                }
                this.susspendCheckedMessages = false;
                columnHead.ShowClearFilter();
            }
            // Unchecking any single value also unchecks "Check All", so it never shows as checked
            // while a value is excluded.
            if (e.Index > 0 && e.NewValue == CheckState.Unchecked)
            {
                this.susspendCheckedMessages = true;
                //se a a check tudo estiver seleccionada e uma opção for deselecccionada deseleccciona check tudo
                checkedListBox.SetItemChecked(0, false);
                this.susspendCheckedMessages = false;
                columnHead.ShowClearFilter();
            }
            // ItemCheck fires before the new state is stored, so the item being checked still
            // reads as unchecked and is skipped in the loop below.
            if (e.Index > 0 && e.NewValue == CheckState.Checked)
            {
                bool everythingIsChecked = true;
                //select the option chektudo if al options are selectd
                for (int i = 1; i < checkedListBox.Items.Count; i++)
                {
                    if (!checkedListBox.GetItemChecked(i))
                    {
                        if (i != e.Index)
                        {
                            everythingIsChecked = false;
                            break;
                        }
                    }
                }
                // For example, with values A and B where only B is unchecked, checking B finds no
                // other unchecked value, so "Check All" is checked too.
                if (everythingIsChecked)
                {
                    this.susspendCheckedMessages = true;
                    checkedListBox.SetItemChecked(0, true);
                    this.susspendCheckedMessages = false;
                    columnHead.HideClearFilter(false);
                }
            }

            //process the stupid interactive logic
            this.susspendCheckedMessages = true;
            // The pending state is stored now, because ApplyFilters reads GetItemChecked and would
            // still see the old value during this event.
            checkedListBox.SetItemCheckState(e.Index, e.NewValue);
            this.susspendCheckedMessages = false;
            // Passing null drops any names given earlier through HideListItems.
            this.ApplyFilters(null);
        }



        /// <summary>
        /// one of the filters changed
        /// </summary>
        /// <param name="sender"></param>
        void newColumnHead_FilterChanged(object sender)
        {
            // Raised as filter text is typed in a text-box column; the whole view is rebuilt from
            // the master list.
            this.ApplyFilters(null);
        }

        /// <summary>
        /// The user pushed a header
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="showFull"></param>
        void newColumnHead_HeaderSizeChanged(object sender, bool showFull)
        {
            // Other headers are matched by Text here, not Name, so two columns with the same
            // caption would not close each other.
            foreach (RichColumnHeaderItem column in this.columnHeads)
            {
                if (column.Text != (sender as RichColumnHeaderItem).Text)
                    column.CloseFilter();
            }

            // The expanded strip is 43 high with a 40-high header so the filter row fits;
            // collapsed it is 23 and 20.
            if (showFull)
            {
                this.headerPanel.Height = 43;
                (sender as RichColumnHeaderItem).Height = 40;

            }
            else
            {
                this.headerPanel.Height = 23;
                (sender as RichColumnHeaderItem).Height = 20;
            }

            return;
        }
        #endregion
       
        /// <summary>
        /// The Listview widht changed,so we resize the coluns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RichListView_Resize(object sender, EventArgs e)
        {
            // Columns are laid out again left to right from their stored percent of the list's
            // width. For example, 25 percent of 400 gives (int)(25*400/100f) = 100.
            int left = 0;
            int width = 0;
            for (int i = 0; i < this.columnHeads.Count; i++)
            {
                width = (int)(this.columnHeads[i].WidthPercent * this.innerListView.Width / 100f);
                this.columnHeads[i].Left = left;
                this.columnHeads[i].Width = width;
                // The matching ListView column gets the same width, so the header strip and the
                // data stay aligned.
                this.innerListView.Columns[i].Width = width;

                // Only list-box columns have a popup in the dictionary; text-box columns have none
                // to move.
                if (!this.columnHeads[i].IsTextBoxStyle)
                {
                    this.checkedListBoxes[this.columnHeads[i].Name].Left = left;
                    this.checkedListBoxes[this.columnHeads[i].Name].Width = width;
                }
                // The next header starts at this header's right edge.
                left += this.columnHeads[i].Width;

            }
        }

        /// <summary>
        /// Evaluates which filters are set, and shows in the visual control only 
        /// the item's matching all those filters
        /// </summary>
        public void ApplyFilters(string[] itemsToHide)
        {
            // The view is always rebuilt from the master list, so no earlier filtering result
            // carries over.
            this.innerListView.Items.Clear();
            string columnText = "";
            bool isVisibleItem;
           
            foreach (ListViewItem item in this.richItems)
            {
                isVisibleItem = true;
                // For each column i the row's SubItems[i] is read, so every row needs at least as
                // many subitems as there are columns.
                for (int i = 0; i < this.columnHeads.Count && isVisibleItem != false; i++)
                {
                    // Stops at the first column that rejects the row.
                    columnText = item.SubItems[i].Text;

                    // A text-box column keeps the row only if its cell starts with the typed text,
                    // ignoring case; an empty filter keeps every row.
                    if (this.columnHeads[i].IsTextBoxStyle)
                    {
                        //verify only the column with text filters
                        if (columnText.ToLower().StartsWith(this.columnHeads[i].TextBoxFilterValue.ToLower()))
                            continue;
                        else
                        {
                            isVisibleItem = false;
                            break;
                        }
                    }

                    // A list-box column hides the row when the entry equal to the cell text is
                    // unchecked. A cell whose text is not in the list is kept.
                    CheckedListBox checkList = this.checkedListBoxes[this.columnHeads[i].Name];
                    for (int j = 0; j < checkList.Items.Count; j++)
                    {
                        if (checkList.Items[j] as string == columnText && checkList.GetItemChecked(j) == false)
                        {
                            isVisibleItem = false;
                            break;
                        }
                    }

                }
                //add to the visual control
                if (isVisibleItem && itemsToHide != null)
                {
                    for (int itemInx = 0; itemInx < itemsToHide.Length; itemInx++)
                    {
                        if (itemsToHide[itemInx] == item.Name)
                        {
                            isVisibleItem = false;
                            break;
                        }
                    }
                }

                // Rows past the cap are skipped but stay in the master list.
                if (isVisibleItem && this.innerListView.Items.Count < this.MaxItemsInListView)
                    this.innerListView.Items.Add(item);
            }
        }
        #endregion

       

        /// <summary>
        /// Re-raises the inner list's event with this control as sender, so subscribers see the
        /// RichListView.
        /// </summary>
        private void innerListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (this.ItemDrag != null)
                this.ItemDrag(this, e);
        }

        /// <summary>
        /// Same forwarding for drops; AllowDrop is enabled on the inner list, not on this control.
        /// </summary>
        private void innerListView_DragDrop(object sender, DragEventArgs e)
        {
            if (this.DragDrop != null)
                this.DragDrop(this, e);
        }

        /// <summary>
        /// Forwards DragEnter so callers can set the allowed effect for drops on the rows.
        /// </summary>
        private void innerListView_DragEnter(object sender, DragEventArgs e)
        {
            if (this.DragEnter != null)
                this.DragEnter(this, e);
        }

        /// <summary>
        /// Forwards key presses made while the inner list has focus.
        /// </summary>
        private void innerListView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.KeyPress != null)
                this.KeyPress(this, e);
        }

        /// <summary>
        /// These declarations hide the UserControl events of the same name, so subscribers get only
        /// the forwarded events from the inner list.
        /// </summary>
        new public event ItemDragEventHandler ItemDrag;

        new public event DragEventHandler DragDrop;

        new public event DragEventHandler DragEnter;

        new public event KeyPressEventHandler KeyPress;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created components; child controls are disposed by
            // the base call.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.headerPanel = new System.Windows.Forms.Panel();
            this.upLine = new System.Windows.Forms.Label();
            this.dataPanel = new System.Windows.Forms.Panel();
            this.innerListView = new System.Windows.Forms.ListView();
            this.downLabel = new System.Windows.Forms.Label();
            this.headerPanel.SuspendLayout();
            this.dataPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.upLine);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(281, 25);
            this.headerPanel.TabIndex = 0;
            // 
            // upLine
            // 
            this.upLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.upLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.upLine.Location = new System.Drawing.Point(1, 1);
            this.upLine.Name = "upLine";
            this.upLine.Size = new System.Drawing.Size(280, 1);
            this.upLine.TabIndex = 0;
            // 
            // dataPanel
            // 
            this.dataPanel.Controls.Add(this.innerListView);
            this.dataPanel.Controls.Add(this.downLabel);
            this.dataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataPanel.Location = new System.Drawing.Point(0, 25);
            this.dataPanel.Name = "dataPanel";
            this.dataPanel.Size = new System.Drawing.Size(281, 111);
            this.dataPanel.TabIndex = 1;
            // 
            // innerListView
            // 
            this.innerListView.AllowDrop = true;
            this.innerListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.innerListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerListView.FullRowSelect = true;
            this.innerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.innerListView.Location = new System.Drawing.Point(0, 1);
            this.innerListView.Name = "innerListView";
            this.innerListView.Size = new System.Drawing.Size(281, 110);
            this.innerListView.TabIndex = 1;
            this.innerListView.UseCompatibleStateImageBehavior = false;
            this.innerListView.View = System.Windows.Forms.View.Details;
            this.innerListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.innerListView_DragDrop);
            this.innerListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.innerListView_DragEnter);
            this.innerListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.innerListView_KeyPress);
            this.innerListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.innerListView_ItemDrag);
            // 
            // downLabel
            // 
            this.downLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.downLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.downLabel.Location = new System.Drawing.Point(0, 0);
            this.downLabel.Name = "downLabel";
            this.downLabel.Size = new System.Drawing.Size(281, 1);
            this.downLabel.TabIndex = 0;
            // 
            // RichListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dataPanel);
            this.Controls.Add(this.headerPanel);
            this.Name = "RichListView";
            this.Size = new System.Drawing.Size(281, 136);
            this.Resize += new System.EventHandler(this.RichListView_Resize);
            this.headerPanel.ResumeLayout(false);
            this.dataPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Variables
        /// <summary>
        /// Headers Panel
        /// </summary>
        private System.Windows.Forms.Panel headerPanel;
        /// <summary>
        /// DataPanel
        /// </summary>
        private System.Windows.Forms.Panel dataPanel;
        /// <summary>
        /// Upper Line label
        /// </summary>
        private System.Windows.Forms.Label upLine;
        /// <summary>
        /// Lower Line label
        /// </summary>
        private System.Windows.Forms.Label downLabel;
        /// <summary>
        /// Container for object properties
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Inner ListView for the display data
        /// </summary>
        private System.Windows.Forms.ListView innerListView;

        #endregion
    }

    /// <summary>
    /// Compares two ListViewItems by the text of one subitem column, for use as the ListView's item
    /// sorter.
    /// </summary>
    class ListViewItemComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Index into SubItems; it matches a position in columnHeads.
        /// </summary>
        private int col;
        /// <summary>
        /// Left at its default of None by the parameterless constructor, which makes Compare use
        /// reverse order.
        /// </summary>
        private SortOrder sortOrder;
        /// <summary>
        /// Sorts on the first column; because the order stays None, items come out descending.
        /// </summary>
        public ListViewItemComparer()
        {
            col = 0;
        }
        /// <summary>
        /// The order is fixed here, so the sorter is replaced whenever the column or the direction
        /// changes.
        /// </summary>
        public ListViewItemComparer(int column, SortOrder sortOrder)
        {
            col = column;
            this.sortOrder = sortOrder;
        }
        /// <summary>
        /// Uses String.Compare on the cell text, a culture-sensitive text comparison, so numbers
        /// sort as text, for example "10" before "9".
        /// </summary>
        public int Compare(object x, object y)
        {
            // Only Ascending uses x then y; any other order swaps the arguments to reverse the
            // result.
            if(this.sortOrder == SortOrder.Ascending)
                return String.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text);
            return String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
        }
    }
}
