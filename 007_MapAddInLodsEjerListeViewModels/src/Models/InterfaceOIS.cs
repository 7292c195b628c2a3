using System;
using System.Data;

namespace Map.AddIn.LodsEjerListe.Models
{
    /// <summary>
    /// A source of OIS register data that answers SQL.
    /// </summary>
    public interface InterfaceOIS
    {
        DataTable Query(string sql);

        /// <summary>
        /// Answers through Completed, on the thread that asked; a query that fails gives null.
        /// </summary>
        void QueryAsync(string sql, object userState);

        event Action<DataTable, object> Completed;
    }
}
