/*
 * Holds a connection string per instance and separately reads one from the SQLConnectionString app
 * setting; the two are not linked.
 */
using System.Configuration;

namespace Library
{
    public class Database
    {
        private string _connectionString = string.Empty;
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public static string GetConnectionString()
        {
            return ConfigurationManager.AppSettings["SQLConnectionString"];
        }
    }
}
