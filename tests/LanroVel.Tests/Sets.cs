using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LanroVel.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanroVel.Tests
{
    /// <summary>Parameter sets as a download from a logger gives them, and the program's start.</summary>
    static class Sets
    {
        public static readonly DateTime Start = new DateTime(2026, 12, 1, 8, 0, 0);

        /// <summary>A set of the model in °C, limits 2..8 °C and 30..70 %, no readings.</summary>
        public static COMParameters Make(int model, int interval = 300)
        {
            var par = new COMParameters { ModelValue = model, IntervalValue = interval };
            par.SetTempUnit("°C");
            par.UpperLimitTempValue[0] = 8;
            par.LowerLimitTempValue[0] = 2;
            par.UpperLimitHumiValue[0] = 70;
            par.LowerLimitHumiValue[0] = 30;
            return par;
        }

        /// <summary>The next reading, one interval after the last; null for an empty cell.</summary>
        public static void Add(Parameters par, float? value1, float? value2 = null, bool pause = false, bool mark = false)
        {
            int n = par.RecordDT.Rows.Count;
            par.RecordDT.Rows.Add(n + 1, Start.AddSeconds((double)n * par.IntervalValue), (object)value1 ?? DBNull.Value, (object)value2 ?? DBNull.Value, pause, mark, "");
        }

        /// <summary>Runs the program's start on the set, saved as an .elt, and returns the report's path.</summary>
        public static string Report(Parameters par, string extension)
        {
            string elt = Path.GetTempFileName();
            using (Stream stream = File.Create(elt))
            {
                new BinaryFormatter().Serialize(stream, par);
            }
            string report = Path.ChangeExtension(elt, extension);
            object code = typeof(COMParameters).Assembly.EntryPoint.Invoke(null, new object[] { new[] { elt, report } });
            Assert.Equal(0, code);
            return report;
        }
    }
}
