using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program as a user does: starts the main window, clicks its menu items and answers
/// each dialog that opens.
/// </summary>
static class Ui
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static readonly string TempFile = Path.GetTempPath() + StringResources.DecodeString(-557457766);

    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, All).GetValue(o);
    }

    public static void Set(object o, string name, object value)
    {
        o.GetType().GetField(name, All).SetValue(o, value);
    }

    public static object Call(object o, string name, params object[] args)
    {
        try
        {
            return o.GetType().GetMethod(name, All).Invoke(o, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    /// <summary>
    /// Clears the saved settings and the autosave temp file, then shows the main window.
    /// </summary>
    public static MainForm Start()
    {
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\IxdeRex", false);
        // Runs the settings' field initializers again, back to their defaults.
        typeof(AppSettings).TypeInitializer.Invoke(null, null);
        File.Delete(TempFile);
        return Show();
    }

    /// <summary>
    /// Shows a new main window over the settings as they are.
    /// </summary>
    public static MainForm Show()
    {
        MainForm form = new MainForm();
        // The test host's own command line reached the window as its file; started without one,
        // the program has none.
        Set(form, "filePath", String.Empty);
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Closes the main window without the save prompt.
    /// </summary>
    public static void Stop(MainForm form)
    {
        Set(form, "saved", true);
        form.Close();
        form.Dispose();
        Application.DoEvents();
    }

    public static TreeView Tree(MainForm form)
    {
        return Get<TreeView>(form, "noteTree");
    }

    /// <summary>
    /// The home folder, and so the registry, of the next program that Launch starts; a new one
    /// when not set.
    /// </summary>
    public static string ChildHome;

    /// <summary>
    /// Starts the program in a process of its own with the given arguments, and waits for a window
    /// with the given name; false when it does not come. Keys given are then typed into that
    /// window, and the program runs until done holds, for ten seconds at most.
    /// </summary>
    public static bool Launch(string arguments, string window, string keys = "", Func<bool> done = null)
    {
        string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../bin/Debug/net48/IxdeRex.exe"));
        ProcessStartInfo start = new ProcessStartInfo("mono", ("\"" + exe + "\" " + arguments).Trim());
        start.UseShellExecute = false;
        start.EnvironmentVariables["HOME"] = ChildHome ?? Path.Combine(Path.GetTempPath(), "ixderex-tests", "home-" + Guid.NewGuid());
        ChildHome = null;
        using (Process app = Process.Start(start))
        using (Process search = Process.Start("xdotool", "search --sync --onlyvisible --name -- \"" + window + "\"" + (keys == "" ? "" : " windowfocus --sync key --delay 200 " + keys)))
        {
            bool found = search.WaitForExit(20000);
            if (!found)
            {
                search.Kill();
            }
            Stopwatch clock = Stopwatch.StartNew();
            while (found && done != null && !done() && clock.ElapsedMilliseconds < 10000)
            {
                System.Threading.Thread.Sleep(100);
            }
            app.Kill();
            return found && (done == null || done());
        }
    }

    /// <summary>
    /// Clicks a menu item of the main window, named by its field.
    /// </summary>
    public static void Click(Form form, string item, params Action<Form>[] dialogs)
    {
        Dialogs(() => Get<ToolStripItem>(form, item).PerformClick(), dialogs);
    }

    /// <summary>
    /// Runs the action; each modal dialog that opens meanwhile is handed to the next step.
    /// </summary>
    public static void Dialogs(Action action, params Action<Form>[] steps)
    {
        Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
        HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast());
        Exception error = null;
        Timer timer = new Timer();
        timer.Interval = 20;
        timer.Tick += delegate
        {
            foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
            {
                if (!f.Modal || !f.Visible || !seen.Add(f))
                {
                    continue;
                }
                timer.Stop();
                try
                {
                    if (queue.Count == 0)
                    {
                        throw new InvalidOperationException("unexpected dialog " + f.GetType().Name + " " + f.Text);
                    }
                    queue.Dequeue()(f);
                }
                catch (Exception e)
                {
                    error = error ?? e;
                    f.DialogResult = DialogResult.Cancel;
                }
                timer.Start();
                return;
            }
        };
        timer.Start();
        try
        {
            action();
            // Lets the window take what follows a dialog (focus coming back, which can make
            // Mono's tree select a node) before the test goes on.
            Application.DoEvents();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        if (error != null)
        {
            throw error;
        }
        Assert.Empty(queue);
    }

    static IEnumerable<Form> Cast(this FormCollection forms)
    {
        foreach (Form f in forms)
        {
            yield return f;
        }
    }

    /// <summary>
    /// A step that closes a message box or dialog with the given answer.
    /// </summary>
    public static Action<Form> Answer(DialogResult result)
    {
        return f => f.DialogResult = result;
    }

    /// <summary>
    /// A step that fills the note dialog and presses OK. Style is a string of b, i, u, s; a
    /// password turns the encrypted box on.
    /// </summary>
    public static Action<Form> Note(string title, string notes = "", string style = "", bool locked = false, string password = null, string hint = "")
    {
        return f =>
        {
            Get<TextBox>(f, "titleTextBox").Text = title;
            Get<TextBox>(f, "notesTextBox").Text = notes;
            Get<CheckBox>(f, "boldCheckBox").Checked = style.Contains("b");
            Get<CheckBox>(f, "italicCheckBox").Checked = style.Contains("i");
            Get<CheckBox>(f, "underlineCheckBox").Checked = style.Contains("u");
            Get<CheckBox>(f, "strikeoutCheckBox").Checked = style.Contains("s");
            Get<CheckBox>(f, "lockedCheckBox").Checked = locked;
            Get<CheckBox>(f, "encryptedCheckBox").Checked = password != null;
            Get<TextBox>(f, "passwordTextBox").Text = password ?? "";
            Get<TextBox>(f, "hintTextBox").Text = hint;
            Get<Button>(f, "okButton").PerformClick();
        };
    }

    /// <summary>
    /// A step that answers Mono's open or save file dialog with a path.
    /// </summary>
    public static Action<Form> FileName(string path)
    {
        return f =>
        {
            // The file name box is the upper of the two plain combo boxes.
            Control name = null;
            foreach (Control c in f.Controls)
            {
                if (c.GetType() == typeof(ComboBox) && (name == null || c.Top < name.Top))
                {
                    name = c;
                }
            }
            name.Text = path;
            foreach (Control c in f.Controls)
            {
                if (c is Button && (c.Text == "Save" || c.Text == "Open"))
                {
                    ((Button)c).PerformClick();
                }
            }
        };
    }

    /// <summary>
    /// A step that types a password into the password prompt and presses OK.
    /// </summary>
    public static Action<Form> Password(string password)
    {
        return f =>
        {
            Get<TextBox>(f, "passwordTextBox").Text = password;
            Get<Button>(f, "okButton").PerformClick();
        };
    }

    /// <summary>
    /// Inserts a note under the selected note (or at top level) through Notes > insertNewNote.
    /// </summary>
    public static TreeNode Insert(MainForm form, TreeNode parent, string title, string notes = "", string style = "")
    {
        Tree(form).SelectedNode = parent;
        Click(form, "insertNewNoteToolStripMenuItem1", Note(title, notes, style));
        TreeNodeCollection nodes = parent == null ? Tree(form).Nodes : parent.Nodes;
        return nodes[nodes.Count - 1];
    }
}
