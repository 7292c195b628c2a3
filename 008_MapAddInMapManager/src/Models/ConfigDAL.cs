/*
 * Holds one shared DataSetConfig, created along with the class, which other code reads and
 * replaces through the DS property.
 */
namespace Map.AddIn.MapManager.Models
{
    // General purpose Singleton Pattern 
    internal sealed class ConfigDAL
    {
        public static readonly ConfigDAL Instance = new ConfigDAL();
        private DataSetConfig _DS = new DataSetConfig();
        
        private ConfigDAL()
        { }
        
        public DataSetConfig DS
        {
            get { return _DS; }
            set { _DS = value; }
        }
    }
}
