/*
 * A typed DataSet built by hand for a layer configuration. A Layer table and a Feature table are
 * joined by a nested relation on Layer_Id, so in XML each layer's features sit inside it. In code,
 * a layer lists its features and a feature finds its layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Map.AddIn.MapManager.Models
{
    /// <summary>
    /// The layer configuration file (ADDINDK_ORTOFOTO_CONFIG): layers, each with its features
    /// (map sheets, tile templates, WMS or reference files) nested in it.
    /// </summary>
    public class DataSetConfig : DataSet
    {
        public DataSetConfig()
        {
            DataSetName = "DataSetConfig";
            Layer = new LayerDataTable();
            Feature = new FeatureDataTable();
            Tables.Add(Layer);
            Tables.Add(Feature);
            // Both tables must already be in Tables, because a DataRelation's columns have to
            // belong to this DataSet. Nested = true places Feature elements inside their Layer
            // element in XML.
            Relations.Add(new DataRelation("Layer_Feature", Layer.Columns["Layer_Id"], Feature.Columns["Layer_Id"]) { Nested = true });
        }

        public LayerDataTable Layer { get; }
        public FeatureDataTable Feature { get; }

        public class LayerDataTable : DataTable, IEnumerable<LayerRow>
        {
            public LayerDataTable() : base("Layer")
            {
                Columns.Add("Name", typeof(string));
                // Layer_Id is generated in memory and Hidden, so it is not written to XML, where
                // the nesting carries the link instead. With the default seed, the first layer
                // gets 0 and the next gets 1.
                var id = Columns.Add("Layer_Id", typeof(int));
                id.AutoIncrement = true;
                id.ColumnMapping = MappingType.Hidden;
                PrimaryKey = new[] { id };
            }

            protected override Type GetRowType() => typeof(LayerRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new LayerRow(builder);
            /// <summary>
            /// Typed enumeration works because NewRowFromBuilder makes every row a LayerRow.
            /// </summary>
            public IEnumerator<LayerRow> GetEnumerator() => Rows.Cast<LayerRow>().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public class LayerRow : DataRow
        {
            internal LayerRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name { get => this["Name"] as string; set => this["Name"] = value; }
            /// <summary>
            /// The features come in the order the relation returns them; this method does not sort
            /// them by SortOrder.
            /// </summary>
            public FeatureRow[] GetFeatureRows() => GetChildRows("Layer_Feature").Cast<FeatureRow>().ToArray();
        }

        public class FeatureDataTable : DataTable
        {
            public FeatureDataTable() : base("Feature")
            {
                // The default of 0 means a new row whose SortOrder is never set still reads as an
                // int.
                Columns.Add("SortOrder", typeof(int)).DefaultValue = 0;
                Columns.Add("Name", typeof(string));
                Columns.Add("Path", typeof(string));
                Columns.Add("CoordinateSystem", typeof(string));
                Columns.Add("Layer_Id", typeof(int)).ColumnMapping = MappingType.Hidden;
            }

            protected override Type GetRowType() => typeof(FeatureRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new FeatureRow(builder);
        }

        public class FeatureRow : DataRow
        {
            internal FeatureRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int SortOrder { get => (int)this["SortOrder"]; set => this["SortOrder"] = value; }
            public string Name { get => this["Name"] as string; set => this["Name"] = value; }
            public string Path { get => this["Path"] as string; set => this["Path"] = value; }
            public string CoordinateSystem { get => this["CoordinateSystem"] as string; set => this["CoordinateSystem"] = value; }
            /// <summary>
            /// The setter writes the parent's Layer_Id into this row through the relation; the
            /// getter gives null for a feature that has no layer.
            /// </summary>
            public LayerRow LayerRow { get => (LayerRow)GetParentRow("Layer_Feature"); set => SetParentRow(value, Table.DataSet.Relations["Layer_Feature"]); }
        }
    }
}
