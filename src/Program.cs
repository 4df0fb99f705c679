using System;
using System.Windows.Forms;

public static class Program
{
    /// <summary>
    /// Starts the main window; it reads its own command line.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new MainForm());
    }
}
