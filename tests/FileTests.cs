/*
 * Checks file handling end to end on a live MainForm. It covers saving and reopening (gzipped,
 * with a backup and no plain text of encrypted notes), loading plain or broken XML, saving a
 * selection, the recent-files list, autosave, and behaviour at start and close. Dialog answers are
 * queued with each click, and files go to a temp folder that each test recreates. The start tests
 * run the program in a child process and judge it only by the files it writes.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Xunit;

public class FileTests : IDisposable
{
    // Recent files are kept in lower case, so the test folder is lower case too.
    static readonly string Folder = Path.Combine(Path.GetTempPath(), "ixderex-tests");
    /// <summary>
    /// Not readonly, because tests stop this window and put a fresh one in its place.
    /// </summary>
    MainForm form = Ui.Start();
    TreeView Tree { get { return Ui.Tree(form); } }

    public FileTests()
    {
        // Deleted and recreated for each test, so no file left by an earlier test is found.
        if (Directory.Exists(Folder))
        {
            Directory.Delete(Folder, true);
        }
        Directory.CreateDirectory(Folder);
    }

    public void Dispose()
    {
        Ui.Stop(form);
    }

    /// <summary>
    /// The text of a gzipped notes file; empty while it cannot be read whole.
    /// </summary>
    static string Read(string file)
    {
        try
        {
            using (StreamReader reader = new StreamReader(new GZipStream(File.OpenRead(file), CompressionMode.Decompress)))
            {
                return reader.ReadToEnd();
            }
        }
        catch (Exception)
        {
            // An unreadable or half-written file gives empty text, which makes any Contains check
            // false instead of throwing.
            return "";
        }
    }

    static string PathOf(string name)
    {
        return Path.Combine(Folder, name);
    }

    void SaveAs(string file)
    {
        Ui.Click(form, "saveasToolStripMenuItem", Ui.FileName(file));
    }

    void Open(string file, params Action<Form>[] more)
    {
        // The file name is the first queued answer, for the open dialog; further answers follow it
        // in order.
        Action<Form>[] steps = new Action<Form>[more.Length + 1];
        steps[0] = Ui.FileName(file);
        more.CopyTo(steps, 1);
        Ui.Click(form, "openToolStripMenuItem", steps);
    }

    [Fact]
    public void SaveThenOpenInANewRunGivesTheSameTreeWithABackup()
    {
        TreeNode a = Ui.Insert(form, null, "A", "notes\nof A", "b");
        TreeNode b = Ui.Insert(form, a, "B", "", "is");
        Ui.Insert(form, a, "https://example.com");
        Tree.SelectedNode = null;
        Ui.Click(form, "insertNewNoteToolStripMenuItem1", Ui.Note("Secret title", "secret notes", password: "pw", hint: "the hint"));
        // The note is open when saved, which shows that the written file still holds only the hint
        // and ciphertexts.
        Ui.Dialogs(() => Tree.SelectedNode = Tree.Nodes[1], Ui.Password("pw"));
        Assert.Equal("Secret title", Tree.Nodes[1].Text);
        string file = PathOf("notes.xml");
        SaveAs(file);
        Assert.True(Ui.Get<bool>(form, "saved"));
        // A second save over an existing file leaves a backup next to it, named by the file path
        // plus a decoded suffix.
        Ui.Click(form, "saveToolStripMenuItem");
        Assert.True(File.Exists(file + StringResources.DecodeString(-557460637)));
        string xml = Read(file);
        Assert.Contains("</NoteManager>", xml);
        Assert.DoesNotContain("Secret", xml);
        Assert.DoesNotContain("secret", xml);

        // A new window stands for a new run, so nothing from the first tree can carry over except
        // through the file.
        Ui.Stop(form);
        form = Ui.Show();
        Open(file);
        TreeNode a2 = Tree.Nodes[0];
        Assert.Equal("notes\nof A", a2.ToolTipText);
        Assert.Equal(FontStyle.Bold, a2.NodeFont.Style);
        Assert.Equal(FontStyle.Italic | FontStyle.Strikeout, a2.Nodes[0].NodeFont.Style);
        Assert.Equal(b.ForeColor.ToArgb(), a2.Nodes[0].ForeColor.ToArgb());
        // The creation date is read back from the file, not restamped on load.
        Assert.Equal(((SearchSettings)b.Tag).CreatedOn, ((SearchSettings)a2.Nodes[0].Tag).CreatedOn);
        Assert.Equal("https://example.com", ((FileTreeNode)a2.Nodes[1]).GetTarget());
        // The note is reloaded locked, so the hint shows until the password is given again.
        Assert.Equal("the hint", Tree.Nodes[1].Text);
        Ui.Dialogs(() => Tree.SelectedNode = Tree.Nodes[1], Ui.Password("pw"));
        Assert.Equal("Secret title", Tree.Nodes[1].Text);
        Assert.Equal("secret notes", Tree.Nodes[1].ToolTipText);
    }

    [Fact]
    public void PlainXmlLoadsAndABrokenFileIsReportedAndChangesNothing()
    {
        Ui.Insert(form, null, "Kept");
        IxdeRex.NoteManager manager = new IxdeRex.NoteManager();
        manager.RetrieveNotesFromTree(Tree);
        string plain = PathOf("plain.xml");
        // With false the file is written as plain text, as the XML declaration at its start shows.
        IxdeRex.NoteManager.SaveXML(plain, manager, false);
        Assert.StartsWith("<?xml", File.ReadAllText(plain));

        string broken = PathOf("broken.xml");
        File.WriteAllText(broken, "<?xml version=\"1.0\"?>\n<NoteManager><Notes><NoteItem>");
        // The tree holds unsaved changes, so No declines saving first and OK dismisses the load
        // error.
        Open(broken, Ui.Answer(DialogResult.No), Ui.Answer(DialogResult.OK));
        File.WriteAllText(broken, "not a notes file");
        Open(broken, Ui.Answer(DialogResult.No), Ui.Answer(DialogResult.OK));
        // Neither broken file replaced the tree or added to it.
        Assert.Single(Tree.Nodes);
        Assert.Equal("Kept", Tree.Nodes[0].Text);

        Open(plain, Ui.Answer(DialogResult.No));
        // Loading over the current notes adds the file's note next to the existing one.
        Ui.Click(form, "loadOverCurrentNotesToolStripMenuItem", Ui.FileName(plain));
        Assert.Equal(2, Tree.Nodes.Count);
        // The merge is a change, so opening a file asks to save it first.
        Open(plain, Ui.Answer(DialogResult.No));
        Assert.Single(Tree.Nodes);
    }

    [Fact]
    public void NewFileAsksToSavePendingChanges()
    {
        Ui.Insert(form, null, "A");
        Ui.Click(form, "newFileToolStripMenuItem", Ui.Answer(DialogResult.Cancel));
        Assert.Single(Tree.Nodes);
        Ui.Click(form, "newFileToolStripMenuItem", Ui.Answer(DialogResult.Yes), Ui.FileName(PathOf("new.xml")));
        Assert.Empty(Tree.Nodes);
        Assert.True(File.Exists(PathOf("new.xml")));
    }

    [Fact]
    public void SaveSelectedWritesTheNoteAndItsChildrenOnly()
    {
        Ui.Insert(form, null, "Other");
        TreeNode a = Ui.Insert(form, null, "A");
        Ui.Insert(form, a, "A1");
        Tree.SelectedNode = a;
        // Runs the File menu's opening handler, as opening the menu would, before its item is
        // clicked.
        Ui.Call(form, "fileToolStripMenuItem_DropDownOpening", null, EventArgs.Empty);
        Ui.Click(form, "saveSelectedToolStripMenuItem", Ui.FileName(PathOf("part.xml")));
        // Saving only a selection leaves the whole tree counted as unsaved.
        Assert.False(Ui.Get<bool>(form, "saved"));
        IxdeRex.NoteManager part = IxdeRex.NoteManager.LoadXML(PathOf("part.xml"));
        Assert.Single(part.Notes);
        Assert.Equal("A", part.Notes[0].Title);
        Assert.Equal("A1", part.Notes[0].Children[0].Title);
    }

    [Fact]
    public void RecentFilesKeepFiveNewestFirstReopenAndDropMissing()
    {
        Ui.Insert(form, null, "A");
        // Six saves of one tree: r1 falls off the five-item list, which now runs from r6 down to
        // r2.
        for (int i = 1; i <= 6; i++)
        {
            SaveAs(PathOf("r" + i + ".xml"));
        }
        ToolStripMenuItem recent = Ui.Get<ToolStripMenuItem>(form, "recentFilesToolStripMenuItem");
        Assert.Equal(5, recent.DropDownItems.Count);
        Assert.Equal(PathOf("r6.xml"), recent.DropDownItems[0].Tag);
        Assert.Equal(PathOf("r2.xml"), recent.DropDownItems[4].Tag);

        Ui.Insert(form, null, "B");
        // Index 2 is r4; No declines saving B, so r4 loads with its single note and moves to the
        // top.
        Ui.Dialogs(() => recent.DropDownItems[2].PerformClick(), Ui.Answer(DialogResult.No));
        Assert.Single(Tree.Nodes);
        Assert.Equal(PathOf("r4.xml"), recent.DropDownItems[0].Tag);

        File.Delete(PathOf("r5.xml"));
        foreach (ToolStripItem item in recent.DropDownItems)
        {
            if ((string)item.Tag == PathOf("r5.xml"))
            {
                item.PerformClick();
                break;
            }
        }
        // Clicking a missing file removes it both from the menu and from the stored list.
        Assert.Equal(4, recent.DropDownItems.Count);
        Assert.DoesNotContain(PathOf("r5.xml"), AppSettings.Files.GetItems());
    }

    [Fact]
    public void AutosaveWritesTheTempFileUntilAFileIsChosen()
    {
        Ui.Click(form, "optionsToolStripMenuItem", f =>
        {
            Ui.Get<CheckBox>(f, "autosaveCheckBox").Checked = true;
            Ui.Get<NumericUpDown>(f, "autosaveMinutesUpDown").Value = 2;
            Ui.Get<Button>(f, "okButton").PerformClick();
        });
        Timer timer = Ui.Get<Timer>(form, "autosaveTimer");
        Assert.True(timer.Enabled);
        // Two minutes times 60000 ms.
        Assert.Equal(120000, timer.Interval);

        Ui.Insert(form, null, "A");
        Ui.Call(form, "autosaveTimer_Tick", null, EventArgs.Empty);
        Assert.True(File.Exists(Ui.TempFile));
        // Autosaving to the temp file neither marks the tree saved nor adds the temp file to the
        // recent list.
        Assert.False(Ui.Get<bool>(form, "saved"));
        Assert.Empty(AppSettings.Files.GetItems());
        // New asks for a file name, not for the temp file.
        Ui.Click(form, "newFileToolStripMenuItem", Ui.Answer(DialogResult.Yes), Ui.FileName(PathOf("new.xml")));
        Assert.Single(IxdeRex.NoteManager.LoadXML(PathOf("new.xml")).Notes);

        Ui.Insert(form, null, "A");
        Ui.Call(form, "autosaveTimer_Tick", null, EventArgs.Empty);
        Ui.Click(form, "saveToolStripMenuItem", Ui.FileName(PathOf("auto.xml")));
        Ui.Insert(form, null, "B");
        // Once a file is chosen, the tick writes to that file, so it now holds A and B.
        Ui.Call(form, "autosaveTimer_Tick", null, EventArgs.Empty);
        Assert.Equal(2, IxdeRex.NoteManager.LoadXML(PathOf("auto.xml")).Notes.Count);
    }

    /// <summary>
    /// Saves the notes to the file, starts the program with the given arguments, and presses
    /// Ctrl+S: true when the file was loaded and saved again, without a question.
    /// </summary>
    bool LoadedAndSavedAtStart(string file, string arguments)
    {
        SaveAs(file);
        string backup = file + StringResources.DecodeString(-557460637);
        // Deleted so that a backup can only come from a save made by the child process.
        File.Delete(backup);
        // Hidden, so that the keys go to the new program's window of the same name.
        form.Hide();
        Application.DoEvents();
        // The condition needs both the backup and a complete file, so only a finished save counts.
        bool saved = Ui.Launch(arguments, form.Text, "ctrl+s", () => File.Exists(backup) && Read(file).Contains("</NoteManager>"));
        form.Show();
        // The Loaded title shows that the child saved the tree it loaded, not an empty one.
        return saved && Read(file).Contains("<Title>Loaded</Title>");
    }

    // The test host's own command line would reach MainForm, so these jobs start the program in
    // a process of its own, with a registry of its own.
    [Fact]
    public void StartLoadsTheCommandLineFileReopensTheLastFileAndOffersTheTempFile()
    {
        Ui.Insert(form, null, "Loaded");
        // The file named on the command line is the one loaded.
        Assert.True(LoadedAndSavedAtStart(PathOf("cmd.xml"), PathOf("cmd.xml")));

        // The reopen option and the recent list, as Mono's registry keeps them on disk.
        Ui.ChildHome = Path.Combine(Folder, "home");
        string key = Path.Combine(Ui.ChildHome, ".mono/registry/CurrentUser/software/ixderex");
        Directory.CreateDirectory(key);
        // The reopen flag is True, and the recent list holds last.xml followed by a separator.
        File.WriteAllText(Path.Combine(key, "values.xml"), "<values>\n<value name=\"memo_reopen\" type=\"string\">True</value>\n<value name=\"recent-file_list\" type=\"string\">" + PathOf("last.xml") + ";</value>\n</values>\n");
        // With no arguments, the file can only come from the reopen setting.
        Assert.True(LoadedAndSavedAtStart(PathOf("last.xml"), ""));

        // The temp file left by an earlier run is offered.
        File.WriteAllText(Ui.TempFile, "");
        Assert.True(Ui.Launch("", StringResources.DecodeString(-557458135)));
    }

    [Fact]
    public void CloseAsksToSavePendingChangesAndSavesSettings()
    {
        Ui.Insert(form, null, "A");
        // Cancel at the save question stops the close.
        Ui.Dialogs(() => form.Close(), Ui.Answer(DialogResult.Cancel));
        Assert.False(form.IsDisposed);
        string file = PathOf("close.xml");
        // Setting the file path directly lets Yes save without showing a file dialog.
        Ui.Set(form, "filePath", file);
        form.Location = new Point(33, 44);
        Ui.Dialogs(() => form.Close(), Ui.Answer(DialogResult.Yes));
        Assert.True(File.Exists(file));
        // Closing writes the window position to the current user's registry.
        Assert.Equal(33, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\IxdeRex").GetValue("form1_location_x"));

        // File > exit ends the program also when the side window was shown before the main one.
        form = Ui.Show();
        // The side window is shown from this form, which is then stopped before the new one is
        // tried.
        Ui.Click(form, "tooltipPanelToolStripMenuItem");
        Ui.Stop(form);
        form = Ui.Show();
        Ui.Click(form, "exitToolStripMenuItem");
        Assert.True(form.IsDisposed);
        // A fresh window again, so Dispose has an open form to stop.
        form = Ui.Show();
    }
}
