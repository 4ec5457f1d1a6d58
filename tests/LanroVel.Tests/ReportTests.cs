/*
 * Tests the reports that the program's start writes when Sets.Report runs it on a set saved as an
 * .elt. Each report is read back in its own way: the TXT in gb2312, the PDF through PdfReader and
 * the pdftotext tool, and the XLS through NPOI. SignatureTests depends on the FDA setting that the
 * start reads from the registry. It keeps the value it finds when built and restores it in
 * Dispose.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using LanroVel.Consts;
using LanroVel.Models;
using LanroVel.Utils;
using LorriZa;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using Xunit;

namespace LanroVel.Tests
{
    // The reports that the start writes
    public class ReportTests
    {
        /// <summary>
        /// Internal so that SignatureTests can use it. The workbook is read in its constructor, so
        /// the file can be closed right afterwards.
        /// </summary>
        internal static HSSFWorkbook Workbook(string path)
        {
            using (Stream stream = File.OpenRead(path))
            {
                return new HSSFWorkbook(stream);
            }
        }

        private static string Txt(Parameters par)
        {
            return File.ReadAllText(Sets.Report(par, ".txt"), Encoding.GetEncoding("gb2312"));
        }

        private static COMParameters Readings()
        {
            // Model 41, with readings five minutes apart from Sets.Start: 5, then 9.04 (above the
            // 8 °C limit), a paused 23.46, and a marked 1 (below the 2 °C limit).
            var par = Sets.Make(41);
            par.SetSerialNum("EF612X345678");
            Sets.Add(par, 5f, 50f);
            Sets.Add(par, 9.04f, 50f);
            Sets.Add(par, 23.46f, 60f, pause: true);
            Sets.Add(par, 1f, 40f, mark: true);
            return par;
        }

        [Fact]
        public void TxtReportHoldsHeaderStatisticsThresholdsAndReadings()
        {
            string text = Txt(Readings());

            // Names are padded to 24 gb2312 bytes. 设备型号 is 8 bytes, so 16 spaces follow its colon;
            // 序列号 is 6 bytes and gets 18.
            Assert.Contains("设备型号:                RC-4HA\r\n", text);
            Assert.Contains("序列号:                  EF612X345678\r\n", text);
            // Paused and marked readings count toward the statistics: 23.46 gives the maximum,
            // shown as 23.5, and 1 gives the minimum.
            Assert.Contains("最大值:                  23.5°C / 60.0%\r\n", text);
            Assert.Contains("最小值:                  1.0°C / 40.0%\r\n", text);
            Assert.Contains("数据点数:                4\r\n", text);
            // Two readings are above 8 °C, 9.04 and the paused 23.46. Each counts as one 300 s
            // interval, which gives ten minutes.
            Assert.Contains("高于1:(温度)    8.0°C    N/A    0天0时10分0秒    2    报警", text);
            Assert.Contains("高于2:(温度)    N/A", text);
            Assert.Contains("低于1:(温度)    2.0°C", text);
            Assert.Contains("低于1:(湿度)    30.0%", text);
            // The readings are the non-empty lines that follow the header line holding 序号.
            string[] readings = text.Split(new[] { "\r\n" }, StringSplitOptions.None).SkipWhile(line => !line.Contains("序号")).Skip(1).Where(line => line != "").ToArray();
            Assert.Equal(4, readings.Length);
            // The third reading: index 3, a time in 2026, then 23.5, and humidity 60 with no
            // decimal.
            Assert.Matches(@"^\s+3\s+.*2026.*\s+23\.5\s+60$", readings[2]);
        }

        [Fact]
        public void AverageLineTakesItsUnitFromTheAverage()
        {
            // A protocol-48 set keeps the logger's humidity average; no humidity reading is usable.
            var par = Sets.Make(61);
            par.SetSensorType("温度+湿度(双传感器T+H)");
            // The expected line pairs 5.0 °C with 55.0%, the stored average, and not with the
            // reading of 150.
            par.AverageHumiValue = 55;
            Sets.Add(par, 5f, 150f);

            Assert.Contains("平均值:                  5.0°C / 55.0%\r\n", Txt(par));
        }

        [Fact]
        public void NewSetWhenTheFileIsMissing()
        {
            string report = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // The .elt path does not exist, yet the start still writes a report for a new set. Its
            // model shows as Medi-Log? II because ™ has no gb2312 code and is written as ?.
            typeof(COMParameters).Assembly.EntryPoint.Invoke(null, new object[] { new[] { report + ".elt", report } });
            Assert.Contains("设备型号:                Medi-Log? II", File.ReadAllText(report, Encoding.GetEncoding("gb2312")));
        }

        [Fact]
        public void PdfHasAPageForEachSixHundredReadings()
        {
            var par = Sets.Make(65);
            // 1201 readings at 600 per page need three pages: 1..600, 601..1200, and the last
            // reading alone.
            for (int i = 0; i < 1201; i++)
            {
                Sets.Add(par, 5f + i % 7);
            }
            var reader = new PdfReader(Sets.Report(par, ".pdf"));
            Assert.Equal(3, reader.NumberOfPages);
        }

        [Fact]
        public void PdfShowsEachReadingsWholeTime()
        {
            var mediLog = Sets.Make(65);
            Sets.Add(mediLog, 5f);
            foreach (COMParameters par in new[] { Readings(), mediLog })
            {
                // pdftotext must be on the PATH. -layout keeps the page layout, and - sends the
                // text to standard output, where each reading's full time is searched for as one
                // string.
                var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + Sets.Report(par, ".pdf") + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                string text = pdftotext.StandardOutput.ReadToEnd();
                pdftotext.WaitForExit();
                foreach (DataRow row in par.RecordDT.Rows)
                {
                    Assert.Contains(((DateTime)row["Time"]).ToString("yyyy/MM/dd HH:mm:ss"), text);
                }
            }
        }

        [Fact]
        public void PdfKeepsThePauseColourAfterALowVoltageReading()
        {
            var par = Sets.Make(41);
            // The paused reading comes right after the -1002 reading, which is drawn red, so this
            // checks that the red does not carry over to it.
            Sets.Add(par, -1002f, 50f);
            Sets.Add(par, 4f, 50f, pause: true);
            Sets.Add(par, null, 50f);
            string content = Encoding.ASCII.GetString(new PdfReader(Sets.Report(par, ".pdf")).GetPageContent(1));

            Assert.Contains("1 0 0 rg", content); // the low-voltage reading: red
            // rg sets the PDF fill colour; 0.50196 is 128/255, the grey of BaseColor.Gray.
            Assert.Contains("0.50196 0.50196 0.50196 rg", content); // the paused one: still grey
        }

        [Fact]
        public void ExcelRowWithAnEmptyFirstValueKeepsItsColumns()
        {
            var par = Sets.Make(41);
            // With illumination on, the sheet gains a fifth column, index 4, titled 光照.
            par.IlluminationAviable = true;
            Sets.Add(par, null, 50f);
            Sets.Add(par, null, 60f, mark: true);
            par.RecordDT.Rows[1]["Illumination"] = "1";
            var sheet = Workbook(Sets.Report(par, ".xls")).GetSheetAt(0);

            Assert.Equal("光照", sheet.GetRow(0).GetCell(4).StringCellValue);
            // An empty first value becomes an empty text cell, so humidity stays in column 3
            // rather than moving left.
            Assert.Equal("", sheet.GetRow(1).GetCell(2).StringCellValue);
            Assert.Equal(50.0, sheet.GetRow(1).GetCell(3).NumericCellValue);
            Assert.Equal(60.0, sheet.GetRow(2).GetCell(3).NumericCellValue);
            // The marked row, whose illumination is 1, shows * in that column.
            Assert.Equal("*", sheet.GetRow(2).GetCell(4).StringCellValue);
        }

        [Fact]
        public void ExcelHasARowForEachReading()
        {
            var par = Readings();
            // The upper limit is raised to 9 so that 9.04 lies above it and is drawn red, while 5
            // stays black.
            par.UpperLimitTempValue[0] = 9;
            HSSFWorkbook book = Workbook(Sets.Report(par, ".xls"));
            var sheet = book.GetSheetAt(0);

            Assert.Equal(3, book.NumberOfSheets);
            // One header row plus one row per reading; the time is stored as text.
            Assert.Equal(5, sheet.PhysicalNumberOfRows);
            Assert.Equal("湿度(%)", sheet.GetRow(0).GetCell(3).StringCellValue);
            Assert.Equal("2026-12-01 08:05:00", sheet.GetRow(2).GetCell(1).StringCellValue);
            Assert.Equal(9.0, sheet.GetRow(2).GetCell(2).NumericCellValue);
            Assert.Equal(HSSFColor.Red.Index, sheet.GetRow(2).GetCell(2).CellStyle.GetFont(book).Color);
            Assert.Equal(HSSFColor.Black.Index, sheet.GetRow(1).GetCell(2).CellStyle.GetFont(book).Color);
            Assert.Equal("暂停", sheet.GetRow(3).GetCell(2).StringCellValue);
            Assert.Equal(HSSFColor.Green.Index, sheet.GetRow(4).GetCell(0).CellStyle.GetFont(book).Color);
        }
    }

    // Signatures and audit entries, with the FDA setting that the start reads from the registry
    public class SignatureTests : IDisposable
    {
        /// <summary>
        /// Read when the instance is built, before any test changes the value. Dispose deletes the
        /// LanroVel key if there was no value, or otherwise writes the old value back.
        /// </summary>
        private readonly string setting = RegistryProvider.GetValue("LanroVel", "EnableFDAModule");

        public void Dispose()
        {
            if (setting == null)
            {
                RegistryProvider.DeleteRegistry("LanroVel");
            }
            else
            {
                RegistryProvider.SetValue("LanroVel", "EnableFDAModule", setting);
            }
        }

        /// <summary>Six hundred readings, which fill a PDF page, with a signature and an audit entry.</summary>
        private static COMParameters Signed()
        {
            // 600 readings fill the first PDF page, so the signature and audit tables, when they
            // are written, start a second page.
            var par = Sets.Make(65);
            for (int i = 0; i < 600; i++)
            {
                Sets.Add(par, 5f);
            }
            // With EltType set, the expected sheets show the set's own Signs and Logs.
            par.EltType = true;
            par.Signs.Add(new SignInfo { Index = 1, Username = "alice", Fullname = "Alice Li", Meaning = "审核", Time = Sets.Start });
            par.Logs.Add(new UserLog { CreatedAt = Sets.Start, Username = "alice", Action = "签名", Details = "ok" });
            return par;
        }

        [Fact]
        public void SetCarriesItsOwnWhenEltType()
        {
            // Written before the start runs, because the start reads this value from the registry.
            RegistryProvider.SetValue("LanroVel", "EnableFDAModule", "True");
            COMParameters par = Signed();
            HSSFWorkbook book = ReportTests.Workbook(Sets.Report(par, ".xls"));

            Assert.Equal("Alice Li", book.GetSheetAt(1).GetRow(1).GetCell(2).StringCellValue);
            Assert.Equal("签名", book.GetSheetAt(2).GetRow(1).GetCell(2).StringCellValue);
            Assert.Equal(2, new PdfReader(Sets.Report(par, ".pdf")).NumberOfPages);
        }

        [Fact]
        public void OtherSetsTakeTheDatabasesRowsForTheirId()
        {
            // ExportExcel is called directly, without the start, so the setting and the login user
            // are set in Public.
            Public.EnableFDAModule = true;
            Public.LoginUser = new User("tester");
            // A random id keeps rows that earlier runs left in the shared database file out of
            // this set; the row under id - 1 must not show.
            int id = new Random().Next(1, int.MaxValue);
            var db = new Db();
            db.GetAllSignInfos(id); // makes the tables
            using (var connection = new SQLiteConnection("Data Source=" + db.FilePath))
            {
                connection.Open();
                var insert = new SQLiteCommand(
                    "INSERT INTO SignInfo (ParameterId, Username, Fullname, Meaning, Time) VALUES (@id, 'bob', 'Bob', '批准', '2026-12-02 10:00:00'), (@id, 'amy', 'Amy', '审核', '2026-12-02 09:00:00'), (@other, 'eve', 'Eve', 'x', '2026-12-02 08:00:00');" +
                    "INSERT INTO UserLog (ParameterId, Username, CreatedAt, Action, Details) VALUES (@id, 'tester', '2026-12-02 09:00:00', '导出', 'pdf'), (@id, 'bob', '2026-12-02 09:00:00', '导出', 'x');", connection);
                insert.Parameters.AddWithValue("@id", id);
                insert.Parameters.AddWithValue("@other", id - 1);
                insert.ExecuteNonQuery();
            }
            var par = Sets.Make(65);
            Sets.Add(par, 5f);

            string path = Path.GetTempFileName();
            new ExportReport(id).ExportExcel(par, path);
            HSSFWorkbook book = ReportTests.Workbook(path);

            var signs = book.GetSheetAt(1);
            // A header plus two signatures: amy at 09:00 before bob at 10:00, numbered from 1.
            // Eve's row, under another id, is left out.
            Assert.Equal(3, signs.PhysicalNumberOfRows);
            Assert.Equal("1", signs.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal("amy", signs.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal("bob", signs.GetRow(2).GetCell(1).StringCellValue);
            // Only the login user tester's entry is expected; bob's entry for the same set is left
            // out.
            Assert.Equal(2, book.GetSheetAt(2).PhysicalNumberOfRows);
            Assert.Equal("pdf", book.GetSheetAt(2).GetRow(1).GetCell(3).StringCellValue);
        }

        [Fact]
        public void NoTablesWhenTheSettingIsOff()
        {
            RegistryProvider.SetValue("LanroVel", "EnableFDAModule", "False");
            COMParameters par = Signed();
            HSSFWorkbook book = ReportTests.Workbook(Sets.Report(par, ".xls"));

            // With the setting off, both sheets are empty and the PDF ends after the page of
            // readings.
            Assert.Equal(0, book.GetSheetAt(1).PhysicalNumberOfRows);
            Assert.Equal(0, book.GetSheetAt(2).PhysicalNumberOfRows);
            Assert.Equal(1, new PdfReader(Sets.Report(par, ".pdf")).NumberOfPages);
        }
    }
}
