// What the HIS does: loads SolbeRix.InsuBusiness once and calls its named public methods in order, each with the text
// of a JSON file, printing each reply.  Usage: HisHost.exe <method> <file.json> [<method> <file.json> ...]
using System;
using System.IO;

namespace HisHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            SolbeRix.InsuBusiness business = new SolbeRix.InsuBusiness();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                object reply = typeof(SolbeRix.InsuBusiness).GetMethod(args[i]).Invoke(business, new object[] { File.ReadAllText(args[i + 1]) });
                Console.WriteLine(reply);
            }
        }
    }
}
