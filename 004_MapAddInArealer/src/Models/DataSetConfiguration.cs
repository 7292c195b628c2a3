/*
 * Defines a typed ADO.NET DataSet that holds one table, Style, whose rows are StyleRow objects
 * with a typed property per column. The table's constructor creates eighteen columns with
 * defaults. The GetRowType and NewRowFromBuilder overrides make every row the table creates a
 * StyleRow. The table also enumerates as StyleRow, so LINQ works on it directly. A caller gets a
 * row from NewStyleRow, sets its fields, and then adds it with AddStyleRow; until then the row is
 * detached and the table does not count it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Map.AddIn.Arealer.Models
{
    /// <summary>
    /// The style file: one table Style, a row per area style. Every column but TextStyle and Font
    /// has a default, since a new style is given only its name.
    /// </summary>
    public class DataSetConfiguration : DataSet
    {
        public DataSetConfiguration()
        {
            // DataSetName is the root element of XML that WriteXml produces, so renaming it
            // changes the saved file's layout.
            DataSetName = "DataSetConfiguration";
            Style = new StyleDataTable();
            // The table has to be in Tables, or saving and loading the set as XML would skip it.
            Tables.Add(Style);
        }

        public StyleDataTable Style { get; }

        public class StyleDataTable : DataTable, IEnumerable<StyleRow>
        {
            public StyleDataTable() : base("Style")
            {
                Add("Name", typeof(string), "");
                Add("Order", typeof(int), 0);
                Add("Decimals", typeof(int), 2);
                // Colours are kept as text of three semicolon-separated numbers, so a new style
                // gets "0;0;0" here and "255;255;255" for its fill.
                Add("Color", typeof(string), "0;0;0");
                Add("FillColor", typeof(string), "255;255;255");
                Add("FillMode", typeof(int), 0);
                Add("LineStyle", typeof(string), "0");
                Add("LineWeight", typeof(int), 0);
                Add("Transparency", typeof(double), 0.0);
                Add("Priority", typeof(double), 0.0);
                // A new row holds DBNull here and in Font, and the typed getters cast straight to
                // string, which throws InvalidCastException; check IsTextStyleNull or IsFontNull
                // first.
                Add("TextStyle", typeof(string), DBNull.Value);
                Add("Font", typeof(string), DBNull.Value);
                Add("Justification", typeof(int), 7);
                Add("Criteria", typeof(string), "");
                Add("TextHeight", typeof(double), 1.0);
                Add("TextWidth", typeof(double), 1.0);
                Add("OffsetX", typeof(double), 0.0);
                Add("OffsetY", typeof(double), 0.0);
            }

            private void Add(string name, Type type, object defaultValue)
            {
                // Columns.Add returns the new column, so its default is set in the same step;
                // NewRow copies every default into a fresh row, and that is why naming a style is
                // enough.
                Columns.Add(name, type).DefaultValue = defaultValue;
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder always builds a StyleRow.
            /// </summary>
            public StyleRow NewStyleRow() => (StyleRow)NewRow();
            public void AddStyleRow(StyleRow row) => Rows.Add(row);
            protected override Type GetRowType() => typeof(StyleRow);
            /// <summary>
            /// The table also calls this for rows it makes itself, as when loading XML or adding
            /// from a value array, so those rows are StyleRow as well.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new StyleRow(builder);
            /// <summary>
            /// This walks the live Rows collection, so adding or removing rows during the loop
            /// throws InvalidOperationException.
            /// </summary>
            public IEnumerator<StyleRow> GetEnumerator() => Rows.Cast<StyleRow>().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public class StyleRow : DataRow
        {
            /// <summary>
            /// Rows come only from the table's builder, so a StyleRow always belongs to a
            /// StyleDataTable with these columns.
            /// </summary>
            internal StyleRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => (string)this["Name"]; set => this["Name"] = value; }
            public int Order { get => (int)this["Order"]; set => this["Order"] = value; }
            public int Decimals { get => (int)this["Decimals"]; set => this["Decimals"] = value; }
            public string Color { get => (string)this["Color"]; set => this["Color"] = value; }
            public string FillColor { get => (string)this["FillColor"]; set => this["FillColor"] = value; }
            public int FillMode { get => (int)this["FillMode"]; set => this["FillMode"] = value; }
            public string LineStyle { get => (string)this["LineStyle"]; set => this["LineStyle"] = value; }
            public int LineWeight { get => (int)this["LineWeight"]; set => this["LineWeight"] = value; }
            public double Transparency { get => (double)this["Transparency"]; set => this["Transparency"] = value; }
            public double Priority { get => (double)this["Priority"]; set => this["Priority"] = value; }
            public string TextStyle { get => (string)this["TextStyle"]; set => this["TextStyle"] = value; }
            public string Font { get => (string)this["Font"]; set => this["Font"] = value; }
            public int Justification { get => (int)this["Justification"]; set => this["Justification"] = value; }
            public string Criteria { get => (string)this["Criteria"]; set => this["Criteria"] = value; }
            public double TextHeight { get => (double)this["TextHeight"]; set => this["TextHeight"] = value; }
            public double TextWidth { get => (double)this["TextWidth"]; set => this["TextWidth"] = value; }
            public double OffsetX { get => (double)this["OffsetX"]; set => this["OffsetX"] = value; }
            public double OffsetY { get => (double)this["OffsetY"]; set => this["OffsetY"] = value; }
            public bool IsTextStyleNull() => IsNull("TextStyle");
            public bool IsFontNull() => IsNull("Font");
        }
    }
}
