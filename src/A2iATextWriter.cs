/*
 * Converts a parsed form into bracketed-section mask-table text and writes it to a file. GetText
 * builds a fixed header, optionally followed by one marker block per field chosen by one filter,
 * then one field block per field chosen by another filter. Both numberings start at 1. Every
 * coordinate passes through ConvertUnits, so pixel zones become millimetre strings. Lines end in
 * CRLF, and each section ends with a blank line.
 */
using System;
using System.Text;
using System.IO;

namespace PelvaTo.A2iA.FormMigrator {
    class A2iATextWriter {
        private const string KEY_BASE = "[MaskTable.defaultDefinition.doc.documentTypeInfo.CaseCustom.custom.fields[";
        private const float INCH100_TO_MM = .254f;
        /// <summary>
        /// Millimetres per pixel unit, used by ConvertUnits; a zone width of 100 becomes about
        /// 36.58 mm.
        /// </summary>
        private const float FW_PX_TO_MM = 0.36576003f;

        /// <summary>
        /// Builds the whole text first and writes it in one call; the StreamWriter constructor
        /// creates the file or overwrites an existing one.
        /// </summary>
        internal void Persist( string fileName, FormHolder form, bool includeMarks, bool includeKeyFields ) {
            StreamWriter writer = new StreamWriter( fileName );
            writer.Write( GetText( form, includeMarks, includeKeyFields ) );
            writer.Close();
        }

        /// <summary>
        /// Numbers field blocks 1, 2, 3 in filter order, counting only the fields the filter
        /// returns, so indices have no gaps. The filter arguments differ from those in
        /// ExportMarkers, so markers and fields are selected separately.
        /// </summary>
        internal string GetText( FormHolder form, bool includeMarks, bool includeKeyFields ) {
            StringBuilder builder = new StringBuilder( CreateHeader( form, includeMarks ) );
            int index = 1;
            foreach( FieldHolder field in form.GetFilteredFields( true, includeKeyFields, false, false ) ) {
                string fieldText = Field( field, index++ );
                builder.Append( fieldText );
            }

            return builder.ToString();
        }

        private string CreateHeader( FormHolder form, bool includeMarks ) {
            StringBuilder builder = new StringBuilder( "[MaskTable]\r\n" );
            builder.Append( "keyType = String\r\n" );
            builder.Append( "productName = A2iA FieldReader\r\n" );
            builder.Append( "productVersion = 2.6\r\n" );
            builder.Append( "productRelease = 3\r\n\r\n" );

            builder.Append( "[MaskTable.defaultDefinition]\r\n" );
            // The image path comes from application settings, not from the form, so every exported
            // table names the same image.
            builder.Append( "imageName = " + PelvaTo.A2iA.FormMigrator.Properties.Settings.Default.ImagePath + "\r\n\r\n" );

            builder.Append( "[MaskTable.defaultDefinition.doc]\r\n" );
            builder.Append( "documentType = Custom\r\n\r\n" );

            // Create Marks
            if( includeMarks ) {
                // The markers are placed here so they come before the field blocks that GetText
                // appends after the header.
                builder.Append( ExportMarkers( form ) );
            }
            return builder.ToString();
        }

        private string ExportMarkers( FormHolder form ) {
            StringBuilder builder = new StringBuilder();
            int index = 1;
            foreach( FieldHolder field in form.GetFilteredFields( false, false, false, true ) ) {
                string markerText = CreateMark( field, index++ );
                builder.Append( markerText );
            }
            return builder.ToString();
        }

        /// <summary>
        /// Writes three sections that share one index: the marker id, its fixed keyword search, and
        /// its seeking zone. The right and bottom edges are origin plus size, e.g. ZoneX 200 and
        /// ZoneWidth 100 convert 200 for x_tl and 300 for x_br.
        /// </summary>
        private string CreateMark( FieldHolder field, int index ) {
            StringBuilder builder = new StringBuilder();
            builder.Append( "[MaskTable.defaultDefinition.doc.markers[" + index.ToString() + "]]\r\n" );
            builder.Append( "id = " + field.Name + "\r\n" );
            builder.Append( "markerType = Keyword\r\n\r\n" );
            builder.Append( "[MaskTable.defaultDefinition.doc.markers[" + index.ToString() + "].markerTypeInfo.CaseKeyword]\r\n" );

            builder.Append( "keyword = LAST\r\n\r\n" );

            builder.Append( "[MaskTable.defaultDefinition.doc.markers[" + index.ToString() + "].seekingZone]\r\n" );
            builder.Append( "origin = TopLeft\r\n" );

            builder.Append( "x_tl = " + ConvertUnits( field.ZoneX ) + "\r\n" );
            builder.Append( "x_br = " + ConvertUnits( field.ZoneX + field.ZoneWidth ) + "\r\n" );
            builder.Append( "y_tl = " + ConvertUnits( field.ZoneY ) + "\r\n" );
            builder.Append( "y_br = " + ConvertUnits( field.ZoneY + field.ZoneHeigth ) + "\r\n" );

            builder.Append( "unit = Millimetres\r\n\r\n" );
            return builder.ToString();
        }

        public string Field( FieldHolder field, int index ) {
            // keyBase has no closing bracket, so suffixes can be added: index 3 gives headers
            // ending in fields[3]], fields[3].box] and fields[3].fieldInfo].
            string keyBase = KEY_BASE + index.ToString() + "]";

            StringBuilder builder = new StringBuilder( keyBase );
            builder.Append( "]\r\n" );
            builder.Append( "Id = " + field.Name + "\r\n" );

            builder.Append( "fieldType = " );
            // Word and Line both write Characters, and Characters writes Word; any other read
            // format writes the literal ??? value.
            switch( field.ReadFormat ) {
                case FieldHolder.FieldReadFormat.Word:
                case FieldHolder.FieldReadFormat.Line:
                    builder.Append( "Characters\r\n" );
                    break;
                case FieldHolder.FieldReadFormat.Characters:
                    builder.Append( "Word\r\n" );
                    break;
                default:
                    builder.Append( "???\r\n" );
                    break;
            }
            builder.Append( "optimisation = MaximizeAccuracy\r\n\r\n" );

            builder.Append( keyBase + ".box]\r\n" );
            builder.Append( "origin = TopLeft\r\n" );
            builder.Append( "x_tl = " + ConvertUnits( field.ZoneX ) + "\r\n" );
            builder.Append( "x_br = " + ConvertUnits( field.ZoneX + field.ZoneWidth ) + "\r\n" );
            builder.Append( "y_tl = " + ConvertUnits( field.ZoneY ) + "\r\n" );
            builder.Append( "y_br = " + ConvertUnits( field.ZoneY + field.ZoneHeigth ) + "\r\n" );
            builder.Append( "unit = Millimetres\r\n\r\n" );

            builder.Append( keyBase + ".fieldInfo]\r\n" );
            builder.Append( "country = US\r\n" );
            // Only these three zone types are accepted; any other throws, which aborts GetText and
            // therefore Persist for the whole form.
            switch( field.ZoneType ) {
                case FieldHolder.FieldZoneType.Hand:
                case FieldHolder.FieldZoneType.Key:
                case FieldHolder.FieldZoneType.Mark:
                    builder.Append( "writetype = Handwritten\r\n" );
                    builder.Append( "handwritingStyle = HandPrinted\r\n\r\n" );
                    break;
                default:
                    throw new Exception( "Unexpected FieldZone type: " + field.ZoneType );
            }
            // Data types with no case here, such as Any or Register, get no fieldTypeInfo section.
            switch( field.DataType ) {
                case FieldHolder.FieldDataType.Alpha:
                    builder.Append( keyBase + ".fieldTypeInfo.CaseCharacters]\r\n" );
                    builder.Append( "charactersType = Alpha\r\n\r\n" );
                    break;
                case FieldHolder.FieldDataType.Upper:
                case FieldHolder.FieldDataType.Text:
                case FieldHolder.FieldDataType.Number:
                    builder.Append( keyBase + ".fieldTypeInfo.CaseCharacters]\r\n" );
                    builder.Append( "charactersType = AlphaNum\r\n\r\n" );
                    break;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Values of zero or less give 0.000000. The # before the point drops the leading zero, so
        /// an input of 1 gives .365760. The decimal separator follows the current culture.
        /// </summary>
        private static string ConvertUnits( int pixels ) {
            if( pixels > 0 ) {
                return ( pixels * FW_PX_TO_MM ).ToString( "#.000000" );
            }
            else {
                return "0.000000";
            }
        }
    }
}
