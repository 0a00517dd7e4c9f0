/*
 * Drives MainForm directly through OpenFile and ExportFile, with no dialogs. It also checks that
 * the application config section holds every setting at the default compiled into Settings.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelvaTo.A2iA.FormMigrator.Properties;
using Xunit;

namespace PelvaTo.A2iA.FormMigrator {
    public class MainFormTests {
        [Fact]
        public void OpensTheSampleAndExportsIt() {
            MainForm window = new MainForm();
            window.OpenFile( "Claim.txt" );

            Assert.Equal( "FORM", window.treeView.Nodes[ 0 ].Text );
            Assert.Equal( 8, window.treeView.Nodes[ 0 ].Nodes.Count );
            // The status line joins the header values and the node count, with three spaces
            // between the parts.
            Assert.Equal( "Claim   DPI 200   image size 1   style Horizontal   52 nodes", window.statusLabel.Text );
            // The default settings choose data fields and registration marks.
            Assert.Equal( new[] { "Surname", "TopMark" },
                ( ( System.Collections.Generic.List<FieldHolder> )window.fieldGrid.DataSource ).Select( f => f.Name ) );

            string path = Path.GetTempFileName();
            window.ExportFile( path );
            FormHolder form = new FwTextReader( "Claim.txt" ).FormHolder();
            // ExportFile passes SetA2iaMarkers and SetA2iaEntryFields. An exact match with
            // GetText(form, true, false) therefore shows that, with these settings, markers are
            // written and entry fields are not.
            Assert.Equal( new A2iATextWriter().GetText( form, true, false ), File.ReadAllText( path ) );
        }

        [Fact]
        public void AppConfigHoldsEverySettingAtItsDefault() {
            ClientSettingsSection section = ( ClientSettingsSection )ConfigurationManager.GetSection(
                "applicationSettings/PelvaTo.A2iA.FormMigrator.Properties.Settings" );
            foreach( SettingsProperty property in Settings.Default.Properties ) {
                // Each property's DefaultValue string must equal the inner XML text of the setting
                // with the same name in the config.
                Assert.Equal( property.DefaultValue, section.Settings.Get( property.Name ).Value.ValueXml.InnerText );
            }
        }
    }
}
