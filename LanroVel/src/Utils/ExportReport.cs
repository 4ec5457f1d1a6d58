/*
 * Builds the signature, audit-log and readings tables for logger reports, as iTextSharp PDF tables
 * and as NPOI Excel sheets. The signature and log lists come from the report parameters when
 * EltType is set, and otherwise from the database or the logged-in user through the shared
 * parameterID. The signature and audit tables are filled only when Public.EnableFDAModule is on
 * and the list has entries; otherwise the PDF builders return an empty table and the Excel writers
 * leave the sheet untouched. DataTablePDF works on its own, reading RecordDT and choosing fonts,
 * text and cell borders for each reading.
 */
namespace LanroVel.Utils
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using NPOI.HSSF.UserModel;
    using System;
    using System.Collections.Generic;
    using LanroVel.Consts;
    using LanroVel.Models;

    internal partial class ExportReport
    {
        /// <summary>
        /// Database access used by getSignInfos when the parameters do not carry their own
        /// signature list.
        /// </summary>
        private Db db;
        /// <summary>
        /// Key passed to the signature and recent-log lookups in getSignInfos and getLogInfos when
        /// EltType is false.
        /// </summary>
        private int parameterID;


        /// <summary>
        /// Returns a five-column signature table: a grey title row spanning all columns, a header
        /// row, and one row per signature. The table has no rows when the FDA module is off or no
        /// signatures are found, so callers get an empty table rather than null.
        /// </summary>
        private PdfPTable signTablePdf(BaseFont baseFont, Parameters par)
        {

            Font fontActive = new Font(baseFont, 10f);
            // The widths are relative proportions of 10:20:20:20:30, so the last column, the
            // signing time, gets 30% of the table width.
            PdfPTable table = new PdfPTable(5);
            table.SetWidths(new int[] { 10, 20, 20,20, 30 });//表的列宽

            // The signature list is fetched only when the module is on, so neither the database
            // nor the parameters are read otherwise.
            if (Public.EnableFDAModule)
            {
                List<SignInfo> signInfos = getSignInfos(par);
                if (signInfos.Count > 0)
                {
                    // Paragraph cells copy DefaultCell when they are added, so these settings must
                    // be in place before the title cell is added. Colspan 5 lets that single cell
                    // fill the whole first row.
                    table.DefaultCell.Colspan = 5;
                    table.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.DefaultCell.BackgroundColor = new BaseColor(155, 155, 155);
                    table.AddCell(new Paragraph(T._("签名信息"), fontActive));
                    // Restore single-column, left-aligned, white defaults before the header, or
                    // every later cell would span the full row in grey.
                    table.DefaultCell.Colspan = 1;
                    table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
                    table.DefaultCell.BackgroundColor = BaseColor.White;
                    table.AddCell(new Paragraph(T._("序号"), fontActive));
                    table.AddCell(new Paragraph(T._("用户名"), fontActive));
                    table.AddCell(new Paragraph(T._("真实姓名"), fontActive));
                    table.AddCell(new Paragraph(T._("签注"), fontActive));
                    table.AddCell(new Paragraph(T._("签名时间"), fontActive));
                    // Each signature adds exactly five cells, which completes one row of the
                    // five-column table. The cell order must match the header order above.
                    foreach (SignInfo sign in signInfos)
                    {
                        table.AddCell(new Paragraph(sign.Index.ToString(), fontActive));
                        table.AddCell(new Paragraph(sign.Username, fontActive));
                        table.AddCell(new Paragraph(sign.Fullname, fontActive));
                        table.AddCell(new Paragraph(sign.Meaning, fontActive));
                        // The signing time uses the shared Default.DateTimeFormat, the same format
                        // the Excel version uses.
                        table.AddCell(new Paragraph(sign.Time.ToString(Default.DateTimeFormat), fontActive));
                    }
                }
            }
            // When the FDA module is off or there are no signatures, this table has column widths
            // but no rows.
            return table;
        }
        /// <summary>
        /// Writes the signature list to the sheet: a header at row 0 and one row per signature
        /// below it, all five cells using the given style. Unlike signTablePdf, it takes the list
        /// from the caller and adds no title row.
        /// </summary>
        private void signTableExcel(HSSFSheet sheet, HSSFCellStyle style, List<SignInfo> signInfos)
        {

            // Any exception stops the writing and is discarded, so rows created before the failure
            // stay in the sheet and the caller gets no error.
            try
            {
                // Header row index. Each signature pre-increments it, so with 3 signatures the
                // rows are 0 (header), 1, 2 and 3.
                int RowValue = 0;
                // The alignment is set on the caller's style object, so any other cells that share
                // that style become centred too.
                style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                if (Public.EnableFDAModule)
                {
                    if (signInfos.Count > 0)
                    {
                        HSSFRow rowHeader = (HSSFRow)sheet.CreateRow(RowValue);
                        rowHeader.HeightInPoints = 25f;
                        rowHeader.CreateCell(0).SetCellValue(T._("序号"));
                        rowHeader.CreateCell(1).SetCellValue(T._("用户名"));
                        rowHeader.CreateCell(2).SetCellValue(T._("真实姓名"));
                        rowHeader.CreateCell(3).SetCellValue(T._("签注"));
                        rowHeader.CreateCell(4).SetCellValue(T._("签名时间"));
                        // Style is set after the cells exist because GetCell returns the cells
                        // just created by CreateCell.
                        rowHeader.GetCell(0).CellStyle = style;
                        rowHeader.GetCell(1).CellStyle = style;
                        rowHeader.GetCell(2).CellStyle = style;
                        rowHeader.GetCell(3).CellStyle = style;
                        rowHeader.GetCell(4).CellStyle = style;
                        foreach (SignInfo sign in signInfos)
                        {
                            // The pre-increment puts the first signature on row 1, directly under
                            // the header.
                            HSSFRow rowString = (HSSFRow)sheet.CreateRow(++RowValue);
                            rowString.HeightInPoints = 25f;
                            rowString.CreateCell(0).SetCellValue(sign.Index.ToString());
                            rowString.CreateCell(1).SetCellValue(sign.Username);
                            rowString.CreateCell(2).SetCellValue(sign.Fullname);
                            rowString.CreateCell(3).SetCellValue(sign.Meaning);
                            rowString.CreateCell(4).SetCellValue(sign.Time.ToString(Default.DateTimeFormat));
                            rowString.GetCell(0).CellStyle = style;
                            rowString.GetCell(1).CellStyle = style;
                            rowString.GetCell(2).CellStyle = style;
                            rowString.GetCell(3).CellStyle = style;
                            rowString.GetCell(4).CellStyle = style;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns a four-column audit table: a grey title row, a header row (time, user, action,
        /// details), and one row per log entry from getLogInfos. The table is empty when the FDA
        /// module is off or there are no entries.
        /// </summary>
        private PdfPTable recentLogsTablePDF(BaseFont baseFont, Parameters par)
        {

            PdfPTable table = new PdfPTable(4);

            // The relative widths 25:15:15:45 give the details column nearly half of the table
            // width.
            table.SetWidths(new int[] { 25, 15, 15, 45 });//表的列宽


            Font fontActive = new Font(baseFont, 10f);


            if (Public.EnableFDAModule)
            {
                List<UserLog> logInfos = getLogInfos(par);
                if (logInfos.Count > 0)
                {

                    // The same DefaultCell sequence as the signature table: set a full-width grey
                    // default for the title, then reset it to one white column before the header.
                    table.DefaultCell.Colspan = 4;
                    table.DefaultCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.DefaultCell.BackgroundColor = new BaseColor(155, 155, 155);
                    table.AddCell(new Paragraph(T._("审计"), fontActive));
                    table.DefaultCell.Colspan = 1;
                    table.DefaultCell.HorizontalAlignment = Element.ALIGN_LEFT;
                    table.DefaultCell.BackgroundColor = BaseColor.White;
                    table.AddCell(new Paragraph(T._("时间"), fontActive));
                    table.AddCell(new Paragraph(T._("用户名"), fontActive));
                    table.AddCell(new Paragraph(T._("操作"), fontActive));
                    table.AddCell(new Paragraph(T._("详情"), fontActive));

                    foreach (UserLog log in logInfos)
                    {
                        table.AddCell(new Paragraph(log.CreatedAt.ToString(Default.DateTimeFormat), fontActive));
                        table.AddCell(new Paragraph(log.Username, fontActive));
                        // The action text is passed through the translator, while user name and
                        // details are written as stored.
                        table.AddCell(new Paragraph(T._(log.Action), fontActive));
                        table.AddCell(new Paragraph(log.Details, fontActive));
                    }
                }
            }
            return table;
        }
        /// <summary>
        /// Writes the log list to the sheet with a header at row 0 and one row per entry from row 1
        /// on, all in the given style. Any exception is discarded, and rows already written stay.
        /// </summary>
        private void recentLogsTableEXCEL(HSSFSheet sheet, HSSFCellStyle style, List<UserLog> logs)
        {
            try
            {

                int RowValue = 0;
                // This changes the alignment on the shared style object supplied by the caller.
                style.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                if (Public.EnableFDAModule)
                {
                    if (logs.Count > 0)
                    {
                        HSSFRow rowHeader = (HSSFRow)sheet.CreateRow(RowValue);
                        rowHeader.HeightInPoints = 25f;
                        rowHeader.CreateCell(0).SetCellValue(T._("时间"));
                        rowHeader.CreateCell(1).SetCellValue(T._("用户名"));
                        rowHeader.CreateCell(2).SetCellValue(T._("操作"));
                        rowHeader.CreateCell(3).SetCellValue(T._("详情"));
                        rowHeader.GetCell(0).CellStyle = style;
                        rowHeader.GetCell(1).CellStyle = style;
                        rowHeader.GetCell(2).CellStyle = style;
                        rowHeader.GetCell(3).CellStyle = style;
                        foreach (UserLog log in logs)
                        {
                            HSSFRow rowString = (HSSFRow)sheet.CreateRow(++RowValue);
                            rowString.HeightInPoints = 25f;
                            // The time is written with DateTime's default ToString, not
                            // Default.DateTimeFormat as in the PDF audit table, so the format
                            // depends on the current culture.
                            rowString.CreateCell(0).SetCellValue(log.CreatedAt.ToString());
                            rowString.CreateCell(1).SetCellValue(log.Username);
                            rowString.CreateCell(2).SetCellValue(T._(log.Action));
                            rowString.CreateCell(3).SetCellValue(log.Details);
                            rowString.GetCell(0).CellStyle = style;
                            rowString.GetCell(1).CellStyle = style;
                            rowString.GetCell(2).CellStyle = style;
                            rowString.GetCell(3).CellStyle = style;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses the signature source: when EltType is set the list carried on the parameters is
        /// used as is, otherwise the list is loaded from the database by parameterID.
        /// </summary>
        private List<SignInfo> getSignInfos(Parameters datalogPar)
        {
            List<SignInfo> list;
            if (datalogPar.EltType)
            {
                list = datalogPar.Signs;
            }
            else
            {
                // This needs both db and parameterID to be set on this instance before the call.
                list = db.GetAllSignInfos(parameterID);
            }

            return list;
        }
        /// <summary>
        /// Chooses the log source like getSignInfos: the parameters' own Logs when EltType is set,
        /// otherwise the logged-in user's recent logs for parameterID.
        /// </summary>
        private List<UserLog> getLogInfos(Parameters datalogPar)
        {
            List<UserLog> list;
            if (datalogPar.EltType)
            {
                list = datalogPar.Logs;
            }
            else
            {
                // This depends on Public.LoginUser being set when EltType is false.
                list = Public.LoginUser.RecentLogs(parameterID);
            }
            return list;
        }
        /// <summary>
        /// Lays out the readings as six column groups across the page, each group holding
        /// columnNumber cells per reading. Each block of 600 records fills six groups of 100 rows: the first 100 go
        /// down group 1, the next 100 down group 2, and so on.
        /// </summary>
        private PdfPTable DataTablePDF(Font fontNormal, Font fontPause, Font fontUp, Font fontDown, Font fontMark, Font fontBatter, Parameters loggerPar)
        {
            // Reassigned for each record from the font arguments, or from a red copy of one of
            // them. The same font is used for every text cell of that record.
            Font font;
            int columnNumber = 3;
            // Default headers for three columns. They are used only if dataTableColumnNumber
            // returns a value that none of the branches below handle.
            List<string> colName = new List<string>() { T._("时间"), Public.Sensor1Unit, Public.Sensor2Unit }; //默认
            PdfPCell cell;
            // The first table uses the fixed value 3, because it is built before
            // dataTableColumnNumber is called. Each handled column count replaces it with a new
            // table.
            PdfPTable table = new PdfPTable((columnNumber * 6));
            // There must be columnNumber*6 width entries, one per cell in a row: 3*6 = 18 here.
            table.SetWidths(new int[] { 4, 5, 5, 4, 5, 5, 4, 5, 5, 4, 5, 5, 4, 5, 5, 4, 5, 5 });//表的列宽
            // Illumination is used only when the parameters both have the IlluminationAviable
            // property and it is true.
            bool hasIllumination = false;
            // The property check comes first, so parameter objects without illumination support
            // are never asked for the flag.
            if (Public.ContainProperty(loggerPar, "IlluminationAviable"))
            {
                if (loggerPar.IlluminationAviable)
                {
                    hasIllumination = true;
                }
            }
            // From here on, columnNumber decides the table width, the header names, how header
            // cells are chosen by i % columnNumber, and how many cells each record and each
            // padding slot adds.
            columnNumber = dataTableColumnNumber(loggerPar);
            // columnNumber 4 means time, sensor 1, sensor 2 and a narrow illumination column. The
            // empty header string leaves that column untitled.
            if (columnNumber == 4)
            {
                table = new PdfPTable((columnNumber * 6));
                table.SetWidths(new int[] { 6, 4, 4, 2, 6, 4, 4, 2, 6, 4, 4, 2, 6, 4, 4, 2, 6, 4, 4, 2, 6, 4, 4, 2 });//表的列宽
                colName = new List<string>(columnNumber);
                colName.Add(T._("时间"));
                colName.Add(Public.Sensor1Unit);
                colName.Add(Public.Sensor2Unit);
                colName.Add(string.Empty);
            }
            else
            {
                // With columnNumber 3, the third column is sensor 2 when there is no illumination,
                // and the illumination symbol when there is.
                if ((columnNumber == 3) && !hasIllumination)
                {
                    // Without illumination, the three columns are time, sensor 1 and sensor 2. The
                    // widths 6:4:4 repeat six times to give 18 entries.
                    table = new PdfPTable((columnNumber * 6));
                    table.SetWidths(new int[] { 6, 4, 4, 6, 4, 4, 6, 4, 4, 6, 4, 4, 6, 4, 4, 6, 4, 4 });//表的列宽
                    colName = new List<string>(columnNumber);
                    colName.Add(T._("时间"));
                    colName.Add(Public.Sensor1Unit);
                    colName.Add(Public.Sensor2Unit);
                }
                else if ((columnNumber == 3) && hasIllumination)
                {
                    table = new PdfPTable((columnNumber * 6));
                    table.SetWidths(new int[] { 6, 4, 4, 6, 4, 4, 6, 4, 4, 6, 4, 4, 6, 4, 4, 6, 4, 4 });//表的列宽
                    colName = new List<string>(columnNumber);
                    colName.Add(T._("时间"));
                    colName.Add(Public.Sensor1Unit);
                    colName.Add(string.Empty);
                }
                else if (columnNumber == 2)
                {
                    // Two columns, time and sensor 1, make a 12-column table with one width pair
                    // per group.
                    table = new PdfPTable((columnNumber * 6));
                    // Chinese text gets a slightly wider time column (13 against 12) relative to
                    // the value column.
                    if (T.CurrLang == "zh")
                    {
                        table.SetWidths(new int[] { 13, 6, 13, 6, 13, 6, 13, 6, 13, 6, 13, 6 });//表的列宽
                    }
                    else
                    {
                        table.SetWidths(new int[] { 12, 6, 12, 6, 12, 6, 12, 6, 12, 6, 12, 6 });//表的列宽
                    }
                    colName = new List<string>(columnNumber);
                    colName.Add(T._("时间"));
                    colName.Add(Public.Sensor1Unit);
                }
            }
            table.DefaultCell.FixedHeight = 7.8F;
            table.DefaultCell.Padding = 0F;



            // Header cells: i % columnNumber == 1 marks the time cell that starts a group, and
            // i % columnNumber == 0 marks the last cell of a group. For columnNumber 3, i = 1..18
            // gives 1 → time, 2 → sensor 1, 3 → last. With columnNumber 2 the middle branch is never
            // reached.
            for (int i = 1; i <= (columnNumber * 6); i++)
            {
                if ((i % columnNumber) == 1)
                {
                    cell = new PdfPCell(new Paragraph(colName[0], fontNormal));
                    cell.Padding = 0.5F;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    cell.FixedHeight = 7.7F;
                    // iTextSharp border bits are top 1, bottom 2, left 4 and right 8. So 7 draws
                    // top, bottom and left, which opens the header box of a group.
                    cell.Border = 7;
                    table.AddCell(cell);
                }
                else
                {
                    if ((i % columnNumber) == 0)
                    {
                        cell = new PdfPCell(new Paragraph(colName[columnNumber - 1], fontNormal));
                        cell.Padding = 0.5F;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.FixedHeight = 7.7F;
                        // 11 is top, bottom and right, which closes the header box of a group on
                        // its right side.
                        cell.Border = 11;
                        table.AddCell(cell);
                    }
                    else
                    {
                        cell = new PdfPCell(new Paragraph(colName[(i % columnNumber) - 1], fontNormal));
                        cell.Padding = 0.5F;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.FixedHeight = 7.7F;
                        // 3 draws only top and bottom for inner header cells.
                        cell.Border = 3;
                        table.AddCell(cell);
                    }
                }
            }
            // The single header row repeats at the top of every page the table spans.
            table.HeaderRows = 1;
            // Rows per group. Six groups side by side mean each block covers 6 × 100 = 600
            // records.
            int rowsPerGroup = 100;
            // lastRow is the last row index in a block (0..99), so each group holds 100 rows.
            int lastRow = rowsPerGroup - 1; //每页行数
            int blockStart = 0;
            // blockStart is the first record of the current 600-record block.
            while (blockStart < loggerPar.RecordDT.Rows.Count)
            {
                // Since lastRow is already rowsPerGroup - 1, this leaves it unchanged, so a
                // partial last block still has 100 rows and is filled with padding cells.
                if ((blockStart + rowsPerGroup) > loggerPar.RecordDT.Rows.Count)
                {
                    lastRow = rowsPerGroup - 1;
                }
                // j is the row within the block (0..99). For each row, every one of the six groups
                // adds its cells left to right before the next row starts.
                for (int j = 0; j <= lastRow; j++)
                {
                    // k is the group number, 1 to 6. Group k shows the records from blockStart +
                    // 100(k-1) to blockStart + 100(k-1) + 99.
                    for (int k = 1; k <= 6; k++)
                    {
                        // Record index = block start + row + 100 * group. For example, blockStart
                        // 600, j 5, k 3 gives 600 + 5 + 200 = 805. Indices past the end produce blank
                        // padding cells, so the grid stays rectangular.
                        if (((blockStart + j) + (rowsPerGroup * (k - 1))) < loggerPar.RecordDT.Rows.Count)
                        {

                            // Font precedence: empty or error (both shown as NC), USB (-1001), pause
                            // and low-voltage (-1002) readings are checked first. Then the no-alarm
                            // mode, then the sensor-1 limits. Sensor 2 is checked only if sensor 1 is
                            // in range. A mark overrides all of these.
                            if (loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] is DBNull || ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] == Default.ErrorValueSoftware) || ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] == -1001f))
                            {
                                // The first three checks give the pause font to readings that
                                // cannot be compared with limits: empty, error, USB and pause
                                // rows, and -1002 rows.
                                font = fontPause;
                            }
                            else if ((bool)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Pause"])
                            {
                                font = fontPause;
                            }
                            else if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] == -1002f)
                            {
                                font = fontPause;
                            }
                            else if (loggerPar.AlarmModeTempDesc == T._("无报警"))
                            {
                                font = fontNormal;
                            }
                            else
                            {
                                // Only the first element of each sensor-1 limit array is compared.
                                // A value equal to a limit counts as in range.
                                if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] > loggerPar.UpperLimitTempValue[0])
                                {
                                    font = fontUp;
                                }
                                else if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] < loggerPar.LowerLimitTempValue[0])
                                {
                                    font = fontDown;
                                }
                                else
                                {
                                    font = fontNormal;
                                }

                                // Sensor 2 is checked only when its alarm is available. Because of
                                // the fontNormal check, a sensor-1 alarm font is never replaced by
                                // a sensor-2 result.
                                if (loggerPar.Sensor2AlarmAviable)
                                {
                                    try
                                    {
                                        if (font == fontNormal)
                                        {
                                            if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value2"] > loggerPar.UpperLimitHumiValue[0])
                                            {
                                                font = fontUp;
                                            }
                                            else if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value2"] < loggerPar.LowerLimitHumiValue[0])
                                            {
                                                font = fontDown;
                                            }

                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // If Value2 cannot be cast to float, for example when it
                                        // is DBNull, the record falls back to the normal font
                                        // instead of stopping the table build.
                                        font = fontNormal;
                                    }

                                }
                            }


                            // Mark is checked after all other font choices, so a marked record
                            // always starts from fontMark, even when it is out of limits or
                            // paused.
                            if ((bool)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Mark"])
                            {
                                font = fontMark;
                            }
                            // The DBNull test comes first so the float cast runs only on a real
                            // value. A -1002 reading turns the chosen font red, even when that
                            // font is fontMark.
                            if (!(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] is DBNull) && (float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] == -1002f)
                            {
                                // A new Font is built from the chosen one, so the shared font
                                // passed to this method keeps its own colour for the other
                                // records.
                                font = new Font(font) { Color = BaseColor.Red };
                            }

                            // The time cell is right-aligned and only draws the group's left
                            // border. Row 0 adds the top edge and row 99 adds the bottom edge: 5
                            // is left+top, 6 is left+bottom.
                            cell = new PdfPCell(new Paragraph(Convert.ToDateTime(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Time"]).ToString("yyyy/MM/dd HH:mm:ss"), font));
                            // All times use the fixed pattern yyyy/MM/dd HH:mm:ss, whatever the UI
                            // language, so the time column keeps the same width in every report.
                            cell.Padding = 0.5F;
                            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                            cell.FixedHeight = 7.7F;
                            if (j == 0)
                            {
                                cell.Border = 5;//上左
                            }
                            else
                            {
                                if (j == lastRow)
                                {
                                    cell.Border = 6; //下左
                                }
                                else
                                {
                                    cell.Border = 4;// 左
                                }

                            }
                            table.AddCell(cell);

                            // Value text precedence: pause, USB (-1001), NC for empty or error
                            // values, low voltage (-1002), then the numeric Value1 with one
                            // decimal. A paused row says pause even if Value1 also holds a code.
                            if ((bool)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Pause"])
                            {
                                cell = new PdfPCell(new Paragraph("   " + T._("暂停"), font));
                            }
                            else if (!(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] is DBNull) && (float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] == -1001f)
                            {
                                cell = new PdfPCell(new Paragraph("   " + T._("USB"), font));
                            }
                            else if (loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] is DBNull || (float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] == Default.ErrorValueSoftware)
                            {
                                // The leading spaces differ by language to line up the NC text
                                // inside the cell.
                                if (T.CurrLang == "zh")
                                {
                                    cell = new PdfPCell(new Paragraph("  " + T._("NC"), font));
                                }
                                else
                                {
                                    cell = new PdfPCell(new Paragraph("     " + T._("NC"), font));
                                }
                            }
                            else if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"] == -1002f)
                            {
                                cell = new PdfPCell(new Paragraph("    " + T._("低电压"), font));
                            }
                            else if (columnNumber == 2)
                            {
                                // For two-column tables the value cell is wider, so non-Chinese
                                // text gets five leading spaces against two for Chinese.
                                if (T.CurrLang == "zh")
                                {

                                    cell = new PdfPCell(new Paragraph("  " + Convert.ToSingle(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"]).ToString(Default.OneDecimalPoint), font));
                                }
                                else
                                {

                                    cell = new PdfPCell(new Paragraph("     " + Convert.ToSingle(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"]).ToString(Default.OneDecimalPoint), font));
                                }

                            }
                            else if (columnNumber == 3)
                            {
                                // The columnNumber 3 and 4 branches write the same two-space
                                // prefix and one-decimal Value1.
                                cell = new PdfPCell(new Paragraph("  " + Convert.ToSingle(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"]).ToString(Default.OneDecimalPoint), font));
                            }
                            else
                            {

                                // This else is reached for columnNumber 4, and for any other count
                                // except 2 and 3.
                                cell = new PdfPCell(new Paragraph("  " + Convert.ToSingle(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value1"]).ToString(Default.OneDecimalPoint), font));
                            }




                            // With columnNumber 2 the value cell is the last cell in the group, so
                            // it carries the right border (8, plus top 1 or bottom 2 on the first and
                            // last rows). Otherwise it is an inner cell with only top or bottom
                            // edges.
                            if (columnNumber == 2)
                            {
                                // 9 is top+right and 10 is bottom+right, which closes the group's
                                // right side on its first and last rows.
                                if (j == 0)
                                {
                                    cell.Border = 9;
                                }
                                else
                                {
                                    if (j == lastRow)
                                    {
                                        cell.Border = 10;
                                    }
                                    else
                                    {
                                        cell.Border = 8;
                                    }

                                }
                            }
                            else
                            {
                                if (j == 0)
                                {
                                    cell.Border = 1;
                                }
                                else
                                {
                                    if (j == lastRow)
                                    {
                                        cell.Border = 2;
                                    }
                                    else
                                    {
                                        cell.Border = 0;
                                    }

                                }

                            }
                            // These settings are applied last, so they hold for whichever value
                            // cell the branches above created.
                            cell.Padding = 0.5F;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            cell.FixedHeight = 7.7F;
                            table.AddCell(cell);
                            // Each branch below adds the third cell of a record. Only one branch
                            // runs, chosen by columnNumber and illumination. With columnNumber 2
                            // none runs, so each record has exactly two cells.
                            if ((columnNumber == 3) && !hasIllumination)
                            {
                                // Value2 is shown only for SensorNumberValue 0 or 3. For any other
                                // value the sensor-2 cell is left blank, and the row keeps its
                                // cell count.
                                if (loggerPar.SensorNumberValue == 0 || loggerPar.SensorNumberValue == 3)
                                {
                                    try
                                    {
                                        // Value2 uses the same codes as Value1 (-1001 USB,
                                        // ErrorValueSoftware NC, -1002 low voltage), but it is
                                        // checked in its own order and does not look at Pause.
                                        if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value2"] == -1001f)
                                        {
                                            cell = new PdfPCell(new Paragraph("   " + T._("USB"), font));
                                        }
                                        else
                                        {
                                            if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value2"] == Default.ErrorValueSoftware)
                                            {
                                                cell = new PdfPCell(new Paragraph("   " + T._("NC"), font));
                                            }
                                            else
                                            {

                                                if ((float)loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value2"] == -1002f)
                                                {
                                                    cell = new PdfPCell(new Paragraph(T._("低电压"), font));
                                                }
                                                else
                                                {
                                                    cell = new PdfPCell(new Paragraph(" " + Convert.ToSingle(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value2"]).ToString(Default.OneDecimalPoint), font));
                                                }

                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A Value2 that cannot be cast to float, such as DBNull,
                                        // is shown as NC.
                                        cell = new PdfPCell(new Paragraph("   " + T._("NC"), font));
                                    }

                                }
                                else
                                {
                                    // The cell is still added when empty, so the group keeps three
                                    // cells per row.
                                    cell = new PdfPCell(new Paragraph("   " + string.Empty, font));

                                }
                                cell.Padding = 0.5F;

                                // The sensor-2 cell is the last cell of a three-column group, so
                                // it carries the right edge: 9 on the first row, 10 on the last
                                // row and 8 in between.
                                if (j == 0)
                                {
                                    cell.Border = 9;
                                }
                                else
                                {
                                    if (j == lastRow)
                                    {
                                        cell.Border = 10;
                                    }
                                    else
                                    {
                                        cell.Border = 8;
                                    }

                                }
                                table.AddCell(cell);

                            }
                            else if ((columnNumber == 3) && hasIllumination)
                            {

                                // Equals is object equality against the string "1", so the symbol
                                // appears only when the Illumination column holds exactly that
                                // string. A numeric 1 or null leaves the cell blank.
                                if (loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Illumination"].Equals("1"))
                                {
                                    cell = new PdfPCell(new Paragraph(Default.illuminationSymbol, font));
                                }
                                else
                                {
                                    cell = new PdfPCell(new Paragraph(string.Empty, font));
                                }

                                // The illumination cell is the group's last cell here, so it uses
                                // the same right-edge border codes as the sensor-2 cell.
                                cell.Padding = 0.5F;

                                if (j == 0)
                                {
                                    cell.Border = 9;
                                }
                                else
                                {
                                    if (j == lastRow)
                                    {
                                        cell.Border = 10;
                                    }
                                    else
                                    {
                                        cell.Border = 8;
                                    }

                                }

                                table.AddCell(cell);

                            }
                            else if (columnNumber > 3)
                            {


                                // When columnNumber is above 3, sensor 2 is an inner column, so it
                                // gets top and bottom edges only. A failed Value2 conversion gives
                                // a blank cell, not NC.
                                try
                                {
                                    // Unlike the three-column branch, Value2 here is formatted
                                    // with no check for the -1001, -1002 or error codes.
                                    if (loggerPar.SensorNumberValue == 0 || loggerPar.SensorNumberValue == 3)
                                    {
                                        cell = new PdfPCell(new Paragraph("  " + Convert.ToSingle(loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Value2"]).ToString(Default.OneDecimalPoint), font));
                                    }
                                    else
                                    {
                                        cell = new PdfPCell(new Paragraph("   " + string.Empty, font));
                                    }

                                }
                                catch (Exception)
                                {
                                    // Falls back to a blank cell so the row still has the right
                                    // number of cells.
                                    cell = new PdfPCell(new Paragraph("   " + string.Empty, font));
                                }

                                cell.Padding = 0.5F;
                                // The codes 1, 2 and 0 match the inner value cell: top edge on the
                                // first row, bottom edge on the last, none in between.
                                if (j == 0)
                                {
                                    cell.Border = 1;
                                }
                                else
                                {
                                    if (j == lastRow)
                                    {
                                        cell.Border = 2;
                                    }
                                    else
                                    {
                                        cell.Border = 0;
                                    }

                                }
                                table.AddCell(cell);
                            }
                            // This adds the fourth, illumination cell for columnNumber 4, in addition
                            // to the sensor-2 cell above.
                            if (columnNumber == 4)
                            {

                                // The fourth cell uses the same "1" string test as the
                                // three-column illumination branch and closes the group on the
                                // right.
                                if (loggerPar.RecordDT.Rows[((blockStart + j) + (rowsPerGroup * (k - 1)))]["Illumination"].Equals("1"))
                                {
                                    cell = new PdfPCell(new Paragraph(Default.illuminationSymbol, font));
                                }
                                else
                                {
                                    cell = new PdfPCell(new Paragraph(string.Empty, font));
                                }
                                // 9, 10 and 8 draw the right edge, plus top or bottom on the first
                                // and last rows of the block.
                                cell.Padding = 0.5F;
                                if (j == 0)
                                {
                                    cell.Border = 9;
                                }
                                else
                                {
                                    if (j == lastRow)
                                    {
                                        cell.Border = 10;
                                    }
                                    else
                                    {
                                        cell.Border = 8;
                                    }
                                }

                                table.AddCell(cell);

                            }


                        }
                        else
                        {

                            // Padding for indices past the last record: columnNumber empty cells with
                            // the same outer border pattern, so the group outline stays closed.
                            for (int n = 0; n < columnNumber; n++)
                            {
                                // Padding cells always use fontNormal and empty text, so a missing
                                // record looks blank whatever the neighbouring fonts are.
                                cell = new PdfPCell(new Paragraph(string.Empty, fontNormal));
                                cell.FixedHeight = 7.7F;
                                cell.Padding = 0.5F;
                                // The border code is chosen by row and by position in the group:
                                // the first cell takes the left edge (5, 6 or 4), the last takes
                                // the right edge (9, 10 or 8), and inner cells take top 1, bottom
                                // 2 or none.
                                if (j == 0)
                                {
                                    if (n == 0)
                                    {
                                        cell.Border = 5;//上左
                                    }
                                    else
                                    {
                                        if (n == (columnNumber - 1))
                                        {
                                            cell.Border = 9; //上右
                                        }
                                        else
                                        {
                                            cell.Border = 1;
                                        }


                                    }
                                }
                                else
                                {
                                    if (j == lastRow)
                                    {
                                        if (n == 0)
                                        {
                                            cell.Border = 6;//下左
                                        }
                                        else
                                        {
                                            if (n == (columnNumber - 1))
                                            {
                                                cell.Border = 10; //下右
                                            }
                                            else
                                            {
                                                cell.Border = 2;
                                            }


                                        }

                                    }
                                    else
                                    {
                                        if (n == 0)
                                        {
                                            cell.Border = 4;// 左
                                        }
                                        else
                                        {
                                            if (n == (columnNumber - 1))
                                            {
                                                cell.Border = 8; //右
                                            }
                                            else
                                            {
                                                cell.Border = 0;
                                            }
                                        }

                                    }

                                }
                                // Exactly columnNumber cells are added per empty slot, matching a
                                // filled slot, so the row stays aligned across the six groups.
                                table.AddCell(cell);
                            }
                        }
                    }
                }
                
                // Moves on by six groups of rows. With 650 records, blocks start at 0 and 600, and
                // the loop ends at 1200.
                blockStart = blockStart + (6 * rowsPerGroup);
            }
            // The table holds the header row plus 100 rows for each 600-record block. With no
            // records it has only the header row.
            return table;
        }

    }
}
