// Starts the central server stand-in (CentralServer.cs) on a loopback port with a JSON data file.
using System;
using System.Threading;

namespace CentralServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("Uso: Server.exe <porta> <arquivo de dados .json>");
                return 1;
            }
            var server = new CentralServer($"http://127.0.0.1:{port}/", args[1]).Start();
            Console.WriteLine($"Central server stand-in: {server.Url} (dados: {args[1]}). Ctrl+C encerra.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
