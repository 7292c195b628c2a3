/*
 * Defines a typed DataSet by hand. The constructor builds the single CoordinateSystem table and
 * adds it to Tables. The table overrides GetRowType and NewRowFromBuilder so every row it creates
 * is a CoordinateSystemRow, and it enumerates those rows directly for foreach and LINQ.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Map.Host.Connect.Common
{
    /// <summary>
    /// The coordinate systems the host offers: one table CoordinateSystem, each row mapping a host
    /// name to an EPSG code, read from and written to the host's coordinate-system file.
    /// </summary>
    public class DataSetCoordinateSystems : DataSet
    {
        public DataSetCoordinateSystems()
        {
            // DataSetName and the table name are the element names used when the set is written or
            // read as XML.
            DataSetName = "DataSetCoordinateSystems";
            CoordinateSystem = new CoordinateSystemDataTable();
            Tables.Add(CoordinateSystem);
        }

        public CoordinateSystemDataTable CoordinateSystem { get; }

        public class CoordinateSystemDataTable : DataTable, IEnumerable<CoordinateSystemRow>
        {
            public CoordinateSystemDataTable() : base("CoordinateSystem")
            {
                Columns.Add("EPSG", typeof(string));
                Columns.Add("HostName", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            /// <summary>
            /// Both overrides are needed for Rows.Cast below; without them the table would create
            /// plain DataRow objects and the cast would throw.
            /// </summary>
            protected override Type GetRowType() => typeof(CoordinateSystemRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new CoordinateSystemRow(builder);
            public IEnumerator<CoordinateSystemRow> GetEnumerator() => Rows.Cast<CoordinateSystemRow>().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public class CoordinateSystemRow : DataRow
        {
            internal CoordinateSystemRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The as cast returns null for a column that holds DBNull, such as one never set on a
            /// new row.
            /// </summary>
            public string EPSG { get => this["EPSG"] as string; set => this["EPSG"] = value; }
            public string HostName { get => this["HostName"] as string; set => this["HostName"] = value; }
            public string Description { get => this["Description"] as string; set => this["Description"] = value; }
        }
    }
}
