/*
 * Builds the per-record output of a logger data report in two forms: one Excel row made of NPOI
 * HSSF cells, and a whole fixed-width text report returned as a string. DataTableExcel picks one
 * style pair from the row's Value1 and Value2 readings, its pause and mark flags and the limits in
 * Parameters. It then writes the Id, Time and Value1 cells, plus Value2 and Illumination cells
 * when enabled, from a starting column. dataTableColumnNumber gives a column count from the model,
 * the sensor count and the illumination flag. spliceTxtContentUsb writes a header of settings,
 * statistics and alarm lines, then one line per row of RecordDT. In DataTableExcel and the text
 * report, a second-sensor column appears only when Sensor2AlarmAviable is set and the model is not
 * 53256 with the "内置" sensor type.
 */
using System;
using System.Data;
using System.Text;
using LanroVel.Consts;
using LanroVel.Models;
using NPOI.HSSF.UserModel;

namespace LanroVel.Utils
{
    internal partial class ExportReport
    {
        #region 准备导出

        /// <summary>
        /// True when the OS reports major version 10, on any platform. Only spliceTxtContentUsb
        /// reads it, to choose some padding widths in the text table heading.
        /// </summary>
        public static bool IsWin10
        {
            get
            {
                return Environment.OSVersion.Version.Major == 10;
            }
        }

        #region Excel
        /// <summary>
        /// Writes one record into the hssfrow the caller has already created, starting at
        /// excelColumnIndex, and returns that same row. Each value cell gets the chosen cellStyle
        /// and the Time cell gets the matching dateStyle. The row must hold Id, Time, Value1 (a
        /// boxed float or DBNull), Pause and Mark (boxed bools). Value2 and Illumination columns
        /// are read only when those features are enabled. The direct (float) and (bool) unboxing
        /// casts throw InvalidCastException if a column holds another type, such as a double.
        /// </summary>
        private HSSFRow DataTableExcel(Parameters loggerPar, HSSFSheet sheet, int rowIndex, DataRow row, HSSFCellStyle cellStylePause, HSSFCellStyle dateStylePause, HSSFCellStyle cellStyleUp, HSSFCellStyle dateStyleUp, HSSFCellStyle cellStyleNormal, HSSFCellStyle dateStyleNormal, HSSFCellStyle cellStyleDown, HSSFCellStyle dateStyleDown, HSSFCellStyle cellStyleMark, HSSFCellStyle dateStyleMark, ref HSSFRow hssfrow, int excelColumnIndex)
        {
            // The normal styles are only kept when Value1 is DBNull and the row is not marked.
            // Every other path replaces them with one of the passed-in styles.
            HSSFCellStyle cellStyle = cellStyleNormal;
            HSSFCellStyle dateStyle = dateStyleNormal;
            // Read once so the later DBNull tests share it. The casts below read the column again
            // each time.
            object sensor1Value = row[HeadData.Value1.ToString()];
            if (!(sensor1Value is DBNull))
            {
                // The software error value, -1001 and a paused row all take the pause style before
                // any limit is checked. For example, a paused row reading 50.0 stays in the pause
                // style even when the upper limit is 8.0. A mark set later still overrides it.
                if ((float)row[HeadData.Value1.ToString()] == Consts.Default.ErrorValueSoftware || (float)row[HeadData.Value1.ToString()] == -1001 || (bool)row[HeadData.Pause.ToString()])
                {
                    cellStyle = cellStylePause;
                    dateStyle = dateStylePause;
                }
                else if ((float)row[HeadData.Value1.ToString()] == -1002)
                {
                    // A Value1 of -1002 takes the upper-limit style without any comparison against
                    // the limits.
                    cellStyle = cellStyleUp;
                    dateStyle = dateStyleUp;
                }
                else if (loggerPar.AlarmModeTempDesc == T._("无报警"))
                {
                    cellStyle = cellStyleNormal;
                    dateStyle = dateStyleNormal;
                }
                else
                {
                    // Only the first limit level, index [0], is compared, and the comparison is
                    // strict. With an upper limit of 8.0, a value of 8.0 stays normal and 8.1
                    // takes the up style.
                    if ((float)row[HeadData.Value1.ToString()] > loggerPar.UpperLimitTempValue[0])
                    {
                        cellStyle = cellStyleUp;
                        dateStyle = dateStyleUp;
                    }
                    else if ((float)row[HeadData.Value1.ToString()] < loggerPar.LowerLimitTempValue[0])
                    {
                        cellStyle = cellStyleDown;
                        dateStyle = dateStyleDown;
                    }
                    else
                    {
                        cellStyle = cellStyleNormal;
                        dateStyle = dateStyleNormal;
                    }
                    if (loggerPar.Sensor2AlarmAviable)
                    {
                        // Value2 is checked unless the logger is model 53256 with the "内置" sensor
                        // type. The Value2 column below uses the same condition.
                        if (loggerPar.ModelValue != 53256 || loggerPar.SensorTypeTempDesc != T._("内置"))
                        {
                            try
                            {
                                // Value2 can only change a row that Value1 left normal, so a
                                // Value1 excursion wins. If Value1 is above its limit and Value2
                                // is below its own, the row gets the up style.
                                if (cellStyle == cellStyleNormal && !(row["Value2"] is DBNull))
                                {
                                    if ((float)row["Value2"] > loggerPar.UpperLimitHumiValue[0])
                                    {
                                        cellStyle = cellStyleUp;
                                        dateStyle = dateStyleUp;
                                    }
                                    else if ((float)row["Value2"] < loggerPar.LowerLimitHumiValue[0])
                                    {
                                        cellStyle = cellStyleDown;
                                        dateStyle = dateStyleDown;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Any exception while reading or unboxing Value2, such as a
                                // missing column or a non-float value, leaves the row in the
                                // normal styles.
                                cellStyle = cellStyleNormal;
                                dateStyle = dateStyleNormal;
                            }
                        }
                    }
                }
            }
            // Applied last, so a marked row always shows the mark styles. This holds even over
            // pause, error and limit styles. Mark must be a non-DBNull bool.
            bool isMark = (bool)row[HeadData.Mark.ToString()];
            if (isMark)
            {
                cellStyle = cellStyleMark;
                dateStyle = dateStyleMark;
            }
            // The Id cell sits at the starting column. Each later cell raises the index by one
            // before it is created, so the columns stay contiguous and disabled features leave no
            // gap.
            var idCell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
            idCell.SetCellValue(row[HeadData.Id.ToString()].ToString());
            idCell.CellStyle = cellStyle;
            excelColumnIndex += 1;

            var timeCell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
            string date;
            // A DBNull Value1 also prints "低电压" in the Time column. In that case its value cell is
            // left empty.
            if (sensor1Value is DBNull)
            {
                date = T._("低电压");
            }
            else if ((float)row[HeadData.Value1.ToString()] == -1002)
            {
                date = T._("低电压");
            }
            else
            {
                // Only ordinary readings show a real timestamp, formatted with
                // Default.DateTimeFormat. This differs from the text report, which prints Time
                // with a plain ToString.
                date = Convert.ToDateTime(row[HeadData.Time.ToString()]).ToString(Consts.Default.DateTimeFormat);
            }
            timeCell.SetCellValue(date);
            timeCell.CellStyle = dateStyle;

            // Pause is tested before the DBNull check. A paused row shows the pause text even when
            // Value1 is DBNull.
            if ((bool)row[HeadData.Pause.ToString()])
            {
                excelColumnIndex += 1;
                var value1Cell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                value1Cell.SetCellValue(T._("暂停"));
                value1Cell.CellStyle = cellStyle;
            }
            else if (!(sensor1Value is DBNull))
            {
                // The special values are tested in order: -1001 writes the USB text, the error
                // value writes NC, and -1002 writes an empty cell. Every other value is written as
                // a number.
                if ((float)row[HeadData.Value1.ToString()] == -1001)
                {
                    excelColumnIndex += 1;
                    var value1Cell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                    value1Cell.SetCellValue(T._("USB"));
                    value1Cell.CellStyle = cellStyle;
                }
                else if ((float)row[HeadData.Value1.ToString()] == Consts.Default.ErrorValueSoftware)
                {
                    excelColumnIndex += 1;
                    var value1Cell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                    value1Cell.SetCellValue(T._("NC"));
                    value1Cell.CellStyle = cellStyle;
                }
                else if ((float)row[HeadData.Value1.ToString()] == -1002)
                {
                    excelColumnIndex += 1;
                    var value1Cell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                    value1Cell.SetCellValue(string.Empty);
                    value1Cell.CellStyle = cellStyle;
                }
                else
                {
                    // The value is written as a number rounded to one decimal place. Math.Round
                    // rounds midpoints to even, so 23.46 becomes 23.5 and an exact 2.25 becomes
                    // 2.2.
                    excelColumnIndex += 1;
                    var value1Cell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                    value1Cell.SetCellValue(Math.Round(Convert.ToSingle(row[HeadData.Value1.ToString()]), 1));
                    value1Cell.CellStyle = cellStyle;
                }
            }
            else
            {
                // A DBNull Value1 on a row that is not paused leaves an empty but styled cell, so
                // the following columns keep their positions.
                excelColumnIndex += 1;
                var value1Cell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                value1Cell.SetCellValue(string.Empty);
                value1Cell.CellStyle = cellStyle;
            }

            // When this condition fails, no Value2 cell is created and the index does not move.
            // The Illumination cell, if any, then follows Value1 directly.
            if (loggerPar.Sensor2AlarmAviable) //  有湿度
            {
                if (loggerPar.ModelValue != 53256 || loggerPar.SensorTypeTempDesc != T._("内置"))
                {
                    excelColumnIndex += 1;
                    var value2Cell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                    // 判断传感器1是否异常
                    if ((bool)row[HeadData.Pause.ToString()])
                    {
                        value2Cell.SetCellValue(T._("暂停"));
                        value2Cell.CellStyle = cellStyle;
                    }
                    else if (!(sensor1Value is DBNull) && (float)row[HeadData.Value1.ToString()] == -1001)
                    {
                        value2Cell.SetCellValue(T._("USB"));
                        value2Cell.CellStyle = cellStyle;
                    }
                    else if (!(sensor1Value is DBNull) && (float)row[HeadData.Value1.ToString()] == Consts.Default.ErrorValueSoftware)
                    {
                        value2Cell.SetCellValue(T._("NC"));
                        value2Cell.CellStyle = cellStyle;
                    }
                    else
                    {
                        // A DBNull Value2 makes Convert.ToSingle throw InvalidCastException, which
                        // is caught and written as NC. A row whose Value1 is -1002 also reaches
                        // this branch and shows Value2 normally.
                        try
                        {
                            value2Cell.SetCellValue(Math.Round(Convert.ToSingle(row[HeadData.Value2.ToString()]), 1));
                            value2Cell.CellStyle = cellStyle;
                        }
                        catch (Exception)
                        {
                            value2Cell.SetCellValue(T._("NC"));
                            value2Cell.CellStyle = cellStyle;
                        }
                    }
                }
            }
            if (loggerPar.IlluminationAviable)
            {
                excelColumnIndex += 1;
                var illuminationCell = (HSSFCell)hssfrow.CreateCell(excelColumnIndex);
                // object.Equals compares the stored object with the string "1". Only a stored
                // string "1" prints the symbol; a numeric 1 in that column gives an empty cell.
                if (row["Illumination"].Equals("1"))
                {
                    illuminationCell.SetCellValue(Default.illuminationSymbol);
                    illuminationCell.CellStyle = cellStyle;
                }
                else
                {
                    illuminationCell.SetCellValue(string.Empty);
                    illuminationCell.CellStyle = cellStyle;
                }
            }
            // The caller receives the same row object through both ref and the return value. Which
            // column was written last is not reported back.
            return hssfrow;
        }

        /// <summary>
        /// 根据表格里要生成的列数
        /// </summary>
        /// <param name="loggerPar"></param>
        /// <returns></returns>
        private int dataTableColumnNumber(Parameters loggerPar)
        {
            // The value 3 is kept when no branch below matches. For example, a model other than
            // 53256 with a SensorNumberValue of 4 returns 3.
            int columnNum = 3;
            bool isIlluminationAviable = false;//是否有标记
            // IlluminationAviable is read only after Public.ContainProperty reports that the
            // property exists on this Parameters object. Otherwise illumination counts as absent.
            if (Public.ContainProperty(loggerPar, "IlluminationAviable"))
            {
                if (loggerPar.IlluminationAviable)
                {
                    isIlluminationAviable = true;
                }
            }
            #region  导出表格数据列数的需求
            // Model 53256 is decided by sensor type alone: 2 for "内置" and 3 otherwise, plus one
            // for illumination. An external-sensor logger with illumination therefore gets 4.
            // SensorNumberValue is ignored here.
            if (loggerPar.ModelValue == 53256)  // TELOG-53256
            {
                if (loggerPar.SensorTypeTempDesc == T._("内置"))
                {
                    columnNum = 2;
                }
                else
                {
                    columnNum = 3;
                }
                if (isIlluminationAviable)
                {
                    columnNum++;
                }
            }
            else if ((loggerPar.SensorNumberValue == 0 || loggerPar.SensorNumberValue == 3) && isIlluminationAviable) // 温湿度 并且 有标记
            {
                // Sensor counts 0 or 3 give 3 columns, or 4 with illumination. Counts 1 or 2 give
                // 2, or 3 with illumination.
                columnNum = 4;
            }
            else if ((loggerPar.SensorNumberValue == 0 || loggerPar.SensorNumberValue == 3) && (!isIlluminationAviable)) //；温湿度 并且 没有标记
            {
                columnNum = 3;
            }
            else if ((loggerPar.SensorNumberValue == 1 || loggerPar.SensorNumberValue == 2) && isIlluminationAviable)  //单温度/光照 并且  有标记
            {
                columnNum = 3;
            }
            else if ((loggerPar.SensorNumberValue == 1 || loggerPar.SensorNumberValue == 2) && (!isIlluminationAviable)) //单温度/光照 并且 没有标记
            {
                columnNum = 2;
            }
            #endregion
            return columnNum;
        }
        #endregion

        #region 标准报告txt
        #region 标准报告txt
        /// <summary>
        /// Returns the full text report as one string, with each line ending in "\r\n". It reads
        /// the first three upper temperature limits ([0] to [2]), the first two lower limits, index
        /// [0] of the humidity limits, and every row of RecordDT. Those arrays must be long enough
        /// when the alarm mode is 1 or 2.
        /// </summary>
        public string spliceTxtContentUsb(Parameters loggerPar)
        {
            // This encoding is used only to count the title's bytes for centring. It is not used
            // to encode the returned string.
            Encoding reportUsbTxtCoding = Encoding.GetEncoding("gb2312");

            string BlankString = " ";
            char BlankChar = ' ';
            StringBuilder sbTextContent = new StringBuilder();
            // The title is padded to about 45 columns minus half its byte width. Take the four
            // characters 数据报告, which are 8 GB2312 bytes: the padding is 45 - 4 = 41 spaces. The
            // title line is 45 characters long, so startcoordinate is 60.
            int startcoordinate = (BlankString.PadRight(45 - reportUsbTxtCoding.GetBytes(T._("数据报告")).Length / 2, BlankChar) + T._("数据报告")).Length + 15;
            sbTextContent.Append(BlankString.PadRight(45 - reportUsbTxtCoding.GetBytes(T._("数据报告")).Length / 2, BlankChar) + T._("数据报告") + Environment.NewLine);
            // PadLeft on a one-space string yields startcoordinate spaces. The creation timestamp
            // line therefore starts 15 columns past the end of the title.
            sbTextContent.Append(BlankString.PadLeft(startcoordinate, BlankChar) + T._("文件创建于:") + DateTime.Now.ToString(Default.DateTimeFormat) + Environment.NewLine);
            #region 基本格式
            sbTextContent.Append("\r\n" + formateParStr(T._("设备型号"), loggerPar.ModelDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("序列号"), loggerPar.SerialNum));
            sbTextContent.Append("\r\n" + formateParStr(T._("固件版本号"), loggerPar.FirmwareVersionDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("行程编码"), loggerPar.TravelNum));
            sbTextContent.Append("\r\n" + formateParStr(T._("行程描述"), loggerPar.TravelDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("启动模式"), loggerPar.StartModelDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("记录间隔"), loggerPar.IntervalDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("启动延时"), loggerPar.DelayTimeDSC));
            sbTextContent.Append("\r\n" + formateParStr(T._("多重启动"), loggerPar.RepeatedlyStartDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("时区"), loggerPar.TimeZoneDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("停止模式"), loggerPar.StopModeSetDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("光照"), loggerPar.IlluminationDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("超限间隔缩短"), loggerPar.IntervalShortenedDesc));
            // When marks exist, each one goes on its own line. When there are none, "N/A" goes on
            // the heading line itself, after four spaces.
            sbTextContent.Append("\r\n" + T._("标记时间"));

            if (loggerPar.MarkRecord.Count > 0)
            {
                for (int i = 0; i < loggerPar.MarkRecord.Count; i++)
                {
                    string MarkStrTemp = loggerPar.MarkRecord[i];

                    // Only USBParameters entries pass through GetMarkRecord. Other Parameters
                    // types print each MarkRecord entry as stored.
                    if (loggerPar is USBParameters)
                    {
                        MarkStrTemp = GetMarkRecord((USBParameters)loggerPar, loggerPar.MarkRecord[i]);
                    }
                    sbTextContent.Append("\r\n" + MarkStrTemp);
                }
            }
            else
            {
                sbTextContent.Append("    " + T._("N/A"));
            }

            sbTextContent.Append("\r\n" + formateParStr(T._("首条记录时间"), loggerPar.FirstRecordTimeDSC));
            sbTextContent.Append("\r\n" + formateParStr(T._("末条记录时间"), loggerPar.LastRecordTIimeDSC));

            string maxVlaue = string.Empty;
            // 温度
            if (loggerPar.MaxTemValue == Public.UnsedUpperSensor1(loggerPar) || loggerPar.MaxTemValue == Public.UnsedLowerSensor1(loggerPar))
            {
                maxVlaue += Consts.Default.NotApplicable;
            }
            else
            {
                maxVlaue += loggerPar.MaxTemDSC + Public.Sensor1Unit;
            }
            // The " / value" part for the second sensor is added only when that sensor is enabled,
            // its value is not an unused limit, and the logger is not model 53256 with the "内置"
            // sensor type. The unit is dropped when the description is NotApplicable.
            if (loggerPar.MaxHumiValue == Public.UnsedUpperSensor2(loggerPar) || loggerPar.MaxHumiValue == Public.UnsedLowerSensor2(loggerPar) || !loggerPar.Sensor2AlarmAviable)
            {
                maxVlaue += string.Empty;
            }
            else if (loggerPar.ModelValue == 53256 && loggerPar.SensorTypeTempDesc == T._("内置"))
            {
                maxVlaue += string.Empty;
            }
            else
            {
                maxVlaue += " / " + loggerPar.MaxHumiDSC + (loggerPar.MaxHumiDSC == Default.NotApplicable ? string.Empty : Public.Sensor2Unit);
            }
            sbTextContent.Append("\r\n" + formateParStr(T._("最大值"), maxVlaue));

            string minVlaue = string.Empty;
            // The same two-part rule as the maximum applies to the minimum.
            if (loggerPar.MinTemValue == Public.UnsedUpperSensor1(loggerPar) || loggerPar.MinTemValue == Public.UnsedLowerSensor1(loggerPar))
            {
                minVlaue += Consts.Default.NotApplicable;
            }
            else
            {
                minVlaue += loggerPar.MinTemDSC + Public.Sensor1Unit;
            }
            if (loggerPar.MinHumiValue == Public.UnsedUpperSensor2(loggerPar) || loggerPar.MinHumiValue == Public.UnsedLowerSensor2(loggerPar) || !loggerPar.Sensor2AlarmAviable)
            {
                minVlaue += string.Empty;
            }
            else if (loggerPar.ModelValue == 53256 && loggerPar.SensorTypeTempDesc == T._("内置"))
            {
                minVlaue += string.Empty;
            }
            else
            {
                minVlaue += " / " + loggerPar.MinHumiDSC + (loggerPar.MinHumiDSC == Default.NotApplicable ? string.Empty : Public.Sensor2Unit);
            }
            sbTextContent.Append("\r\n" + formateParStr(T._("最小值"), minVlaue));

            string averageVlaue = string.Empty;
            // The same two-part rule applies to the average.
            if (loggerPar.AverageTemValue == Public.UnsedUpperSensor1(loggerPar) || loggerPar.AverageTemValue == Public.UnsedLowerSensor1(loggerPar))
            {
                averageVlaue += Consts.Default.NotApplicable;
            }
            else
            {
                averageVlaue += loggerPar.AverageTemDSC + Public.Sensor1Unit;
            }
            if (loggerPar.AverageHumiValue == Public.UnsedUpperSensor2(loggerPar) || loggerPar.AverageHumiValue == Public.UnsedLowerSensor2(loggerPar) || !loggerPar.Sensor2AlarmAviable)
            {
                averageVlaue += string.Empty;
            }
            else if (loggerPar.ModelValue == 53256 && loggerPar.SensorTypeTempDesc == T._("内置"))
            {
                averageVlaue += string.Empty;
            }
            else
            {
                averageVlaue += " / " + loggerPar.AverageHumiDSC + (loggerPar.AverageHumiDSC == Default.NotApplicable ? string.Empty : Public.Sensor2Unit);
            }
            sbTextContent.Append("\r\n" + formateParStr(T._("平均值"), averageVlaue));

            string mktValue = string.Empty;
            // MKT has only a first-sensor part, checked against the same unused limits.
            if (loggerPar.MKTValue == Public.UnsedUpperSensor1(loggerPar) || loggerPar.MKTValue == Public.UnsedLowerSensor1(loggerPar))
            {
                mktValue += Consts.Default.NotApplicable;
            }
            else
            {
                mktValue += loggerPar.MKTDSC + Public.Sensor1Unit;
            }

            sbTextContent.Append("\r\n" + formateParStr(T._("平均动力学温度(MKT)"), mktValue));
            sbTextContent.Append("\r\n" + formateParStr(T._("持续时间"), loggerPar.ElapsedTimeDesc));
            sbTextContent.Append("\r\n" + formateParStr(T._("数据点数"), loggerPar.RecordsNumberActual.ToString()));
            // Both first-alarm lines are always written, even when the second sensor is disabled
            // or the model is 53256 with the "内置" sensor type.
            sbTextContent.Append("\r\n" + formateParStr(T._("首次报警") + "(" + Consts.Public.Sensor1Name + ")", loggerPar.FirstTiggeredTempDSC));
            sbTextContent.Append("\r\n" + formateParStr(T._("首次报警") + "(" + Consts.Public.Sensor2Name + ")", loggerPar.FirstTiggeredHumiDSC));

            // sbAlarm is reused for each alarm line and cleared after it is appended, so no line
            // carries text from the one before.
            StringBuilder sbAlarm = new StringBuilder();
            // Alarm lines appear only for alarm modes 1 and 2, in the order upper 3, upper 2,
            // upper 1, lower 1, lower 2. Each line holds the label, then either NotApplicable or
            // five fields. Those fields are the threshold with Default.OneDecimalPoint and the
            // unit, delay, total time, event count and status, separated by four spaces.
            if (loggerPar.AlarmModeTempValue == 1 || loggerPar.AlarmModeTempValue == 2)
            {
                // Each level is tested against the unused limit for its direction. An unused level
                // prints NotApplicable in place of its five fields.
                if (loggerPar.UpperLimitTempValue[2] == Public.UnsedUpperSensor1(loggerPar))
                {
                    sbAlarm.Append(T._("高于3:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(Consts.Default.NotApplicable);
                }
                else
                {
                    sbAlarm.Append(T._("高于3:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(loggerPar.UpperLimitTempValue[2].ToString(Default.OneDecimalPoint) + Public.Sensor1Unit + "    ");
                    sbAlarm.Append(loggerPar.AlarmDelayUpperTempDesc[2] + "    ");
                    sbAlarm.Append(loggerPar.TotalTimeUpTempDesc[2] + "    ");
                    sbAlarm.Append(loggerPar.AlarmEventUpTemp[2] + "    ");
                    sbAlarm.Append(loggerPar.AlarmStatusUpTempDesc[2]);
                }
                sbTextContent.Append("\r\n" + sbAlarm);
                sbAlarm.Clear();

                if (loggerPar.UpperLimitTempValue[1] == Public.UnsedUpperSensor1(loggerPar))
                {
                    sbAlarm.Append(T._("高于2:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(Consts.Default.NotApplicable);
                }
                else
                {
                    sbAlarm.Append(T._("高于2:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(loggerPar.UpperLimitTempValue[1].ToString(Default.OneDecimalPoint) + Public.Sensor1Unit + "    ");
                    sbAlarm.Append(loggerPar.AlarmDelayUpperTempDesc[1] + "    ");
                    sbAlarm.Append(loggerPar.TotalTimeUpTempDesc[1] + "    ");
                    sbAlarm.Append(loggerPar.AlarmEventUpTemp[1] + "    ");
                    sbAlarm.Append(loggerPar.AlarmStatusUpTempDesc[1]);
                }
                sbTextContent.Append("\r\n" + sbAlarm);
                sbAlarm.Clear();

                if (loggerPar.UpperLimitTempValue[0] == Public.UnsedUpperSensor1(loggerPar))
                {
                    sbAlarm.Append(T._("高于1:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(Consts.Default.NotApplicable);
                }
                else
                {
                    sbAlarm.Append(T._("高于1:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(loggerPar.UpperLimitTempValue[0].ToString(Default.OneDecimalPoint) + Public.Sensor1Unit + "    ");
                    sbAlarm.Append(loggerPar.AlarmDelayUpperTempDesc[0] + "    ");
                    sbAlarm.Append(loggerPar.TotalTimeUpTempDesc[0] + "    ");
                    sbAlarm.Append(loggerPar.AlarmEventUpTemp[0] + "    ");
                    sbAlarm.Append(loggerPar.AlarmStatusUpTempDesc[0]);
                }
                sbTextContent.Append("\r\n" + sbAlarm);
                sbAlarm.Clear();

                if (loggerPar.LowerLimitTempValue[0] == Public.UnsedLowerSensor1(loggerPar))
                {
                    sbAlarm.Append(T._("低于1:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(Consts.Default.NotApplicable);
                }
                else
                {
                    sbAlarm.Append(T._("低于1:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(loggerPar.LowerLimitTempValue[0].ToString(Default.OneDecimalPoint) + Public.Sensor1Unit + "    ");
                    sbAlarm.Append(loggerPar.AlarmDelayLowerTempDesc[0] + "    ");
                    sbAlarm.Append(loggerPar.TotalTimeDownTempDesc[0] + "    ");
                    sbAlarm.Append(loggerPar.AlarmEventDownTemp[0] + "    ");
                    sbAlarm.Append(loggerPar.AlarmStatusDownTempDesc[0]);
                }
                sbTextContent.Append("\r\n" + sbAlarm);
                sbAlarm.Clear();

                if (loggerPar.LowerLimitTempValue[1] == Public.UnsedLowerSensor1(loggerPar))
                {
                    sbAlarm.Append(T._("低于2:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(Consts.Default.NotApplicable);
                }
                else
                {
                    sbAlarm.Append(T._("低于2:") + "(" + Consts.Public.Sensor1Name + ")    ");
                    sbAlarm.Append(loggerPar.LowerLimitTempValue[1].ToString(Default.OneDecimalPoint) + Public.Sensor1Unit + "    ");
                    sbAlarm.Append(loggerPar.AlarmDelayLowerTempDesc[1] + "    ");
                    sbAlarm.Append(loggerPar.TotalTimeDownTempDesc[1] + "    ");
                    sbAlarm.Append(loggerPar.AlarmEventDownTemp[1] + "    ");
                    sbAlarm.Append(loggerPar.AlarmStatusDownTempDesc[1]);
                }
                sbTextContent.Append("\r\n" + sbAlarm);
                sbAlarm.Clear();

                // The second sensor gets only level 1 in each direction, and only under the same
                // model and sensor-type condition as its data column.
                if (loggerPar.Sensor2AlarmAviable)//  有湿度
                {
                    if (loggerPar.ModelValue != 53256 || loggerPar.SensorTypeTempDesc != T._("内置"))
                    {
                        if (loggerPar.UpperLimitHumiValue[0] == Public.UnsedUpperSensor2(loggerPar))
                        {
                            sbAlarm.Append(T._("高于1:") + "(" + Consts.Public.Sensor2Name + ")    ");
                            sbAlarm.Append(Consts.Default.NotApplicable);
                        }
                        else
                        {
                            sbAlarm.Append(T._("高于1:") + "(" + Consts.Public.Sensor2Name + ")    ");
                            sbAlarm.Append(loggerPar.UpperLimitHumiValue[0].ToString(Default.OneDecimalPoint) + Public.Sensor2Unit + "    ");
                            sbAlarm.Append(loggerPar.AlarmDelayUpperHumiDesc[0] + "    ");
                            sbAlarm.Append(loggerPar.TotalTimeUpHumiDesc[0] + "    ");
                            sbAlarm.Append(loggerPar.AlarmEventUpHumi[0] + "    ");
                            sbAlarm.Append(loggerPar.AlarmStatusUpHumiDesc[0]);
                        }
                        sbTextContent.Append("\r\n" + sbAlarm);
                        sbAlarm.Clear();

                        if (loggerPar.LowerLimitHumiValue[0] == Public.UnsedLowerSensor2(loggerPar))
                        {
                            sbAlarm.Append(T._("低于1:") + "(" + Consts.Public.Sensor2Name + ")    ");
                            sbAlarm.Append(Consts.Default.NotApplicable);
                        }
                        else
                        {
                            sbAlarm.Append(T._("低于1:") + "(" + Consts.Public.Sensor2Name + ")    ");
                            sbAlarm.Append(loggerPar.LowerLimitHumiValue[0].ToString(Default.OneDecimalPoint) + Public.Sensor2Unit + "    ");
                            sbAlarm.Append(loggerPar.AlarmDelayLowerHumiDesc[0] + "    ");
                            sbAlarm.Append(loggerPar.TotalTimeDownHumiDesc[0] + "    ");
                            sbAlarm.Append(loggerPar.AlarmEventDwonHumi[0] + "    ");
                            sbAlarm.Append(loggerPar.AlarmStatusDownHumiDesc[0]);
                        }
                        sbTextContent.Append("\r\n" + sbAlarm);
                        sbAlarm.Clear();
                    }
                }
            }
            #endregion
            // These two breaks end the last header line and leave one blank line before the table
            // heading.
            sbTextContent.Append("\r\n");
            sbTextContent.Append("\r\n");
            // The heading widths depend on the language code and, in some branches, on IsWin10.
            // For example, in "zh" without a second sensor, the time label is padded to 20 on
            // version 10 and to 16 otherwise. The data rows below use fixed widths whatever the
            // heading.
            switch (T.CurrLang)
            {
                case "zh":

                    if (loggerPar.Sensor2AlarmAviable)//  有湿度
                    {
                        if (loggerPar.ModelValue == 53256 && loggerPar.SensorTypeTempDesc == T._("内置"))
                        {
                            sbTextContent.Append(T._("序号").PadLeft(10, ' ') + T._("时间").PadLeft(IsWin10 ? 20 : 16, ' ')
                            + T._("温度").PadLeft(IsWin10 ? 17 : 8, ' ') + Consts.Public.Sensor1Unit + "\r\n");
                        }
                        else
                        {
                            sbTextContent.Append(T._("序号").PadLeft(10, ' ') + T._("时间").PadLeft(IsWin10 ? 20 : 16, ' ')
                         + T._("温度").PadLeft(17, ' ') + Consts.Public.Sensor1Unit + T._("湿度").PadLeft(10, ' ') + Consts.Public.Sensor2Unit + "\r\n");
                        }
                    }
                    else
                    {
                        sbTextContent.Append(T._("序号").PadLeft(10, ' ') + T._("时间").PadLeft(IsWin10 ? 20 : 16, ' ')
                            + T._("温度").PadLeft(IsWin10 ? 20 : 16, ' ') + Consts.Public.Sensor1Unit + "\r\n");
                    }
                    break;
                default:
                    if (loggerPar.Sensor2AlarmAviable)//  有湿度
                    {
                        if (loggerPar.ModelValue == 53256 && loggerPar.SensorTypeTempDesc == T._("内置"))
                        {
                            sbTextContent.Append(T._("序号").PadLeft(10, ' ') + T._("时间").PadLeft(25, ' ')
                        + T._("温度").PadLeft(IsWin10 ? 18 : 16, ' ') + Consts.Public.Sensor1Unit + "\r\n");
                        }
                        else
                        {
                            sbTextContent.Append(T._("序号").PadLeft(10, ' ') + T._("时间").PadLeft(25, ' ')
                         + T._("温度").PadLeft(18, ' ') + Consts.Public.Sensor1Unit + T._("湿度").PadLeft(10, ' ') + Consts.Public.Sensor2Unit + "\r\n");
                        }
                    }
                    else
                    {
                        sbTextContent.Append(T._("序号").PadLeft(10, ' ') + T._("时间").PadLeft(IsWin10 ? 25 : 26, ' ')
                            + T._("温度").PadLeft(IsWin10 ? 18 : 16, ' ') + Consts.Public.Sensor1Unit + "\r\n");
                    }
                    break;
            }

            // Each data line has Id right-aligned in 10 characters and Time in 30. Time uses the
            // value's default ToString, not Default.DateTimeFormat, so its text follows the
            // current culture if the value is a DateTime.
            foreach (DataRow dataRow in loggerPar.RecordDT.Rows)
            {
                sbTextContent.Append(dataRow[Consts.HeadData.Id.ToString()].ToString().PadLeft(10, ' '));
                sbTextContent.Append(dataRow[Consts.HeadData.Time.ToString()].ToString().PadLeft(30, ' '));
                string dataValue = string.Empty;
                // A DBNull, error or USB (-1001) value prints "NC". A -1002 value is printed as a
                // rounded number here.
                if (dataRow[Consts.HeadData.Value1.ToString()] is DBNull)
                {
                    dataValue = T._("NC");
                }
                else if ((float)dataRow[Consts.HeadData.Value1.ToString()] == Consts.Default.ErrorValueSoftware ||
                    (float)dataRow[Consts.HeadData.Value1.ToString()] == -1001)
                {
                    dataValue = T._("NC");
                }
                else
                {
                    dataValue = Math.Round(Convert.ToSingle(dataRow[Consts.HeadData.Value1.ToString()]), 1).ToString();
                }
                sbTextContent.Append(dataValue.PadLeft(10, ' '));
                // Value2 is right-aligned in 17 characters under the same condition as its heading
                // column. Its DBNull, error and -1001 values print NC, just as Value1's do.
                if (loggerPar.Sensor2AlarmAviable)
                {
                    if (loggerPar.ModelValue != 53256 || loggerPar.SensorTypeTempDesc != T._("内置"))
                    {
                        if (dataRow["Value2"] is DBNull)
                        {
                            dataValue = T._("NC");
                        }
                        else if ((float)dataRow["Value2"] == Consts.Default.ErrorValueSoftware || (float)dataRow["Value2"] == -1001)
                        {
                            dataValue = T._("NC");
                        }
                        else
                        {
                            dataValue = Math.Round(Convert.ToSingle(dataRow["Value2"]), 1).ToString();
                        }
                        sbTextContent.Append(dataValue.PadLeft(17, ' '));
                    }
                }
                sbTextContent.Append("\r\n");
            }
            // The string is returned without a trailing blank line beyond the last row's "\r\n".
            // Callers choose the encoding when they write it.
            return sbTextContent.ToString();
        }

        #endregion


        #endregion
        #endregion
    }

}
