using System;
using System.Windows.Forms;

namespace PocketPachisi
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            // Runs the main form on this thread until it closes.
            Application.Run(new MainForm());
        }
    }
}
