/*
 * Parses a brace-nested key/value text file into a tree of FwNode objects, then maps that tree
 * into a FormHolder with its FieldHolder list, or mirrors it into a Windows Forms tree view.
 * FwTextReader builds the tree once in its constructor. FwNode's constructor reads one entry; when
 * the entry has no inline value and the next non-blank character is an opening brace, it
 * recursively reads child entries until a closing-brace line. Lookups go through
 * GetChildItemValue, which returns an empty string for absent keys, so a missing numeric key fails
 * in Convert.ToInt32.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PelvaTo.A2iA.FormMigrator {
    class FwTextReader {
        public delegate void NodeAddedDelegate();

        /// <summary>
        /// Raised by CreateTree once for every tree node, before that node is added.
        /// </summary>
        public event NodeAddedDelegate NodeAdded;

        /// <summary>
        /// Parses the whole file into a tree at construction; a parse failure throws here, and the
        /// reader is closed either way.
        /// </summary>
        public FwTextReader( string fileName ) {
            using( StreamReader reader = new StreamReader( fileName ) ) {
                fwTree = new FwNode( reader );
            }
        }

        /// <summary>
        /// Reads form-level keys from the root's direct children only. Convert.ToInt32 throws on
        /// the empty string returned for a missing FR_DEFAULT_DPI or FR_IMGSIZE, so both keys are
        /// required. An FR_STYLE other than VERT or HORIZ leaves Style unchanged.
        /// </summary>
        public FormHolder FormHolder() {
            string name = fwTree.GetChildItemValue( "FR_NAME" );
            FormHolder form = new FormHolder( name );

            string strDpi = fwTree.GetChildItemValue( "FR_DEFAULT_DPI" );
            form.Dpi = Convert.ToInt32( strDpi );

            string strSize = fwTree.GetChildItemValue( "FR_IMGSIZE" );
            form.ImageSize = Convert.ToInt32( strSize );

            string strStyle = fwTree.GetChildItemValue( "FR_STYLE" );
            switch( strStyle ) {
                case "VERT": 
                    form.Style = PelvaTo.A2iA.FormMigrator.FormHolder.DataEntryFormStyle.Vertical; 
                    break;
                case "HORIZ": 
                    form.Style = PelvaTo.A2iA.FormMigrator.FormHolder.DataEntryFormStyle.Horizontal;
                    break;
            }

            // Only direct children named FIELD become fields, kept in file order; all other root
            // entries are ignored here.
            foreach( FwNode node in fwTree.Children ) {
                if( node.Name == "FIELD" ) {
                    form.Fields.Add( node.FieldHolder() );
                }
            }

            return form;
        }

        /// <summary>
        /// At least one NodeAdded handler must be attached before this is called, because the event
        /// is invoked directly for every node.
        /// </summary>
        public void CreateTree( TreeNodeCollection treeNodeCollection ) {
            CreateTree( fwTree, treeNodeCollection );
        }

        private void CreateTree( FwNode fwNode, TreeNodeCollection treeNodeCollection ) {
            NodeAdded();
            string strValue = fwNode.Name;
            // A leaf is shown as Name = Value. A composite shows only its name, since its Value
            // would be the rebuilt block text.
            if( fwNode.Children.Count == 0 ) {
                strValue += " = " + fwNode.Value;
            }
            treeNodeCollection.Add( strValue );
            foreach( FwNode node in fwNode.Children ) {
                // Add appends to the collection, so its last item is the node just added, and the
                // children nest under it.
                CreateTree( node, treeNodeCollection[ treeNodeCollection.Count - 1 ].Nodes );
            }
        }

        private FwNode fwTree;
    }

    class FwNode {
        /// <summary>
        /// A line NAME = value gives a leaf. NAME = with nothing after it gives a composite if a
        /// brace follows. A bare } line gives a node named } that ConstructChildren treats as its
        /// stop signal. Any other line without an = after the first character throws.
        /// </summary>
        public FwNode( StreamReader reader ) {
            string line = GetNonemptyLine( reader );
            int eq = line.IndexOf( '=' );
            if( eq > 0 ) {
                name = line.Substring( 0, eq ).Trim();
            }
            else if( line.Trim().Equals( "}" ) ) {
                name = "}";
            }
            else {
                throw new Exception( "The element name expected: " + line );
            }
            // The value is the rest of the line after '=', trimmed. "FL_ROW = 12" gives "12".
            if( eq + 1 < line.Length ) {
                value = line.Substring( eq + 1, line.Length - eq - 1 ).Trim();
            }
            else if( PeekNonSpace( reader ) == '{' ) {
                ConstructChildren( reader );
            }
        }

        /// <summary>
        /// Consumes spaces, tabs and line breaks so the next real character can be inspected
        /// without being read. At end of stream Peek returns -1, which casts to U+FFFF; the loop
        /// stops there and the caller sees a character that is not a brace.
        /// </summary>
        private char PeekNonSpace( StreamReader reader ) {
            char[] oneCharBuf = new char[ 1 ];
            char[] delim = new char[] { ' ', '\t', '\r', '\n' };
            while( ( ( char )reader.Peek() ).ToString().IndexOfAny( delim ) >= 0 ) {
                reader.Read( oneCharBuf, 0, 1 );
            }

            return (char) reader.Peek();
        }

        /// <summary>
        /// If the stream ends before a nonempty line, ReadLine returns null and the Trim call
        /// throws, so an unclosed block ends parsing with an exception.
        /// </summary>
        private static string GetNonemptyLine( StreamReader reader ) {
            string line;
            do {
                line = reader.ReadLine().Trim();
            } while( string.IsNullOrEmpty( line ) );
            return line;
        }

        /// <summary>
        /// The next nonempty line must end with {, which consumes the brace that PeekNonSpace
        /// found. Children are then read one entry at a time until an entry named } appears; that
        /// terminator is not stored.
        /// </summary>
        private void ConstructChildren( StreamReader reader ) {
            string line = GetNonemptyLine( reader );
            if( !line.Trim().EndsWith( START_BRACKET ) ) {
                throw new Exception( "The composite element start expected. after: " + line );
            }

            while( true ) {
                FwNode child = new FwNode( reader );
                if( child.name.Equals( END_BRACKET ) ) {
                    break;
                }
                children.Add( child );
            }
        }

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        public List<FwNode> Children {
            get {
                return children;
            }
            set {
                children = value;
            }
        }

        /// <summary>
        /// Composites rebuild their text recursively, e.g. children A and B with values 1 and 2
        /// give {A = 1; then B = 2;, each followed by a newline and a space, then } and a newline.
        /// </summary>
        public string Value {
            get {
 	            if( 0 == children.Count ) {
                    return value;
                }
                StringBuilder builder = new StringBuilder( START_BRACKET );
                foreach( FwNode child in children ) {
                    builder.Append( child.Name + " = " + child.Value + ";\n " );
                }
                builder.Append( END_BRACKET + "\n" );
                return builder.ToString();
            }
            set {
                this.value = value;
            }
        }

        /// <summary>
        /// Matches by exact, case-sensitive name against direct children only and returns the first
        /// hit; grandchildren are not searched.
        /// </summary>
        public string GetChildItemValue( string name ) {
            foreach( FwNode node in Children ) {
                if( node.Name.Equals( name ) ) {
                    return node.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The type starts as Data. It becomes Label when FL_TAG supplies the name, Registration
        /// when FL_TYPE is REGISTER, and Key for a KEY zone unless it is already Registration.
        /// FL_TYPE is read before FL_ZONETYPE so that this precedence holds.
        /// </summary>
        internal FieldHolder FieldHolder() {
            string name = GetChildItemValue( "FL_NAME" );
            FieldHolder.FieldType type = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldType.Data;
            if( string.IsNullOrEmpty( name ) ) {
                name += GetChildItemValue( "FL_TAG" );
                type = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldType.Label;
            }
            FieldHolder field = new FieldHolder( name );

            string strType = GetChildItemValue( "FL_TYPE" );
            switch( strType ) {
                case "UPPER":
                    field.DataType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldDataType.Upper;
                    break;
                case "TEXT":
                    field.DataType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldDataType.Text;
                    break;
                case "NUMBER":
                    field.DataType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldDataType.Number;
                    break;
                case "ANY":
                    field.DataType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldDataType.Any;
                    break;
                case "REGISTER":
                    field.DataType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldDataType.Register;
                    type = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldType.Registration;
                    break;
                case "ALPHA":
                    field.DataType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldDataType.Alpha;
                    break;
            }

            // FL_LENGTH, FL_ROW, FL_COL and the four zone keys must all be present and numeric;
            // otherwise Convert.ToInt32 throws and the whole form fails to load.
            string strLength = GetChildItemValue( "FL_LENGTH" );
            field.Length = Convert.ToInt32( strLength );

            string strRow = GetChildItemValue( "FL_ROW" );
            field.FormY = Convert.ToInt32( strRow );

            string strColumn = GetChildItemValue( "FL_COL" );
            field.FormX = Convert.ToInt32( strColumn );

            string strZoneType = GetChildItemValue( "FL_ZONETYPE" );
            switch( strZoneType ) {
                case "HAND":
                    field.ZoneType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldZoneType.Hand;
                    break;
                case "KEY":
                    field.ZoneType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldZoneType.Key;
                    if( PelvaTo.A2iA.FormMigrator.FieldHolder.FieldType.Registration != type ) {      // type not already changed to be a Register!
                        type = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldType.Key;
                    }
                    break;
                case "MARK":
                    field.ZoneType = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldZoneType.Mark;
                    break;
            }
            // Assigned only after both FL_TYPE and FL_ZONETYPE have been examined, since either
            // one can change it.
            field.Type = type;

            string strZoneX = GetChildItemValue( "FL_ZONEX" );
            field.ZoneX = Convert.ToInt32( strZoneX );

            string strZoneY = GetChildItemValue( "FL_ZONEY" );
            field.ZoneY = Convert.ToInt32( strZoneY );

            string strZoneHeight = GetChildItemValue( "FL_ZONEH" );
            field.ZoneHeigth = Convert.ToInt32( strZoneHeight );

            string strZoneWidth = GetChildItemValue( "FL_ZONEW" );
            field.ZoneWidth = Convert.ToInt32( strZoneWidth );

            string readFormat = GetChildItemValue( "FL_OCR_READ_FORMAT" );
            // Only WORD and LINE are mapped; any other value leaves the field's read format
            // unchanged.
            switch( readFormat ) {
                case "WORD":
                    field.ReadFormat = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldReadFormat.Word;
                    break;
                case "LINE":
                    field.ReadFormat = PelvaTo.A2iA.FormMigrator.FieldHolder.FieldReadFormat.Line;
                    break;
            }

            string readFilter = GetChildItemValue( "FL_INCLUDE" );
            field.ReadFilter = readFilter;

            return field;
        }

        /// <summary>
        /// These defaults give a node with no inline value and no block an empty value and no
        /// children.
        /// </summary>
        private string name = string.Empty;
        private List<FwNode> children = new List<FwNode>();
        private string value = string.Empty;

        private const string START_BRACKET = "{";
        private const string END_BRACKET = "}";
    }
}
