/*
 * Tests FormHolder.GetFilteredFields, A2iATextWriter's text output and an XML round trip of
 * FieldHolder, all on forms built in code. NewField sets only a name, a kind and a data type, so
 * every other field value keeps its default.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PelvaTo.A2iA.FormMigrator.Properties;
using Xunit;

namespace PelvaTo.A2iA.FormMigrator {
    public class MaskTableTests {
        private static FieldHolder NewField( string name, FieldHolder.FieldType type, FieldHolder.FieldDataType dataType ) {
            FieldHolder field = new FieldHolder( name );
            field.Type = type;
            field.DataType = dataType;
            return field;
        }

        [Fact]
        public void EachFlagChoosesItsOwnKindInFormOrder() {
            FormHolder form = new FormHolder( "F" );
            form.Fields.Add( NewField( "mark", FieldHolder.FieldType.Registration, FieldHolder.FieldDataType.Register ) );
            form.Fields.Add( NewField( "label", FieldHolder.FieldType.Label, FieldHolder.FieldDataType.Text ) );
            form.Fields.Add( NewField( "key", FieldHolder.FieldType.Key, FieldHolder.FieldDataType.Number ) );
            form.Fields.Add( NewField( "data", FieldHolder.FieldType.Data, FieldHolder.FieldDataType.Upper ) );

            Func<bool, bool, bool, bool, string> names = ( data, key, label, registration ) =>
                string.Join( ",", form.GetFilteredFields( data, key, label, registration ).ConvertAll( f => f.Name ) );
            Assert.Equal( "data", names( true, false, false, false ) );
            Assert.Equal( "key", names( false, true, false, false ) );
            Assert.Equal( "label", names( false, false, true, false ) );
            Assert.Equal( "mark", names( false, false, false, true ) );
            Assert.Equal( "mark,label,key,data", names( true, true, true, true ) );
        }

        [Fact]
        public void GetTextNumbersMarkersAndFieldsApartAndChoosesByFlags() {
            FormHolder form = new FormHolder( "F" );
            FieldHolder data = NewField( "Surname", FieldHolder.FieldType.Data, FieldHolder.FieldDataType.Alpha );
            data.ZoneX = 100;
            data.ZoneWidth = 200;
            data.ZoneHeigth = 100;
            form.Fields.Add( NewField( "TopMark", FieldHolder.FieldType.Registration, FieldHolder.FieldDataType.Register ) );
            form.Fields.Add( data );
            form.Fields.Add( NewField( "ClaimNo", FieldHolder.FieldType.Key, FieldHolder.FieldDataType.Upper ) );
            A2iATextWriter writer = new A2iATextWriter();

            string all = writer.GetText( form, true, true );
            Assert.StartsWith( "[MaskTable]\r\n", all );
            Assert.Contains( "imageName = " + Settings.Default.ImagePath + "\r\n", all );
            Assert.Contains( "[MaskTable.defaultDefinition.doc.markers[1]]\r\nid = TopMark\r\n", all );
            // Only one registration field exists, so no second marker section may appear.
            Assert.DoesNotContain( "markers[2]", all );
            Assert.Contains( "fields[1]]\r\nId = Surname\r\n", all );
            Assert.Contains( "fields[2]]\r\nId = ClaimNo\r\n", all );
            // The box is traced from the zone values: x_tl = 100 × 0.36576 = 36.576, and x_br =
            // (100 + 200) × 0.36576 = 109.728. ZoneY is left at 0, so y_tl is 0 and y_br = 100 ×
            // 0.36576 = 36.576.
            Assert.Contains( "fields[1].box]\r\norigin = TopLeft\r\nx_tl = 36.576000\r\nx_br = 109.728000\r\n"
                + "y_tl = 0.000000\r\ny_br = 36.576000\r\nunit = Millimetres\r\n", all );
            Assert.Contains( "fields[1].fieldTypeInfo.CaseCharacters]\r\ncharactersType = Alpha\r\n", all );
            // Data type Alpha is written as charactersType Alpha, and Upper is written as
            // AlphaNum.
            Assert.Contains( "fields[2].fieldTypeInfo.CaseCharacters]\r\ncharactersType = AlphaNum\r\n", all );

            // With both flags false, the marker and the key field are dropped. The data field
            // keeps number 1.
            string plain = writer.GetText( form, false, false );
            Assert.DoesNotContain( "markers[", plain );
            Assert.DoesNotContain( "ClaimNo", plain );
            Assert.Contains( "fields[1]]\r\nId = Surname\r\n", plain );

            foreach( FieldHolder.FieldDataType type in new[] { FieldHolder.FieldDataType.Any, FieldHolder.FieldDataType.Register } ) {
                // Field takes a field and its index. For data types Any and Register it writes no
                // fieldTypeInfo section.
                Assert.DoesNotContain( "fieldTypeInfo", writer.Field( NewField( "x", FieldHolder.FieldType.Data, type ), 1 ) );
            }
        }

        [Fact]
        public void UnknownZoneTypeStopsTheExport() {
            FormHolder form = new FormHolder( "F" );
            form.Fields.Add( NewField( "x", FieldHolder.FieldType.Data, FieldHolder.FieldDataType.Upper ) );
            // Casting 7 into FieldZoneType sets a zone type that GetText rejects. Assert.Throws
            // needs the exception to be exactly Exception, with the number at the end of the
            // message.
            form.Fields[ 0 ].ZoneType = ( FieldHolder.FieldZoneType )7;
            Exception ex = Assert.Throws<Exception>( () => new A2iATextWriter().GetText( form, false, false ) );
            Assert.Equal( "Unexpected FieldZone type: 7", ex.Message );
        }

        [Fact]
        public void FieldHolderRoundTripsThroughXmlSerializer() {
            FieldHolder field = NewField( "Surname", FieldHolder.FieldType.Key, FieldHolder.FieldDataType.Alpha );
            field.ZoneType = FieldHolder.FieldZoneType.Mark;
            field.ZoneHeigth = 50;
            field.ReadFormat = FieldHolder.FieldReadFormat.Line;
            field.ReadFilter = "A-Z";
            XmlSerializer serializer = new XmlSerializer( typeof( FieldHolder ) );
            StringWriter xml = new StringWriter();
            // The serialized name appears as an XML attribute, not as an element.
            serializer.Serialize( xml, field );
            Assert.Contains( "name=\"Surname\"", xml.ToString() );

            FieldHolder read = ( FieldHolder )serializer.Deserialize( new StringReader( xml.ToString() ) );
            // The seven values set before serializing must all survive deserialization in the
            // order listed.
            Assert.Equal( new object[] { "Surname", FieldHolder.FieldType.Key, FieldHolder.FieldDataType.Alpha,
                    FieldHolder.FieldZoneType.Mark, 50, FieldHolder.FieldReadFormat.Line, "A-Z" },
                new object[] { read.Name, read.Type, read.DataType, read.ZoneType, read.ZoneHeigth, read.ReadFormat, read.ReadFilter } );
        }
    }
}
