/*
 * Runs SQL against a SQL Server database: Query fills and returns a table, and QueryAsync runs the
 * same Query on the thread pool and reports the result through Completed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace Map.AddIn.LodsEjerListe.Models
{
    /// <summary>
    /// The OIS register in a SQL Server database.
    /// </summary>
    public class SQLServer : InterfaceOIS
    {
        private readonly string connectionString;

        public SQLServer(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public event Action<DataTable, object> Completed;

        public DataTable Query(string sql)
        {
            using (var adapter = new SqlDataAdapter(sql, connectionString))
            {
                var table = new DataTable();
                // Fill opens and closes the connection itself.
                adapter.Fill(table);
                return table;
            }
        }

        public void QueryAsync(string sql, object userState)
        {
            // FromCurrentSynchronizationContext needs a synchronization context on the calling
            // thread, such as the UI thread's, and raises Completed there; a faulted query passes
            // a null table.
            Task.Run(() => Query(sql)).ContinueWith(
                t => Completed?.Invoke(t.IsFaulted ? null : t.Result, userState),
                TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
