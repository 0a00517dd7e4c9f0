/*
 * Builds a window with a File menu, a tree view, a read-only field grid and a status line. Open
 * loads an export into all three, and Export writes the loaded form as text through
 * A2iATextWriter. Both menu actions go through RunWithFile, which shows the dialog and turns any
 * exception into a message box. Export stays disabled until OpenFile has finished, because
 * ExportFile writes the form that OpenFile stores. Settings.Default picks which field kinds the
 * grid lists and which two flags the export passes on.
 */
using System;
using System.Windows.Forms;
using PelvaTo.A2iA.FormMigrator.Properties;

namespace PelvaTo.A2iA.FormMigrator {
    /// <summary>
    /// Shows an opened export as a tree and a list of the fields that the settings choose, and
    /// exports it as a mask table.
    /// </summary>
    class MainForm : Form {
        public MainForm() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            exportMenuItem = new ToolStripMenuItem( "&Export...", null, delegate {
                RunWithFile( new SaveFileDialog(), ExportFile );
            } );
            exportMenuItem.Enabled = false;
            ToolStripMenuItem fileMenu = new ToolStripMenuItem( "&File" );
            fileMenu.DropDownItems.Add( new ToolStripMenuItem( "&Open...", null, delegate {
                RunWithFile( new OpenFileDialog(), OpenFile );
            } ) );
            fileMenu.DropDownItems.Add( exportMenuItem );
            MenuStrip menu = new MenuStrip();
            menu.Items.Add( fileMenu );

            treeView = new TreeView();
            treeView.Dock = DockStyle.Left;
            treeView.Width = 300;
            fieldGrid = new DataGridView();
            fieldGrid.Dock = DockStyle.Fill;
            fieldGrid.ReadOnly = true;
            statusLabel = new ToolStripStatusLabel();
            StatusStrip status = new StatusStrip();
            status.Items.Add( statusLabel );

            // Docked in reverse order of adding, so the grid fills what the others leave.
            Controls.Add( fieldGrid );
            Controls.Add( treeView );
            Controls.Add( menu );
            Controls.Add( status );
            MainMenuStrip = menu;
            Text = "Form Migrator";
            ClientSize = new System.Drawing.Size( 1000, 600 );
        }

        /// <summary>
        /// Shows a failure to read or write in a message box; the window stays.
        /// </summary>
        private void RunWithFile( FileDialog dialog, Action<string> action ) {
            // A cancelled dialog ends here, and the action is not run.
            if( dialog.ShowDialog( this ) != DialogResult.OK ) {
                return;
            }
            try {
                action( dialog.FileName );
            }
            catch( Exception ex ) {
                MessageBox.Show( this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// The form is parsed before the tree is cleared, so if FormHolder() throws, the old tree
        /// and form stay on screen. The NodeAdded handler is attached before either call, so
        /// nodeCount counts every node the reader reports; for the sample Claim.txt the status
        /// shows 52.
        /// </summary>
        internal void OpenFile( string fileName ) {
            int nodeCount = 0;
            FwTextReader reader = new FwTextReader( fileName );
            reader.NodeAdded += delegate { nodeCount++; };
            FormHolder opened = reader.FormHolder();
            treeView.Nodes.Clear();
            reader.CreateTree( treeView.Nodes );
            form = opened;

            Settings settings = Settings.Default;
            // The grid is bound to the filtered list itself, and the tests read it back by casting
            // DataSource to List<FieldHolder>.
            fieldGrid.DataSource = form.GetFilteredFields( settings.GetZoned, settings.GetEntryFields,
                settings.GetLabels, settings.GetMarkers );
            statusLabel.Text = string.Format( "{0}   DPI {1}   image size {2}   style {3}   {4} nodes",
                form.Name, form.Dpi, form.ImageSize, form.Style, nodeCount );
            exportMenuItem.Enabled = true;
        }

        /// <summary>
        /// This relies on OpenFile having set form first. The menu item stays disabled until then
        /// to make sure of it.
        /// </summary>
        internal void ExportFile( string fileName ) {
            new A2iATextWriter().Persist( fileName, form, Settings.Default.SetA2iaMarkers,
                Settings.Default.SetA2iaEntryFields );
        }

        internal TreeView treeView;
        internal DataGridView fieldGrid;
        internal ToolStripStatusLabel statusLabel;
        private ToolStripMenuItem exportMenuItem;
        private FormHolder form;
    }
}
