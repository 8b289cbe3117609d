// A stand-in for SQL Server, for running and testing Back end where no SQL Server can be had.
// It listens on 127.0.0.1, speaks the part of the TDS protocol (MS-TDS) that System.Data.SqlClient
// uses here, and hands all SQL to SQLite: every start makes a fresh database from
// 002_DataAccess/sql/schema.sql. It is not SQL Server: logins are not checked, and it knows only the
// T-SQL that the schema and DataAccess use.
// Usage: dotnet run --project stubs/SqlServer [port]   (port 1433 when none is given)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public class Server
    {
        private readonly TcpListener listener;
        private readonly Engine engine = new Engine(Path.Combine(AppContext.BaseDirectory, "schema.sql"));

        public Server(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(engine.DatabaseFile) + "*"))
            {
                File.Delete(file);
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => new Session(client, engine).Run()) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            new Server(port).Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
