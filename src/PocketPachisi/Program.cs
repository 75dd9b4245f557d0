using System;
using System.Windows.Forms;

namespace PocketPachisi
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            // Runs the main form on this thread until it closes. An Exit or close during a
            // computer turn is handled inside the game's nested DoEvents, which under Mono uses up
            // the quit and leaves Application.Run waiting for ever, so the process ends at the
            // next idle once the form is disposed; MainForm_Closing has saved the game by then.
            MainForm form = new MainForm();
            Application.Idle += delegate { if (form.IsDisposed) Environment.Exit(0); };
            Application.Run(form);
        }
    }
}
