// Stand-in for an offer's installer. "/install <path>" copies this program to the path, with
// environment variables expanded; run bare, it is the offer's program and says that it started.
using System;
using System.IO;
using System.Reflection;

namespace OfferInstaller
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length >= 2 && args[0] == "/install")
            {
                var target = Environment.ExpandEnvironmentVariables(args[1]);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
                File.Copy(Assembly.GetExecutingAssembly().Location, target, true);
                Console.WriteLine("Offer installed to " + target);
            }
            else
            {
                Console.WriteLine("Offer program started");
            }
        }
    }
}
