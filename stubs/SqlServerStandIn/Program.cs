// Stand-in for SQL Server, which cannot be had on these machines: a TDS listener on loopback that
// speaks what Mono's System.Data.SqlClient sends for SQLServerDAL's calls (PRELOGIN without
// encryption, LOGIN7 with SQL Server authentication, SQL batches, RPC and transaction manager
// requests) and hands every statement on to a MariaDB server through MySql.Data, with the
// login's user and password. Statements are rewritten only as far as SQLServerDAL's own
// statements need (Dialect.cs).
//   mono SqlServerStandIn.exe [--listen 127.0.0.1:1433] [--mysql localhost]
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string listen = "127.0.0.1:1433";
            string mysqlServer = "localhost";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--listen")
                    listen = args[i + 1];
                else if (args[i] == "--mysql")
                    mysqlServer = args[i + 1];
            }
            int colon = listen.LastIndexOf(':');
            TcpListener listener = new TcpListener(IPAddress.Parse(listen.Substring(0, colon)), int.Parse(listen.Substring(colon + 1)));
            listener.Start();
            Console.WriteLine("listening on " + listen + ", handing on to MariaDB at " + mysqlServer);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => new TdsSession(client, mysqlServer).Run());
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
