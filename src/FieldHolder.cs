/*
 * Holds the settings of one form field: its name, kind, data type, length, position on the form, a
 * zone with its own position, size and kind, and how that zone is read. Each property only reads
 * or writes its backing field, with no checks, so unset numbers stay 0 and unset enums take their
 * 0 member. The parameterless constructor lets XmlSerializer build instances; Name is written as
 * the attribute "name" and the other public properties as elements.
 */
using System;
using System.Xml.Serialization;

namespace PelvaTo.A2iA.FormMigrator
{
    public class FieldHolder
    {
        #region Enums
        /// <summary>
        ///  Field types to be used in the migrator tool.
        /// </summary>
        public enum FieldType { Label, Data, Registration, Key };

        /// <summary>
        /// The explicit values fix the integer each member stands for, so reordering these members
        /// keeps their numbers, for example Alpha stays 5.
        /// </summary>
        public enum FieldDataType { Upper = 0, Text = 1, Number = 2, Any = 3 ,Register = 4,Alpha = 5};
        /// <summary>
        /// No values are given here or on the next line, so numbering follows declaration order
        /// from 0; reordering members changes their integers.
        /// </summary>
        public enum FieldZoneType { Hand, Key, Mark};
        public enum FieldReadFormat { Word, Line, Characters};

        #endregion Enums

        #region private members
        private string name;
        private FieldType type;
        private FieldDataType dataType;
        private int length;
        /// <summary>
        /// Form and zone coordinates are separate pairs, and nothing here ties one to the other.
        /// </summary>
        private int formX;
        private int formY;
        private FieldZoneType zoneType;
        private int zoneX;
        private int zoneY;
        private int zoneWidth;
        private int zoneHeigth;
        private FieldReadFormat readFormat;
        private string readFilter;
        #endregion private members
        /// <summary>
        /// Do nothing constructor
        /// </summary>
        public FieldHolder()
        {

        }

        /// <summary>
        /// Creates a field with the given name.
        /// </summary>
        /// <param name="name">Name of the field.</param>
        public FieldHolder(string name)
        {
            // The name is stored as given; null or empty is not rejected.
            this.name = name;
        }

        #region Properties

        [XmlAttribute("name")]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        public FieldType Type
        {
            get { return type; }
            set { type = value; }
        }
        public FieldDataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        public int Length
        {
            get { return length; }
            set { length = value; }
        }
        public int FormX
        {
            get { return formX; }
            set { formX = value; }
        }
        public int FormY
        {
            get { return formY; }
            set { formY = value; }
        }

        public FieldZoneType ZoneType
        {
            get { return zoneType; }
            set { zoneType = value; }
        }
        public int ZoneX
        {
            get { return zoneX; }
            set { zoneX = value; }
        }
        public int ZoneY
        {
            get { return zoneY; }
            set { zoneY = value; }
        }
        public int ZoneWidth
        {
            get { return zoneWidth; }
            set { zoneWidth = value; }
        }
        /// <summary>
        /// Under XmlSerializer the property name is the element name, so renaming it changes the
        /// XML produced and read.
        /// </summary>
        public int ZoneHeigth
        {
            get { return zoneHeigth; }
            set { zoneHeigth = value; }
        }
        public FieldReadFormat ReadFormat
        {
            get { return readFormat; }
            set { readFormat = value; }
        }
        public string ReadFilter
        {
            get { return readFilter; }
            set { readFilter = value; }
        }
        #endregion Properties
    }
}
