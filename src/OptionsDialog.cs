/*
 * Keeps the options only in its controls. The caller sets the start values, shows the dialog, and
 * reads them back through the getters. The font and colour live in TextFont and TextColor; the two
 * pickers change them, and ShowFont echoes them in the preview. Clearing the recent list is the
 * one step here that changes program state directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Options: reopen the last file at start, autosave and its minutes, start with the system and
/// start minimised to the tray. The font group picks the default note font and colour.
/// </summary>
public sealed partial class OptionsDialog
{
    public void SetStartWithWindows(bool value)
    {
        this.startWithWindowsCheckBox.Checked = value;
    }

    public void SetStartMinimized(bool value)
    {
        this.startMinimizedCheckBox.Checked = value;
    }

    public bool GetReopenLastFile()
    {
        return this.reopenLastFileCheckBox.Checked;
    }

    public bool GetAutosave()
    {
        return this.autosaveCheckBox.Checked;
    }

    public int GetAutosaveMinutes()
    {
        // The cast drops any fraction; for example, 2 minutes later becomes the 120000 ms autosave
        // interval.
        return (int)this.autosaveMinutesUpDown.Value;
    }

    public bool GetStartWithWindows()
    {
        return this.startWithWindowsCheckBox.Checked;
    }

    public bool GetStartMinimized()
    {
        return this.startMinimizedCheckBox.Checked;
    }

    /// <summary>
    /// Shows TextFont and TextColor in the preview.
    /// </summary>
    private void ShowFont(object sender, EventArgs e)
    {
        this.fontPreviewTextBox.Text = this.TextFont.Name + ", " + this.TextFont.SizeInPoints;
        this.fontPreviewTextBox.Font = this.TextFont;
        this.fontPreviewTextBox.ForeColor = this.TextColor;
    }

    private void FontButtonClick(object sender, EventArgs e)
    {
        using (FontDialog dialog = new FontDialog())
        {
            // The font dialog opens on the current font, and on Cancel TextFont stays as it was.
            dialog.Font = this.TextFont;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.TextFont = dialog.Font;
                ShowFont(null, null);
            }
        }
    }

    private void ColorButtonClick(object sender, EventArgs e)
    {
        using (ColorDialog dialog = new ColorDialog())
        {
            dialog.Color = this.TextColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.TextColor = dialog.Color;
                ShowFont(null, null);
            }
        }
    }

    /// <summary>
    /// Empties the recent-files list.
    /// </summary>
    private void RecentButtonClick(object sender, EventArgs e)
    {
        // The list is cleared at once, so it stays empty even if the dialog is then cancelled.
        AppSettings.Files.GetItems().Clear();
    }

    /// <summary>
    /// Designer layout.
    /// </summary>
    private void InitializeComponent()
    {
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.generalGroupBox = new GroupBox();
        this.reopenLastFileCheckBox = new CheckBox();
        this.autosaveCheckBox = new CheckBox();
        this.autosaveMinutesLabel = new Label();
        this.autosaveMinutesUpDown = new NumericUpDown();
        this.startWithWindowsCheckBox = new CheckBox();
        this.startMinimizedCheckBox = new CheckBox();
        this.recentLabel = new Label();
        this.recentButton = new Button();
        this.fontGroupBox = new GroupBox();
        this.fontPreviewTextBox = new TextBox();
        this.fontButton = new Button();
        this.colorButton = new Button();
        ((System.ComponentModel.ISupportInitialize)(this.autosaveMinutesUpDown)).BeginInit();
        this.generalGroupBox.SuspendLayout();
        this.fontGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // generalGroupBox
        // 
        this.generalGroupBox.Controls.Add(this.reopenLastFileCheckBox);
        this.generalGroupBox.Controls.Add(this.autosaveCheckBox);
        this.generalGroupBox.Controls.Add(this.autosaveMinutesLabel);
        this.generalGroupBox.Controls.Add(this.autosaveMinutesUpDown);
        this.generalGroupBox.Controls.Add(this.startWithWindowsCheckBox);
        this.generalGroupBox.Controls.Add(this.startMinimizedCheckBox);
        this.generalGroupBox.Controls.Add(this.recentLabel);
        this.generalGroupBox.Controls.Add(this.recentButton);
        this.generalGroupBox.Location = new Point(12, 12);
        this.generalGroupBox.Size = new Size(330, 170);
        this.generalGroupBox.Text = "General";
        this.reopenLastFileCheckBox.Location = new Point(10, 20);
        this.reopenLastFileCheckBox.Size = new Size(310, 20);
        this.reopenLastFileCheckBox.Text = "Reopen the last file at start";
        this.autosaveCheckBox.Location = new Point(10, 44);
        this.autosaveCheckBox.Size = new Size(310, 20);
        this.autosaveCheckBox.Text = "Autosave";
        this.autosaveMinutesLabel.Location = new Point(28, 70);
        this.autosaveMinutesLabel.Size = new Size(170, 20);
        this.autosaveMinutesLabel.Text = "Minutes between autosaves";
        // Minutes are multiplied by 60000 into an int timer interval, so they stay 1 to 35791.
        this.autosaveMinutesUpDown.Location = new Point(200, 68);
        this.autosaveMinutesUpDown.Size = new Size(70, 20);
        this.autosaveMinutesUpDown.Minimum = 1;
        this.autosaveMinutesUpDown.Maximum = 35791;
        this.startWithWindowsCheckBox.Location = new Point(10, 94);
        this.startWithWindowsCheckBox.Size = new Size(310, 20);
        this.startWithWindowsCheckBox.Text = "Start with the system";
        this.startMinimizedCheckBox.Location = new Point(10, 118);
        this.startMinimizedCheckBox.Size = new Size(310, 20);
        this.startMinimizedCheckBox.Text = "Start minimised to the tray";
        this.recentLabel.Location = new Point(10, 144);
        this.recentLabel.Size = new Size(170, 20);
        this.recentLabel.Text = "Recent files";
        this.recentButton.Location = new Point(200, 140);
        this.recentButton.Size = new Size(75, 23);
        this.recentButton.Text = "Clear";
        this.recentButton.Click += new EventHandler(this.RecentButtonClick);
        // 
        // fontGroupBox
        // 
        this.fontGroupBox.Controls.Add(this.fontPreviewTextBox);
        this.fontGroupBox.Controls.Add(this.fontButton);
        this.fontGroupBox.Controls.Add(this.colorButton);
        this.fontGroupBox.Location = new Point(12, 190);
        this.fontGroupBox.Size = new Size(330, 80);
        this.fontGroupBox.Text = "Default note font";
        this.fontPreviewTextBox.Location = new Point(10, 20);
        this.fontPreviewTextBox.Size = new Size(310, 20);
        this.fontPreviewTextBox.ReadOnly = true;
        this.fontButton.Location = new Point(164, 48);
        this.fontButton.Size = new Size(75, 23);
        this.fontButton.Text = "Font...";
        this.fontButton.Click += new EventHandler(this.FontButtonClick);
        this.colorButton.Location = new Point(245, 48);
        this.colorButton.Size = new Size(75, 23);
        this.colorButton.Text = "Colour...";
        this.colorButton.Click += new EventHandler(this.ColorButtonClick);
        // 
        // okButton, cancelButton
        // 
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(186, 280);
        this.okButton.Size = new Size(75, 23);
        this.okButton.Text = "OK";
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(267, 280);
        this.cancelButton.Size = new Size(75, 23);
        this.cancelButton.Text = "Cancel";
        // 
        // OptionsDialog
        // 
        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(354, 315);
        this.Controls.Add(this.generalGroupBox);
        this.Controls.Add(this.fontGroupBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Options";
        ((System.ComponentModel.ISupportInitialize)(this.autosaveMinutesUpDown)).EndInit();
        this.generalGroupBox.ResumeLayout(false);
        this.fontGroupBox.ResumeLayout(false);
        this.fontGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }
}
