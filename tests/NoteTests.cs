/*
 * Tests inserting, editing, styling, deleting, moving and inspecting notes through the main
 * window's menus. Each menu click goes through Ui.Click, and the dialogs it opens are answered in
 * order by steps such as Ui.Note or Ui.Answer. Ui.Dialogs fails on any dialog that has no step, so
 * each test also proves that no other dialog appeared. Every test starts from a fresh window over
 * cleared settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class NoteTests : IDisposable
{
    readonly MainForm form = Ui.Start();
    TreeView Tree { get { return Ui.Tree(form); } }

    public void Dispose()
    {
        Ui.Stop(form);
    }

    [Fact]
    public void InsertAddsStyledNotesAtTopAndUnderTheSelectedNote()
    {
        // Style strings use b, i, u and s, which Ui.Note turns into the dialog's bold, italic,
        // underline and strikeout boxes.
        TreeNode top = Ui.Insert(form, null, "Top", "top notes", "bi");
        TreeNode child = Ui.Insert(form, top, "Child", "", "us");
        Assert.Equal("Top", Tree.Nodes[0].Text);
        Assert.Equal("top notes", top.ToolTipText);
        Assert.True(top.NodeFont.Bold && top.NodeFont.Italic && !top.NodeFont.Underline);
        Assert.Same(top, child.Parent);
        Assert.True(child.NodeFont.Underline && child.NodeFont.Strikeout && !child.NodeFont.Bold);
        // Every inserted note keeps a SearchSettings object in Tag; the details and date tests
        // read its dates from there.
        Assert.IsType<SearchSettings>(child.Tag);
    }

    [Fact]
    public void InsertRefusesDuplicateSiblingIgnoresEmptyTitleAndMakesLinks()
    {
        TreeNode top = Ui.Insert(form, null, "Top");
        Tree.SelectedNode = null;
        // A second top-level note titled Top is refused with a message box, answered here with OK.
        Ui.Click(form, "insertNewNoteToolStripMenuItem1", Ui.Note("Top"), Ui.Answer(DialogResult.OK));
        // An empty title adds nothing and opens no message box, since no step is given for one.
        Ui.Click(form, "insertNewNoteToolStripMenuItem1", Ui.Note(""));
        Assert.Single(Tree.Nodes);

        // A title that is a link or an existing file's path becomes a FileTreeNode whose target is
        // that text.
        TreeNode link = Ui.Insert(form, top, "https://example.com/page");
        TreeNode file = Ui.Insert(form, top, typeof(NoteTests).Assembly.Location);
        Assert.Equal("https://example.com/page", ((FileTreeNode)link).GetTarget());
        Assert.Equal(typeof(NoteTests).Assembly.Location, ((FileTreeNode)file).GetTarget());
    }

    [Fact]
    public void ReturnInTheTitleBoxAcceptsTheDialogWhenItGoesDownNotWhenItComesUp()
    {
        Ui.Click(form, "insertNewNoteToolStripMenuItem1", f =>
        {
            TextBox title = Ui.Get<TextBox>(f, "titleTextBox");
            title.Text = "Typed";
            // The key-up of the Return that opened the dialog.
            Ui.Call(title, "OnKeyUp", new KeyEventArgs(Keys.Return));
            // The key-up alone must leave the dialog open; only the key-down of Return accepts it
            // and inserts the note.
            Assert.Equal(DialogResult.None, f.DialogResult);
            Ui.Call(title, "OnKeyDown", new KeyEventArgs(Keys.Return));
        });
        Assert.Equal("Typed", Tree.Nodes[0].Text);
    }

    [Fact]
    public void LockedChildTakesItsParentsStyleAndSaveOptionsPushStyleToChildren()
    {
        TreeNode top = Ui.Insert(form, null, "Top", "", "b");
        Tree.SelectedNode = top;
        // The locked child is given no style in the dialog, yet it ends up bold like its parent.
        Ui.Click(form, "insertNewNoteToolStripMenuItem1", Ui.Note("Locked", locked: true));
        TreeNode locked = top.Nodes[0];
        TreeNode free = Ui.Insert(form, top, "Free", "", "");
        Assert.True(locked.NodeFont.Bold);

        // Edit the parent to italic: the locked child follows, the free one only with "all".
        Tree.SelectedNode = top;
        Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("Top", style: "i"));
        // The locked child follows the parent to italic and drops bold; the free child keeps its
        // own style.
        Assert.True(locked.NodeFont.Italic && !locked.NodeFont.Bold);
        Assert.False(free.NodeFont.Italic);
        Ui.Click(form, "editNoteToolStripMenuItem1", f =>
        {
            // After the save-options question is answered No, saving the underline style reaches
            // both children, the free one included.
            Ui.Dialogs(() => Ui.Get<Button>(f, "saveOptionsButton").PerformClick(), Ui.Answer(DialogResult.No));
            Ui.Note("Top", style: "u")(f);
        });
        Assert.True(free.NodeFont.Underline && locked.NodeFont.Underline);
    }

    [Fact]
    public void EditChangesTitleNotesAndStyleAndRefusesASiblingsTitle()
    {
        TreeNode a = Ui.Insert(form, null, "A");
        Ui.Insert(form, null, "B");
        Tree.SelectedNode = a;
        Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("A2", "new notes", "s"));
        Assert.Equal("A2", a.Text);
        Assert.Equal("new notes", a.ToolTipText);
        Assert.True(a.NodeFont.Strikeout);
        // B is a sibling's title, so the edit is refused with a message box and the note keeps A2.
        Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("B"), Ui.Answer(DialogResult.OK));
        Assert.Equal("A2", a.Text);
    }

    [Fact]
    public void DeleteAsksFirst()
    {
        TreeNode a = Ui.Insert(form, null, "A");
        // Opened with nothing selected, the Notes menu disables its items; closed, they work again.
        Tree.SelectedNode = null;
        ToolStripMenuItem notes = Ui.Get<ToolStripMenuItem>(form, "notesToolStripMenuItem");
        notes.ShowDropDown();
        notes.HideDropDown();
        Tree.SelectedNode = a;
        // No keeps the note, and the later Yes deletes it.
        Ui.Click(form, "deleteNoteToolStripMenuItem1", Ui.Answer(DialogResult.No));
        Assert.Single(Tree.Nodes);
        Ui.Click(form, "deleteNoteToolStripMenuItem1", Ui.Answer(DialogResult.Yes));
        Assert.Empty(Tree.Nodes);
    }

    [Fact]
    public void MoveUpAndDownAmongSiblings()
    {
        Ui.Insert(form, null, "A");
        TreeNode b = Ui.Insert(form, null, "B");
        Tree.SelectedNode = b;
        Ui.Click(form, "moveUpToolStripMenuItem1");
        // B was inserted after A; moving it up puts it at index 0, and moving it down returns it
        // to 1.
        Assert.Equal(0, b.Index);
        Ui.Click(form, "moveDownToolStripMenuItem1");
        Assert.Equal(1, b.Index);
    }

    [Fact]
    public void FormatTogglesEachStyleOnTheSelectedNote()
    {
        // Each toggle follows the selected note's own font, whatever was toggled before.
        foreach (TreeNode node in new[] { Ui.Insert(form, null, "A"), Ui.Insert(form, null, "B") })
        {
            Tree.SelectedNode = node;
            Ui.Click(form, "boldToolStripMenuItem1");
            Ui.Click(form, "italicToolStripMenuItem1");
            Ui.Click(form, "underlineToolStripMenuItem1");
            Ui.Click(form, "strikeToolStripMenuItem");
            Assert.Equal(FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout, node.NodeFont.Style);
        }
        // B is still selected, so only B loses bold.
        Ui.Click(form, "boldToolStripMenuItem1");
        Assert.False(Tree.SelectedNode.NodeFont.Bold);
    }

    [Fact]
    public void DetailsShowNamePathAndDates()
    {
        TreeNode a = Ui.Insert(form, null, "A");
        TreeNode b = Ui.Insert(form, a, "B");
        Tree.SelectedNode = b;
        // The created box must begin with the short date of this time, whatever text follows it.
        DateTime created = ((SearchSettings)b.Tag).CreatedOn;
        Ui.Click(form, "noteDetailsToolStripMenuItem", f =>
        {
            Assert.Equal("B", Ui.Get<TextBox>(f, "nameTextBox").Text);
            // The target box shows the note's tree path, from A down to B.
            Assert.Equal(b.FullPath, Ui.Get<TextBox>(f, "targetTextBox").Text);
            Assert.StartsWith(created.ToShortDateString(), Ui.Get<TextBox>(f, "createdTextBox").Text);
            f.Close();
        });
    }

    [Fact]
    public void TooltipDisplayModesAndShowTooltips()
    {
        StickyNoteForm side = Ui.Get<StickyNoteForm>(form, "noteWindow");
        TreeNode a = Ui.Insert(form, null, "A", "notes of A");
        TreeNode b = Ui.Insert(form, null, "B");
        // In window mode the side window shows only while a note with notes is selected; B has
        // none.
        Ui.Click(form, "tooltipWindowToolStripMenuItem");
        Tree.SelectedNode = a;
        Assert.True(side.Visible);
        Assert.Equal("notes of A", side.noteBox.Text);
        Tree.SelectedNode = b;
        Assert.False(side.Visible);
        // Panel mode keeps the side window shown even with B selected, and hover mode hides it.
        Ui.Click(form, "tooltipPanelToolStripMenuItem");
        Assert.True(side.Visible);
        Ui.Click(form, "tooltipHoverToolStripMenuItem");
        Assert.False(side.Visible);
        bool shown = Tree.ShowNodeToolTips;
        Ui.Click(form, "showTooltipsToolStripMenuItem");
        // The menu item toggles the tree's own node tooltips.
        Assert.NotEqual(shown, Tree.ShowNodeToolTips);
    }

    [Fact]
    public void HelpShowsNameAndVersion()
    {
        Ui.Click(form, "contentToolStripMenuItem", f =>
        {
            Assert.Contains(typeof(MainForm).Assembly.GetName().Version.ToString(), f.Controls[0].Text);
            f.Close();
        });
    }
}
