using System;
using LorriZa;

namespace LorriZa.Example
{
    /// <summary>
    /// Calls RegistryProvider from the command line and prints what it returns:
    /// set PATH NAME VALUE | get PATH NAME | exists PATH | delete PATH
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "set" when args.Length == 4:
                    Console.WriteLine(RegistryProvider.SetValue(args[1], args[2], args[3]));
                    return 0;
                case "get" when args.Length == 3:
                    Console.WriteLine(RegistryProvider.GetValue(args[1], args[2]) ?? "(null)");
                    return 0;
                case "exists" when args.Length == 2:
                    Console.WriteLine(RegistryProvider.IsRegistryExist(args[1]));
                    return 0;
                case "delete" when args.Length == 2:
                    Console.WriteLine(RegistryProvider.DeleteRegistry(args[1]));
                    return 0;
                default:
                    Console.Error.WriteLine("usage: LorriZa.Example.exe set PATH NAME VALUE | get PATH NAME | exists PATH | delete PATH");
                    return 2;
            }
        }
    }
}
