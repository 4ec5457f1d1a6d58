/*
 * Runs as a command: the first argument names a stored set, and the second, if given, names a
 * report to write. A set is read from the file with BinaryFormatter, or, if the file doesn't
 * exist, a new set with model value 65 and °C is made. The set's sensor units and names go into
 * Public before a report or dialog reads them. With a report path, the statistics are computed and
 * the report type is chosen by the file extension. Otherwise the settings dialog opens, and the
 * file is written only when it closes with OK. The exit code is 2 for a usage error, 1 for a model
 * with no dialog, and 0 otherwise.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using LanroVel.Consts;
using LanroVel.Forms.Setting.COM;
using LanroVel.Models;
using LanroVel.Utils;
using LorriZa;

namespace LanroVel
{
    /// <summary>
    /// LanroVel LOGGER.elt: the logger's settings dialog; Save writes the set back to the file.
    /// LanroVel LOGGER.elt REPORT.txt|.pdf|.xls: the set's statistics and readings as a report.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: LanroVel.exe LOGGER.elt [REPORT.txt|REPORT.pdf|REPORT.xls]");
                return 2;
            }
            // Only the exact text "True" turns the compliance module on.
            Public.EnableFDAModule = RegistryProvider.GetValue("LanroVel", "EnableFDAModule") == "True";
            // A stand-in for sign-in: the user is the account that runs the program.
            Public.LoginUser = new User(Environment.UserName);
            COMParameters par;
            // A missing file gives a new set, so saving the dialog creates the file.
            if (File.Exists(args[0]))
            {
                using (Stream stream = File.OpenRead(args[0]))
                {
                    // The cast throws if the file holds some other type.
                    par = (COMParameters)new BinaryFormatter().Deserialize(stream);
                }
            }
            else
            {
                par = new COMParameters { ModelValue = 65 };
                par.SetTempUnit("°C");
            }
            Public.Sensor1Unit = par.Sensor1TempUnitDesc;
            Public.Sensor2Unit = par.Sensor2HumiUnitDesc;
            Public.Sensor1Name = par.Sensor1TempName;
            Public.Sensor2Name = par.Sensor2HumiName;
            if (args.Length > 1)
            {
                par.CalculateParameters();
                var report = new ExportReport(0);
                // The extension is lower-cased, so ".PDF" works as well.
                switch (Path.GetExtension(args[1]).ToLowerInvariant())
                {
                    case ".txt": report.ExportTxt(par, args[1]); break;
                    case ".pdf": report.ExportPdf(par, args[1]); break;
                    case ".xls": report.ExportExcel(par, args[1]); break;
                    default:
                        Console.Error.WriteLine("a report is .txt, .pdf or .xls");
                        return 2;
                }
                return 0;
            }
            if (par.ModelValue != 65)
            {
                Console.Error.WriteLine("no settings dialog for model " + par.ModelValue);
                return 1;
            }
            Application.EnableVisualStyles();
            using (var dialog = new MediLogII(par))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // File.Create truncates an existing file before the set is written.
                    using (Stream stream = File.Create(args[0]))
                    {
                        new BinaryFormatter().Serialize(stream, par);
                    }
                }
            }
            return 0;
        }
    }
}
