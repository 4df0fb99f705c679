/*
 * Tests the text search and the date search windows against a small fixed tree. The constructor
 * builds the tree. Find and FindDates fill in each window's fields, run the search and return the
 * titles of the matching nodes. Results come in tree order, with a child right after its parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

public class SearchTests : IDisposable
{
    readonly MainForm form = Ui.Start();
    TreeView Tree { get { return Ui.Tree(form); } }

    /// <summary>
    /// Builds the tree: Red apple with the child green Apple pie, then the top-level notes apple
    /// and Banana. Only the first two notes have notes text.
    /// </summary>
    public SearchTests()
    {
        TreeNode red = Ui.Insert(form, null, "Red apple", "fruit salad");
        Ui.Insert(form, red, "green Apple pie", "dessert");
        Ui.Insert(form, null, "apple");
        Ui.Insert(form, null, "Banana");
    }

    public void Dispose()
    {
        Ui.Stop(form);
    }

    /// <summary>
    /// Searches through Edit > searchForNotes: mode is the combo box's index, then match case, in
    /// titles, in notes. Returns the titles found.
    /// </summary>
    List<string> Find(string text, int mode, bool matchCase, bool titles, bool notes)
    {
        Ui.Click(form, "searchForNotesToolStripMenuItem");
        SearchForm search = Ui.Get<SearchForm>(form, "searchResults");
        Ui.Get<TextBox>(search, "tbx_name").Text = text;
        Ui.Get<ComboBox>(search, "cbo_mode").SelectedIndex = mode;
        Ui.Get<CheckBox>(search, "cb_matchCase").Checked = matchCase;
        Ui.Get<CheckBox>(search, "cb_inTitles").Checked = titles;
        Ui.Get<CheckBox>(search, "cb_inNotes").Checked = notes;
        Ui.Get<Button>(search, "bt_ok").PerformClick();
        // The titles of the search window's results list, in the order found.
        return search.results.ConvertAll(n => n.Text);
    }

    [Fact]
    public void TextSearchFindsAndPickingAResultSelectsIt()
    {
        Assert.Equal(new[] { "green Apple pie" }, Find("pie", 0, false, true, true));
        SearchForm search = Ui.Get<SearchForm>(form, "searchResults");
        Ui.Get<ListBox>(search, "lbx_route").SelectedIndex = 0;
        Assert.Equal("green Apple pie", Tree.SelectedNode.Text);
        // Closed and opened again, the search window still works.
        Ui.Get<Button>(search, "bt_cancel").PerformClick();
        Assert.Equal(new[] { "Banana" }, Find("banana", 0, false, true, false));
    }

    [Fact]
    public void EachModeWithAndWithoutMatchCaseInTitlesAndNotes()
    {
        // Mode 0 matches any title that contains the text; with match case on, green Apple pie
        // drops out because of its capital A.
        Assert.Equal(new[] { "Red apple", "green Apple pie", "apple" }, Find("apple", 0, false, true, false));
        Assert.Equal(new[] { "Red apple", "apple" }, Find("apple", 0, true, true, false));
        // Mode 1 accepts APPLE for apple but not for Red apple; with match case on, nothing
        // matches.
        Assert.Equal(new[] { "apple" }, Find("APPLE", 1, false, true, false));
        Assert.Empty(Find("APPLE", 1, true, true, false));
        // Mode 2 finds only green Apple pie for apple pie, while mode 3 matches titles that hold
        // either banana or pie.
        Assert.Equal(new[] { "green Apple pie" }, Find("apple pie", 2, false, true, false));
        Assert.Equal(new[] { "green Apple pie", "Banana" }, Find("banana pie", 3, false, true, false));
        // Salad appears only in Red apple's notes, so it is found only when searching in notes;
        // with neither box checked nothing is found.
        Assert.Equal(new[] { "Red apple" }, Find("salad", 0, false, false, true));
        Assert.Empty(Find("salad", 0, false, true, false));
        Assert.Empty(Find("apple", 0, false, false, false));
    }

    /// <summary>
    /// Searches through Edit > searchForNoteDates over the last 7 days; field 0 is the created
    /// date, 1 the edited date. Returns the titles found.
    /// </summary>
    List<string> FindDates(int field)
    {
        Ui.Click(form, "searchForNoteDatesToolStripMenuItem");
        HistoryFilterForm search = Ui.Get<HistoryFilterForm>(form, "dateSearchResults");
        Ui.Get<ComboBox>(search, "periodComboBox").SelectedIndex = 1;
        Ui.Get<ComboBox>(search, "filterComboBox").SelectedIndex = field;
        Ui.Get<Button>(search, "searchButton").PerformClick();
        return search.matchingNodes.ConvertAll(n => n.Text);
    }

    [Fact]
    public void DateSearchByCreatedOrEditedDateAndPickingARowSelectsIt()
    {
        Assert.True(Ui.Get<ToolStripMenuItem>(form, "searchForNoteDatesToolStripMenuItem").Available);
        // Every note was created long ago; "apple" is edited now.
        foreach (TreeNode node in new[] { Tree.Nodes[0], Tree.Nodes[0].Nodes[0], Tree.Nodes[1], Tree.Nodes[2] })
        {
            ((SearchSettings)node.Tag).CreatedOn = DateTime.Now.AddDays(-30);
            ((SearchSettings)node.Tag).ModifiedOn = DateTime.Now.AddDays(-30);
        }
        ((SearchSettings)Tree.Nodes[2].Tag).CreatedOn = DateTime.Now.AddHours(-1);
        // Tree.Nodes[1] is apple; editing it sets its edited date to now.
        Tree.SelectedNode = Tree.Nodes[1];
        Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("apple", "edited"));

        // Only Banana, Tree.Nodes[2], was given a created date within the week.
        Assert.Equal(new[] { "Banana" }, FindDates(0));
        Assert.Equal(new[] { "apple" }, FindDates(1));
        DataGridView grid = Ui.Get<DataGridView>(Ui.Get<HistoryFilterForm>(form, "dateSearchResults"), "resultsGrid");
        // The second column shows the notes that the edit gave apple.
        Assert.Equal("edited", grid.Rows[0].Cells[1].Value);
        Tree.SelectedNode = Tree.Nodes[0];
        // Clicking the first row selects apple, replacing the Red apple selection made just
        // before.
        Ui.Call(grid, "OnCellClick", new DataGridViewCellEventArgs(0, 0));
        Assert.Equal("apple", Tree.SelectedNode.Text);
    }
}
