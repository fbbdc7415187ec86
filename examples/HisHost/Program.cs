// What the HIS does: calls the named public method of SolbeRix.InsuBusiness with the text of a JSON file
// and prints the reply.  Usage: HisHost.exe <method> <file.json>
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
            object reply = typeof(SolbeRix.InsuBusiness).GetMethod(args[0]).Invoke(business, new object[] { File.ReadAllText(args[1]) });
            Console.WriteLine(reply);
        }
    }
}
