using System;
using System.Windows.Forms;

namespace PelvaTo.A2iA.FormMigrator {
    static class Program {
        /// <summary>
        /// Creates the main window and runs it.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.Run( new MainForm() );
        }
    }
}
