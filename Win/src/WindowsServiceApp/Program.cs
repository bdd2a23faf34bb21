using System;
using System.ServiceProcess;
using System.Threading;

namespace WindowsServiceApp
{
    static class Program
    {
        /// <summary>
        /// Under the service manager the exe runs as the service named by its first argument; in a
        /// console it runs that service's controllers until the process is stopped.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Uso: WindowsServiceApp.exe <nome do serviço>");
                return;
            }

            var service = new ServiceCtrl(args);
            // Mono always reports UserInteractive false; there the service host is mono-service.
            var asService = Type.GetType("Mono.Runtime") == null
                ? !Environment.UserInteractive
                : Environment.GetCommandLineArgs()[0].Contains("mono-service");
            if (!asService)
            {
                service.LoadControllers(args, true);
                Thread.Sleep(Timeout.Infinite);
            }
            else
                ServiceBase.Run(service);
        }
    }
}
