/*
 * Runs the main window of a tree-based notes program: notes are loaded from and saved to XML files
 * through IxdeRex.NoteManager, and tree edits are recorded as command objects in an UndoManager. A
 * side window (StickyNoteForm) shows the selected note's text, depending on the tooltip mode. The
 * saved flag, filePath and tempFile are shared state that the close handler, SaveFileCheck, the
 * open and new commands and the autosave timer read to decide whether to prompt and where to
 * write. Per-note data is a SearchSettings object in each node's Tag. Encrypted notes show only a
 * hint; AfterSelect opens them and BeforeSelect closes them again through prevNode. Window bounds,
 * tooltip mode, autosave and recent files come from AppSettings and are written back when the
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

/// <summary>
/// Main window for the note tree. The saved flag is true while nothing is pending,
/// and every edit sets it to false. The close prompt, the SaveFileCheck prompt and the autosave all
/// depend on this. Every undoable change goes through actionManager.
/// </summary>
public sealed class MainForm : Form
{
    /// <summary>
    /// Side window that shows the selected note's text. It is created in the constructor after any
    /// file load, and disposed and set to null in MainForm_FormClosing.
    /// </summary>
    private StickyNoteForm noteWindow;
    /// <summary>
    /// Holds the undo and redo history. Edits record command objects here, and the new, open and
    /// recent-file commands clear it.
    /// </summary>
    private UndoManager actionManager;
    /// <summary>
    /// Last window state other than Minimized, written by MainForm_Resize and restored when the
    /// tray icon brings the window back. Until the first resize it holds the enum default, Normal.
    /// </summary>
    private FormWindowState prevState;
    /// <summary>
    /// The node that was selected before the current one. noteTree_BeforeSelect reads it to close
    /// an opened encrypted note when the selection moves on.
    /// </summary>
    private TreeNode prevNode;
    /// <summary>
    /// Result window for text searches. SearchNotes replaces its results list and asks it to
    /// repopulate.
    /// </summary>
    private SearchForm searchResults;
    /// <summary>
    /// Result window for date searches. SearchNoteDates replaces its matchingNodes list and asks it
    /// to repopulate.
    /// </summary>
    private HistoryFilterForm dateSearchResults;
    /// <summary>
    /// Temp file path used for backup and in case of a crash.
    /// </summary>
    private string tempFile = Path.GetTempPath() + StringResources.DecodeString(-557457766);
    /// <summary>
    /// Default note font.
    /// </summary>
    private Font defFont = new Font(FontFamily.GenericSansSerif, 8.25f);
    /// <summary>
    /// Starts true, meaning no pending changes. Edits set it to false, and loading a file (not a
    /// merge) sets it back to true. The close and open prompts test !saved.
    /// </summary>
    private bool saved = true;
    /// <summary>
    /// Path for the currently open file.
    /// </summary>
    private string filePath = String.Empty;

    /// <summary>
    /// Builds the controls, applies the stored settings, chooses which notes to load, then creates
    /// and places the side window and sets up the autosave timer. Settings must be loaded before
    /// the recent-files menu, the tree font and the bounds are read from them. The first file load
    /// runs before the side window exists.
    /// </summary>
    public MainForm()
    {
        InitializeComponent();

        Logger.SetSource(StringResources.DecodeString(-557457915));
        Text = StringResources.DecodeString(-557457747);

        //Load user settings.
        AppSettings.LoadSettings();
        RebuildRecentFilesMenu();

        // Nodes without their own NodeFont are drawn in this bold tree font, and ApplyNodeFont
        // uses it as the base font for such nodes.
        noteTree.Font = new Font(AppSettings.displayFont, FontStyle.Bold);

        // Point.Empty and Size.Empty mean that no value is stored, so the designer's default
        // position and size stay in effect.
        if (AppSettings.windowLocation != Point.Empty)
        {
            StartPosition = FormStartPosition.Manual;
            Location = AppSettings.windowLocation;
        }

        if (AppSettings.windowSize != Size.Empty)
        {
            Size = AppSettings.windowSize;
        }

        //Load file from command line, else check to load previous workspace.
        String[] cmds = Environment.GetCommandLineArgs();
        // The first command-line element is the program itself, so a length above 1 means a file
        // argument was given. That argument wins over the temp file and over the reopen setting.
        if (cmds.Length > 1)
        {
            filePath = cmds[1];
            LoadXML(cmds[1]);
        }
        else if (File.Exists(tempFile))
        {
            // This question is asked only when there is no argument and an autosave temp file
            // exists. Loading the temp file leaves filePath empty. A later Save therefore asks for
            // a name, while the next autosave writes to the temp path again.
            if (MessageBox.Show(StringResources.DecodeString(-557457716), StringResources.DecodeString(-557458135), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                LoadXML(tempFile);
            }
        }
        else if (AppSettings.reopenLastFile && AppSettings.Files.GetItems().Count > 0)
        {
            filePath = AppSettings.Files.GetItems()[0];
            LoadXML(AppSettings.Files.GetItems()[0]);
        }

        noteWindow = new StickyNoteForm(this);
        // Any value other than 1 or 2 falls back to hover mode. Only panel mode shows the side
        // window at start; window mode waits until a selected note has text.
        switch (AppSettings.tooltipMode)
        {
            case 1:
                tooltipWindowToolStripMenuItem.Checked = true;
                noteWindow.Visible = false;
                break;
            case 2:
                tooltipPanelToolStripMenuItem.Checked = true;
                noteWindow.Visible = true;
                break;
            default:
                tooltipHoverToolStripMenuItem.Checked = true;
                noteWindow.Visible = false;
                break;
        }
        // The side window starts beside the main window's right edge, with the same top and
        // height. A stored location or size then replaces that placement.
        noteWindow.Left = Left + Width;
        noteWindow.Top = Top;
        noteWindow.Height = Height;
        if (AppSettings.noteWindowLocation != Point.Empty)
        {
            noteWindow.StartPosition = FormStartPosition.Manual;
            noteWindow.Location = AppSettings.noteWindowLocation;
        }
        if (AppSettings.noteWindowSize != Size.Empty)
        {
            noteWindow.Size = AppSettings.noteWindowSize;
        }
        // These handlers are attached after the initial placement, so the assignments above are
        // not written back into the settings.
        noteWindow.FormClosing += new FormClosingEventHandler(noteWindow_FormClosing);
        noteWindow.LocationChanged += new EventHandler(noteWindow_LocationChanged);
        noteWindow.SizeChanged += new EventHandler(noteWindow_SizeChanged);
        showTooltipsToolStripMenuItem.Checked = AppSettings.showTooltips;
        noteTree.ShowNodeToolTips = AppSettings.showTooltips;

        // autosaveMinutes is in minutes. For example, 5 gives 5 * 60 * 1000 = 300000 ms. The
        // product is an int, so values above 35791 overflow. A Windows Forms Timer needs an
        // Interval of at least 1, so the setting must be 1 or more.
        autosaveTimer.Interval = AppSettings.autosaveMinutes * 60 * 1000;
        autosaveTimer.Enabled = AppSettings.autosave;

        // LoadXML records no commands, so creating the undo manager after the first load is
        // enough.
        actionManager = new UndoManager();
        noteTree.Focus();//Set focus on the tree.

        // MainForm_Resize hides a minimized window. Because ShowInTaskbar is off, the window is
        // then reached only through the tray icon.
        if (AppSettings.startMinimized)
        {
            WindowState = FormWindowState.Minimized;
        }
    }

    /// <summary>
    /// Keeps the stored side-window size current on every change. The settings are written to disk
    /// when the main window closes.
    /// </summary>
    private void noteWindow_SizeChanged(object sender, EventArgs e)
    {
        AppSettings.noteWindowSize = noteWindow.Size;
    }

    /// <summary>
    /// Keeps the stored side-window location current on every move, in the same way as its size.
    /// </summary>
    private void noteWindow_LocationChanged(object sender, EventArgs e)
    {
        AppSettings.noteWindowLocation = noteWindow.Location;
    }

    /// <summary>
    /// Asks about pending changes, then releases the side window and tray icon and writes the
    /// settings. Cancel returns before any of that cleanup, so both windows stay usable. No answers
    /// the question without saving and still closes.
    /// </summary>
    void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The prompt appears only when there are pending changes (saved == false). Cancel keeps
        // the window open and skips settings saving.
        if (!saved)
        {
            DialogResult result = MessageBox.Show(StringResources.DecodeString(-557458116), StringResources.DecodeString(-557458080), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                // A temp-path filePath is cleared, so SaveNotes asks for a real file name instead
                // of overwriting the autosave file.
                if (filePath == tempFile)
                {
                    filePath = String.Empty;
                }
                SaveNotes(filePath);
            }
            else if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
        }
        // allowClose is set first, so that disposing the side window is not refused by its own
        // closing logic.
        noteWindow.allowClose = true;
        noteWindow.Dispose();
        noteWindow = null;
        // The tray icon is hidden before it is disposed, and the field is then set to null.
        notifier.Visible = false;
        notifier.Dispose();
        notifier = null;
        //Save the settings.
        AppSettings.SaveSettings();
    }

    #region Dialogs
    /// <summary>
    /// Dialog to insert a note.
    /// </summary>
    /// <param name="node">The parent node. Will create a top-level node if null.</param>
    private void NoteDialog(TreeNode node)
    {
        // For an insert, the dialog starts with empty title and notes and with the default display
        // color and font styles, and its prompt is turned on.
        TextStyleDialog note = new TextStyleDialog();
        note.promptEnabled = true;

        // A top-level note has no parent to copy a style from, so the lock option is turned off
        // for it.
        if (node == null)
        {
            note.lockEnabled = false;
        }

        note.RefreshControls();
        note.LoadStyle(String.Empty, String.Empty, AppSettings.displayColor, AppSettings.displayFont.Bold, AppSettings.displayFont.Italic, AppSettings.displayFont.Underline, AppSettings.displayFont.Strikeout);

        // An empty title, or any result other than OK, inserts nothing. The title must be unique
        // among the parent's children, or among the top-level notes; FindChild compares it
        // case-sensitively.
        if (note.ShowDialog() == DialogResult.OK && note.titleText != String.Empty)
        {
            //Check if the node exists.
            if (FindChild(note.titleText, node) != null)
            {
                MessageBox.Show(StringResources.DecodeString(-557458052), StringResources.DecodeString(-557457989), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                note.Dispose();
                return;
            }

            //Create a new node
            TreeNode insertNode;
            // Every command recorded for this insert carries this same ActionSequenceID, which ties the tag,
            // style and placement records of one insert together.
            int actionSequence = actionManager.GetNewActionSequenceID();

            //Create a new note to hold its settings.
            SearchSettings nodeInfo;
            TagSwapCommand addNode;

            // A plain note becomes a link node when its title matches PatternMatcher or names an
            // existing file; otherwise it is a regular node. In both cases the new tag stores the
            // dialog's lock flag in IncludeSubfolders.
            if (!note.isEncrypted)
            {
                if (PatternMatcher.MatchesPattern(note.titleText) || File.Exists(note.titleText))
                {
                    insertNode = new FileTreeNode(note.titleText);
                    ((FileTreeNode)insertNode).SetTarget(note.titleText);//The link opens its title.
                }
                else
                {
                    //Regular node
                    insertNode = new TreeNode(note.titleText);
                }
                insertNode.ToolTipText = note.notesText;

                nodeInfo = new SearchSettings();
                nodeInfo.IncludeSubfolders = note.isLocked;
                addNode = new TagSwapCommand(insertNode, nodeInfo);
                addNode.ActionSequenceID = actionSequence;

                actionManager.RecordUndoAction(addNode);
            }
            else//Encrypted node
            {
                // An encrypted note is shown by its hint. The node text is the hint, no tooltip is
                // kept, and the title and notes are stored as ciphertext made with the dialog
                // password. MatchCase marks the tag as encrypted, which AfterSelect, BeforeSelect
                // and the edit command test.
                insertNode = new FileTreeNode(note.hintText);

                insertNode.ToolTipText = String.Empty;

                nodeInfo = new SearchSettings();
                nodeInfo.IncludeSubfolders = note.isLocked;
                nodeInfo.MatchCase = true;
                nodeInfo.SearchText = TextCipher.Encrypt(note.titleText, note.passwordText);
                nodeInfo.FolderPath = TextCipher.Encrypt(note.notesText, note.passwordText);
                nodeInfo.FileFilter = note.hintText;

                addNode = new TagSwapCommand(insertNode, nodeInfo);
                addNode.ActionSequenceID = actionSequence;

                actionManager.RecordUndoAction(addNode);
            }

            // Link notes and encrypted notes are both FileTreeNode, so only regular notes get a
            // font and style here. A locked note under a parent copies the parent's style;
            // otherwise the dialog's choices are applied, under the same sequence ID as the
            // insert.
            if (!(insertNode is FileTreeNode))
            {
                insertNode.NodeFont = AppSettings.displayFont;

                if (!note.isLocked || node == null)
                {
                    ApplyNodeFont(insertNode, note.textColor, note.isBold, note.isItalic, note.isUnderline, note.isStrikeout, false, actionSequence);
                }
                else
                {
                    CopyNodeStyle(insertNode, node, false, actionSequence);
                }
            }

            //If adding node to another node
            NodeMoveCommand action;
            // The placement is recorded last, after the tag and style commands that share the same
            // ActionSequenceID.
            if (node != null)
            {
                action = new NodeMoveCommand(node, insertNode);
            }
            else//Adding a top-level node
            {
                action = new NodeMoveCommand(noteTree, insertNode);
            }
            action.ActionSequenceID = actionSequence;
            actionManager.RecordUndoAction(action);

            insertNode.BackColor = Color.White;
        }
        note.Dispose();
        note = null;

        saved = false;

        //Update the parent
        if (node != null)
            node.Expand();
    }

    /// <summary>
    /// Search the tree.
    /// </summary>
    private void FindNote(TreeNode parent, string searchString, MatchMode mode, bool matchCase, bool title, bool tooltip, ref List<TreeNode> results)
    {
        // Walks the tree depth-first, each node before its children, and adds matches to one list
        // shared through ref. A null list is replaced by a new one, so the caller always gets a
        // list back.
        if (results == null)
            results = new List<TreeNode>();

        //Do not search if title and tooltips are both false or if string is blank.
        if (searchString == String.Empty || (!title && !tooltip))
        {
            return;
        }

        TreeNodeCollection nodes;
        // A null parent starts at the top-level notes. Each recursive call passes one of the nodes
        // being visited.
        if (parent == null)
            nodes = noteTree.Nodes;
        else
            nodes = parent.Nodes;

        foreach (TreeNode node in nodes)
        {
            //Create local comparison string.
            String comparison = searchString;
            String nodeTitle = node.Text;
            String nodeToolTip = node.ToolTipText;
            // With matchCase off, case is ignored by lowering the search string, the title and the
            // note text with ToLower before any comparison.
            if (!matchCase)
            {
                comparison = comparison.ToLower();
                nodeTitle = nodeTitle.ToLower();
                nodeToolTip = nodeToolTip.ToLower();
            }

            switch (mode)
            {
                case MatchMode.Contains:
                    // && binds tighter than ||, so a field is tested only when its flag is on. For
                    // example, searching "plan" in titles only matches a node titled "Plans" when
                    // matchCase is false, because "Plans" does not contain "plan" until it is
                    // lowered.
                    if (title && nodeTitle.Contains(comparison) || tooltip && nodeToolTip.Contains(comparison))
                    {
                        results.Add(node);
                    }
                    break;
                case MatchMode.Exact:
                    // Exact needs the whole title, or the whole note text, to equal the search
                    // string. A title "Plan A" does not match the search "Plan".
                    if (title && nodeTitle == comparison || tooltip && nodeToolTip == comparison)
                    {
                        results.Add(node);
                    }
                    break;
                case MatchMode.AndTokens:
                {
                    // The search string is split on single spaces. Every token must be found, but
                    // each token may be found in either enabled field. For example, "red car"
                    // matches a node whose title holds "red" and whose notes hold "car". The loop
                    // checks all tokens and does not stop at the first miss.
                    string[] tokens = comparison.Split(' ');
                    bool matched = true;
                    foreach (String comp in tokens)
                    {
                        if (!((title && nodeTitle.Contains(comp)) || (tooltip && nodeToolTip.Contains(comp))))
                        {
                            matched = false;
                        }
                    }
                    if (matched)
                    {
                        results.Add(node);
                    }
                    break;
                }
                case MatchMode.OrTokens:
                {
                    // At least one token must be found in an enabled field. For example, "red car"
                    // matches a note that contains only "car".
                    string[] tokens = comparison.Split(' ');
                    bool matched = false;
                    foreach (String comp in tokens)
                    {
                        if ((title && nodeTitle.Contains(comp)) || (tooltip && nodeToolTip.Contains(comp)))
                        {
                            matched = true;
                        }
                    }
                    if (matched)
                    {
                        results.Add(node);
                    }
                    break;
                }
            }
            //Check child nodes.
            FindNote(node, searchString, mode, matchCase, title, tooltip, ref results);
        }
    }

    /// <summary>
    /// Search for date range.
    /// </summary>
    private void FindDates(TreeNode parent, DateTime startRange, DateTime endRange, bool checkEdit, ref List<TreeNode> results)
    {
        // Uses the same shared-list pattern as FindNote. A null parent starts from the top-level
        // notes.
        if (results == null)
            results = new List<TreeNode>();

        TreeNodeCollection nodes = noteTree.Nodes;
        if (parent != null)
            nodes = parent.Nodes;

        foreach (TreeNode node in nodes)
        {
            SearchSettings info;
            // A node for which GetNote returns false is skipped together with its whole subtree,
            // because the recursive call is inside this branch.
            if (SearchSettings.GetNote(node, out info))
            {
                // When checkEdit is true, ModifiedOn is compared; otherwise CreatedOn is. Both
                // bounds are exclusive, so a date equal to startRange or endRange is not a hit.
                if (checkEdit && info.ModifiedOn > startRange && info.ModifiedOn < endRange)
                {
                    results.Add(node);
                }
                else if (!checkEdit && info.CreatedOn > startRange && info.CreatedOn < endRange)
                {
                    results.Add(node);
                }
                FindDates(node, startRange, endRange, checkEdit, ref results);
            }
        }
    }

    #endregion Dialogs

    /// <summary>
    /// Finds the child of node with this title, or the top-level note when node is null.
    /// </summary>
    /// <param name="searchText">Node Title</param>
    /// <returns></returns>
    private TreeNode FindChild(String searchText, TreeNode node)
    {
        // Returns the first sibling whose text equals searchText exactly and case-sensitively;
        // null means the title is free. For an encrypted note the text compared is its hint, or
        // its decrypted title while the note is open.
        if (node == null)//Top-level node
        {
            foreach (TreeNode search in noteTree.Nodes)
            {
                if (search.Text == searchText)
                {
                    return search;
                }
            }
        }
        else//For sub nodes
        {
            foreach (TreeNode search in node.Nodes)
            {
                if (search.Text == searchText)
                {
                    return search;
                }
            }
        }
        return null;
    }

    #region Node formatting
    /// <summary>
    /// Copy node formatting with the default action sequence ID.
    /// </summary>
    /// <param name="formatNode"></param>
    /// <param name="source"></param>
    public void CopyNodeStyle(TreeNode formatNode, TreeNode source)
    {
        // Applies the copied style with sequence ID -1 and records the change.
        CopyNodeStyle(formatNode, source, -1);
    }

    /// <summary>
    /// Copy node formatting.
    /// </summary>
    /// <param name="formatNode">Node to have formatting applied.</param>
    /// <param name="source">Node to get formatting from.</param>
    /// <param name="action">Action ID</param>
    public void CopyNodeStyle(TreeNode formatNode, TreeNode source, int action)
    {
        // With only an ID given, the change is recorded.
        CopyNodeStyle(formatNode, source, true, action);
    }

    /// <summary>
    /// Copy node formatting.
    /// </summary>
    /// <param name="formatNode">Node to have formatting applied.</param>
    /// <param name="source">Node to get formatting from</param>
    /// <param name="recordAction">True - record the action.</param>
    public void CopyNodeStyle(TreeNode formatNode, TreeNode source, bool recordAction)
    {
        // With only the record flag given, the sequence ID is -1.
        CopyNodeStyle(formatNode, source, recordAction, -1);
    }

    /// <summary>
    /// Copy node formatting to the node.
    /// </summary>
    /// <param name="formatNode">Node to have formatting applied.</param>
    /// <param name="source">Use this node as formatting source.</param>
    public void CopyNodeStyle(TreeNode formatNode, TreeNode source, bool recordAction, int action)
    {
        // Copies the color and the four style flags from source. source.NodeFont is read directly,
        // so the source node needs its own font. The font family and size come from formatNode's
        // font, or from the tree font, inside ApplyNodeFont.
        ApplyNodeFont(formatNode, source.ForeColor, source.NodeFont.Bold, source.NodeFont.Italic, source.NodeFont.Underline, source.NodeFont.Strikeout, recordAction, action);
    }

    /// <summary>
    /// Apply node formatting.
    /// </summary>
    /// <param name="node">Node to have formatting applied.</param>
    /// <param name="color">Color of the node.</param>
    /// <param name="isBold">Whether the node is bold.</param>
    /// <param name="isItalic">Whether the node is italic.</param>
    /// <param name="isUnderline">Whether the node is underlined</param>
    /// <param name="isStrikeout">Whether the node has strikeout</param>
    public void ApplyNodeFont(TreeNode node, Color color, bool isBold, bool isItalic, bool isUnderline, bool isStrikeout)
    {
        // Records the change, with sequence ID -1.
        ApplyNodeFont(node, color, isBold, isItalic, isUnderline, isStrikeout, -1);
    }

    /// <summary>
    /// Apply node formatting.
    /// </summary>
    /// <param name="node">Node to have formatting applied.</param>
    /// <param name="color">Color of the node.</param>
    /// <param name="isBold">Whether the node is bold.</param>
    /// <param name="isItalic">Whether the node is italic.</param>
    /// <param name="isUnderline">Whether the node is underlined</param>
    /// <param name="isStrikeout">Whether the node has strikeout</param>
    /// <param name="ID">Action ID</param>
    public void ApplyNodeFont(TreeNode node, Color color, bool isBold, bool isItalic, bool isUnderline, bool isStrikeout, int ID)
    {
        // Records the change under the given sequence ID.
        ApplyNodeFont(node, color, isBold, isItalic, isUnderline, isStrikeout, true, ID);
    }

    /// <summary>
    /// Apply node formatting.
    /// </summary>
    /// <param name="node">Node to have formatting applied.</param>
    /// <param name="color">Color of the node.</param>
    /// <param name="isBold">Whether the node is bold.</param>
    /// <param name="isItalic">Whether the node is italic.</param>
    /// <param name="isUnderline">Whether the node is underlined</param>
    /// <param name="isStrikeout">Whether the node has strikeout</param>
    /// <param name="recordAction">True - record the action.</param>
    public void ApplyNodeFont(TreeNode node, Color color, bool isBold, bool isItalic, bool isUnderline, bool isStrikeout, bool recordAction)
    {
        // Uses sequence ID -1 with the given record flag.
        ApplyNodeFont(node, color, isBold, isItalic, isUnderline, isStrikeout, recordAction, -1);
    }

    /// <summary>
    /// Apply node formatting to the tree node.
    /// </summary>
    /// <param name="node">Node to have formatting applied</param>
    /// <param name="color">Text color to use</param>
    /// <param name="isBold">Whether the note is bold.</param>
    /// <param name="isItalic">Whether the node has italic.</param>
    /// <param name="isUnderline">Whether the node is underlined</param>
    /// <param name="isStrikeout">Whether the node has strikeout.</param>
    /// <param name="recordAction">True - record the action.</param>
    public void ApplyNodeFont(TreeNode node, Color color, bool isBold, bool isItalic, bool isUnderline, bool isStrikeout, bool recordAction, int action)
    {
        //Do nothing if node is null
        if (node == null)
            return;

        // The command is built from the node's own font, or from the tree font when the node has
        // none, plus the requested color and style flags. The style is applied through the command
        // handed to RecordUndoAction; this method does not set it directly.
        NodeStyleCommand alterNode;

        //Create settings
        if (node.NodeFont != null)
        {
            alterNode = new NodeStyleCommand(node, node.NodeFont, color, isBold, isItalic, isUnderline, isStrikeout);
        }
        else
        {
            alterNode = new NodeStyleCommand(node, noteTree.Font, color, isBold, isItalic, isUnderline, isStrikeout);
        }

        // -1 is the default ActionSequenceID used when the caller has no shared action sequence.
        alterNode.ActionSequenceID = action;
        actionManager.RecordUndoAction(alterNode, recordAction);

        //Need to update the node to perform the changes.
        node.Text = node.Text;
    }

    /// <summary>
    /// Iterates over all child nodes, adds missing note data and updates the formatting of locked nodes.
    /// </summary>
    public void EnsureNodeData(TreeNode nodeToCheck, bool updateAll, bool lockNew, int action)
    {
        //Nothing to do here.
        if (nodeToCheck == null)
        {
            return;
        }

        // Visits only the direct children, and recurses into a child only when that child is
        // locked (IncludeSubfolders) or updateAll is set. Example: parent A has a locked child B,
        // and B has an unlocked child C. B copies A's style, and the call on B visits C. C keeps
        // its own style, and C's children are not visited.
        foreach (TreeNode nodeCheck in nodeToCheck.Nodes)
        {
            //Add note data if it doesn't exist.
            if (nodeCheck.Tag == null)
            {
                // A new tag takes lockNew as its lock flag. With lockNew true, a child that had no
                // data becomes locked and is restyled in the same pass.
                SearchSettings noteInfo = new SearchSettings();
                noteInfo.IncludeSubfolders = lockNew;
                TagSwapCommand addTag = new TagSwapCommand(nodeCheck, noteInfo);
                addTag.ActionSequenceID = action;
                actionManager.RecordUndoAction(addTag);
            }

            // The cast depends on the TagSwapCommand recorded just above having set the tag on
            // nodeCheck.
            SearchSettings temp = (SearchSettings)nodeCheck.Tag;

            //If a node is locked or updating all nodes.
            if (temp.IncludeSubfolders || updateAll)
            {
                // Each child copies the style of its own parent, so a change moves down the tree
                // one level per recursive call.
                CopyNodeStyle(nodeCheck, nodeToCheck, action);

                //Update child nodes.
                EnsureNodeData(nodeCheck, updateAll, lockNew, action);
            }
        }
    }
    #endregion Node formatting

    /// <summary>
    /// A left click on empty space clears the selection. A right click selects the node under the
    /// cursor, or nothing, and opens the note menu. A middle click selects in the same way and runs
    /// insert, so the new note becomes a child of that node or a top-level note.
    /// </summary>
    private void noteTree_MouseUp(object sender, MouseEventArgs e)
    {
        //Deselects nodes on a click on empty space.
        if (e.Button == MouseButtons.Left && noteTree.SelectedNode != null && noteTree.GetNodeAt(e.X, e.Y) == null)
        {
            noteTree.SelectedNode = null;
        }
        //Displays menu.
        if (e.Button == MouseButtons.Right)
        {
            noteTree.SelectedNode = noteTree.GetNodeAt(e.X, e.Y);
            noteMenu.Show(Location.X + 7 + e.X, Location.Y + 48 + e.Y);
            return;
        }
        //Inserts a note.
        if (e.Button == MouseButtons.Middle)
        {
            noteTree.SelectedNode = noteTree.GetNodeAt(e.X, e.Y);
            insertNoteToolStripMenuItem_Click(null, null);
        }
    }

    /// <summary>
    /// A double-click selects the node under the cursor and opens the edit dialog. Over empty space
    /// the selection becomes null, and the edit handler returns without doing anything.
    /// </summary>
    private void noteTree_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            noteTree.SelectedNode = noteTree.GetNodeAt(e.X, e.Y);
            editNoteToolStripMenuItem_Click(null, null);
        }
    }

    /// <summary>
    /// Clears the old menu and creates a new one based on the updated 
    /// List of recently used files.
    /// </summary>
    public void RebuildRecentFilesMenu()
    {
        // Clearing the menu first means repeated calls do not duplicate its entries.
        recentFilesToolStripMenuItem.DropDownItems.Clear();

        // index counts only non-empty names, so the numbering has no gaps when blank entries are
        // skipped.
        int index = 1;

        //Clear the items and fill it now.
        foreach (String filename in AppSettings.Files.GetItems())
        {
            if (filename != String.Empty)
            {
                //Create new menu item
                ToolStripMenuItem item =
                    new ToolStripMenuItem(StringResources.DecodeString(-557457982) + index.ToString() + StringResources.DecodeString(-557457958) + filename);
                // The Tag holds the full path that RecentMenu_Click reads back.
                item.Tag = filename;
                recentFilesToolStripMenuItem.DropDownItems.Add(item);

                //Create click event handler
                item.Click += new EventHandler(RecentMenu_Click);

                index++;
            }
        }
    }

    /// <summary>
    /// Handles when the file is chosen from the Recent Files menu.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RecentMenu_Click(Object sender, EventArgs e)
    {
        //Make sure the object can be converted to a menu item.
        if (sender.GetType() != typeof(ToolStripMenuItem))
        {
            return;
        }
        // The exact-type check above lets only plain ToolStripMenuItem senders through.
        ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

        String input = (String)menuItem.Tag;

        // A missing file is removed from the list and the menu is rebuilt. An existing file is
        // loaded only after the save question allows it; it then becomes the current file and the
        // undo history is cleared.
        if (File.Exists(input))
        {
            if (!SaveFileCheck())
            {
                return;
            }
            LoadXML(input);//Load XML file.
            filePath = input;
            actionManager.ClearManager();
        }
        else
        {
            AppSettings.RemoveFile(input);
            RebuildRecentFilesMenu();
        }
    }

    /// <summary>
    /// Determines whether the file has been saved since last changes made.
    /// </summary>
    /// <returns></returns>
    private bool SaveFileCheck()
    {
        // Returns false only when the user picks Cancel. An empty tree, or no pending changes,
        // skips the question and returns true.
        if (noteTree.Nodes.Count > 0 && !saved)
        {
            DialogResult result = MessageBox.Show(StringResources.DecodeString(-557457963), StringResources.DecodeString(-557458370), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // Saves as File > save does, which asks for a name instead of using the temp file.
                saveToolStripMenuItem_Click(null, null);
            }
            else if (result == DialogResult.Cancel)
            {
                return false;
            }
        }
        return true;
    }

    #region Methods
    /// <summary>
    /// Loads notes from the XML object.
    /// </summary>
    /// <param name="location">Location of the XML file.</param>
    private void LoadXML(String location)
    {
        // A plain load replaces the current notes instead of merging into them.
        LoadXML(location, false);
    }

    /// <summary>
    /// Processes a file and creates its contents to the tree.
    /// </summary>
    /// <param name="location">File to load.</param>
    /// <param name="merge">Don't clear the node collection.</param>
    private void LoadXML(String location, bool merge)
    {
        // A missing file returns silently, leaving the tree and the saved flag as they were.
        if (!File.Exists(location))
        {
            return;
        }

        IxdeRex.NoteManager manager = IxdeRex.NoteManager.LoadXML(location);
        // A broken or unreadable file has been reported already and leaves the tree as it was.
        if (manager == null)
        {
            return;
        }
        //Populate Tree
        manager.PopulateTreeView(noteTree, !merge);

        // A fresh load counts as having no pending changes, and a merge as a change.
        saved = !merge;
        // Every successful load, including a merge or the temp file, is added to the recent-files
        // list, and the menu is rebuilt.
        AppSettings.AddFile(location);//Add to recent files collection.
        RebuildRecentFilesMenu();
    }

    /// <summary>
    /// Save the notes to the specified file.
    /// </summary>
    /// <param name="file">File to save.</param>
    private void SaveNotes(String file)
    {
        // Saves the whole tree.
        SaveNotes(file, null);
    }

    /// <summary>
    /// Saves the given node and its children, or every note when node is null, asking for a file
    /// when none is given. Saving every note to a real file makes it the current file, clears the
    /// pending flag and adds it to the recent list; the autosave temp file changes none of these.
    /// </summary>
    /// <param name="file">File to save.</param>
    /// <param name="node">Node to save, or null for all notes.</param>
    private void SaveNotes(String file, TreeNode node)
    {
        // An empty file name opens a save dialog in the data folder. Any result other than OK ends
        // the save without writing anything.
        if (file == String.Empty)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.DefaultExt = StringResources.DecodeString(-557460787);
            fileDialog.InitialDirectory = AppSettings.DataFolder;
            DialogResult result = fileDialog.ShowDialog();
            file = fileDialog.FileName;
            fileDialog.Dispose();
            if (result != DialogResult.OK)
            {
                return;
            }
        }
        // A new NoteManager collects either the whole tree or only the given node and its subtree,
        // and then writes that to the file.
        IxdeRex.NoteManager manager = new IxdeRex.NoteManager();
        if (node == null)
        {
            manager.RetrieveNotesFromTree(noteTree);
        }
        else
        {
            manager.RetrieveNotesFromTree(node);
        }
        IxdeRex.NoteManager.SaveXML(file, manager);
        if (node == null && file != tempFile)
        {
            filePath = file;
            saved = true;
            AppSettings.AddFile(file);
            RebuildRecentFilesMenu();
        }
    }
    #endregion Methods

    #region Event Handles - Form
    /// <summary>
    /// Only bounds from the Normal state are stored, so minimized or maximized bounds never replace
    /// the ones used for restoring.
    /// </summary>
    void MainForm_SizeChanged(object sender, EventArgs e)
    {
        if (WindowState == FormWindowState.Normal)
        {
            AppSettings.windowSize = Size;
        }
    }

    /// <summary>
    /// Follows the same rule as the size handler: location is stored only in the Normal state.
    /// </summary>
    void MainForm_LocationChanged(object sender, EventArgs e)
    {
        if (WindowState == FormWindowState.Normal)
        {
            AppSettings.windowLocation = Location;
        }
    }

    /// <summary>
    /// Only data in the tree's own drag format is accepted; that is the format noteTree_ItemDrag
    /// packs. Drop coordinates arrive in screen space and are converted to tree client space before
    /// the target is looked up. A drop on empty space passes a null destination to the command.
    /// </summary>
    private void noteTree_DragDrop(object sender, DragEventArgs drgevent)
    {
        if (drgevent.Data.GetDataPresent(StringResources.DecodeString(-557458290), false))
        {
            Point pt = ((TreeView)sender).PointToClient(new Point(drgevent.X, drgevent.Y));
            TreeNode dest = ((TreeView)sender).GetNodeAt(pt);
            TreeNode src = (TreeNode)drgevent.Data.GetData(StringResources.DecodeString(-557458290));

            DragDropMoveCommand moveNode = new DragDropMoveCommand(noteTree, src, dest);
            actionManager.RecordUndoAction(moveNode);

            saved = false;
        }
    }

    /// <summary>
    /// Every drag that enters the tree is offered as a move, whatever its data; DragDrop then
    /// filters by format.
    /// </summary>
    private void noteTree_DragEnter(object sender, DragEventArgs drgevent)
    {
        drgevent.Effect = DragDropEffects.Move;
    }

    /// <summary>
    /// Only left-button drags start, and they carry the dragged node.
    /// </summary>
    private void noteTree_ItemDrag(object sender, ItemDragEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
            DoDragDrop(new DataObject(StringResources.DecodeString(-557458290), e.Item), DragDropEffects.Move);
    }

    /// <summary>
    /// Expanding counts as a pending change, so the close and open questions appear after it too.
    /// </summary>
    private void noteTree_AfterExpand(object sender, TreeViewEventArgs e)
    {
        saved = false;
    }

    /// <summary>
    /// Collapsing counts as a pending change, the same as expanding.
    /// </summary>
    private void noteTree_AfterCollapse(object sender, TreeViewEventArgs e)
    {
        saved = false;
    }

    /// <summary>
    /// Closing the side window only clears the check on tooltipDisplayToolStripMenuItem; the stored
    /// tooltip mode is left as it is.
    /// </summary>
    private void noteWindow_FormClosing(object sender, FormClosingEventArgs e)
    {
        tooltipDisplayToolStripMenuItem.Checked = false;
    }

    /// <summary>
    /// Unlocks an encrypted node and shows its tooltip.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void noteTree_AfterSelect(object sender, TreeViewEventArgs e)
    {
        // Opens an encrypted note that is still closed (MatchCase set, UseRegex clear). A
        // non-empty password decrypts the title and the notes into the node, and UseRegex then
        // marks the note as open.
        if (e.Node != null)
        {
            if (e.Node.Tag is SearchSettings)
            {
                SearchSettings info = (SearchSettings)e.Node.Tag;
                if (info.MatchCase && !info.UseRegex)
                {
                    PasswordPromptForm prompt = new PasswordPromptForm();
                    if (prompt.ShowDialog() == DialogResult.OK && prompt.GetPassword() != String.Empty)
                    {
                        String title = TextCipher.Decrypt(info.SearchText, prompt.GetPassword());
                        // An empty decrypted title counts as a failed unlock. The handler returns
                        // at once, so the node keeps its hint and neither the side window nor
                        // prevNode is updated.
                        if (title == String.Empty)
                        {
                            prompt.Dispose();
                            return;
                        }
                        String notes = TextCipher.Decrypt(info.FolderPath, prompt.GetPassword());

                        e.Node.Text = title;
                        e.Node.ToolTipText = notes;
                        info.UseRegex = true;
                    }
                    prompt.Dispose();
                }
            }
            // The side window's text is cleared first. In window mode the window is shown only for
            // a note with text; in other modes it keeps the visibility its mode gave it. The text
            // is copied only while the window is visible.
            noteWindow.noteBox.Text = String.Empty;
            if (tooltipWindowToolStripMenuItem.Checked)
            {
                if (e.Node.ToolTipText == String.Empty)
                {
                    noteWindow.Visible = false;
                }
                else
                {
                    noteWindow.Visible = true;
                }
            }
            if (noteWindow.Visible)
            {
                noteWindow.noteBox.Text = e.Node.ToolTipText;
            }
        }

        // Stored so that BeforeSelect can close this note again when the selection moves.
        prevNode = e.Node;
    }

    private void autosaveTimer_Tick(object sender, EventArgs e)
    {
        // Ticks only while autosave is enabled; an empty tree is not written.
        if (noteTree.Nodes.Count == 0)
        {
            return;
        }
        // Autosave without a chosen file writes to the temp path. Save (also from the save
        // question) and close clear that path again before saving.
        if (filePath == String.Empty)
        {
            filePath = tempFile;
        }
        // With a real filePath this works like Save and clears the pending flag. With the temp
        // path the flag stays false, so the close question still appears.
        SaveNotes(filePath);
    }

    /// <summary>
    /// Closes an open encrypted note before the selection moves: its text goes back to the hint
    /// (FileFilter), its notes are removed from the node, and UseRegex is cleared. After that only
    /// the ciphertext in the tag holds the content.
    /// </summary>
    private void noteTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
        if (prevNode != null && prevNode.Tag is SearchSettings)
        {
            SearchSettings info = (SearchSettings)prevNode.Tag;
            if (info.MatchCase && info.UseRegex)
            {
                //Revert to the hint text.
                prevNode.Text = info.FileFilter;
                prevNode.ToolTipText = String.Empty;
                info.UseRegex = false;
            }
        }
    }

    private void noteTree_Click(object sender, EventArgs e)
    {

    }

    private void noteTree_MouseEnter(object sender, EventArgs e)
    {

    }

    private void noteTree_MouseLeave(object sender, EventArgs e)
    {

    }

    private void noteTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {

    }
    #endregion Event Handles - Form

    #region Tray Menu Events
    /// <summary>
    /// Sets the balloon text to the current file path whenever a balloon is shown.
    /// </summary>
    private void notifier_BalloonTipShown(object sender, EventArgs e)
    {
        notifier.BalloonTipText = filePath;
    }

    /// <summary>
    /// Bring the form back from the system tray.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void notifier_MouseClick(object sender, MouseEventArgs e)
    {
        // A left click on the tray icon restores a hidden, minimized window to its last state. If
        // the window is not minimized, TopMost is set briefly to raise it above other windows and
        // then cleared, so it does not stay on top.
        if (e.Button == MouseButtons.Left)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                Show();

                WindowState = prevState;
            }
            else
            {
                TopMost = true;
                BringToFront();
                Focus();
                TopMost = false;
            }
        }
    }

    /// <summary>
    /// Minimizing hides the window, which leaves only the tray icon because ShowInTaskbar is off.
    /// Any other state is stored in prevState for the next restore.
    /// </summary>
    private void MainForm_Resize(object sender, EventArgs e)
    {
        if (WindowState == FormWindowState.Minimized)
        {
            Hide();
        }
        else
        {
            prevState = WindowState;
        }
    }

    /// <summary>
    /// The tray menu's exit goes through the same close path as the File menu, so the save question
    /// still applies.
    /// </summary>
    private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        exitToolStripMenuItem_Click(null, null);
    }

    private void exitToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Closing the main window ends the program; Application.Exit would stop at the side
        // window, which cancels its own closing.
        Close();
    }
    #endregion

    #region Menu Opening
    private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
        // Undo and redo are disabled only while the Edit menu is open and has nothing to offer;
        // menu_DropDownClosed enables them again.
        undoToolStripMenuItem.Enabled = actionManager.CanUndo();
        redoToolStripMenuItem.Enabled = actionManager.CanRedo();
    }

    /// <summary>
    /// A disabled item takes no shortcut, so the Edit and Notes items are enabled again once their
    /// menu closes; with nothing to undo, redo or act on they do nothing.
    /// </summary>
    private void menu_DropDownClosed(object sender, EventArgs e)
    {
        // Every item in the closed drop-down is enabled, separators included.
        foreach (ToolStripItem item in ((ToolStripMenuItem)sender).DropDownItems)
        {
            item.Enabled = true;
        }
    }

    private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
        // Save Selected needs a selection, and Recent Files needs at least one entry. The File
        // menu has no DropDownClosed handler, so these states stay until the menu next opens.
        saveSelectedToolStripMenuItem.Enabled = noteTree.SelectedNode != null;
        recentFilesToolStripMenuItem.Enabled = AppSettings.Files.GetItems().Count != 0;
    }

    private void noteMenu_Opening(object sender, CancelEventArgs e)
    {
        // With no selection, every item that needs a node is disabled. With a selection, the style
        // checks mirror the node's font, which must be set because NodeFont is read directly. Move
        // Up and Move Down follow the node's index among its siblings. Example: the last of three
        // siblings has Index 2, so Move Down is off because 2 < 3 - 1 fails.
        if (noteTree.SelectedNode == null)
        {
            editNoteToolStripMenuItem.Enabled = false;
            deleteNoteToolStripMenuItem.Enabled = false;
            formatToolStripMenuItem.Enabled = false;
            extraToolStripMenuItem.Enabled = false;
            copyToolStripMenuItem.Enabled = false;
            cutToolStripMenuItem.Enabled = false;
            moveUpToolStripMenuItem.Enabled = false;
            moveDownToolStripMenuItem.Enabled = false;
        }
        else
        {
            editNoteToolStripMenuItem.Enabled = true;
            deleteNoteToolStripMenuItem.Enabled = true;
            formatToolStripMenuItem.Enabled = true;
            extraToolStripMenuItem.Enabled = true;
            copyToolStripMenuItem.Enabled = true;
            cutToolStripMenuItem.Enabled = true;
            boldToolStripMenuItem.Checked = noteTree.SelectedNode.NodeFont.Bold;
            italicToolStripMenuItem.Checked = noteTree.SelectedNode.NodeFont.Italic;
            underlineToolStripMenuItem.Checked = noteTree.SelectedNode.NodeFont.Underline;
            strikeoutToolStripMenuItem.Checked = noteTree.SelectedNode.NodeFont.Strikeout;
            moveUpToolStripMenuItem.Enabled = noteTree.SelectedNode.Index > 0;
            if (noteTree.SelectedNode.Parent != null)
            {
                moveDownToolStripMenuItem.Enabled = noteTree.SelectedNode.Index < noteTree.SelectedNode.Parent.Nodes.Count - 1;
            }
            else
            {
                moveDownToolStripMenuItem.Enabled = noteTree.SelectedNode.Index < noteTree.Nodes.Count - 1;
            }
        }
        // Paste is enabled when the clipboard holds data under the same format name that copy
        // writes.
        if (Clipboard.ContainsData(StringResources.DecodeString(-557458181)))
        {
            pasteToolStripMenuItem.Enabled = true;
            return;
        }
        pasteToolStripMenuItem.Enabled = false;
    }

    private void notesToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
        // The Notes menu's node items are enabled or disabled together, based on the selection.
        // Insert is left alone because it can always add a top-level note.
        bool enabled = true;
        if (noteTree.SelectedNode == null)
        {
            enabled = false;
        }
        deleteNoteToolStripMenuItem1.Enabled = enabled;
        moveUpToolStripMenuItem1.Enabled = enabled;
        moveDownToolStripMenuItem1.Enabled = enabled;
        editNoteToolStripMenuItem1.Enabled = enabled;
        formatToolStripMenuItem1.Enabled = enabled;
    }
    #endregion Menu Opening

    #region File Handles
    /// <summary>
    /// Clear the current notes and indicate this is a new file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void newFileToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // After the save question, the tree, the undo history and the file path are reset. Cancel
        // leaves all three unchanged.
        if (!SaveFileCheck())
        {
            return;
        }
        noteTree.Nodes.Clear();
        actionManager.ClearManager();
        filePath = String.Empty;
    }

    /// <summary>
    /// Open Open File dialog to select the file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void openToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // The chosen folder becomes the data folder even if the save question that follows is
        // cancelled. The undo history is cleared before the new file is loaded.
        OpenFileDialog fileDialog = new OpenFileDialog();
        fileDialog.DefaultExt = StringResources.DecodeString(-557460787);
        fileDialog.InitialDirectory = AppSettings.DataFolder;
        if (fileDialog.ShowDialog() == DialogResult.OK)
        {
            AppSettings.DataFolder = Path.GetDirectoryName(fileDialog.FileName);
            if (!SaveFileCheck())
            {
                fileDialog.Dispose();
                return;
            }
            filePath = fileDialog.FileName;
            actionManager.ClearManager();
            //Load notes
            LoadXML(fileDialog.FileName);
        }
        fileDialog.Dispose();
        fileDialog = null;
    }

    /// <summary>
    /// Save the current notes to the current file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void saveToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Save reuses filePath. An empty path, or the temp path cleared here, makes SaveNotes ask
        // for a name.
        if (filePath == tempFile)
        {
            filePath = String.Empty;
        }
        SaveNotes(filePath);
    }

    /// <summary>
    /// Save the notes as an untitled file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void saveasToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // An empty name always opens the save dialog. On success the chosen file becomes the
        // current file.
        SaveNotes(String.Empty);
    }

    /// <summary>
    /// Open Open File dialog to select the file to merge into the current notes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void loadOverCurrentNotesToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Merges another file into the current tree without clearing it. LoadXML marks the notes
        // as changed, and filePath and the undo history stay as they were.
        OpenFileDialog fileDialog = new OpenFileDialog();
        fileDialog.DefaultExt = StringResources.DecodeString(-557460787);
        fileDialog.InitialDirectory = AppSettings.DataFolder;
        if (fileDialog.ShowDialog() == DialogResult.OK)
        {
            AppSettings.DataFolder = Path.GetDirectoryName(fileDialog.FileName);
            //Load notes
            LoadXML(fileDialog.FileName, true);
        }
        fileDialog.Dispose();
        fileDialog = null;
    }

    /// <summary>
    /// Save the selected note and its children.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void saveSelectedToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Always asks for a file. Saving a subtree leaves filePath, the saved flag and the
        // recent-files list unchanged.
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        SaveNotes(String.Empty, noteTree.SelectedNode);
    }
    #endregion File Handles

    #region Edit Menu
    /// <summary>
    /// Create new dialog to be filled by user input.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void insertNoteToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // A selected note becomes the parent; with no selection the new note is top-level.
        if (noteTree.SelectedNode != null)
        {
            NoteDialog(noteTree.SelectedNode);
        }
        else
        {
            NoteDialog(null);
        }
    }

    private void extraToolStripMenuItem_Click(object sender, EventArgs e)
    {

    }

    private void deleteNoteToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // The question shows the note's title between two resource strings. Only Yes records the
        // removal and marks the notes as changed.
        if (noteTree.SelectedNode != null && MessageBox.Show(StringResources.DecodeString(-557464824) + noteTree.SelectedNode.Text + StringResources.DecodeString(-557464774), StringResources.DecodeString(-557464752), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            NodeRemoveCommand removeNode = new NodeRemoveCommand(noteTree.SelectedNode);
            actionManager.RecordUndoAction(removeNode);
            saved = false;
        }
    }

    private void cutToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        CutNodeCommand cutNode = new CutNodeCommand(noteTree, noteTree.SelectedNode);
        actionManager.RecordUndoAction(cutNode);
        saved = false;
    }

    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        // A clone of the selected node, including its child nodes, is put on the clipboard. No
        // command is recorded and the saved flag is untouched, because the tree itself does not
        // change.
        Clipboard.SetData(StringResources.DecodeString(-557458181), noteTree.SelectedNode.Clone());
    }

    private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Pastes under the selected note, or at top level when nothing is selected. The notes are
        // marked as changed only when the command reports success.
        PasteNodeCommand pasteNode;
        if (noteTree.SelectedNode != null)
        {
            pasteNode = new PasteNodeCommand(noteTree.SelectedNode);
        }
        else
        {
            pasteNode = new PasteNodeCommand(noteTree);
        }
        actionManager.RecordUndoAction(pasteNode);
        if (pasteNode.Succeeded())
        {
            saved = false;
        }
    }

    private void editNoteToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }

        //Edit dialog settings for a node edit.
        TextStyleDialog note = new TextStyleDialog();
        note.Text = StringResources.DecodeString(-557464711);
        note.promptEnabled = false;
        // Top-level notes have no parent to take a style from, so locking is offered only when a
        // parent exists.
        note.lockEnabled = noteTree.SelectedNode.Parent != null;

        SearchSettings info;

        // A note without data is edited against a fresh SearchSettings. That object is not
        // attached to the node here; only the TagSwapCommand below sets a tag.
        info = new SearchSettings();
        if (noteTree.SelectedNode.Tag != null)
        {
            info = (SearchSettings)noteTree.SelectedNode.Tag;
        }
        note.isLocked = info.IncludeSubfolders;
        note.isEncrypted = info.MatchCase;
        note.hintText = info.FileFilter;
        note.RefreshControls();
        // A closed encrypted note must be unlocked first. A cancelled prompt, or an empty
        // decrypted title, ends the edit with the note unchanged. On success the note is opened,
        // and the password and hint are handed to the dialog with SetEncryption.
        if (info.MatchCase && !info.UseRegex)
        {
            PasswordPromptForm prompt = new PasswordPromptForm();
            if (prompt.ShowDialog() == DialogResult.OK)
            {
                String title = TextCipher.Decrypt(info.SearchText, prompt.GetPassword());
                if (title != String.Empty)
                {
                    noteTree.SelectedNode.Text = title;
                    noteTree.SelectedNode.ToolTipText = TextCipher.Decrypt(info.FolderPath, prompt.GetPassword());
                    info.UseRegex = true;
                    note.SetEncryption(true, prompt.GetPassword(), info.FileFilter);
                    prompt.Dispose();
                }
                else
                {
                    prompt.Dispose();
                    note.Dispose();
                    note = null;
                    return;//Cancel
                }
            }
            else
            {
                prompt.Dispose();
                note.Dispose();
                note = null;
                return;//Cancel
            }
        }

        note.LoadStyle(noteTree.SelectedNode.Text, noteTree.SelectedNode.ToolTipText, noteTree.SelectedNode.ForeColor, noteTree.SelectedNode.NodeFont.Bold, noteTree.SelectedNode.NodeFont.Italic, noteTree.SelectedNode.NodeFont.Underline, noteTree.SelectedNode.NodeFont.Strikeout);
        note.SetLocked(info.IncludeSubfolders);
        if (note.ShowDialog() == DialogResult.OK && note.titleText != String.Empty)
        {
            // The new title must be free among the note's siblings. Keeping the note's own title
            // is allowed, because then the match found is the node itself.
            TreeNode searchNode = FindChild(note.titleText, noteTree.SelectedNode.Parent);
            if (searchNode != null && searchNode != noteTree.SelectedNode)
            {
                MessageBox.Show(StringResources.DecodeString(-557458052), StringResources.DecodeString(-557457989), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                note.Dispose();
                return;
            }
            //Action Node to record and share amongst actions.
            int action = actionManager.GetNewActionSequenceID();

            // The rename, the tag swap, the style change and the child pass below all share this
            // ID and are recorded in that order.
            RenameNodeCommand editNode = new RenameNodeCommand(noteTree.SelectedNode, note.titleText, note.notesText);
            editNode.ActionSequenceID = action;
            actionManager.RecordUndoAction(editNode);

            // The edit fills a copy of the note data, so that its undo puts the old one back.
            info = new SearchSettings { SearchText = info.SearchText, FolderPath = info.FolderPath, FileFilter = info.FileFilter, CreatedOn = info.CreatedOn, ModifiedOn = info.ModifiedOn };
            info.IncludeSubfolders = note.isLocked;
            // The note data follows the dialog: encrypted keeps the ciphertexts of the new title
            // and notes and the hint, and stays open until the selection leaves it.
            info.MatchCase = note.isEncrypted;
            info.UseRegex = note.isEncrypted;
            if (note.isEncrypted)
            {
                info.SearchText = TextCipher.Encrypt(note.titleText, note.passwordText);
                info.FolderPath = TextCipher.Encrypt(note.notesText, note.passwordText);
                info.FileFilter = note.hintText;
            }

            TagSwapCommand alterTag = new TagSwapCommand(noteTree.SelectedNode, info);
            alterTag.ActionSequenceID = action;
            actionManager.RecordUndoAction(alterTag);

            // The same style rule as for an insert: a locked note with a parent copies the
            // parent's style; otherwise the dialog's style is applied.
            if (!note.isLocked || noteTree.SelectedNode.Parent == null)
            {
                ApplyNodeFont(noteTree.SelectedNode, note.textColor, note.isBold, note.isItalic, note.isUnderline, note.isStrikeout, action);
            }
            else
            {
                CopyNodeStyle(noteTree.SelectedNode, noteTree.SelectedNode.Parent, action);
            }

            // Runs the child pass with updateAll taken from the dialog's keepOnSave and lockNew
            // from replaceOnSave. Children without data get a tag, and locked children take this
            // note's new style.
            EnsureNodeData(noteTree.SelectedNode, note.keepOnSave, note.replaceOnSave, action);
        }
        note.Dispose();
        note = null;

        saved = false;
    }

    /// <summary>
    /// Sets the bold status of the selected node.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void boldToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        // The context menu item and the Notes menu item are kept in the same checked state, the
        // opposite of the node's current font.
        boldToolStripMenuItem.Checked = !noteTree.SelectedNode.NodeFont.Bold;
        boldToolStripMenuItem1.Checked = boldToolStripMenuItem.Checked;
        // Goes through the six-argument overload, so the change is recorded with sequence ID -1.
        // The color and the other three style flags are passed through from the node unchanged.
        ApplyNodeFont(noteTree.SelectedNode, noteTree.SelectedNode.ForeColor, boldToolStripMenuItem.Checked, noteTree.SelectedNode.NodeFont.Italic, noteTree.SelectedNode.NodeFont.Underline, noteTree.SelectedNode.NodeFont.Strikeout);

        saved = false;
    }

    /// <summary>
    /// Sets the italic status of the selected node.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void italicToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        italicToolStripMenuItem.Checked = !noteTree.SelectedNode.NodeFont.Italic;
        italicToolStripMenuItem1.Checked = italicToolStripMenuItem.Checked;
        // Only the italic flag changes; the color and the other styles come from the node.
        ApplyNodeFont(noteTree.SelectedNode, noteTree.SelectedNode.ForeColor, noteTree.SelectedNode.NodeFont.Bold, italicToolStripMenuItem.Checked, noteTree.SelectedNode.NodeFont.Underline, noteTree.SelectedNode.NodeFont.Strikeout);

        saved = false;
    }

    /// <summary>
    /// Sets the strikeout status of the selected node.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void strikeoutToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        strikeoutToolStripMenuItem.Checked = !noteTree.SelectedNode.NodeFont.Strikeout;
        // The Notes menu's strikeout item is strikeToolStripMenuItem, so that is the item kept in
        // step here.
        strikeToolStripMenuItem.Checked = strikeoutToolStripMenuItem.Checked;
        ApplyNodeFont(noteTree.SelectedNode, noteTree.SelectedNode.ForeColor, noteTree.SelectedNode.NodeFont.Bold, noteTree.SelectedNode.NodeFont.Italic, noteTree.SelectedNode.NodeFont.Underline, strikeoutToolStripMenuItem.Checked);

        saved = false;
    }

    /// <summary>
    /// Sets the underline status of the selected node.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void underlineToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        underlineToolStripMenuItem.Checked = !noteTree.SelectedNode.NodeFont.Underline;
        underlineToolStripMenuItem1.Checked = underlineToolStripMenuItem.Checked;
        // Same toggle as bold, applied to underline.
        ApplyNodeFont(noteTree.SelectedNode, noteTree.SelectedNode.ForeColor, noteTree.SelectedNode.NodeFont.Bold, noteTree.SelectedNode.NodeFont.Italic, underlineToolStripMenuItem.Checked, noteTree.SelectedNode.NodeFont.Strikeout);

        saved = false;
    }

    private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        // true moves the note up; the move-down handler passes false.
        MoveNodeCommand moveNode = new MoveNodeCommand(noteTree, noteTree.SelectedNode, true);
        actionManager.RecordUndoAction(moveNode);
    }

    private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        MoveNodeCommand moveNode = new MoveNodeCommand(noteTree, noteTree.SelectedNode, false);
        actionManager.RecordUndoAction(moveNode);
    }

    private void noteDetailsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (noteTree.SelectedNode == null)
        {
            return;
        }
        // A note without data shows the dates of a fresh SearchSettings.
        SearchSettings info;
        if (noteTree.SelectedNode.Tag != null)
        {
            info = (SearchSettings)noteTree.SelectedNode.Tag;
        }
        else
        {
            info = new SearchSettings();
        }
        NodeDetailsDialog details = new NodeDetailsDialog();
        // FullPath joins the titles from the top-level note down to this one, using the tree's
        // path separator.
        details.SetDetails(noteTree.SelectedNode.Text, noteTree.SelectedNode.FullPath, info.CreatedOn, info.ModifiedOn);
        details.ShowDialog();
        details.Dispose();
        details = null;
    }
    #endregion Edit Menu

    #region ToolTips - Main Menu
    private void showTooltipsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Toggles the tree's own hover tooltips independently of the side-window mode, and stores
        // the choice.
        showTooltipsToolStripMenuItem.Checked = !showTooltipsToolStripMenuItem.Checked;
        noteTree.ShowNodeToolTips = showTooltipsToolStripMenuItem.Checked;
        AppSettings.showTooltips = showTooltipsToolStripMenuItem.Checked;
    }

    private void tooltipDisplayToolStripMenuItem_Click(object sender, EventArgs e)
    {

    }

    private void tooltipHoverToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Hover mode hides the side window and leaves the note text to the tree's tooltips.
        tooltipHoverToolStripMenuItem.Checked = true;
        tooltipWindowToolStripMenuItem.Checked = false;
        tooltipPanelToolStripMenuItem.Checked = false;
        noteWindow.Visible = false;
        // tooltipMode is stored as 0 for hover, 1 for window and 2 for panel. The constructor
        // switch reads the same numbers.
        AppSettings.tooltipMode = 0;
    }

    private void tooltipWindowToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Window mode shows the side window only when the selected note has text, the same rule
        // AfterSelect follows.
        tooltipHoverToolStripMenuItem.Checked = false;
        tooltipWindowToolStripMenuItem.Checked = true;
        tooltipPanelToolStripMenuItem.Checked = false;
        if (noteTree.SelectedNode == null || noteTree.SelectedNode.ToolTipText == String.Empty)
        {
            noteWindow.Visible = false;
        }
        else
        {
            noteWindow.Visible = true;
            noteWindow.noteBox.Text = noteTree.SelectedNode.ToolTipText;
        }
        AppSettings.tooltipMode = 1;
    }

    private void tooltipPanelToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Panel mode keeps the side window shown, even when it is empty.
        tooltipHoverToolStripMenuItem.Checked = false;
        tooltipWindowToolStripMenuItem.Checked = false;
        tooltipPanelToolStripMenuItem.Checked = true;
        noteWindow.Visible = true;
        noteWindow.noteBox.Text = String.Empty;
        if (noteTree.SelectedNode != null && noteTree.SelectedNode.ToolTipText != String.Empty)
        {
            noteWindow.noteBox.Text = noteTree.SelectedNode.ToolTipText;
        }
        AppSettings.tooltipMode = 2;
    }
    #endregion ToolTips - Main Menu

    #region Undo Redo
    /// <summary>
    /// Undo the last action.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void undoToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Undoes the most recent command recorded in actionManager.
        actionManager.Undo();
    }

    /// <summary>
    /// Redo the last undone action.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void redoToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Redoes the most recently undone command in actionManager.
        actionManager.Redo();
    }
    #endregion Undo Redo

    #region Repeat offending lines
    private void cutToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        // The Edit menu items carry the Ctrl+X, Ctrl+C and Ctrl+V shortcuts and forward to the
        // context-menu handlers, so both menus share one implementation.
        cutToolStripMenuItem_Click(null, null);
    }

    private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        copyToolStripMenuItem_Click(null, null);
    }

    private void pasteToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        pasteToolStripMenuItem_Click(null, null);
    }
    #endregion Repeat offending lines

    #region Options Menu
    private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // The dialog is filled from the current settings, and only OK writes its values back.
        OptionsDialog options = new OptionsDialog(AppSettings.reopenLastFile, AppSettings.autosave, AppSettings.autosaveMinutes);
        options.TextFont = AppSettings.displayFont;
        options.TextColor = AppSettings.displayColor;
        options.SetStartWithWindows(AppSettings.startWithWindows);
        options.SetStartMinimized(AppSettings.startMinimized);
        if (options.ShowDialog() == DialogResult.OK)
        {
            AppSettings.reopenLastFile = options.GetReopenLastFile();
            AppSettings.autosave = options.GetAutosave();
            AppSettings.autosaveMinutes = options.GetAutosaveMinutes();

            // The timer interval is recomputed from the new minutes in the same way as in the
            // constructor, and the timer is switched on or off to match the setting.
            autosaveTimer.Interval = AppSettings.autosaveMinutes * 60 * 1000;
            autosaveTimer.Enabled = AppSettings.autosave;

            // A copy of the dialog's font is stored, not the dialog's own instance.
            AppSettings.displayFont = (Font)options.TextFont.Clone();
            AppSettings.displayColor = options.TextColor;

            AppSettings.startMinimized = options.GetStartMinimized();
            AppSettings.startWithWindows = options.GetStartWithWindows();
        }
        options.Dispose();
        options = null;
    }
    #endregion Options Menu

    #region Search Notes
    private void searchForNotesToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // One search window is created lazily and reused, so its handlers are attached only once.
        // Closing it disposes it, so a closed one is made anew.
        if (searchResults == null || searchResults.IsDisposed)
        {
            searchResults = new SearchForm();
            searchResults.AddSearchHandler(new NoteChangeHandler(SearchNotes));
            searchResults.AddSelectionHandler(new NodeSelectedHandler(SelectNode));
        }
        searchResults.Reset(true);
        searchResults.Show();
    }

    /// <summary>
    /// Called back by the search window. It reruns the search from the top of the tree into a new
    /// list and hands that list over for display.
    /// </summary>
    private void SearchNotes(string text, MatchMode mode, bool matchCase, bool inTitles, bool inNotes)
    {
        searchResults.Reset(true);
        List<TreeNode> results = new List<TreeNode>();
        FindNote(null, text, mode, matchCase, inTitles, inNotes, ref results);
        searchResults.results = results;
        searchResults.PopulateResults();
    }

    /// <summary>
    /// Setting SelectedNode raises BeforeSelect and AfterSelect, as a click does, so selecting an
    /// encrypted result asks for its password.
    /// </summary>
    private void SelectNode(TreeNode node)
    {
        if (node != null)//Snap to node.
        {
            noteTree.SelectedNode = node;
            noteTree.SelectedNode.Expand();
        }
    }

    private void searchForNoteDatesToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Uses the same create-once pattern as the text search window.
        if (dateSearchResults == null || dateSearchResults.IsDisposed)
        {
            dateSearchResults = new HistoryFilterForm();
            dateSearchResults.AddDateRangeHandler(new DateRangeHandler(SearchNoteDates));
            dateSearchResults.AddSelectionHandler(new NodeSelectedHandler(SelectDateNode));
        }
        dateSearchResults.Reset(true);
        dateSearchResults.Show();
    }

    private void SearchNoteDates(DateFilterField field, DateTime startRange, DateTime endRange)
    {
        dateSearchResults.Reset(true);
        List<TreeNode> results = new List<TreeNode>();
        // EditedDate compares modification dates; any other field compares creation dates.
        FindDates(null, startRange, endRange, field == DateFilterField.EditedDate, ref results);
        dateSearchResults.matchingNodes = results;
        dateSearchResults.PopulateResults();
    }

    /// <summary>
    /// Behaves like SelectNode, for results of the date search.
    /// </summary>
    private void SelectDateNode(TreeNode node)
    {
        if (node != null)//Snap to node.
        {
            noteTree.SelectedNode = node;
            noteTree.SelectedNode.Expand();
        }
    }
    #endregion Search Notes

    #region Notes Menu
    private void insertNewNoteToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        insertNoteToolStripMenuItem_Click(null, null);
    }

    private void deleteNoteToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        deleteNoteToolStripMenuItem_Click(null, null);
    }

    private void moveUpToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        moveUpToolStripMenuItem_Click(null, null);
    }

    private void moveDownToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        moveDownToolStripMenuItem_Click(null, null);
    }

    private void editNoteToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        editNoteToolStripMenuItem_Click(null, null);
    }

    private void formatToolStripMenuItem1_Click(object sender, EventArgs e)
    {

    }

    private void boldToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        boldToolStripMenuItem_Click(null, null);
    }

    private void italicToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        italicToolStripMenuItem_Click(null, null);
    }

    private void underlineToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        underlineToolStripMenuItem_Click(null, null);
    }

    private void strikeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        strikeoutToolStripMenuItem_Click(null, null);
    }
    #endregion Notes Menu

    #region Help Menu
    private void contentToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Shows the about dialog modally, then disposes it.
        AboutDialog help = new AboutDialog();
        help.ShowDialog();
        help.Dispose();
        help = null;
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        // The designer container owns the context menus, the image list, the timer and the tray
        // icon, so disposing it releases all of them.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Designer
    private IContainer components;
    private ContextMenuStrip noteMenu;
    private ToolStripMenuItem insertNoteToolStripMenuItem;
    private ToolStripMenuItem deleteNoteToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem editNoteToolStripMenuItem;
    private ToolStripMenuItem formatToolStripMenuItem;
    private ToolStripMenuItem boldToolStripMenuItem;
    private ToolStripMenuItem italicToolStripMenuItem;
    private ToolStripMenuItem strikeoutToolStripMenuItem;
    private ToolStripMenuItem extraToolStripMenuItem;
    private ToolStripMenuItem underlineToolStripMenuItem;
    private MenuStrip menuStrip;
    private ToolStripMenuItem fileToolStripMenuItem;
    private ToolStripMenuItem newFileToolStripMenuItem;
    private ToolStripMenuItem openToolStripMenuItem;
    private ToolStripMenuItem saveToolStripMenuItem;
    private ToolStripMenuItem saveasToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem exitToolStripMenuItem;
    private ToolStripMenuItem editToolStripMenuItem;
    private ToolStripMenuItem notesToolStripMenuItem;
    private ToolStripMenuItem helpToolStripMenuItem;
    private ToolStripMenuItem tooltipsToolStripMenuItem;
    private ToolStripMenuItem recentFilesToolStripMenuItem;
    private ToolStripMenuItem tooltipDisplayToolStripMenuItem;
    private ToolStripMenuItem saveSelectedToolStripMenuItem;
    private ToolStripMenuItem cutToolStripMenuItem;
    private ToolStripMenuItem copyToolStripMenuItem;
    private ToolStripMenuItem pasteToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ImageList imageList;
    private ToolStripMenuItem tooltipHoverToolStripMenuItem;
    private ToolStripMenuItem tooltipWindowToolStripMenuItem;
    private ToolStripMenuItem tooltipPanelToolStripMenuItem;
    private ToolStripMenuItem showTooltipsToolStripMenuItem;
    private ToolStripMenuItem undoToolStripMenuItem;
    private ToolStripMenuItem redoToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem cutToolStripMenuItem1;
    private ToolStripMenuItem copyToolStripMenuItem1;
    private ToolStripMenuItem pasteToolStripMenuItem1;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem optionsToolStripMenuItem;
    /// <summary>
    /// A Windows Forms timer, so Tick runs on the UI thread between other window events.
    /// </summary>
    private Timer autosaveTimer;
    private ToolStripMenuItem moveUpToolStripMenuItem;
    private ToolStripMenuItem moveDownToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem insertNewNoteToolStripMenuItem1;
    private ToolStripMenuItem deleteNoteToolStripMenuItem1;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripMenuItem moveUpToolStripMenuItem1;
    private ToolStripMenuItem moveDownToolStripMenuItem1;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripMenuItem editNoteToolStripMenuItem1;
    private ToolStripMenuItem formatToolStripMenuItem1;
    private ToolStripMenuItem boldToolStripMenuItem1;
    private ToolStripMenuItem italicToolStripMenuItem1;
    private ToolStripMenuItem underlineToolStripMenuItem1;
    private ToolStripMenuItem strikeToolStripMenuItem;
    /// <summary>
    /// The note tree. A node carries SearchSettings in its Tag once it has note data.
    /// </summary>
    private NoteTreeView noteTree;
    private NotifyIcon notifier;
    private ContextMenuStrip trayMenu;
    private ToolStripMenuItem exitToolStripMenuItem1;
    private ToolStripMenuItem noteDetailsToolStripMenuItem;
    private ToolStripMenuItem searchForNotesToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem searchForNoteDatesToolStripMenuItem;
    private ToolStripMenuItem loadOverCurrentNotesToolStripMenuItem;
    private ToolStripMenuItem contentToolStripMenuItem;

    /// <summary>
    /// Creates the menus, tray icon, timer and tree, and wires their events. The Edit and Notes
    /// menus share menu_DropDownClosed. The window is kept out of the taskbar and reached through
    /// the tray icon. The timer interval set here is replaced in the constructor. The tree accepts
    /// drops and keeps its selection visible when it loses focus.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        this.noteMenu = new ContextMenuStrip(this.components);
        this.insertNoteToolStripMenuItem = new ToolStripMenuItem();
        this.extraToolStripMenuItem = new ToolStripMenuItem();
        this.deleteNoteToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.cutToolStripMenuItem = new ToolStripMenuItem();
        this.copyToolStripMenuItem = new ToolStripMenuItem();
        this.pasteToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator2 = new ToolStripSeparator();
        this.moveUpToolStripMenuItem = new ToolStripMenuItem();
        this.moveDownToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator3 = new ToolStripSeparator();
        this.editNoteToolStripMenuItem = new ToolStripMenuItem();
        this.formatToolStripMenuItem = new ToolStripMenuItem();
        this.boldToolStripMenuItem = new ToolStripMenuItem();
        this.italicToolStripMenuItem = new ToolStripMenuItem();
        this.underlineToolStripMenuItem = new ToolStripMenuItem();
        this.strikeoutToolStripMenuItem = new ToolStripMenuItem();
        this.noteDetailsToolStripMenuItem = new ToolStripMenuItem();
        this.menuStrip = new MenuStrip();
        this.fileToolStripMenuItem = new ToolStripMenuItem();
        this.newFileToolStripMenuItem = new ToolStripMenuItem();
        this.openToolStripMenuItem = new ToolStripMenuItem();
        this.saveToolStripMenuItem = new ToolStripMenuItem();
        this.saveasToolStripMenuItem = new ToolStripMenuItem();
        this.saveSelectedToolStripMenuItem = new ToolStripMenuItem();
        this.recentFilesToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator4 = new ToolStripSeparator();
        this.exitToolStripMenuItem = new ToolStripMenuItem();
        this.editToolStripMenuItem = new ToolStripMenuItem();
        this.undoToolStripMenuItem = new ToolStripMenuItem();
        this.redoToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator5 = new ToolStripSeparator();
        this.cutToolStripMenuItem1 = new ToolStripMenuItem();
        this.copyToolStripMenuItem1 = new ToolStripMenuItem();
        this.pasteToolStripMenuItem1 = new ToolStripMenuItem();
        this.toolStripSeparator6 = new ToolStripSeparator();
        this.searchForNotesToolStripMenuItem = new ToolStripMenuItem();
        this.searchForNoteDatesToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripSeparator7 = new ToolStripSeparator();
        this.optionsToolStripMenuItem = new ToolStripMenuItem();
        this.notesToolStripMenuItem = new ToolStripMenuItem();
        this.insertNewNoteToolStripMenuItem1 = new ToolStripMenuItem();
        this.deleteNoteToolStripMenuItem1 = new ToolStripMenuItem();
        this.toolStripSeparator8 = new ToolStripSeparator();
        this.moveUpToolStripMenuItem1 = new ToolStripMenuItem();
        this.moveDownToolStripMenuItem1 = new ToolStripMenuItem();
        this.toolStripSeparator9 = new ToolStripSeparator();
        this.editNoteToolStripMenuItem1 = new ToolStripMenuItem();
        this.formatToolStripMenuItem1 = new ToolStripMenuItem();
        this.boldToolStripMenuItem1 = new ToolStripMenuItem();
        this.italicToolStripMenuItem1 = new ToolStripMenuItem();
        this.underlineToolStripMenuItem1 = new ToolStripMenuItem();
        this.strikeToolStripMenuItem = new ToolStripMenuItem();
        this.tooltipsToolStripMenuItem = new ToolStripMenuItem();
        this.tooltipDisplayToolStripMenuItem = new ToolStripMenuItem();
        this.tooltipHoverToolStripMenuItem = new ToolStripMenuItem();
        this.tooltipWindowToolStripMenuItem = new ToolStripMenuItem();
        this.tooltipPanelToolStripMenuItem = new ToolStripMenuItem();
        this.showTooltipsToolStripMenuItem = new ToolStripMenuItem();
        this.helpToolStripMenuItem = new ToolStripMenuItem();
        this.imageList = new ImageList(this.components);
        this.autosaveTimer = new Timer(this.components);
        this.notifier = new NotifyIcon(this.components);
        this.trayMenu = new ContextMenuStrip(this.components);
        this.exitToolStripMenuItem1 = new ToolStripMenuItem();
        this.loadOverCurrentNotesToolStripMenuItem = new ToolStripMenuItem();
        this.noteTree = new NoteTreeView();
        this.contentToolStripMenuItem = new ToolStripMenuItem();
        this.noteMenu.SuspendLayout();
        this.menuStrip.SuspendLayout();
        this.trayMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // noteMenu
        // 
        this.noteMenu.Items.AddRange(new ToolStripItem[] {
            this.insertNoteToolStripMenuItem,
            this.extraToolStripMenuItem,
            this.deleteNoteToolStripMenuItem,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator2,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.toolStripSeparator3,
            this.editNoteToolStripMenuItem,
            this.formatToolStripMenuItem,
            this.noteDetailsToolStripMenuItem});
        this.noteMenu.Name = StringResources.DecodeString(-557464696);
        this.noteMenu.Size = new Size(158, 264);
        this.noteMenu.Opening += new CancelEventHandler(this.noteMenu_Opening);
        // 
        // insertNoteToolStripMenuItem
        // 
        this.insertNoteToolStripMenuItem.Name = StringResources.DecodeString(-557464700);
        this.insertNoteToolStripMenuItem.Size = new Size(157, 22);
        this.insertNoteToolStripMenuItem.Text = StringResources.DecodeString(-557464685);
        this.insertNoteToolStripMenuItem.Click += new EventHandler(this.insertNoteToolStripMenuItem_Click);
        // 
        // extraToolStripMenuItem
        // 
        this.extraToolStripMenuItem.Name = StringResources.DecodeString(-557464669);
        this.extraToolStripMenuItem.Size = new Size(157, 22);
        this.extraToolStripMenuItem.Text = StringResources.DecodeString(-557464651);
        this.extraToolStripMenuItem.Visible = false;
        this.extraToolStripMenuItem.Click += new EventHandler(this.extraToolStripMenuItem_Click);
        // 
        // deleteNoteToolStripMenuItem
        // 
        this.deleteNoteToolStripMenuItem.Name = StringResources.DecodeString(-557464613);
        this.deleteNoteToolStripMenuItem.Size = new Size(157, 22);
        this.deleteNoteToolStripMenuItem.Text = StringResources.DecodeString(-557464597);
        this.deleteNoteToolStripMenuItem.Click += new EventHandler(this.deleteNoteToolStripMenuItem_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = StringResources.DecodeString(-557464580);
        this.toolStripSeparator1.Size = new Size(154, 6);
        // 
        // cutToolStripMenuItem
        // 
        this.cutToolStripMenuItem.Name = StringResources.DecodeString(-557465082);
        this.cutToolStripMenuItem.Size = new Size(157, 22);
        this.cutToolStripMenuItem.Text = StringResources.DecodeString(-557465065);
        this.cutToolStripMenuItem.Click += new EventHandler(this.cutToolStripMenuItem_Click);
        // 
        // copyToolStripMenuItem
        // 
        this.copyToolStripMenuItem.Name = StringResources.DecodeString(-557465055);
        this.copyToolStripMenuItem.Size = new Size(157, 22);
        this.copyToolStripMenuItem.Text = StringResources.DecodeString(-557465039);
        this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
        // 
        // pasteToolStripMenuItem
        // 
        this.pasteToolStripMenuItem.Name = StringResources.DecodeString(-557465014);
        this.pasteToolStripMenuItem.Size = new Size(157, 22);
        this.pasteToolStripMenuItem.Text = StringResources.DecodeString(-557464995);
        this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = StringResources.DecodeString(-557464983);
        this.toolStripSeparator2.Size = new Size(154, 6);
        // 
        // moveUpToolStripMenuItem
        // 
        this.moveUpToolStripMenuItem.Name = StringResources.DecodeString(-557464973);
        this.moveUpToolStripMenuItem.Size = new Size(157, 22);
        this.moveUpToolStripMenuItem.Text = StringResources.DecodeString(-557464957);
        this.moveUpToolStripMenuItem.Click += new EventHandler(this.moveUpToolStripMenuItem_Click);
        // 
        // moveDownToolStripMenuItem
        // 
        this.moveDownToolStripMenuItem.Name = StringResources.DecodeString(-557464943);
        this.moveDownToolStripMenuItem.Size = new Size(157, 22);
        this.moveDownToolStripMenuItem.Text = StringResources.DecodeString(-557464925);
        this.moveDownToolStripMenuItem.Click += new EventHandler(this.moveDownToolStripMenuItem_Click);
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Name = StringResources.DecodeString(-557464909);
        this.toolStripSeparator3.Size = new Size(154, 6);
        // 
        // editNoteToolStripMenuItem
        // 
        this.editNoteToolStripMenuItem.Name = StringResources.DecodeString(-557464867);
        this.editNoteToolStripMenuItem.Size = new Size(157, 22);
        this.editNoteToolStripMenuItem.Text = StringResources.DecodeString(-557464711);
        this.editNoteToolStripMenuItem.Click += new EventHandler(this.editNoteToolStripMenuItem_Click);
        // 
        // formatToolStripMenuItem
        // 
        this.formatToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.boldToolStripMenuItem,
            this.italicToolStripMenuItem,
            this.underlineToolStripMenuItem,
            this.strikeoutToolStripMenuItem});
        this.formatToolStripMenuItem.Name = StringResources.DecodeString(-557464853);
        this.formatToolStripMenuItem.Size = new Size(157, 22);
        this.formatToolStripMenuItem.Text = StringResources.DecodeString(-557464839);
        // 
        // boldToolStripMenuItem
        // 
        this.boldToolStripMenuItem.Name = StringResources.DecodeString(-557465336);
        this.boldToolStripMenuItem.Size = new Size(126, 22);
        this.boldToolStripMenuItem.Text = StringResources.DecodeString(-557460010);
        this.boldToolStripMenuItem.Click += new EventHandler(this.boldToolStripMenuItem_Click);
        // 
        // italicToolStripMenuItem
        // 
        this.italicToolStripMenuItem.Name = StringResources.DecodeString(-557465338);
        this.italicToolStripMenuItem.Size = new Size(126, 22);
        this.italicToolStripMenuItem.Text = StringResources.DecodeString(-557459984);
        this.italicToolStripMenuItem.Click += new EventHandler(this.italicToolStripMenuItem_Click);
        // 
        // underlineToolStripMenuItem
        // 
        this.underlineToolStripMenuItem.Name = StringResources.DecodeString(-557465322);
        this.underlineToolStripMenuItem.Size = new Size(126, 22);
        this.underlineToolStripMenuItem.Text = StringResources.DecodeString(-557460463);
        this.underlineToolStripMenuItem.Click += new EventHandler(this.underlineToolStripMenuItem_Click);
        // 
        // strikeoutToolStripMenuItem
        // 
        this.strikeoutToolStripMenuItem.Name = StringResources.DecodeString(-557465285);
        this.strikeoutToolStripMenuItem.Size = new Size(126, 22);
        this.strikeoutToolStripMenuItem.Text = StringResources.DecodeString(-557465268);
        this.strikeoutToolStripMenuItem.Click += new EventHandler(this.strikeoutToolStripMenuItem_Click);
        // 
        // noteDetailsToolStripMenuItem
        // 
        this.noteDetailsToolStripMenuItem.Name = StringResources.DecodeString(-557465249);
        this.noteDetailsToolStripMenuItem.Size = new Size(157, 22);
        this.noteDetailsToolStripMenuItem.Text = StringResources.DecodeString(-557465244);
        this.noteDetailsToolStripMenuItem.Click += new EventHandler(this.noteDetailsToolStripMenuItem_Click);
        // 
        // menuStrip
        // 
        this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.notesToolStripMenuItem,
            this.tooltipsToolStripMenuItem,
            this.helpToolStripMenuItem});
        this.menuStrip.Location = new Point(0, 0);
        this.menuStrip.Name = StringResources.DecodeString(-557465226);
        this.menuStrip.Size = new Size(284, 24);
        this.menuStrip.TabIndex = 1;
        this.menuStrip.Text = StringResources.DecodeString(-557465211);
        // 
        // fileToolStripMenuItem
        // 
        this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.newFileToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveasToolStripMenuItem,
            this.loadOverCurrentNotesToolStripMenuItem,
            this.saveSelectedToolStripMenuItem,
            this.recentFilesToolStripMenuItem,
            this.toolStripSeparator4,
            this.exitToolStripMenuItem});
        this.fileToolStripMenuItem.Name = StringResources.DecodeString(-557465198);
        this.fileToolStripMenuItem.Size = new Size(37, 20);
        this.fileToolStripMenuItem.Text = StringResources.DecodeString(-557465184);
        this.fileToolStripMenuItem.DropDownOpening += new EventHandler(this.fileToolStripMenuItem_DropDownOpening);
        // 
        // newFileToolStripMenuItem
        // 
        this.newFileToolStripMenuItem.Name = StringResources.DecodeString(-557465156);
        this.newFileToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
        this.newFileToolStripMenuItem.Size = new Size(195, 22);
        this.newFileToolStripMenuItem.Text = StringResources.DecodeString(-557465141);
        this.newFileToolStripMenuItem.Click += new EventHandler(this.newFileToolStripMenuItem_Click);
        // 
        // openToolStripMenuItem
        // 
        this.openToolStripMenuItem.Name = StringResources.DecodeString(-557465148);
        this.openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
        this.openToolStripMenuItem.Size = new Size(195, 22);
        this.openToolStripMenuItem.Text = StringResources.DecodeString(-557465134);
        this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
        // 
        // saveToolStripMenuItem
        // 
        this.saveToolStripMenuItem.Name = StringResources.DecodeString(-557465117);
        this.saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
        this.saveToolStripMenuItem.Size = new Size(195, 22);
        this.saveToolStripMenuItem.Text = StringResources.DecodeString(-557465103);
        this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
        // 
        // saveasToolStripMenuItem
        // 
        this.saveasToolStripMenuItem.Name = StringResources.DecodeString(-557465587);
        this.saveasToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
        this.saveasToolStripMenuItem.Size = new Size(195, 22);
        this.saveasToolStripMenuItem.Text = StringResources.DecodeString(-557465571);
        this.saveasToolStripMenuItem.Click += new EventHandler(this.saveasToolStripMenuItem_Click);
        // 
        // saveSelectedToolStripMenuItem
        // 
        this.saveSelectedToolStripMenuItem.Enabled = false;
        this.saveSelectedToolStripMenuItem.Name = StringResources.DecodeString(-557465553);
        this.saveSelectedToolStripMenuItem.Size = new Size(195, 22);
        this.saveSelectedToolStripMenuItem.Text = StringResources.DecodeString(-557465537);
        this.saveSelectedToolStripMenuItem.Click += new EventHandler(this.saveSelectedToolStripMenuItem_Click);
        // 
        // recentFilesToolStripMenuItem
        // 
        this.recentFilesToolStripMenuItem.Enabled = false;
        this.recentFilesToolStripMenuItem.Name = StringResources.DecodeString(-557465522);
        this.recentFilesToolStripMenuItem.Size = new Size(195, 22);
        this.recentFilesToolStripMenuItem.Text = StringResources.DecodeString(-557465515);
        // 
        // toolStripSeparator4
        // 
        this.toolStripSeparator4.Name = StringResources.DecodeString(-557465498);
        this.toolStripSeparator4.Size = new Size(192, 6);
        // 
        // exitToolStripMenuItem
        // 
        this.exitToolStripMenuItem.Name = StringResources.DecodeString(-557465472);
        this.exitToolStripMenuItem.Size = new Size(195, 22);
        this.exitToolStripMenuItem.Text = StringResources.DecodeString(-557465454);
        this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
        // 
        // editToolStripMenuItem
        // 
        this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripSeparator5,
            this.cutToolStripMenuItem1,
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem1,
            this.toolStripSeparator6,
            this.searchForNotesToolStripMenuItem,
            this.searchForNoteDatesToolStripMenuItem,
            this.toolStripSeparator7,
            this.optionsToolStripMenuItem});
        this.editToolStripMenuItem.Name = StringResources.DecodeString(-557465426);
        this.editToolStripMenuItem.Size = new Size(39, 20);
        this.editToolStripMenuItem.Text = StringResources.DecodeString(-557465424);
        this.editToolStripMenuItem.DropDownOpening += new EventHandler(this.editToolStripMenuItem_DropDownOpening);
        this.editToolStripMenuItem.DropDownClosed += new EventHandler(this.menu_DropDownClosed);
        // 
        // undoToolStripMenuItem
        // 
        this.undoToolStripMenuItem.Name = StringResources.DecodeString(-557465396);
        this.undoToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Z;
        this.undoToolStripMenuItem.Size = new Size(174, 22);
        this.undoToolStripMenuItem.Text = StringResources.DecodeString(-557465380);
        this.undoToolStripMenuItem.Click += new EventHandler(this.undoToolStripMenuItem_Click);
        // 
        // redoToolStripMenuItem
        // 
        this.redoToolStripMenuItem.Name = StringResources.DecodeString(-557465367);
        this.redoToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.Z;
        this.redoToolStripMenuItem.Size = new Size(174, 22);
        this.redoToolStripMenuItem.Text = StringResources.DecodeString(-557465351);
        this.redoToolStripMenuItem.Click += new EventHandler(this.redoToolStripMenuItem_Click);
        // 
        // toolStripSeparator5
        // 
        this.toolStripSeparator5.Name = StringResources.DecodeString(-557465358);
        this.toolStripSeparator5.Size = new Size(171, 6);
        // 
        // cutToolStripMenuItem1
        // 
        this.cutToolStripMenuItem1.Name = StringResources.DecodeString(-557463780);
        this.cutToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.X;
        this.cutToolStripMenuItem1.Size = new Size(174, 22);
        this.cutToolStripMenuItem1.Text = StringResources.DecodeString(-557465065);
        this.cutToolStripMenuItem1.Click += new EventHandler(this.cutToolStripMenuItem1_Click);
        // 
        // copyToolStripMenuItem1
        // 
        this.copyToolStripMenuItem1.Name = StringResources.DecodeString(-557463763);
        this.copyToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.C;
        this.copyToolStripMenuItem1.Size = new Size(174, 22);
        this.copyToolStripMenuItem1.Text = StringResources.DecodeString(-557465039);
        this.copyToolStripMenuItem1.Click += new EventHandler(this.copyToolStripMenuItem1_Click);
        // 
        // pasteToolStripMenuItem1
        // 
        this.pasteToolStripMenuItem1.Name = StringResources.DecodeString(-557463747);
        this.pasteToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.V;
        this.pasteToolStripMenuItem1.Size = new Size(174, 22);
        this.pasteToolStripMenuItem1.Text = StringResources.DecodeString(-557464995);
        this.pasteToolStripMenuItem1.Click += new EventHandler(this.pasteToolStripMenuItem1_Click);
        // 
        // toolStripSeparator6
        // 
        this.toolStripSeparator6.Name = StringResources.DecodeString(-557463732);
        this.toolStripSeparator6.Size = new Size(171, 6);
        // 
        // searchForNotesToolStripMenuItem
        // 
        this.searchForNotesToolStripMenuItem.Name = StringResources.DecodeString(-557463722);
        this.searchForNotesToolStripMenuItem.ShortcutKeys = Keys.F5;
        this.searchForNotesToolStripMenuItem.Size = new Size(174, 22);
        this.searchForNotesToolStripMenuItem.Text = StringResources.DecodeString(-557460212);
        this.searchForNotesToolStripMenuItem.Click += new EventHandler(this.searchForNotesToolStripMenuItem_Click);
        // 
        // searchForNoteDatesToolStripMenuItem
        // 
        this.searchForNoteDatesToolStripMenuItem.Name = StringResources.DecodeString(-557463706);
        this.searchForNoteDatesToolStripMenuItem.Size = new Size(174, 22);
        this.searchForNoteDatesToolStripMenuItem.Text = StringResources.DecodeString(-557460052);
        this.searchForNoteDatesToolStripMenuItem.Click += new EventHandler(this.searchForNoteDatesToolStripMenuItem_Click);
        // 
        // toolStripSeparator7
        // 
        this.toolStripSeparator7.Name = StringResources.DecodeString(-557463666);
        this.toolStripSeparator7.Size = new Size(171, 6);
        // 
        // optionsToolStripMenuItem
        // 
        this.optionsToolStripMenuItem.Name = StringResources.DecodeString(-557463640);
        this.optionsToolStripMenuItem.Size = new Size(174, 22);
        this.optionsToolStripMenuItem.Text = StringResources.DecodeString(-557463617);
        this.optionsToolStripMenuItem.Click += new EventHandler(this.optionsToolStripMenuItem_Click);
        // 
        // notesToolStripMenuItem
        // 
        this.notesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.insertNewNoteToolStripMenuItem1,
            this.deleteNoteToolStripMenuItem1,
            this.toolStripSeparator8,
            this.moveUpToolStripMenuItem1,
            this.moveDownToolStripMenuItem1,
            this.toolStripSeparator9,
            this.editNoteToolStripMenuItem1,
            this.formatToolStripMenuItem1});
        this.notesToolStripMenuItem.Name = StringResources.DecodeString(-557463614);
        this.notesToolStripMenuItem.Size = new Size(46, 20);
        this.notesToolStripMenuItem.Text = StringResources.DecodeString(-557463597);
        this.notesToolStripMenuItem.DropDownOpening += new EventHandler(this.notesToolStripMenuItem_DropDownOpening);
        this.notesToolStripMenuItem.DropDownClosed += new EventHandler(this.menu_DropDownClosed);
        // 
        // insertNewNoteToolStripMenuItem1
        // 
        this.insertNewNoteToolStripMenuItem1.Name = StringResources.DecodeString(-557463569);
        this.insertNewNoteToolStripMenuItem1.ShortcutKeys = Keys.Insert;
        this.insertNewNoteToolStripMenuItem1.Size = new Size(203, 22);
        this.insertNewNoteToolStripMenuItem1.Text = StringResources.DecodeString(-557463556);
        this.insertNewNoteToolStripMenuItem1.Click += new EventHandler(this.insertNewNoteToolStripMenuItem1_Click);
        // 
        // deleteNoteToolStripMenuItem1
        // 
        this.deleteNoteToolStripMenuItem1.Name = StringResources.DecodeString(-557464064);
        this.deleteNoteToolStripMenuItem1.ShortcutKeys = Keys.Delete;
        this.deleteNoteToolStripMenuItem1.Size = new Size(203, 22);
        this.deleteNoteToolStripMenuItem1.Text = StringResources.DecodeString(-557464046);
        this.deleteNoteToolStripMenuItem1.Click += new EventHandler(this.deleteNoteToolStripMenuItem1_Click);
        // 
        // toolStripSeparator8
        // 
        this.toolStripSeparator8.Name = StringResources.DecodeString(-557464026);
        this.toolStripSeparator8.Size = new Size(200, 6);
        // 
        // moveUpToolStripMenuItem1
        // 
        this.moveUpToolStripMenuItem1.Name = StringResources.DecodeString(-557464000);
        this.moveUpToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.Up;
        this.moveUpToolStripMenuItem1.Size = new Size(203, 22);
        this.moveUpToolStripMenuItem1.Text = StringResources.DecodeString(-557463970);
        this.moveUpToolStripMenuItem1.Click += new EventHandler(this.moveUpToolStripMenuItem1_Click);
        // 
        // moveDownToolStripMenuItem1
        // 
        this.moveDownToolStripMenuItem1.Name = StringResources.DecodeString(-557463953);
        this.moveDownToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.Down;
        this.moveDownToolStripMenuItem1.Size = new Size(203, 22);
        this.moveDownToolStripMenuItem1.Text = StringResources.DecodeString(-557463937);
        this.moveDownToolStripMenuItem1.Click += new EventHandler(this.moveDownToolStripMenuItem1_Click);
        // 
        // toolStripSeparator9
        // 
        this.toolStripSeparator9.Name = StringResources.DecodeString(-557463922);
        this.toolStripSeparator9.Size = new Size(200, 6);
        // 
        // editNoteToolStripMenuItem1
        // 
        this.editNoteToolStripMenuItem1.Name = StringResources.DecodeString(-557463896);
        this.editNoteToolStripMenuItem1.ShortcutKeys = Keys.F2;
        this.editNoteToolStripMenuItem1.Size = new Size(203, 22);
        this.editNoteToolStripMenuItem1.Text = StringResources.DecodeString(-557463880);
        this.editNoteToolStripMenuItem1.Click += new EventHandler(this.editNoteToolStripMenuItem1_Click);
        // 
        // formatToolStripMenuItem1
        // 
        this.formatToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.boldToolStripMenuItem1,
            this.italicToolStripMenuItem1,
            this.underlineToolStripMenuItem1,
            this.strikeToolStripMenuItem});
        this.formatToolStripMenuItem1.Name = StringResources.DecodeString(-557463857);
        this.formatToolStripMenuItem1.Size = new Size(203, 22);
        this.formatToolStripMenuItem1.Text = StringResources.DecodeString(-557463841);
        this.formatToolStripMenuItem1.Click += new EventHandler(this.formatToolStripMenuItem1_Click);
        // 
        // boldToolStripMenuItem1
        // 
        this.boldToolStripMenuItem1.Name = StringResources.DecodeString(-557463839);
        this.boldToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.B;
        this.boldToolStripMenuItem1.Size = new Size(167, 22);
        this.boldToolStripMenuItem1.Text = StringResources.DecodeString(-557463823);
        this.boldToolStripMenuItem1.Click += new EventHandler(this.boldToolStripMenuItem1_Click);
        // 
        // italicToolStripMenuItem1
        // 
        this.italicToolStripMenuItem1.Name = StringResources.DecodeString(-557464307);
        this.italicToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.I;
        this.italicToolStripMenuItem1.Size = new Size(167, 22);
        this.italicToolStripMenuItem1.Text = StringResources.DecodeString(-557464289);
        this.italicToolStripMenuItem1.Click += new EventHandler(this.italicToolStripMenuItem1_Click);
        // 
        // underlineToolStripMenuItem1
        // 
        this.underlineToolStripMenuItem1.Name = StringResources.DecodeString(-557464275);
        this.underlineToolStripMenuItem1.ShortcutKeys = Keys.Control | Keys.U;
        this.underlineToolStripMenuItem1.Size = new Size(167, 22);
        this.underlineToolStripMenuItem1.Text = StringResources.DecodeString(-557464272);
        this.underlineToolStripMenuItem1.Click += new EventHandler(this.underlineToolStripMenuItem1_Click);
        // 
        // strikeToolStripMenuItem
        // 
        this.strikeToolStripMenuItem.Name = StringResources.DecodeString(-557464253);
        this.strikeToolStripMenuItem.Size = new Size(167, 22);
        this.strikeToolStripMenuItem.Text = StringResources.DecodeString(-557464234);
        this.strikeToolStripMenuItem.Click += new EventHandler(this.strikeToolStripMenuItem_Click);
        // 
        // tooltipsToolStripMenuItem
        // 
        this.tooltipsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.tooltipDisplayToolStripMenuItem,
            this.showTooltipsToolStripMenuItem});
        this.tooltipsToolStripMenuItem.Name = StringResources.DecodeString(-557464200);
        this.tooltipsToolStripMenuItem.Size = new Size(44, 20);
        this.tooltipsToolStripMenuItem.Text = StringResources.DecodeString(-557464202);
        // 
        // tooltipDisplayToolStripMenuItem
        // 
        this.tooltipDisplayToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.tooltipHoverToolStripMenuItem,
            this.tooltipWindowToolStripMenuItem,
            this.tooltipPanelToolStripMenuItem});
        this.tooltipDisplayToolStripMenuItem.Name = StringResources.DecodeString(-557464190);
        this.tooltipDisplayToolStripMenuItem.Size = new Size(207, 22);
        this.tooltipDisplayToolStripMenuItem.Text = StringResources.DecodeString(-557464171);
        this.tooltipDisplayToolStripMenuItem.Click += new EventHandler(this.tooltipDisplayToolStripMenuItem_Click);
        // 
        // tooltipHoverToolStripMenuItem
        // 
        this.tooltipHoverToolStripMenuItem.Name = StringResources.DecodeString(-557464130);
        this.tooltipHoverToolStripMenuItem.Size = new Size(209, 22);
        this.tooltipHoverToolStripMenuItem.Text = StringResources.DecodeString(-557464128);
        this.tooltipHoverToolStripMenuItem.Click += new EventHandler(this.tooltipHoverToolStripMenuItem_Click);
        // 
        // tooltipWindowToolStripMenuItem
        // 
        this.tooltipWindowToolStripMenuItem.Name = StringResources.DecodeString(-557464097);
        this.tooltipWindowToolStripMenuItem.Size = new Size(209, 22);
        this.tooltipWindowToolStripMenuItem.Text = StringResources.DecodeString(-557464096);
        this.tooltipWindowToolStripMenuItem.Click += new EventHandler(this.tooltipWindowToolStripMenuItem_Click);
        // 
        // tooltipPanelToolStripMenuItem
        // 
        this.tooltipPanelToolStripMenuItem.Name = StringResources.DecodeString(-557464573);
        this.tooltipPanelToolStripMenuItem.Size = new Size(209, 22);
        this.tooltipPanelToolStripMenuItem.Text = StringResources.DecodeString(-557464556);
        this.tooltipPanelToolStripMenuItem.Click += new EventHandler(this.tooltipPanelToolStripMenuItem_Click);
        // 
        // showTooltipsToolStripMenuItem
        // 
        this.showTooltipsToolStripMenuItem.Name = StringResources.DecodeString(-557464542);
        this.showTooltipsToolStripMenuItem.Size = new Size(207, 22);
        this.showTooltipsToolStripMenuItem.Text = StringResources.DecodeString(-557464524);
        this.showTooltipsToolStripMenuItem.Click += new EventHandler(this.showTooltipsToolStripMenuItem_Click);
        // 
        // helpToolStripMenuItem
        // 
        this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.contentToolStripMenuItem});
        this.helpToolStripMenuItem.Name = StringResources.DecodeString(-557464485);
        this.helpToolStripMenuItem.Size = new Size(44, 20);
        this.helpToolStripMenuItem.Text = StringResources.DecodeString(-557464471);
        // 
        // imageList
        // 
        this.imageList.ImageStream = (ImageListStreamer)resources.GetObject(StringResources.DecodeString(-557464475));
        this.imageList.TransparentColor = Color.Transparent;
        this.imageList.Images.SetKeyName(0, StringResources.DecodeString(-557464433));
        this.imageList.Images.SetKeyName(1, StringResources.DecodeString(-557464428));
        this.imageList.Images.SetKeyName(2, StringResources.DecodeString(-557464391));
        this.imageList.Images.SetKeyName(3, StringResources.DecodeString(-557464371));
        this.imageList.Images.SetKeyName(4, StringResources.DecodeString(-557464368));
        this.imageList.Images.SetKeyName(5, StringResources.DecodeString(-557464348));
        this.imageList.Images.SetKeyName(6, StringResources.DecodeString(-557462773));
        this.imageList.Images.SetKeyName(7, StringResources.DecodeString(-557462760));
        this.imageList.Images.SetKeyName(8, StringResources.DecodeString(-557462741));
        this.imageList.Images.SetKeyName(9, StringResources.DecodeString(-557462727));
        this.imageList.Images.SetKeyName(10, StringResources.DecodeString(-557462705));
        // 
        // autosaveTimer
        // 
        this.autosaveTimer.Interval = 30000;
        this.autosaveTimer.Tick += new EventHandler(this.autosaveTimer_Tick);
        // 
        // notifier
        // 
        this.notifier.BalloonTipIcon = ToolTipIcon.Info;
        this.notifier.BalloonTipText = StringResources.DecodeString(-557457915);
        this.notifier.ContextMenuStrip = this.trayMenu;
        this.notifier.Icon = (Icon)resources.GetObject(StringResources.DecodeString(-557462689));
        this.notifier.Text = StringResources.DecodeString(-557457915);
        this.notifier.Visible = true;
        this.notifier.BalloonTipShown += new EventHandler(this.notifier_BalloonTipShown);
        this.notifier.MouseClick += new MouseEventHandler(this.notifier_MouseClick);
        // 
        // trayMenu
        // 
        this.trayMenu.Items.AddRange(new ToolStripItem[] {
            this.exitToolStripMenuItem1});
        this.trayMenu.Name = StringResources.DecodeString(-557462683);
        this.trayMenu.Size = new Size(152, 26);
        // 
        // exitToolStripMenuItem1
        // 
        this.exitToolStripMenuItem1.Name = StringResources.DecodeString(-557462669);
        this.exitToolStripMenuItem1.Size = new Size(151, 22);
        this.exitToolStripMenuItem1.Text = StringResources.DecodeString(-557462651);
        this.exitToolStripMenuItem1.Click += new EventHandler(this.exitToolStripMenuItem1_Click);
        // 
        // loadOverCurrentNotesToolStripMenuItem
        // 
        this.loadOverCurrentNotesToolStripMenuItem.Name = StringResources.DecodeString(-557462614);
        this.loadOverCurrentNotesToolStripMenuItem.Size = new Size(195, 22);
        this.loadOverCurrentNotesToolStripMenuItem.Text = StringResources.DecodeString(-557462598);
        this.loadOverCurrentNotesToolStripMenuItem.Click += new EventHandler(this.loadOverCurrentNotesToolStripMenuItem_Click);
        // 
        // noteTree
        // 
        this.noteTree.AllowDrop = true;
        this.noteTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.noteTree.Font = new Font(StringResources.DecodeString(-557462579), 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.noteTree.ForeColor = SystemColors.WindowFrame;
        this.noteTree.HideSelection = false;
        this.noteTree.Location = new Point(0, 24);
        this.noteTree.Name = StringResources.DecodeString(-557462562);
        this.noteTree.Size = new Size(284, 249);
        this.noteTree.TabIndex = 0;
        this.noteTree.AfterCollapse += new TreeViewEventHandler(this.noteTree_AfterCollapse);
        this.noteTree.AfterExpand += new TreeViewEventHandler(this.noteTree_AfterExpand);
        this.noteTree.ItemDrag += new ItemDragEventHandler(this.noteTree_ItemDrag);
        this.noteTree.BeforeSelect += new TreeViewCancelEventHandler(this.noteTree_BeforeSelect);
        this.noteTree.AfterSelect += new TreeViewEventHandler(this.noteTree_AfterSelect);
        this.noteTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.noteTree_NodeMouseClick);
        this.noteTree.Click += new EventHandler(this.noteTree_Click);
        this.noteTree.DragDrop += new DragEventHandler(this.noteTree_DragDrop);
        this.noteTree.DragEnter += new DragEventHandler(this.noteTree_DragEnter);
        this.noteTree.MouseDoubleClick += new MouseEventHandler(this.noteTree_MouseDoubleClick);
        this.noteTree.MouseEnter += new EventHandler(this.noteTree_MouseEnter);
        this.noteTree.MouseLeave += new EventHandler(this.noteTree_MouseLeave);
        this.noteTree.MouseUp += new MouseEventHandler(this.noteTree_MouseUp);
        // 
        // contentToolStripMenuItem
        // 
        this.contentToolStripMenuItem.Name = StringResources.DecodeString(-557462547);
        this.contentToolStripMenuItem.ShortcutKeys = Keys.F1;
        this.contentToolStripMenuItem.Size = new Size(152, 22);
        this.contentToolStripMenuItem.Text = StringResources.DecodeString(-557462534);
        this.contentToolStripMenuItem.Click += new EventHandler(this.contentToolStripMenuItem_Click);
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(284, 272);
        this.Controls.Add(this.menuStrip);
        this.Controls.Add(this.noteTree);
        this.Icon = (Icon)resources.GetObject(StringResources.DecodeString(-557459589));
        this.MainMenuStrip = this.menuStrip;
        this.Name = StringResources.DecodeString(-557462538);
        this.ShowInTaskbar = false;
        this.Text = StringResources.DecodeString(-557457915);
        this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        this.LocationChanged += new EventHandler(this.MainForm_LocationChanged);
        this.SizeChanged += new EventHandler(this.MainForm_SizeChanged);
        this.Resize += new EventHandler(this.MainForm_Resize);
        this.noteMenu.ResumeLayout(false);
        this.menuStrip.ResumeLayout(false);
        this.menuStrip.PerformLayout();
        this.trayMenu.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion Designer
}
