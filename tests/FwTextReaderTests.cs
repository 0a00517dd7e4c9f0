/*
 * Tests FwTextReader on the sample export Claim.txt and on small malformed exports written to
 * temporary files. One test turns the header and every field into strings, which checks the parsed
 * values and their order in the file together. Another counts NodeAdded events while CreateTree
 * fills a TreeView, and checks how the nodes nest.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelvaTo.A2iA.FormMigrator {
    public class FwTextReaderTests {
        [Fact]
        public void ReadsTheSampleForm() {
            FormHolder form = new FwTextReader( "Claim.txt" ).FormHolder();
            // The header flattens to name Claim, DPI 200, image size 1 and Horizontal style.
            Assert.Equal( "Claim 200 1 Horizontal", string.Join( " ", form.Name, form.Dpi, form.ImageSize, form.Style ) );
            // Each string lists name, type, data type, length, form position, zone type, zone
            // rectangle, read format and filter. An empty filter leaves a trailing space.
            Assert.Equal( new[] {
                    "Surname Data Upper 20 10,3 Hand 100,200,400,50 Word A-Z",
                    "ClaimNo Key Number 8 10,5 Key 100,300,200,50 Line ",
                    "TopMark Registration Register 1 1,1 Key 0,0,30,30 Word ",
                    "Title Label Text 10 20,0 Mark 500,40,300,40 Word " },
                form.Fields.ConvertAll( f => string.Format( "{0} {1} {2} {3} {4},{5} {6} {7},{8},{9},{10} {11} {12}",
                    f.Name, f.Type, f.DataType, f.Length, f.FormX, f.FormY, f.ZoneType,
                    f.ZoneX, f.ZoneY, f.ZoneWidth, f.ZoneHeigth, f.ReadFormat, f.ReadFilter ) ) );
        }

        [Fact]
        public void CreateTreeHangsChildrenUnderTheirParent() {
            FwTextReader reader = new FwTextReader( "Claim.txt" );
            int added = 0;
            reader.NodeAdded += delegate { added++; };
            TreeView tree = new TreeView();
            reader.CreateTree( tree.Nodes );

            // Only CreateTree runs here, so the 52 events all come from building the tree.
            Assert.Equal( 52, added );
            TreeNode root = Assert.Single( tree.Nodes.Cast<TreeNode>() );
            Assert.Equal( "FORM", root.Text );
            Assert.Equal( 8, root.Nodes.Count );
            Assert.Equal( "FR_NAME = Claim", root.Nodes[ 0 ].Text );
            // The root's last child is a FIELD node. Its first child holds the tag of the Title
            // field, which is the last field in the file.
            Assert.Equal( "FIELD", root.Nodes[ 7 ].Text );
            Assert.Equal( "FL_TAG = Title", root.Nodes[ 7 ].Nodes[ 0 ].Text );
            Assert.Equal( 10, root.Nodes[ 7 ].Nodes.Count );
        }

        [Theory]
        [InlineData( "FORM =\n{\n  NOEQUALS\n}\n", "The element name expected: NOEQUALS" )]
        [InlineData( "FORM =\n{\n  = 1\n}\n", "The element name expected: = 1" )]
        [InlineData( "FORM =\n{ FR_NAME = X\n}\n", "The composite element start expected. after: { FR_NAME = X" )]
        [InlineData( "FORM =\n{\n  FR_NAME = X\n", null )]
        [InlineData( "FORM =\n{\n  FR_NAME = X\n  FR_IMGSIZE = 1\n}\n", null )]
        public void BadExportThrows( string text, string message ) {
            string path = Path.GetTempFileName();
            File.WriteAllText( path, text );
            Exception ex = Assert.ThrowsAny<Exception>( () => new FwTextReader( path ).FormHolder() );
            // For the rows whose expected message is null, the expected value falls back to the
            // actual message. Those rows therefore only require that reading throws.
            Assert.Equal( message ?? ex.Message, ex.Message );
        }
    }
}
