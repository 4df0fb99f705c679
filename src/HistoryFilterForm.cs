/*
 * Lets the user pick a date field and a range, passes them to subscribers, and lists whatever
 * nodes the caller puts in matchingNodes; the form does no searching itself. Search passes the
 * filter index and both picker values to each DateRangeHandler. The caller then fills
 * matchingNodes and calls PopulateResults. A click on a row hands back that row's node, and Reset
 * empties the grid and the list before the next fill.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Date search: the search button hands the chosen date field and the pickers' range to the
/// DateRangeHandler; picking a result row hands its node to the NodeSelectedHandler.
/// </summary>
public sealed partial class HistoryFilterForm
{
    public void AddDateRangeHandler(DateRangeHandler value)
    {
        // Delegate.Combine keeps earlier handlers, so every added handler runs on each search, and
        // one added twice runs twice.
        this.dateRangeHandler = (DateRangeHandler)Delegate.Combine(this.dateRangeHandler, value);
    }

    public void AddSelectionHandler(NodeSelectedHandler value)
    {
        this.nodeSelectedHandler = (NodeSelectedHandler)Delegate.Combine(this.nodeSelectedHandler, value);
    }

    /// <summary>
    /// Reset(false) also puts the choices back to their defaults; both clear the results.
    /// </summary>
    public void Reset(bool clear)
    {
        if (!clear)
        {
            this.periodComboBox.SelectedIndex = 0;
            this.filterComboBox.SelectedIndex = 0;
        }
        this.resultsGrid.Rows.Clear();
        this.matchingNodes.Clear();
    }

    /// <summary>
    /// Adds a row for each of matchingNodes; the row carries its node.
    /// </summary>
    public void PopulateResults()
    {
        // Rows are appended without clearing, so earlier rows stay unless Reset ran first; the
        // count label counts matchingNodes, not grid rows.
        foreach (TreeNode node in this.matchingNodes)
        {
            SearchSettings info;
            SearchSettings.GetNote(node, out info);
            int row = this.resultsGrid.Rows.Add(node.Text, node.ToolTipText, node.FullPath, info.CreatedOn, info.ModifiedOn);
            this.resultsGrid.Rows[row].Tag = node;
        }
        this.resultLabel.Text = "Results: " + this.matchingNodes.Count;
    }

    /// <summary>
    /// Shows the chosen period in the pickers: today, or the last 7, 30 or 365 days up to the
    /// end of today.
    /// </summary>
    private void PeriodChanged(object sender, EventArgs e)
    {
        int[] days = { 0, 7, 30, 365 };
        // The index picks the span: "Last 7 days" is index 1, so From is midnight seven days ago
        // and To is midnight tomorrow.
        this.fromPicker.Value = DateTime.Today.AddDays(-days[this.periodComboBox.SelectedIndex]);
        this.toPicker.Value = DateTime.Today.AddDays(1);
    }

    private void SearchButtonClick(object sender, EventArgs e)
    {
        if (this.dateRangeHandler != null)
        {
            // The enum value passed is the list index: 0 for Created, 1 for Edited.
            this.dateRangeHandler((DateFilterField)this.filterComboBox.SelectedIndex, this.fromPicker.Value, this.toPicker.Value);
        }
    }

    private void ResultsGridCellClick(object sender, DataGridViewCellEventArgs e)
    {
        // RowIndex is -1 for a header click, and a header row carries no node.
        if (e.RowIndex < 0 || this.nodeSelectedHandler == null)
        {
            return;
        }
        this.nodeSelectedHandler((TreeNode)this.resultsGrid.Rows[e.RowIndex].Tag);
    }

    /// <summary>
    /// Designer layout.
    /// </summary>
    private void InitializeComponent()
    {
        this.periodLabel = new Label();
        this.periodComboBox = new ComboBox();
        this.fromLabel = new Label();
        this.toLabel = new Label();
        this.fromPicker = new DateTimePicker();
        this.toPicker = new DateTimePicker();
        this.filterLabel = new Label();
        this.filterComboBox = new ComboBox();
        this.searchButton = new Button();
        this.resultLabel = new Label();
        this.resultsGrid = new DataGridView();
        this.titleColumn = new DataGridViewTextBoxColumn();
        this.notesColumn = new DataGridViewTextBoxColumn();
        this.pathColumn = new DataGridViewTextBoxColumn();
        this.createdColumn = new DataGridViewTextBoxColumn();
        this.modifiedColumn = new DataGridViewTextBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
        this.SuspendLayout();
        // 
        // period, range and date field
        // 
        this.periodLabel.Location = new Point(12, 15);
        this.periodLabel.Size = new Size(60, 20);
        this.periodLabel.Text = "Period";
        this.periodComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.periodComboBox.Items.AddRange(new object[] { "Today", "Last 7 days", "Last 30 days", "Last 365 days" });
        this.periodComboBox.Location = new Point(78, 12);
        this.periodComboBox.Size = new Size(150, 21);
        this.periodComboBox.SelectedIndexChanged += new EventHandler(this.PeriodChanged);
        this.filterLabel.Location = new Point(244, 15);
        this.filterLabel.Size = new Size(60, 20);
        this.filterLabel.Text = "Date";
        this.filterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.filterComboBox.Items.AddRange(new object[] { "Created", "Edited" });
        this.filterComboBox.Location = new Point(310, 12);
        this.filterComboBox.Size = new Size(120, 21);
        this.fromLabel.Location = new Point(12, 44);
        this.fromLabel.Size = new Size(60, 20);
        this.fromLabel.Text = "From";
        this.fromPicker.Location = new Point(78, 41);
        this.fromPicker.Size = new Size(150, 20);
        this.toLabel.Location = new Point(244, 44);
        this.toLabel.Size = new Size(60, 20);
        this.toLabel.Text = "To";
        this.toPicker.Location = new Point(310, 41);
        this.toPicker.Size = new Size(150, 20);
        this.searchButton.Location = new Point(476, 39);
        this.searchButton.Size = new Size(75, 23);
        this.searchButton.Text = "Search";
        this.searchButton.Click += new EventHandler(this.SearchButtonClick);
        this.resultLabel.Location = new Point(12, 74);
        this.resultLabel.Size = new Size(300, 20);
        this.resultLabel.Text = "Results";
        // 
        // resultsGrid
        // 
        this.titleColumn.HeaderText = "Title";
        this.notesColumn.HeaderText = "Notes";
        this.pathColumn.HeaderText = "Path";
        this.createdColumn.HeaderText = "Created";
        this.modifiedColumn.HeaderText = "Modified";
        this.resultsGrid.Columns.AddRange(new DataGridViewColumn[] { this.titleColumn, this.notesColumn, this.pathColumn, this.createdColumn, this.modifiedColumn });
        this.resultsGrid.AllowUserToAddRows = false;
        this.resultsGrid.AllowUserToDeleteRows = false;
        this.resultsGrid.ReadOnly = true;
        this.resultsGrid.RowHeadersVisible = false;
        this.resultsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.resultsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.resultsGrid.Location = new Point(12, 97);
        this.resultsGrid.Size = new Size(539, 200);
        this.resultsGrid.CellClick += new DataGridViewCellEventHandler(this.ResultsGridCellClick);
        // 
        // HistoryFilterForm
        // 
        this.ClientSize = new Size(563, 309);
        this.Controls.Add(this.periodLabel);
        this.Controls.Add(this.periodComboBox);
        this.Controls.Add(this.filterLabel);
        this.Controls.Add(this.filterComboBox);
        this.Controls.Add(this.fromLabel);
        this.Controls.Add(this.fromPicker);
        this.Controls.Add(this.toLabel);
        this.Controls.Add(this.toPicker);
        this.Controls.Add(this.searchButton);
        this.Controls.Add(this.resultLabel);
        this.Controls.Add(this.resultsGrid);
        this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        this.ShowInTaskbar = false;
        this.Text = "Search by date";
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
        this.ResumeLayout(false);
    }
}
