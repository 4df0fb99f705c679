/*
 * Tests the main window's mouse handling: clicks on the note tree, the clipboard menu items,
 * hiding to the tray, hovering and shift-clicking a link, and the drop-down node editor. Most
 * tests call handlers by name through Ui.Call with hand-made event arguments. The tray and link
 * tests instead send real X input through xdotool and pump the message loop until the window has
 * taken it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class MouseTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh window over cleared
    /// settings, and Dispose closes it.
    /// </summary>
    readonly MainForm form = Ui.Start();
    TreeView Tree { get { return Ui.Tree(form); } }

    public void Dispose()
    {
        Ui.Stop(form);
    }

    MouseEventArgs At(MouseButtons button, TreeNode node)
    {
        // With no node, the point is five pixels inside the tree's bottom-left corner, which is
        // empty space while the tree is short; with a node, it is two pixels inside the label.
        Point p = node == null ? new Point(5, Tree.ClientSize.Height - 5) : new Point(node.Bounds.X + 2, node.Bounds.Y + 2);
        return new MouseEventArgs(button, 1, p.X, p.Y, 0);
    }

    /// <summary>
    /// Runs xdotool with the given commands against the screen and lets the program take the
    /// events.
    /// </summary>
    static int Xdotool(string commands)
    {
        using (Process x = Process.Start("xdotool", commands))
        {
            Stopwatch clock = Stopwatch.StartNew();
            // Messages are pumped while xdotool runs so the window answers its events; the wait
            // stops after 20 seconds.
            while (!x.HasExited && clock.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
            }
            // Another 20 rounds of 10 ms, about 200 ms in all, let late events reach the handlers
            // before the caller checks anything.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return x.ExitCode;
        }
    }

    [Fact]
    public void ClickKeepsTheSelectionEmptySpaceClearsItMiddleClickInserts()
    {
        TreeNode a = Ui.Insert(form, null, "A");
        Tree.SelectedNode = a;
        // A left click on the node that is already selected must leave the selection as it is.
        Ui.Call(form, "noteTree_MouseUp", Tree, At(MouseButtons.Left, a));
        Assert.Same(a, Tree.SelectedNode);
        Ui.Call(form, "noteTree_MouseUp", Tree, At(MouseButtons.Left, null));
        Assert.Null(Tree.SelectedNode);
        // A middle click on a node opens the note dialog and inserts the new note as that node's
        // child.
        Ui.Dialogs(() => Ui.Call(form, "noteTree_MouseUp", Tree, At(MouseButtons.Middle, a)), Ui.Note("Under A"));
        Assert.Equal("Under A", a.Nodes[0].Text);
    }

    [Fact]
    public void CopyPasteAndCutGiveAUsableNote()
    {
        TreeNode a = Ui.Insert(form, null, "A", "notes", "b");
        TreeNode b = Ui.Insert(form, null, "B");
        Tree.SelectedNode = a;
        Ui.Click(form, "copyToolStripMenuItem1");
        Tree.SelectedNode = b;
        Ui.Click(form, "pasteToolStripMenuItem1");
        // Pasting with B selected puts the copy under B as its first child.
        TreeNode pasted = b.Nodes[0];
        Assert.Equal("A", pasted.Text);
        Tree.SelectedNode = pasted;
        // The context menu's opening handler runs first, as it would when the menu really opens,
        // before its items are clicked.
        Ui.Call(form, "noteMenu_Opening", null, new System.ComponentModel.CancelEventArgs());
        Ui.Click(form, "italicToolStripMenuItem1");
        Assert.True(pasted.NodeFont.Italic);
        Ui.Click(form, "editNoteToolStripMenuItem1", Ui.Note("A2"));
        Assert.Equal("A2", pasted.Text);

        Tree.SelectedNode = a;
        Ui.Click(form, "cutToolStripMenuItem1");
        Assert.Single(Tree.Nodes);
        Tree.SelectedNode = null;
        Ui.Click(form, "pasteToolStripMenuItem1");
        // After the cut only B remains, so pasting with nothing selected adds A back at index 1.
        Assert.Equal("A", Tree.Nodes[1].Text);

        // A link goes through the clipboard and comes back a link.
        Tree.SelectedNode = Ui.Insert(form, null, "https://example.com/l");
        Ui.Click(form, "copyToolStripMenuItem1");
        Tree.SelectedNode = null;
        Ui.Click(form, "pasteToolStripMenuItem1");
        // Index 3 follows B, A and the inserted link, and the pasted copy is again a FileTreeNode
        // with the same target.
        Assert.Equal("https://example.com/l", ((FileTreeNode)Tree.Nodes[3]).GetTarget());
    }

    [Fact]
    public void MinimisingHidesToTheTrayAndTheIconBringsTheWindowBack()
    {
        // Minimising takes a window manager.
        using (Process manager = Process.Start("openbox"))
        {
            try
            {
                Xdotool("sleep 1");
                // The title is anchored at both ends so that only this window matches;
                // --onlyvisible skips it while it is hidden.
                string shown = "search --onlyvisible --name \"^" + form.Text + "$\"";
                Assert.Equal(0, Xdotool(shown));
                Xdotool("search --name \"^" + form.Text + "$\" windowminimize");
                Xdotool("sleep 0.5");
                Assert.False(form.Visible);
                // Exit code 1 means the search found no visible window.
                Assert.Equal(1, Xdotool(shown));
                Ui.Call(form, "notifier_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Xdotool("sleep 0.5");
                Assert.Equal(0, Xdotool(shown));
                Assert.Same(Ui.Get<ContextMenuStrip>(form, "trayMenu"), Ui.Get<NotifyIcon>(form, "notifier").ContextMenuStrip);
            }
            finally
            {
                // This runs in finally, so a failed assertion does not leave openbox running.
                manager.Kill();
                // Windows that later tests show are mapped only once the window manager is gone.
                manager.WaitForExit();
            }
        }
    }

    [Fact]
    public void LinkTurnsDarkBlueUnderAHandAndShiftClickStartsItsTarget()
    {
        string marker = Path.Combine(Path.GetTempPath(), "ixderex-link-marker");
        string script = Path.Combine(Path.GetTempPath(), "ixderex-link.sh");
        // Any marker left from an earlier run is deleted first, so it cannot make the test pass.
        File.Delete(marker);
        File.WriteAllText(script, "#!/bin/sh\ntouch " + marker + "\n");
        Process.Start("chmod", "+x " + script).WaitForExit();
        FileTreeNode link = (FileTreeNode)Ui.Insert(form, null, script);
        // The window is placed at the screen origin and activated so the node's screen point is on
        // screen and xdotool's click lands on it.
        form.Location = new Point(0, 0);
        form.Activate();
        Application.DoEvents();
        Point p = Tree.PointToScreen(new Point(link.Bounds.X + 4, link.Bounds.Y + link.Bounds.Height / 2));

        Xdotool("mousemove " + p.X + " " + p.Y);
        // Called after the real pointer move so the tree applies its hover look to the link under
        // the pointer.
        Ui.Call(Tree, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
        Assert.Equal(Color.DarkBlue, link.ForeColor);
        Assert.Equal(Cursors.Hand, Cursor.Current);
        Xdotool("keydown shift click 1 keyup shift");
        // Waits up to about two seconds, 100 rounds of 20 ms, for the script to create the marker.
        for (int i = 0; i < 100 && !File.Exists(marker); i++)
        {
            System.Threading.Thread.Sleep(20);
        }
        Assert.True(File.Exists(marker));
    }

    [Fact]
    public void DropDownNodeChoiceBecomesItsTextAndReachesTheHandlers()
    {
        DropDownNode node = new DropDownNode("pick");
        node.GetEditor().Items.AddRange(new object[] { "one", "two" });
        Tree.Nodes.Add(node);
        object seen = null;
        ((NoteTreeView)Tree).AddValueChanged((s, e) => seen = s);
        Ui.Call(Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        Assert.True(Tree.Controls.Contains(node.GetEditor()));
        // Picking index 1 must reach the handlers with the node as sender, set the node's text to
        // two and take the editor out of the tree.
        node.GetEditor().SelectedIndex = 1;
        Assert.Same(node, seen);
        Assert.Equal("two", node.Text);
        Assert.False(Tree.Controls.Contains(node.GetEditor()));
    }
}
