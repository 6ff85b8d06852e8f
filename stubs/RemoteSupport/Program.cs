// STAND-IN for the remote-support programs (AnyDesk, TeamViewerQS), which are third-party and not here:
// a small window that shows its own file name and stays until closed.
using System;
using System.IO;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        var form = new Form { Text = Path.GetFileName(Application.ExecutablePath), Width = 360, Height = 120 };
        form.Controls.Add(new Label { Text = "Remote support stand-in: " + form.Text, Dock = DockStyle.Fill });
        Application.Run(form);
    }
}
