/*
 * Drives the main form through the Ui helpers and checks that each edit of the note tree is undone
 * by Ctrl+Z and redone by Ctrl+Shift+Z. Each test builds the same small tree with Three, then
 * hands one change to Check. Check snapshots the tree as text before and after the change, and
 * compares those snapshots after an undo and after a redo. xUnit creates one instance per test, so
 * each test starts its own form here and stops it in Dispose. Some tests also cover actions that
 * change nothing, whose undo must change nothing either.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Each recorded change, undone and redone, brings the tree to the state before and after it.
/// </summary>
public class UndoTests : IDisposable
{
    readonly MainForm form = Ui.Start();
    TreeView Tree { get { return Ui.Tree(form); } }

    public void Dispose()
    {
        Ui.Stop(form);
    }

    /// <summary>
    /// Snapshots the whole tree as indented text, one line per node, so two equal strings mean the
    /// same node types, texts, tooltips, font styles, colours, order and nesting.
    /// </summary>
    string State()
    {
        StringBuilder text = new StringBuilder();
        Describe(Tree.Nodes, text, "");
        return text.ToString();
    }

    static void Describe(TreeNodeCollection nodes, StringBuilder text, string indent)
    {
        foreach (TreeNode node in nodes)
        {
            SearchSettings info = node.Tag as SearchSettings;
            // A null NodeFont prints a dash, so an unformatted node differs from one with a
            // Regular font. A Tag that is not SearchSettings prints a dash instead of the locked
            // flag.
            text.AppendLine(indent + node.GetType().Name + " " + node.Text + " | " + node.ToolTipText + " | " + (node.NodeFont == null ? "-" : node.NodeFont.Style.ToString()) + " " + node.ForeColor.ToArgb() + (info == null ? " -" : " locked " + info.IncludeSubfolders));
            Describe(node.Nodes, text, indent + "  ");
        }
    }

    /// <summary>
    /// The change must alter the snapshot, or the later assertions would pass without testing
    /// anything. A single undo must then restore the before text exactly, and a single redo the
    /// after text, so a change spread over several undo steps fails.
    /// </summary>
    void Check(Action change)
    {
        string before = State();
        change();
        string after = State();
        Assert.NotEqual(before, after);
        Key(Keys.Control | Keys.Z);
        Assert.Equal(before, State());
        Key(Keys.Control | Keys.Shift | Keys.Z);
        Assert.Equal(after, State());
    }

    /// <summary>
    /// Presses a shortcut key in the main window.
    /// </summary>
    void Key(Keys keys)
    {
        // Builds a key-down message carrying only the key-code bits, while the modifiers are
        // passed separately in keys, as ProcessCmdKey takes them.
        Message message = Message.Create(Tree.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
        Ui.Call(form, "ProcessCmdKey", message, keys);
    }

    void Select(TreeNode node)
    {
        Tree.SelectedNode = node;
    }

    /// <summary>
    /// Set by Three: a and b are the top-level notes A and B, and c is C, a child of A.
    /// </summary>
    TreeNode a, b, c;

    void Three()
    {
        // Opened with nothing to undo, the Edit menu disables its items; closed, the shortcuts work.
        ToolStripMenuItem edit = Ui.Get<ToolStripMenuItem>(form, "editToolStripMenuItem");
        edit.ShowDropDown();
        Assert.False(Ui.Get<ToolStripMenuItem>(form, "undoToolStripMenuItem").Enabled);
        edit.HideDropDown();
        a = Ui.Insert(form, null, "A", "notes A", "b");
        b = Ui.Insert(form, null, "B");
        c = Ui.Insert(form, a, "C");
        Ui.Insert(form, null, "D");
    }

    [Fact]
    public void InsertEditAndFormatAsOneGroupEach()
    {
        Three();
        Check(() => Ui.Insert(form, a, "New", "n", "i"));
        Select(c);
        Check(() => Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("C2", "c notes", "us")));
        // Only the locked flag changes here, which the snapshot shows through IncludeSubfolders.
        Check(() => Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("C2", "c notes", locked: true)));
        Check(() => Ui.Click(form, "italicToolStripMenuItem1"));
    }

    [Fact]
    public void EditIntoALinkAndBack()
    {
        Three();
        Select(b);
        // Records the third top-level note's text and creation time, so the edit can be shown to
        // leave it alone.
        string next = Tree.Nodes[2].Text + ((SearchSettings)Tree.Nodes[2].Tag).CreatedOn;
        // The link takes the note's data and style; its neighbour keeps its own.
        Check(() => Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("https://example.com/b", style: "i")));
        Assert.IsType<FileTreeNode>(Tree.Nodes[1]);
        Assert.True(Tree.Nodes[1].NodeFont.Italic);
        Assert.Equal(((SearchSettings)b.Tag).CreatedOn, ((SearchSettings)Tree.Nodes[1].Tag).CreatedOn);
        Assert.Equal(next, Tree.Nodes[2].Text + ((SearchSettings)Tree.Nodes[2].Tag).CreatedOn);
        Assert.False(Tree.Nodes[2].NodeFont.Italic);
    }

    [Fact]
    public void DeleteAtTopLevelAndBelow()
    {
        Three();
        Select(c);
        Check(() => Ui.Click(form, "deleteNoteToolStripMenuItem1", Ui.Answer(DialogResult.Yes)));
        Select(a);
        // A still holds C at this point, so one undo must bring back a whole subtree.
        Check(() => Ui.Click(form, "deleteNoteToolStripMenuItem1", Ui.Answer(DialogResult.Yes)));
    }

    [Fact]
    public void MoveAndAMoveAtTheEdge()
    {
        Three();
        Select(b);
        Check(() => Ui.Click(form, "moveUpToolStripMenuItem1"));
        // b is first now: moving it up moves nothing, and its undo moves nothing either.
        string first = State();
        Ui.Click(form, "moveUpToolStripMenuItem1");
        Key(Keys.Control | Keys.Z);
        Assert.Equal(first, State());
    }

    [Fact]
    public void CutAndPaste()
    {
        Three();
        Select(b);
        Check(() => Ui.Click(form, "cutToolStripMenuItem1"));
        Select(a);
        Check(() => Ui.Click(form, "pasteToolStripMenuItem1"));
        // A redo puts back the pasted note, whatever has been copied since the undo.
        string pasted = State();
        Key(Keys.Control | Keys.Z);
        Select(c);
        Ui.Click(form, "copyToolStripMenuItem1");
        Key(Keys.Control | Keys.Shift | Keys.Z);
        Assert.Equal(pasted, State());
    }

    void Drop(TreeNode source, TreeNode target)
    {
        // A null target aims near the bottom-left of the client area, below the nodes. Otherwise
        // the point sits just inside the target's top-left corner. The point is converted to
        // screen space because DragEventArgs carries screen coordinates.
        Point at = target == null ? new Point(5, Tree.ClientSize.Height - 5) : new Point(target.Bounds.X + 2, target.Bounds.Y + 2);
        at = Tree.PointToScreen(at);
        DataObject data = new DataObject(StringResources.DecodeString(-557458290), source);
        // Calls the form's drop handler directly with Move effects, without a real drag loop.
        Ui.Call(form, "noteTree_DragDrop", Tree, new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
    }

    [Fact]
    public void DragOntoANoteOntoEmptySpaceAndOntoItself()
    {
        Three();
        Check(() => Drop(b, c));
        // Takes the node that the previous drop nested under C and drops it onto empty space.
        Check(() => Drop(Tree.Nodes[0].Nodes[0].Nodes[0], null));
        string before = State();
        // Dropping a note onto itself must leave the tree unchanged.
        Drop(Tree.Nodes[0], Tree.Nodes[0]);
        Assert.Equal(before, State());
        // Dropped onto its own parent, C stays, and the undo of that drop changes nothing.
        Drop(Tree.Nodes[0].Nodes[0], Tree.Nodes[0]);
        Key(Keys.Control | Keys.Z);
        Assert.Equal(before, State());
    }
}
