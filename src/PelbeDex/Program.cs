/*
 * Starts the application by running MainWindow on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace PelbeDex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainWindow());
        }
    }
}
