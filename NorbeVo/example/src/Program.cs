using System;
using System.IO;

namespace NorbeVo.Example
{
    /// <summary>
    /// Asks the licence manager about the ANPR licences, as a caller does, and prints the answers.
    /// Arguments: [folder of the native libraries] [development key] [update key] [runtime key].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
            string devKey = args.Length > 1 ? args[1] : "";
            string updateKey = args.Length > 2 ? args[2] : "";
            string runtimeKey = args.Length > 3 ? args[3] : "";

            using (AnprLicManager manager = new AnprLicManager(Path.GetFullPath(folder)))
            {
                Console.WriteLine("Init: " + manager.Init(devKey, updateKey));
                Console.WriteLine("Licença de servidor ativada: " + manager.IsServerRuntimeLicenseActivated());
                Console.WriteLine("Licença de cliente ativada: " + manager.IsClientRuntimeLicenseActivated());
                Console.WriteLine("Ativar licença de servidor: " + manager.ActivateServerRuntimeLicense(runtimeKey));
                Console.WriteLine("Ativar licença de cliente: " + manager.ActivateClientRuntimeLicense());
                Console.WriteLine("Ativar licença de teste: " + manager.ActivateServerTrialLicense());
                Console.WriteLine("Dias restantes do teste: " + manager.GetServerTrialLicenseExpiryDays());
                LicenseInfo info = manager.GetActivatedServerRuntimeLicenseInfo();
                Console.WriteLine("Informações da licença: " + (info == null ? "nenhuma" : info.Key + " até " + info.ExpirationDate));
                string step1 = manager.ActivateServerRuntimeLicenseOfflineStep1(runtimeKey);
                Console.WriteLine("Ativação offline, passo 1: " + (string.IsNullOrEmpty(step1) ? "recusada" : step1));
            }
        }
    }
}
