using System;
using System.Collections.Generic;

namespace PelvaTo.A2iA.FormMigrator
{
    /// <summary>
    /// A form read from the export: its header values and its fields in file order.
    /// </summary>
    public class FormHolder
    {
        #region Enums
        /// <summary>
        /// Layout of the form, from FR_STYLE.
        /// </summary>
        public enum DataEntryFormStyle { Vertical, Horizontal };

        #endregion Enums

        #region private members
        private string name;
        private int dpi;
        private int imageSize;
        private DataEntryFormStyle style;
        private List<FieldHolder> fields = new List<FieldHolder>();
        #endregion private members

        /// <summary>
        /// Creates an empty form with the given name.
        /// </summary>
        /// <param name="name">Name of the form.</param>
        public FormHolder(string name)
        {
            this.name = name;
        }

        #region Properties
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        public int Dpi
        {
            get { return dpi; }
            set { dpi = value; }
        }
        public int ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }
        public DataEntryFormStyle Style
        {
            get { return style; }
            set { style = value; }
        }
        public List<FieldHolder> Fields
        {
            get { return fields; }
        }
        #endregion Properties

        /// <summary>
        /// Returns, in form order, the fields whose type one of the flags chooses.
        /// </summary>
        /// <param name="data">Data fields.</param>
        /// <param name="key">Key (entry) fields.</param>
        /// <param name="label">Labels.</param>
        /// <param name="registration">Registration marks.</param>
        public List<FieldHolder> GetFilteredFields(bool data, bool key, bool label, bool registration)
        {
            return fields.FindAll(delegate(FieldHolder field)
            {
                switch (field.Type)
                {
                    case FieldHolder.FieldType.Data: return data;
                    case FieldHolder.FieldType.Key: return key;
                    case FieldHolder.FieldType.Label: return label;
                    default: return registration;
                }
            });
        }
    }
}
