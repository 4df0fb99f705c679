/*
 * Tests the options dialog. Values set with OK must take effect in the open window, and they must
 * come back when a new window reads the saved settings. Cancel must discard changes, and the
 * recent button must empty the recent files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

public class OptionsTests : IDisposable
{
    /// <summary>
    /// Not readonly, because the first test replaces it with a restarted window that Dispose must
    /// then close.
    /// </summary>
    MainForm form = Ui.Start();

    public void Dispose()
    {
        Ui.Stop(form);
    }

    [Fact]
    public void ValuesTakeEffectAndComeBackAfterARestart()
    {
        // Mono's registry has no Run key unless something made it.
        Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();
        Font font = new Font(FontFamily.GenericSerif, 12, FontStyle.Italic);
        Ui.Click(form, "optionsToolStripMenuItem", f =>
        {
            Ui.Get<CheckBox>(f, "reopenLastFileCheckBox").Checked = true;
            Ui.Get<CheckBox>(f, "autosaveCheckBox").Checked = true;
            Ui.Get<NumericUpDown>(f, "autosaveMinutesUpDown").Value = 7;
            Ui.Get<CheckBox>(f, "startWithWindowsCheckBox").Checked = true;
            Ui.Get<CheckBox>(f, "startMinimizedCheckBox").Checked = true;
            Ui.Set(f, "TextFont", font);
            Ui.Set(f, "TextColor", Color.Red);
            Ui.Get<Button>(f, "okButton").PerformClick();
        });
        // Seven minutes become 7 × 60000 = 420000 ms on the autosave timer.
        Assert.Equal(7 * 60000, Ui.Get<Timer>(form, "autosaveTimer").Interval);
        TreeNode note = Ui.Insert(form, null, "A");
        Assert.Equal(Color.Red.ToArgb(), note.ForeColor.ToArgb());
        Assert.Equal(font.Name, note.NodeFont.Name);
        Ui.Stop(form);

        // Ui.Show, unlike Ui.Start, keeps the saved settings, so this window reads what the dialog
        // stored.
        form = Ui.Show();
        Assert.Equal(FormWindowState.Minimized, form.WindowState);
        // Start-minimized leaves the window both minimized and hidden.
        Assert.False(form.Visible);
        Ui.Click(form, "optionsToolStripMenuItem", f =>
        {
            Assert.True(Ui.Get<CheckBox>(f, "reopenLastFileCheckBox").Checked);
            Assert.True(Ui.Get<CheckBox>(f, "autosaveCheckBox").Checked);
            Assert.Equal(7, Ui.Get<NumericUpDown>(f, "autosaveMinutesUpDown").Value);
            Assert.True(Ui.Get<CheckBox>(f, "startWithWindowsCheckBox").Checked);
            Assert.True(Ui.Get<CheckBox>(f, "startMinimizedCheckBox").Checked);
            Assert.Equal(font.Name, Ui.Get<Font>(f, "TextFont").Name);
            // Cancel changes nothing.
            Ui.Get<CheckBox>(f, "autosaveCheckBox").Checked = false;
            Ui.Get<Button>(f, "cancelButton").PerformClick();
        });
        // The timer stays enabled because Cancel discarded the unchecked box.
        Assert.True(Ui.Get<Timer>(form, "autosaveTimer").Enabled);
    }

    [Fact]
    public void RecentButtonEmptiesTheRecentFiles()
    {
        AppSettings.Files.Add(typeof(OptionsTests).Assembly.Location);
        Ui.Click(form, "optionsToolStripMenuItem", f =>
        {
            Ui.Get<Button>(f, "recentButton").PerformClick();
            Ui.Get<Button>(f, "okButton").PerformClick();
        });
        // The file added before the dialog is gone once the recent button is clicked and the
        // dialog is closed with OK.
        Assert.Empty(AppSettings.Files.GetItems());
    }
}
