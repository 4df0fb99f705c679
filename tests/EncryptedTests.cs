/*
 * Drives a live MainForm through menu clicks and queued dialog answers to check encrypted notes. A
 * locked note shows its hint and empty notes, the right password opens it, and leaving it locks it
 * again. Edits keep their text across relocking. Each test starts with a plain Other note and an
 * encrypted note after it, with Other selected.
 */
using System;
using System.Windows.Forms;
using Xunit;

public class EncryptedTests : IDisposable
{
    readonly MainForm form = Ui.Start();
    TreeView Tree { get { return Ui.Tree(form); } }
    TreeNode other, secret;

    public EncryptedTests()
    {
        other = Ui.Insert(form, null, "Other");
        // With no selection the new note goes to the top level after Other, so it becomes
        // Nodes[1].
        Tree.SelectedNode = null;
        Ui.Click(form, "insertNewNoteToolStripMenuItem1", Ui.Note("Title", "body", password: "pw", hint: "hint"));
        secret = Tree.Nodes[1];
        Tree.SelectedNode = other;
    }

    public void Dispose()
    {
        Ui.Stop(form);
    }

    void Select(TreeNode node, params Action<Form>[] dialogs)
    {
        // Selecting an encrypted node opens the password prompt, so the selection runs with the
        // given answers queued.
        Ui.Dialogs(() => Tree.SelectedNode = node, dialogs);
    }

    void Edit(params Action<Form>[] dialogs)
    {
        Ui.Click(form, "editNoteToolStripMenuItem1", dialogs);
    }

    [Fact]
    public void ShowsItsHintOpensWithThePasswordAndRelocksWhenLeft()
    {
        Assert.Equal("hint", secret.Text);
        Assert.Equal("", secret.ToolTipText);
        // A wrong password leaves the note locked and brings up a message that OK dismisses; an
        // empty password also leaves it locked.
        Select(secret, Ui.Password("wrong"), Ui.Answer(DialogResult.OK));
        Assert.Equal("hint", secret.Text);
        Select(other);
        Select(secret, Ui.Password(""));
        Assert.Equal("hint", secret.Text);
        Select(other);
        Select(secret, Ui.Password("pw"));
        Assert.Equal("Title", secret.Text);
        Assert.Equal("body", secret.ToolTipText);
        Select(other);
        Assert.Equal("hint", secret.Text);
        Assert.Equal("", secret.ToolTipText);
    }

    [Fact]
    public void EditedWhileLockedOrOpenTheNewTitleSurvivesRelocking()
    {
        // Selected but left locked (the prompt cancelled), then edited: the edit asks the password.
        Select(secret, Ui.Answer(DialogResult.Cancel));
        Edit(Ui.Password("pw"), Ui.Note("Title 2", "body 2", password: "pw", hint: "hint 2"));
        Assert.Equal("Title 2", secret.Text);
        Select(other);
        Assert.Equal("hint 2", secret.Text);
        Select(secret, Ui.Password("pw"));
        Assert.Equal("Title 2", secret.Text);
        // The note is already open, so this edit asks for no password and sets a new one.
        Edit(Ui.Note("Title 3", "body 3", password: "new", hint: "hint 3"));
        Select(other);
        Select(secret, Ui.Password("new"));
        Assert.Equal("Title 3", secret.Text);
        Assert.Equal("body 3", secret.ToolTipText);
    }

    [Fact]
    public void EncryptionTurnedOnForAPlainNoteAndOffForAnEncryptedOne()
    {
        Edit(Ui.Note("Other", "other body", password: "pw2", hint: "other hint"));
        Select(secret, Ui.Password("pw"));
        Assert.Equal("other hint", other.Text);
        Edit(Ui.Note("Plain now", "plain body"));
        Select(other, Ui.Password("pw2"));
        Assert.Equal("Other", other.Text);
        Assert.Equal("other body", other.ToolTipText);
        Assert.Equal("Plain now", secret.Text);
        // MatchCase is the flag under which NoteItem writes a note locked; it is off once the note
        // is saved without a password.
        Assert.False(((SearchSettings)secret.Tag).MatchCase);
    }
}
