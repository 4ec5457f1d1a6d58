using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using LanroVel.Consts;
using LanroVel.Models;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace LanroVel.Utils
{
    internal partial class ExportReport
    {
        private static readonly Encoding ReportEncoding = Encoding.GetEncoding("gb2312");

        /// <summary>A report on the set that the program's database keeps under parameterID.</summary>
        public ExportReport(int parameterID)
        {
            this.parameterID = parameterID;
            db = new Db();
        }

        public void ExportTxt(Parameters par, string path)
        {
            File.WriteAllText(path, spliceTxtContentUsb(par), ReportEncoding);
        }

        /// <summary>
        /// An A4 page holds the readings' header and exactly 100 rows of 7.7 points between its
        /// margins, so each block of 600 readings fills one page; the title sits in the top margin.
        /// The font is the setting "PdfFontFile", by default one with Chinese glyphs. The readings are
        /// 3.5 points, so that a whole time fits on one line in the narrowest time column (6 of 96 units).
        /// </summary>
        public void ExportPdf(Parameters par, string path)
        {
            string fontFile = ConfigurationManager.AppSettings["PdfFontFile"] ?? "/usr/share/fonts/truetype/wqy/wqy-microhei.ttc,0";
            BaseFont baseFont = BaseFont.CreateFont(fontFile, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            Func<BaseColor, Font> font = color => new Font(baseFont, 3.5f, Font.NORMAL, color);
            var document = new Document(PageSize.A4, 20, 20, 30, 30);
            using (var stream = new FileStream(path, FileMode.Create))
            {
                PdfWriter writer = PdfWriter.GetInstance(document, stream);
                document.Open();
                string title = T._("数据报告") + "    " + par.ModelDesc + "    " + par.SerialNum;
                ColumnText.ShowTextAligned(writer.DirectContent, Element.ALIGN_CENTER, new Phrase(title, new Font(baseFont, 12f)), PageSize.A4.Width / 2, PageSize.A4.Height - 22, 0);
                PdfPTable readings = DataTablePDF(font(BaseColor.Black), font(BaseColor.Gray), font(BaseColor.Red), font(BaseColor.Blue), font(new BaseColor(0, 128, 0)), font(BaseColor.Orange), par);
                readings.WidthPercentage = 100;
                document.Add(readings);
                document.Add(signTablePdf(baseFont, par));
                document.Add(recentLogsTablePDF(baseFont, par));
                document.Close();
            }
        }

        /// <summary>An .xls workbook: the readings, the signatures and the audit entries, a sheet each.</summary>
        public void ExportExcel(Parameters par, string path)
        {
            var workbook = new HSSFWorkbook();
            var sheet = (HSSFSheet)workbook.CreateSheet(T._("数据"));
            // A cell and a date style each for pause, above the limit, normal, below the limit and mark.
            HSSFCellStyle[] styles = new[] { HSSFColor.Grey50Percent.Index, HSSFColor.Red.Index, HSSFColor.Black.Index, HSSFColor.Blue.Index, HSSFColor.Green.Index }
                .SelectMany(color => new[] { Style(workbook, color, HorizontalAlignment.Center), Style(workbook, color, HorizontalAlignment.Left) }).ToArray();
            int illumination = par.IlluminationAviable ? 1 : 0;
            List<string> titles = new List<string> { T._("序号"), T._("时间"), Public.Sensor1Name + "(" + Public.Sensor1Unit + ")", Public.Sensor2Name + "(" + Public.Sensor2Unit + ")" }
                .Take(dataTableColumnNumber(par) + 1 - illumination).Concat(Enumerable.Repeat(T._("光照"), illumination)).ToList();
            var header = (HSSFRow)sheet.CreateRow(0);
            for (int i = 0; i < titles.Count; i++)
            {
                header.CreateCell(i).SetCellValue(titles[i]);
            }
            for (int i = 0; i < par.RecordDT.Rows.Count; i++)
            {
                var row = (HSSFRow)sheet.CreateRow(i + 1);
                DataTableExcel(par, sheet, i + 1, par.RecordDT.Rows[i], styles[0], styles[1], styles[2], styles[3], styles[4], styles[5], styles[6], styles[7], styles[8], styles[9], ref row, 0);
            }
            var tableStyle = (HSSFCellStyle)workbook.CreateCellStyle();
            signTableExcel((HSSFSheet)workbook.CreateSheet(T._("签名信息")), tableStyle, Public.EnableFDAModule ? getSignInfos(par) : new List<SignInfo>());
            recentLogsTableEXCEL((HSSFSheet)workbook.CreateSheet(T._("审计")), tableStyle, Public.EnableFDAModule ? getLogInfos(par) : new List<UserLog>());
            using (var stream = new FileStream(path, FileMode.Create))
            {
                workbook.Write(stream);
            }
        }

        private static HSSFCellStyle Style(HSSFWorkbook workbook, short color, HorizontalAlignment alignment)
        {
            IFont font = workbook.CreateFont();
            font.Color = color;
            var style = (HSSFCellStyle)workbook.CreateCellStyle();
            style.SetFont(font);
            style.Alignment = alignment;
            return style;
        }

        /// <summary>
        /// One header line of the TXT report: the name padded to 24 columns, counted in gb2312 bytes
        /// as the title is, so that the values line up.
        /// </summary>
        private string formateParStr(string name, string value)
        {
            return name + ":" + new string(' ', Math.Max(1, 24 - ReportEncoding.GetBytes(name).Length)) + value;
        }

        /// <summary>A USB logger's raw mark is shown as it was stored.</summary>
        private string GetMarkRecord(USBParameters par, string mark)
        {
            return mark;
        }
    }
}
