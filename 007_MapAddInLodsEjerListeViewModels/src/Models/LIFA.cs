using System;
using System.Data;

namespace Map.AddIn.LodsEjerListe.Models
{
    /// <summary>
    /// Stand-in for the LIFA OIS service, a remote register service with a login whose protocol is
    /// not part of this code: it answers no query.
    /// </summary>
    public class LIFA : InterfaceOIS
    {
        private readonly string user;

        public LIFA(string user, string password)
        {
            this.user = user;
        }

        public event Action<DataTable, object> Completed;

        public DataTable Query(string sql)
        {
            throw new NotSupportedException("The LIFA OIS service is not available here (user " + user + ")");
        }

        public void QueryAsync(string sql, object userState)
        {
            Query(sql);
        }
    }
}
