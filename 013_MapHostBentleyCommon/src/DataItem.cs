/*
 * A named text value that is either read from a MicroStation tag element or built directly from a
 * name, content and type. When it comes from a tag, writing Content also writes the tag's value
 * and rewrites the element, so edits reach the drawing. Child items live in Data, and ReadOnly and
 * Visible are plain flags that nothing here enforces.
 */
using System;
using System.Collections.Generic;

namespace Map.Host.Bentley.Common
{
    public class DataItem : IDataItem
    {
        private string name, content;
        private DataItemType dataType;
        private IList<IDataItem> data = new List<IDataItem>();
        /// <summary>
        /// ReadOnly starts true even for items built from a name and content, and Content's setter
        /// does not consult it.
        /// </summary>
        private bool visible = true, readOnly = true;
        private global::Bentley.Interop.MicroStationDGN.TagElement tag;

        /// <summary>
        /// Reads the tag's definition name and value, turning a null value into empty content. If
        /// any read throws, Name becomes "Error" and Content becomes the exception message. The tag
        /// is stored only after every read succeeds, so a failed item never writes back to an
        /// element.
        /// </summary>
        public DataItem(global::Bentley.Interop.MicroStationDGN.TagElement tag)
        {
            try
            {
                this.name = tag.TagDefinitionName;
                this.dataType = DataItemType.Tag;

                if (tag.Value == null)
                {
                    this.content = "";
                }
                else
                {
                    if (tag.Value.GetType() == typeof(double))
                    {
                        // The decimal separator is fixed to '.', so a tag value of 1234.5 becomes
                        // "1234.5" whatever the machine's culture.
                        System.Globalization.NumberFormatInfo ni = new System.Globalization.NumberFormatInfo();
                        ni.NumberDecimalSeparator = ".";
                        ni.NumberGroupSeparator = ",";

                        this.content = Convert.ToString(tag.Value, ni);
                    }
                    else
                    {
                        this.content = tag.Value.ToString();
                    }
                }

                this.tag = tag;
            }
            catch (Exception ex)
            {
                this.name = "Error";
                this.content = ex.Message;
            }
        }

        /// <summary>
        /// No tag is kept, so Content's setter only updates the field.
        /// </summary>
        public DataItem(String name, string content, DataItemType dataType)
        {
            this.name = name;
            this.content = content;
            this.dataType = dataType;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                this.content = value;

                // The field is assigned before the conversion. If the tag holds a double, the text
                // is parsed with '.' as the decimal separator and ',' as the group separator, so
                // "1,234.5" gives 1234.5. Text that fails to parse throws after Content has
                // already changed, and the tag is then not rewritten.
                if (tag != null)
                {
                    if (tag.Value != null && tag.Value.GetType() == typeof(double))
                    {
                        System.Globalization.NumberFormatInfo ni = new System.Globalization.NumberFormatInfo();
                        ni.NumberDecimalSeparator = ".";
                        ni.NumberGroupSeparator = ",";

                        tag.Value = Convert.ToDouble(value, ni);
                    }
                    else
                    {
                        tag.Value = value;
                    }
                    // Writes the changed tag element back so the new value is stored in the model.
                    tag.Rewrite();
                }
            }
        }

        public DataItemType DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                this.dataType = value;
            }
        }

        public IList<IDataItem> Data
        {
            get
            {
                return data;
            }
            set
            {
                this.data = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

    }
}
