/*
 * Checks that the main window starts with its tree, menus, tray icon and side window, and that a
 * second window shown over the same registry gets back the position, size and panel mode that the
 * first one saved on closing.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTreeMenusTrayAndSideWindowAndRestoresPlaceFromRegistry()
    {
        MainForm form = Ui.Start();
        Assert.True(Ui.Tree(form).Visible);
        // The menu strip holds five top-level menus.
        Assert.Equal(5, Ui.Get<MenuStrip>(form, "menuStrip").Items.Count);
        Assert.True(Ui.Get<NotifyIcon>(form, "notifier").Visible);
        Assert.NotNull(Ui.Get<StickyNoteForm>(form, "noteWindow"));
        form.Location = new Point(40, 50);
        form.Size = new Size(500, 400);
        Ui.Click(form, "tooltipPanelToolStripMenuItem");
        Ui.Stop(form);

        // Ui.Show keeps the registry, so the restored values come from the first window.
        form = Ui.Show();
        Assert.Equal(new Point(40, 50), form.Location);
        Assert.Equal(new Size(500, 400), form.Size);
        Assert.True(Ui.Get<ToolStripMenuItem>(form, "tooltipPanelToolStripMenuItem").Checked);
        Assert.True(Ui.Get<StickyNoteForm>(form, "noteWindow").Visible);
        Ui.Stop(form);
    }
}
