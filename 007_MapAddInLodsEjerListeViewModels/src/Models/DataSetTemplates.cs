/*
 * A typed DataSet built by hand: its one table gives each template an increasing integer key and
 * typed access to the name and SQL, so templates can be looked up by Id, added and removed.
 */
using System;
using System.Data;

namespace Map.AddIn.LodsEjerListe.Models
{
    /// <summary>
    /// The saved SQL templates: table Template with an automatic Id, a Name and the SQL. Read from
    /// and written to the file ADDINDK_OIS_SQLTEMPLATE names.
    /// </summary>
    public class DataSetTemplates : DataSet
    {
        public DataSetTemplates()
        {
            DataSetName = "DataSetTemplates";
            Template = new TemplateDataTable();
            Tables.Add(Template);
        }

        public TemplateDataTable Template { get; }

        public class TemplateDataTable : DataTable
        {
            public TemplateDataTable() : base("Template")
            {
                // The key counts up from 1 as rows are added, so the first template gets 1 and the
                // second gets 2; making it the primary key is what lets FindById use Rows.Find.
                var id = Columns.Add("Id", typeof(int));
                id.AutoIncrement = true;
                id.AutoIncrementSeed = 1;
                PrimaryKey = new[] { id };
                Columns.Add("Name", typeof(string));
                Columns.Add("SQL", typeof(string));
            }

            /// <summary>
            /// Gives null when no row has that Id.
            /// </summary>
            public TemplateRow FindById(int id) => (TemplateRow)Rows.Find(id);

            public TemplateRow AddTemplateRow(string name, string sql)
            {
                // NewRow returns a TemplateRow only because of the two overrides below; without
                // them this cast fails.
                var row = (TemplateRow)NewRow();
                row.Name = name;
                row.SQL = sql;
                Rows.Add(row);
                return row;
            }

            public void RemoveTemplateRow(TemplateRow row) => Rows.Remove(row);
            protected override Type GetRowType() => typeof(TemplateRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new TemplateRow(builder);
        }

        public class TemplateRow : DataRow
        {
            internal TemplateRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int Id => (int)this["Id"];
            /// <summary>
            /// A DBNull name or SQL reads as null because of the as cast.
            /// </summary>
            public string Name { get => this["Name"] as string; set => this["Name"] = value; }
            public string SQL { get => this["SQL"] as string; set => this["SQL"] = value; }
        }
    }
}

namespace Map.AddIn.LodsEjerListe.Models.DataSetTemplatesTableAdapters
{
}
