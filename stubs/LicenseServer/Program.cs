// Start of the stand-in for the vendor's SOAP licence server: it refuses every request until stopped.
using System;
using System.Threading;

namespace LicenseServer
{
    public static class Program
    {
        /// <summary>Listens on 127.0.0.1:443 (or the port given as the only argument) until the process is stopped.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 443;
            using (new RefusingLicenseServer(port))
            {
                Console.WriteLine("Refusing licence server on 127.0.0.1:" + port + "; stop it with Ctrl+C.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
