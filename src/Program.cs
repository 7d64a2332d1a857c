/*
 * Starts the Windows Forms app with visual styles and runs SetupForm until it closes. It then
 * passes Globals.g_exitCode out as the process exit code.
 */
using TeldeVik.Objects;
using System;
using System.Windows.Forms;

namespace TeldeVik
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SetupForm());

            Environment.ExitCode = Globals.g_exitCode;
        }
    }
}
