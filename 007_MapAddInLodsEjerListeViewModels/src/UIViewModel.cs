namespace Map.AddIn.LodsEjerListe.ViewModels
{
    /// <summary>
    /// The connection to the OIS register (a SQL Server, or the LIFA service with a login) and the
    /// query view model that uses it. A changed connection gives a new query view model.
    /// </summary>
    public class UIViewModel : ViewModelBase
    {
        private bool useLIFA;
        private string userName = "";
        private string password = "";
        private string connectionString = "";
        private QueryOISViewModel queryOIS;

        public bool UseLIFA
        {
            get { return useLIFA; }
            set { useLIFA = value; Changed("UseLIFA"); }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; Changed("UserName"); }
        }

        public string Password
        {
            get { return password; }
            set { password = value; Changed("Password"); }
        }

        /// <summary>
        /// Written with ',' where the connection string has ';'.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; Changed("ConnectionString"); }
        }

        public QueryOISViewModel QueryOIS
        {
            get { return queryOIS ?? (queryOIS = new QueryOISViewModel(this)); }
        }

        private void Changed(string propertyName)
        {
            OnPropertyChanged(propertyName);
            queryOIS = null;
            OnPropertyChanged("QueryOIS");
        }
    }
}
