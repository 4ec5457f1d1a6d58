// Stand-in for the logger itself, not part of the program: it reads a plain text file that a user
// writes and writes the parameter set that a download from that logger would give, as an .elt file
// (one COMParameters written with BinaryFormatter), filled through the set's own setters.
//   csharp -r:LanroVel/bin/LanroVel.exe stubs/logger-download.csx -- IN.txt OUT.elt
// IN.txt, a line each ("#" starts a comment); the model comes first:
//   model 65 | serial HLP ML2 000123 | interval 600 | unit °C | upper 8 | lower 2
//   humi 70 30                              (humidity upper and lower limit)
//   sensor 温度+湿度(双传感器T+H)            (models 61, 62, 63, 80: a SensorTypeTempCollection text)
//   2026-12-01 08:00:00, 5.1[, 60.2][, mark|pause]   (a reading; NC: sensor not connected)
//   sign USER | FULL NAME | MEANING | TIME  and  log TIME | USER | ACTION | DETAILS
// Signature or audit lines make the set carry its own (EltType). A line it refuses ends it with
// exit code 1 and no file written.
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LanroVel.Consts;
using LanroVel.Models;

var culture = CultureInfo.InvariantCulture;
var par = new COMParameters();
Func<string, float> reading = text => text == "NC" ? Default.ErrorValueSoftware : float.Parse(text, culture);
// Under csharp a thrown exception ends only its statement, so a refused line exits here.
Action<string> fail = message => { Console.Error.WriteLine(message); Environment.Exit(1); };
foreach (string raw in File.ReadAllLines(Args[0]))
{
    string line = raw.Trim();
    if (line.Length == 0 || line.StartsWith("#"))
    {
        continue;
    }
    if (line.Contains(","))
    {
        string[] f = line.Split(',').Select(s => s.Trim()).ToArray();
        string flag = f.Length > 3 ? f[3] : "";
        DateTime time = DateTime.Parse(f[0], culture);
        object value2 = f.Length > 2 && f[2] != "" ? (object)reading(f[2]) : DBNull.Value;
        par.RecordDT.Rows.Add(par.RecordDT.Rows.Count + 1, time, reading(f[1]), value2, flag == "pause", flag == "mark", "");
        if (flag == "mark")
        {
            par.MarkRecord.Add(time.ToString(Default.DateTimeFormat));
        }
        continue;
    }
    string key = line.Split(' ')[0];
    string value = line.Substring(key.Length).Trim();
    string[] p = value.Split('|').Select(s => s.Trim()).ToArray();
    switch (key)
    {
        case "model": par.ModelValue = int.Parse(value); break;
        case "serial":
            if (!par.SetSerialNum(value))
            {
                fail("serial " + value + " does not fit model " + par.ModelValue);
            }
            break;
        case "sensor": par.SetSensorType(value); break;
        case "interval": par.IntervalValue = int.Parse(value); break;
        case "unit": par.SetTempUnit(value); break;
        case "upper": par.UpperLimitTempValue[0] = float.Parse(value, culture); break;
        case "lower": par.LowerLimitTempValue[0] = float.Parse(value, culture); break;
        case "humi":
            par.UpperLimitHumiValue[0] = float.Parse(value.Split(' ')[0], culture);
            par.LowerLimitHumiValue[0] = float.Parse(value.Split(' ').Last(), culture);
            break;
        case "sign":
            par.EltType = true;
            par.Signs.Add(new SignInfo { Index = par.Signs.Count + 1, Username = p[0], Fullname = p[1], Meaning = p[2], Time = DateTime.Parse(p[3], culture) });
            break;
        case "log":
            par.EltType = true;
            par.Logs.Add(new UserLog { CreatedAt = DateTime.Parse(p[0], culture), Username = p[1], Action = p[2], Details = p[3] });
            break;
        default: fail("unknown line: " + line); break;
    }
}
using (Stream stream = File.Create(Args[1]))
{
    new BinaryFormatter().Serialize(stream, par);
}
