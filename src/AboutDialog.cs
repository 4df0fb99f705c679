/*
 * Builds, entirely in its constructor, a fixed-size box that shows the assembly's name and
 * version, with one button that ends the dialog.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Help window: the program's name and version from its assembly, and a button that closes it.
/// </summary>
public sealed class AboutDialog : Form
{
    private Label nameLabel;
    private Button closeButton;

    public AboutDialog()
    {
        AssemblyName assembly = typeof(AboutDialog).Assembly.GetName();
        this.nameLabel = new Label();
        this.closeButton = new Button();
        this.nameLabel.Location = new Point(12, 12);
        this.nameLabel.Size = new Size(260, 40);
        // The label reads the assembly name, a space, then the version.
        this.nameLabel.Text = assembly.Name + " " + assembly.Version;
        this.closeButton.DialogResult = DialogResult.OK;
        this.closeButton.Location = new Point(197, 60);
        this.closeButton.Size = new Size(75, 23);
        this.closeButton.Text = "Close";
        // One button is both the accept and the cancel button, so Enter, Esc and a click all end
        // ShowDialog with DialogResult.OK.
        this.AcceptButton = this.closeButton;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(284, 95);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.closeButton);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = assembly.Name;
    }
}
