using System;
using System.Data.SqlClient;
using Library;
using SqlServerStandIn;
using Xunit;

[assembly: AssemblyFixture(typeof(BusinessTools.Tests.StandIn))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusinessTools.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in, with a fresh database, on the port that App.config names.
    /// </summary>
    public class StandIn : IDisposable
    {
        private readonly Server server;

        public StandIn()
        {
            string dataSource = new SqlConnectionStringBuilder(Database.GetConnectionString()).DataSource;
            server = new Server(int.Parse(dataSource.Split(',')[1]));
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }
    }
}
