// Stands in for the add-in's updater program (AutoUpdateApplication1.exe): it only says what it is.
using System;
using System.Reflection;

namespace WCF.AutoUpdateApplication
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("AutoUpdateApplication1 " + Assembly.GetExecutingAssembly().GetName().Version
                + ": stand-in for the Revit Archive updater; it updates nothing.");
            return 0;
        }
    }
}
