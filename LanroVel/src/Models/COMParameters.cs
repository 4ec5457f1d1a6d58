/*
 * Holds the settings and run statistics for a family of recording devices, adapting the shared
 * Parameters base to per-model rules. Assigning ModelValue configures everything else: it fills in
 * record size, capacity, protocol version, measuring range and which options are available, and
 * later getters such as ParByteLen and the TotalTime descriptions branch on the protocol it chose.
 * Most other members convert between stored numeric codes and the translated texts shown in option
 * lists, and each Set method maps a chosen text back to its code. Changing the sensor type or
 * temperature unit calls ModifyParameterRang, which recomputes the calibration and alarm ranges
 * that AlarmLegitimacyTemp and CalculateParameters then read. CalculateParameters walks the rows
 * of RecordDT and writes extremes, averages, mean kinetic temperature, in-limit time and alarm
 * counts back into the object.
 */
using System;
using System.Collections.Generic;

namespace LanroVel.Models
{
    /// <summary>
    /// Per-model settings holder. A model only becomes usable after ModelValue is assigned, because
    /// that setter is where capacity, record length and most option flags are filled in.
    /// </summary>
    [Serializable]
    public class COMParameters : Parameters
    {
        private string modelDesc;
        private string sensorTypeDesc;
        private string timeZoneDesc;

        /// <summary>
        /// Only the stop-button option starts out available, and ProtocolVersion starts at 32.
        /// Everything model-specific stays at these defaults until ModelValue is set.
        /// </summary>
        public COMParameters()
        {
            ButtonStopAllowAvailable = true;
            StartModelAvailable = false;
            RepeatedlyStartAvailable = false;
            PauseAllowAvailable = false;
            TimeZoneAvailable = false;
            TravelNumAvailable = false;
            MKTAvailable = false;
            StopModeActualAvailable = false;
            StopModeSetAvailable = false;
            ProtocolVersion = 32;
        }
        #region 属性
        /// <summary>
        /// Only the setter is overridden, so reads go to the base. Each case writes a full profile
        /// for one model code, then stores the code and its display name in the base. A code that
        /// is not listed matches no case, so nothing changes, not even the stored ModelValue, and
        /// the previous profile stays in effect. The cases differ in RecordLength (2 for 39, 40 and
        /// 50, and 4 elsewhere), in capacity (8000, 16000 or 32000), in protocol (32 or 48) and in
        /// which options are on.
        /// </summary>
        public override int ModelValue
        {
            set
            {
                switch (value)
                {
                    // Codes 39 and 40 share a single-sensor profile with 2-byte records; 40
                    // differs only in turning the key tone and alarm tone on. Cases up to 50 never
                    // assign SensorSetAvailable, so it keeps whatever an earlier protocol-48 case
                    // or the base left there.
                    case 39:
                        DeviceWorkMode = 2;
                        RecordLength = 2;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 1;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = false;
                        this.RegulateHAvailable = false;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = false;
                        this.AlarmToneAllowAvailable = false;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 39;
                        base.ModelDesc = "RC-4";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 40:
                        DeviceWorkMode = 2;
                        RecordLength = 2;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 1;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = false;
                        this.RegulateHAvailable = false;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = true;
                        this.AlarmToneAllowAvailable = true;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 40;
                        base.ModelDesc = "RC-4";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    // Codes 41 to 46 use 4-byte records and SensorNumberValue 0, with the
                    // second-channel alarm and humidity regulation turned on. Their capacity
                    // alternates: 8000 for the odd codes and 16000 for the even ones.
                    case 41:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 8000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = true;
                        this.RegulateHAvailable = true;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = true;
                        this.AlarmToneAllowAvailable = true;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 41;
                        base.ModelDesc = "RC-4HA";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 42:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = true;
                        this.RegulateHAvailable = true;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = true;
                        this.AlarmToneAllowAvailable = true;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 42;
                        base.ModelDesc = "RC-4HC";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 43:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 8000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = true;
                        this.RegulateHAvailable = true;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = true;
                        this.AlarmToneAllowAvailable = true;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 43;
                        base.ModelDesc = "RC-4HD";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 44:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = true;
                        this.RegulateHAvailable = true;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = true;
                        this.AlarmToneAllowAvailable = true;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 44;
                        base.ModelDesc = "RC-4HE";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 45:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 8000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = true;
                        this.RegulateHAvailable = true;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = true;
                        this.AlarmToneAllowAvailable = true;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 45;
                        base.ModelDesc = "EC-4A";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 46:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 100;
                        UploadSpeed = 300;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = true;
                        this.RegulateHAvailable = true;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = true;
                        this.AlarmToneAllowAvailable = true;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 46;
                        base.ModelDesc = "EC-4C";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    // Code 50 is the only profile with 500-record packets and an upload speed of
                    // 500. It also has a narrower measuring range of -30 to 70, one sensor and a
                    // capacity of 32000.
                    case 50:
                        DeviceWorkMode = 2;
                        RecordLength = 2;
                        PacketRecordNumber = 500;
                        UploadSpeed = 500;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 1;
                        base.DevicerCapacityMax = 32000;
                        base.AllowCycleAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.Sensor2AlarmAviable = false;
                        this.RegulateHAvailable = false;
                        this.IntervalShortenedAvailable = false;
                        this.KeyToneAllowAvailable = false;
                        this.AlarmToneAllowAvailable = false;
                        this.AlarmToneInervalAvailable = false;
                        this.DispalyTimeAvailable = false;
                        this.StroageModelAvailable = false;
                        base.ModelValue = 50;
                        base.ModelDesc = "RC-5";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 32;
                        MeasureRangeTempUpperC = 70;
                        MeasureRangeTempLowerC = -30;
                        break;
                    // Codes 61, 62, 63 and 80 share the protocol-48 profile with every option on,
                    // including cyclic storage and sensor-type setting; 80 differs only by its
                    // 32000 capacity. Because ProtocolVersion becomes 48 here, the TotalTime and
                    // ReasonableTime descriptions later report not-applicable for these models.
                    case 61:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 200;
                        UploadSpeed = 800;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = true;//可以以环回存储方式进行记录
                        this.DispalyTimeAvailable = true;//显示时间
                        this.Sensor2AlarmAviable = true;//是否支持第2个传感器
                        this.RegulateHAvailable = true;   //修正hi，lo
                        this.IntervalShortenedAvailable = true;//采样间隔小于30秒
                        this.KeyToneAllowAvailable = true; //按键
                        this.AlarmToneAllowAvailable = true;//报警音
                        this.AlarmToneInervalAvailable = true;//报警音间隔
                        this.DispalyTimeAvailable = true;//显示设置
                        this.StroageModelAvailable = true;//存储方式
                        SensorSetAvailable = true;//传感器类型等的设置
                        base.ModelValue = 61;
                        base.ModelDesc = "RC-61";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 48;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 63:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 200;
                        UploadSpeed = 800;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = true;//可以以环回存储方式进行记录
                        this.DispalyTimeAvailable = true;//显示时间
                        this.Sensor2AlarmAviable = true;//是否支持第2个传感器
                        this.RegulateHAvailable = true;   //修正hi，lo
                        this.IntervalShortenedAvailable = true;//采样间隔小于30秒
                        this.KeyToneAllowAvailable = true; //按键
                        this.AlarmToneAllowAvailable = true;//报警音
                        this.AlarmToneInervalAvailable = true;//报警音间隔
                        this.DispalyTimeAvailable = true;//显示设置
                        this.StroageModelAvailable = true;//存储方式
                        SensorSetAvailable = true;//传感器类型等的设置
                        base.ModelValue = 63;
                        base.ModelDesc = "RC-61G";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 48;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 62:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 200;
                        UploadSpeed = 800;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = true;//可以以环回存储方式进行记录
                        this.DispalyTimeAvailable = true;//显示时间
                        this.Sensor2AlarmAviable = true;//是否支持第2个传感器
                        this.RegulateHAvailable = true;   //修正hi，lo
                        this.IntervalShortenedAvailable = true;//采样间隔小于30秒
                        this.KeyToneAllowAvailable = true; //按键
                        this.AlarmToneAllowAvailable = true;//报警音
                        this.AlarmToneInervalAvailable = true;//报警音间隔
                        this.DispalyTimeAvailable = true;//显示设置
                        this.StroageModelAvailable = true;//存储方式
                        SensorSetAvailable = true;//传感器类型等的设置
                        base.ModelValue = 62;
                        base.ModelDesc = "GSP-6";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 48;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    case 80:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 200;
                        UploadSpeed = 800;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 0;
                        base.DevicerCapacityMax = 32000;
                        base.AllowCycleAvailable = true;//可以以环回存储方式进行记录
                        this.DispalyTimeAvailable = true;//显示时间
                        this.Sensor2AlarmAviable = true;//是否支持第2个传感器
                        this.RegulateHAvailable = true;   //修正hi，lo
                        this.IntervalShortenedAvailable = true;//采样间隔小于30秒
                        this.KeyToneAllowAvailable = true; //按键
                        this.AlarmToneAllowAvailable = true;//报警音
                        this.AlarmToneInervalAvailable = true;//报警音间隔
                        this.DispalyTimeAvailable = true;//显示设置
                        this.StroageModelAvailable = true;//存储方式
                        SensorSetAvailable = true;//传感器类型等的设置
                        base.ModelValue = 80;
                        base.ModelDesc = "GSP-8";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 48;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                    // Code 65 also uses protocol 48 but is single-sensor: the second channel,
                    // humidity regulation and sensor-type setting are off. ModifyParameterRang
                    // therefore takes its single-channel branch, with a temperature alarm range
                    // that ends at 85 °C or 185 °F.
                    case 65:
                        DeviceWorkMode = 2;
                        RecordLength = 4;
                        PacketRecordNumber = 200;
                        UploadSpeed = 800;
                        DeviceProtocolMode = 1;
                        base.SensorNumberValue = 1;
                        base.DevicerCapacityMax = 16000;
                        base.AllowCycleAvailable = true;//可以以环回存储方式进行记录
                        this.DispalyTimeAvailable = true;//显示时间
                        this.Sensor2AlarmAviable = false;//是否支持第2个传感器
                        this.RegulateHAvailable = false;   //修正hi，lo
                        this.IntervalShortenedAvailable = true;//采样间隔小于30秒
                        this.KeyToneAllowAvailable = true; //按键
                        this.AlarmToneAllowAvailable = true;//报警音
                        this.AlarmToneInervalAvailable = true;//报警音间隔
                        this.DispalyTimeAvailable = true;//显示设置
                        this.StroageModelAvailable = true;//存储方式
                        SensorSetAvailable = false;//传感器类型等的设置
                        base.ModelValue = 65;
                        base.ModelDesc = "Medi-Log™ II";
                        base.IsCompatible = true;
                        base.shadowAvailable = false;
                        ProtocolVersion = 48;
                        MeasureRangeTempUpperC = 85;
                        MeasureRangeTempLowerC = -40;
                        break;
                }
            }
        }
        /// <summary>
        /// Firmware is stored in tenths: a value of 23 is shown as V2.3, and a whole number such as
        /// 20 still keeps one decimal, V2.0.
        /// </summary>
        public override string FirmwareVersionDesc
        {
            get
            {
                return "V" + (this.FirmwareVersionValue / 10.0).ToString("0.0");
            }
        }
        /// <summary>
        /// Checks a serial against the current model and stores it in SerialNum only on success;
        /// every rejection returns false and leaves SerialNum unchanged. ModelValue must be set
        /// first, because both the expected length and the prefix depend on it, and an unknown
        /// model is always rejected. Code 65 expects 14 characters and every other model expects
        /// 12.
        /// </summary>
        public override bool SetSerialNum(string serial)
        {
            int i = 0;
            int maxaddress = 10000;
            int minaddress = 1;
            if (ModelValue == 65)
            {
                if (serial.Length != 14) return false;
            }
            else
            {
                if (serial.Length != 12) return false;
            }
            // Each known model has its own fixed three-character prefix, except that codes 39 and
            // 40 accept the same one. The length check above guarantees that the Substring calls
            // here stay inside the string.
            switch (this.ModelValue)
            {
                case 39:
                case 40:
                    if (serial.Substring(0, 3) != "EF5") return false;
                    break;
                case 41:
                    if (serial.Substring(0, 3) != "EF6") return false;
                    break;
                case 42:
                    if (serial.Substring(0, 3) != "EF7") return false;
                    break;
                case 43:
                    if (serial.Substring(0, 3) != "EFA") return false;
                    break;
                case 44:
                    if (serial.Substring(0, 3) != "EFB") return false;
                    break;
                case 45:
                    if (serial.Substring(0, 3) != "EFC") return false;
                    break;
                case 46:
                    if (serial.Substring(0, 3) != "EFD") return false;
                    break;
                case 50:
                    if (serial.Substring(0, 3) != "EFE") return false;
                    break;
                case 61:
                    if (serial.Substring(0, 3) != "EFF") return false;
                    break;
                case 63:
                    if (serial.Substring(0, 3) != "EMP") return false;
                    break;
                case 62:
                    if (serial.Substring(0, 3) != "EFG") return false;
                    break;
                case 80:
                    if (serial.Substring(0, 3) != "EMK") return false;
                    break;
                // Code 65 uses its own layout: two fixed four-character groups, each ending in a
                // space, followed by six characters that must parse as a number from 1 to 10000.
                // For example, a final group of 000250 parses to 250 and passes, while 000000 or
                // 010001 fails. This case returns directly and never reaches the digit loops
                // below.
                case 65:
                    if (serial.Substring(0, 4) != "HLP ") return false;
                    if (serial.Substring(4, 4) != "ML2 ") return false;
                    if (!int.TryParse(serial.Substring(8, 6), out i)) return false;
                    if (i < minaddress || i > maxaddress) return false;
                    SerialNum = serial;
                    return true;
                default:
                    return false;
            }
            // For the 12-character models, positions 3 and 4 and positions 6 through 11 must each
            // parse as a single digit; position 5, between them, is not checked. Only whether each
            // parse succeeds matters, and the parsed value is discarded.
            for (int j = 3; j <= 4; j++)
            {
                if (!int.TryParse(serial.Substring(j, 1), out i)) return false;
            }
            for (int j = 6; j < 12; j++)
            {
                if (!int.TryParse(serial.Substring(j, 1), out i)) return false;
            }
            if (this.ModelValue == 65)
            {
                if (!int.TryParse(serial.Substring(6, 6), out i)) return false;
                if (i < minaddress || i > maxaddress) return false;
            }
            SerialNum = serial;
            return true;
        }
        /// <summary>
        /// Every read first stores 1 in the base property, so any value assigned earlier is
        /// replaced by 1 the next time this getter runs.
        /// </summary>
        public override int AlarmModeTempValue
        {
            get
            {
                base.AlarmModeTempValue = 1;//强制采用小于等于模式触发报警
                return base.AlarmModeTempValue;
            }
        }
        /// <summary>
        /// Compares the device clock with the local clock in both directions. A device 3 minutes
        /// ahead or 3 minutes behind reports an error, while one 90 seconds off does not. Any
        /// exception while computing the difference is also reported as an error.
        /// </summary>
        public bool ClockError
        {
            get
            {
                try
                {
                    TimeSpan ts = DateTime.Now - this.DeviceTime;
                    return Math.Abs(ts.TotalMinutes) > 2;
                }
                catch
                {
                    return true;
                }
            }
        }
        //记录间隔
        public override int IntervalValue
        {
            // Values below 10 are raised to 10 and written back to the base, so a stored 5 reads
            // as 10 and stays 10 afterwards. The setter stores any value unchanged, so this floor
            // is applied only when the value is read.
            get
            {
                if (base.IntervalValue < 10)
                {
                    base.IntervalValue = 10;
                }
                return base.IntervalValue;
            }
            set
            {
                base.IntervalValue = value;
            }
        }
        /// <summary>
        /// Splits the stored interval in seconds into hours, minutes and seconds without zero
        /// padding, so 3725 gives 1:2:5. It reads the base value directly, so the 10-second floor
        /// from IntervalValue appears here only after that getter has run.
        /// </summary>
        public override string IntervalDesc
        {
            get
            {
                string h = (base.IntervalValue / 3600).ToString();
                string m = (base.IntervalValue % 3600 / 60).ToString();
                string s = (base.IntervalValue % 3600 % 60).ToString();
                return h + ":" + m + ":" + s;
            }
        }
        /// <summary>
        /// Estimates how long the device can record before it is full: the interval times the
        /// maximum capacity, split into days, hours, minutes and seconds. For 60 seconds and 16000
        /// records the total is 960000 s, which gives 11 days, 2 hours, 40 minutes and 0 seconds. A
        /// new dictionary is built on each read.
        /// </summary>
        public override Dictionary<string, int> TotalTimeDesc
        {
            get
            {
                Dictionary<string, int> ActualTimeSpanFullValue = new Dictionary<string, int>();
                int totalSeconds = base.IntervalValue * base.DevicerCapacityMax;
                Int32 day = totalSeconds / 60 / 60 / 24;
                Int32 hour = (totalSeconds % (24 * 60 * 60)) / 60 / 60;
                Int32 min = (totalSeconds % (60 * 60)) / 60;
                Int32 second = (totalSeconds % (60 * 60)) % 60;
                ActualTimeSpanFullValue.Add("day", day);
                ActualTimeSpanFullValue.Add("hour", hour);
                ActualTimeSpanFullValue.Add("min", min);
                ActualTimeSpanFullValue.Add("second", second);
                return ActualTimeSpanFullValue;
            }
        }
        /// <summary>
        /// Refills the base description array from the matching value array on every read, one
        /// entry per slot. Protocol-48 models get the not-applicable text in every slot; other
        /// models get the seconds count formatted by TimeToString. The loop runs to the length of
        /// the value array, so the base description array must be at least as long. The next three
        /// properties follow the same pattern.
        /// </summary>
        public override string[] TotalTimeUpTempDesc
        {
            get
            {
                for (int i = 0; i < TotalTimeUpTempValue.Length; i++)
                {
                    if (this.ProtocolVersion == 48)
                    {
                        base.TotalTimeUpTempDesc[i] = LanroVel.Consts.Default.NotApplicable;
                    }
                    else
                    {
                        base.TotalTimeUpTempDesc[i] = LanroVel.Consts.Public.TimeToString(TotalTimeUpTempValue[i], false);
                    }
                }
                return base.TotalTimeUpTempDesc;
            }
        }
        /// <summary>
        /// Same pattern, driven by the seconds spent below the lower temperature limit.
        /// </summary>
        public override string[] TotalTimeDownTempDesc
        {
            get
            {
                for (int i = 0; i < TotalTimeDownTempValue.Length; i++)
                {
                    if (this.ProtocolVersion == 48)
                    {
                        base.TotalTimeDownTempDesc[i] = LanroVel.Consts.Default.NotApplicable;
                    }
                    else
                    {
                        base.TotalTimeDownTempDesc[i] = LanroVel.Consts.Public.TimeToString(TotalTimeDownTempValue[i], false);
                    }
                }
                return base.TotalTimeDownTempDesc;
            }
        }
        /// <summary>
        /// Same pattern for the humidity channel, above the upper limit.
        /// </summary>
        public override string[] TotalTimeUpHumiDesc
        {
            get
            {
                for (int i = 0; i < TotalTimeUpHumiValue.Length; i++)
                {
                    if (this.ProtocolVersion == 48)
                    {
                        base.TotalTimeUpHumiDesc[i] = LanroVel.Consts.Default.NotApplicable;
                    }
                    else
                    {
                        base.TotalTimeUpHumiDesc[i] = LanroVel.Consts.Public.TimeToString(TotalTimeUpHumiValue[i], false);
                    }
                }
                return base.TotalTimeUpHumiDesc;
            }
        }
        /// <summary>
        /// Same pattern for humidity below the lower limit.
        /// </summary>
        public override string[] TotalTimeDownHumiDesc
        {
            get
            {
                for (int i = 0; i < TotalTimeDownHumiValue.Length; i++)
                {
                    if (this.ProtocolVersion == 48)
                    {
                        base.TotalTimeDownHumiDesc[i] = LanroVel.Consts.Default.NotApplicable;
                    }
                    else
                    {
                        base.TotalTimeDownHumiDesc[i] = LanroVel.Consts.Public.TimeToString(TotalTimeDownHumiValue[i], false);
                    }
                }
                return base.TotalTimeDownHumiDesc;
            }
        }
        /// <summary>
        /// Formats the in-limit seconds that CalculateParameters computes as in-limit rows times
        /// the interval. For protocol 48 the not-applicable text is used instead, and the text is
        /// stored in the base before it is returned.
        /// </summary>
        public override string ReasonableTimeTempDSC
        {
            get
            {
                if (this.ProtocolVersion == 48)
                {
                    base.ReasonableTimeTempDSC = LanroVel.Consts.Default.NotApplicable;
                }
                else
                {
                    base.ReasonableTimeTempDSC = LanroVel.Consts.Public.TimeToString(ReasonableTimeTempValue, false);
                }
                return base.ReasonableTimeTempDSC;
            }
        }
        /// <summary>
        /// Humidity counterpart of the property above. When the second channel is off,
        /// CalculateParameters counts every row that did not throw as in limit, so for
        /// single-channel models outside protocol 48 this shows the full in-limit time.
        /// </summary>
        public override string ReasonableTimeHumiDSC
        {
            get
            {
                if (this.ProtocolVersion == 48)
                {
                    base.ReasonableTimeHumiDSC = LanroVel.Consts.Default.NotApplicable;
                }
                else
                {
                    base.ReasonableTimeHumiDSC = LanroVel.Consts.Public.TimeToString(ReasonableTimeHumiValue, false);
                }
                return base.ReasonableTimeHumiDSC;
            }
        }
        /// <summary>
        /// Each slot shows the alarm text when its status value is exactly 1 and the normal text
        /// for any other value, including 0. CalculateParameters sets only slot 0, so later slots
        /// show whatever codes they already held.
        /// </summary>
        public override string[] AlarmStatusUpTempDesc
        {
            get
            {
                for (int i = 0; i < AlarmStatusUpTempValue.Length; i++)
                {
                    if (AlarmStatusUpTempValue[i] == 1)
                    {
                        base.AlarmStatusUpTempDesc[i] = T._("报警");
                    }
                    else
                    {
                        base.AlarmStatusUpTempDesc[i] = T._("正常");
                    }

                }
                return base.AlarmStatusUpTempDesc;
            }
        }
        /// <summary>
        /// Same mapping for the below-limit temperature statuses.
        /// </summary>
        public override string[] AlarmStatusDownTempDesc
        {
            get
            {
                for (int i = 0; i < AlarmStatusDownTempValue.Length; i++)
                {
                    if (AlarmStatusDownTempValue[i] == 1)
                    {
                        base.AlarmStatusDownTempDesc[i] = T._("报警");
                    }
                    else
                    {
                        base.AlarmStatusDownTempDesc[i] = T._("正常");
                    }
                }
                return base.AlarmStatusDownTempDesc;
            }
        }
        /// <summary>
        /// Maps the stored sensor-type code to its translated label. Code 19 reads as the external
        /// temperature-and-humidity label on model 80 and as the single-sensor humidity label on
        /// every other model. Code 49 reads as the external temperature label on model 65 and as
        /// the two-sensor label elsewhere. Codes 21 and 22 have one label each, and any other code
        /// shows N/A.
        /// </summary>
        public override string SensorTypeTempDesc
        {
            get
            {
                switch (base.SensorTypeValue)
                {
                    case 19:
                        if (this.ModelValue == 62 || this.ModelValue == 61 ||this.ModelValue==63)
                        {
                            return T._("温度+湿度(单传感器H)");
                        }
                        else if (this.ModelValue == 80)
                        {
                            return T._("外置温湿度");
                        }
                        else
                        {
                            return T._("温度+湿度(单传感器H)");
                        }
                    case 49:
                        if (this.ModelValue == 65)//Medi-Log™ II
                        {
                            return T._("外置温度");
                        }
                        return T._("温度+湿度(双传感器T+H)");
                    case 21:
                        return T._("双温度(双传感器T+T)");
                    case 22:
                        return T._("内置温度");
                    default:
                        return T._("N/A");
                }
            }
        }
        /// <summary>
        /// Builds the choices a user may pick for the current model: 61, 62 and 63 offer the same
        /// three entries, 80 offers two, 65 offers one, and every other model gets an empty list.
        /// These texts must match the ones SetSensorType compares against, because that method
        /// picks the code by string equality.
        /// </summary>
        public override List<string> SensorTypeTempCollection
        {
            get
            {
                List<string> collection = new List<string>();
                switch (this.ModelValue)
                {
                    case 62:
                        collection.Add(T._("温度+湿度(双传感器T+H)"));
                        collection.Add(T._("双温度(双传感器T+T)"));
                        collection.Add(T._("温度+湿度(单传感器H)"));
                        break;
                    case 80://EMK支持外置温湿度和内置温度
                        collection.Add(T._("外置温湿度"));
                        collection.Add(T._("内置温度"));
                        break;
                    case 61:
                        collection.Add(T._("温度+湿度(双传感器T+H)"));
                        collection.Add(T._("双温度(双传感器T+T)"));
                        collection.Add(T._("温度+湿度(单传感器H)"));
                        break;
                    case 63:
                        collection.Add(T._("温度+湿度(双传感器T+H)"));
                        collection.Add(T._("双温度(双传感器T+T)"));
                        collection.Add(T._("温度+湿度(单传感器H)"));
                        break;
                    case 65://外置温度
                        collection.Add(T._("外置温度"));
                        break;
                }
                return collection;
            }
        }
        /// <summary>
        /// State codes 0 to 3 map to the not-started, started, stopped and delayed-start labels;
        /// any other code gives an empty string.
        /// </summary>
        public override string DeviceStateDesc
        {
            get
            {
                switch (DeviceStateValue)
                {
                    case 0:
                        return T._("未启动");
                    case 1:
                        return T._("启动");
                    case 2:
                        return T._("停止");
                    case 3:
                        return T._("启动延时");
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Only state 2 counts as stopped; a device in delayed start (state 3) does not.
        /// </summary>
        public override bool DeviceStatusStopped
        {
            get
            {
                if (DeviceStateValue == 2) return true;
                return false;
            }
        }
        //湿度
        public override string[] AlarmStatusUpHumiDesc
        {
            // Humidity statuses use the same rule as temperature: exactly 1 means alarm and
            // anything else means normal.
            get
            {
                for (int i = 0; i < AlarmStatusUpHumiValue.Length; i++)
                {
                    if (AlarmStatusUpHumiValue[i] == 1)
                    {
                        base.AlarmStatusUpHumiDesc[i] = T._("报警");
                    }
                    else
                    {
                        base.AlarmStatusUpHumiDesc[i] = T._("正常");
                    }
                }
                return base.AlarmStatusUpHumiDesc;
            }
        }
        public override string[] AlarmStatusDownHumiDesc
        {
            // Same rule for below-limit humidity slots.
            get
            {
                for (int i = 0; i < AlarmStatusDownHumiValue.Length; i++)
                {
                    if (AlarmStatusDownHumiValue[i] == 1)
                    {
                        base.AlarmStatusDownHumiDesc[i] = T._("报警");
                    }
                    else
                    {
                        base.AlarmStatusDownHumiDesc[i] = T._("正常");
                    }
                }
                return base.AlarmStatusDownHumiDesc;
            }
        }
        #endregion
        #region 记录模式 temp:19环回存储;49记满停止
        /// <summary>
        /// Only code 19 means cyclic storage; every other code, not just 49, is shown as
        /// stop-when-full.
        /// </summary>
        public override string StroageModelDesc
        {
            get
            {
                if (StroageModelValue == 19)
                {
                    return T._("循环存储");
                }
                else
                {
                    return T._("记满停止");
                }
            }
        }
        /// <summary>
        /// Lists cyclic storage first. SetStorageModel maps that first text to 19 and anything else
        /// to 49.
        /// </summary>
        public override List<string> StroageModelCollection
        {
            get
            {
                return new List<string> { T._("循环存储"), T._("记满停止") };
            }
        }
        #endregion
        #region 显示时间
        /// <summary>
        /// Code 0 keeps the display always on, and codes 1 to 5 select 15, 20, 30, 45 or 60
        /// seconds. An unknown code reads as 15S, the same text as code 1, so saving the shown
        /// choice back through SetDisplayTime turns it into 1.
        /// </summary>
        public override string DisplayTimeDesc
        {
            get
            {
                switch (DisplayTimeValue)
                {
                    case 0: return T._("常亮");
                    case 1: return "15S";
                    case 2: return "20S";
                    case 3: return "30S";
                    case 4: return "45S";
                    case 5: return "60S";
                    default: return "15S";
                }
            }
        }
        /// <summary>
        /// Inverse of DisplayTimeDesc. The always-on label is compared in its translated form,
        /// while the second values are fixed strings. Any unmatched text stores 1, the 15-second
        /// setting.
        /// </summary>
        public override void SetDisplayTime(string Desc)
        {
            if (Desc == T._("常亮"))
            {
                DisplayTimeValue = 0;
            }
            else if (Desc == "15S")
            {
                DisplayTimeValue = 1;
            }
            else if (Desc == "20S")
            {
                DisplayTimeValue = 2;
            }
            else if (Desc == "30S")
            {
                DisplayTimeValue = 3;
            }
            else if (Desc == "45S")
            {
                DisplayTimeValue = 4;
            }
            else if (Desc == "60S")
            {
                DisplayTimeValue = 5;
            }
            else
                DisplayTimeValue = 1;
        }
        /// <summary>
        /// Lists the choices in code order 0 to 5, so each entry's index equals the code
        /// SetDisplayTime stores for it.
        /// </summary>
        public override List<string> DisplayTimeCollection
        {
            get
            {
                return new List<string> { T._("常亮"), "15S", "20S", "30S", "45S", "60S" };
            }
        }
        #endregion
        #region 延迟启动时间
        /// <summary>
        /// Reads the delay code as two hex digits: the high digit becomes the whole part, and the
        /// low digit only decides between .0 and .5. For example, 48 is 0x30 and gives 3.0, 37 is
        /// 0x25 and gives 2.5, and 26 is 0x1A and gives 1.5, because any nonzero low digit means a
        /// half. Codes above 96 (0x60, shown as 6.0) all return 0.0.
        /// </summary>
        public override string DelayTimeDSC
        {
            get
            {
                if (DelayTimeValue > 96) { return "0.0"; }
                string Hex = DelayTimeValue.ToString("X2");
                string temp1, temp2;
                if (Hex.Length == 1)
                {
                    temp1 = "0";
                    temp2 = Hex.Substring(0, 1);
                }
                else
                {
                    temp1 = Hex.Substring(0, 1);
                    temp2 = Hex.Substring(1, 1);
                }
                if (temp2 == "0")
                {
                    temp2 = "0";
                }
                else
                {
                    temp2 = "5";
                }
                return temp1 + "." + temp2;
            }
        }
        #endregion
        #region 传感器1温度单位 temp:49 oC;19 oF

        /// <summary>
        /// Only code 49 shows Celsius; 19 and any other code show Fahrenheit.
        /// </summary>
        public override string Sensor1TempUnitDesc
        {
            get
            {
                if (SensorTempUnitVAL != 49)
                {
                    return "°F";
                }
                else
                    return "°C";
            }
        }
        /// <summary>
        /// Any text other than the Celsius symbol selects Fahrenheit. The assignment goes through
        /// the overridden SensorTempUnitVAL setter, so it also recomputes the ranges and updates
        /// Sensor1Unit. False is returned only if that chain throws.
        /// </summary>
        public override bool SetTempUnit(string Desc)
        {
            try
            {
                if (Desc == "°C")
                {
                    SensorTempUnitVAL = 49;
                }
                else
                {
                    SensorTempUnitVAL = 19;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads pass straight through to the base; the work is in the setter.
        /// </summary>
        public override int SensorTempUnitVAL
        {
            get
            {
                return base.SensorTempUnitVAL;
            }
            set
            {
                // The base value must be stored before ModifyParameterRang runs, because that
                // method reads base.SensorTempUnitVAL to choose between the Celsius and Fahrenheit
                // ranges.
                base.SensorTempUnitVAL = value;
                ModifyParameterRang();
                // Publishes the unit symbol to Consts.Public.Sensor1Unit, which lives outside this
                // object, so the most recent assignment made through any instance is the one it
                // holds.
                LanroVel.Consts.Public.Sensor1Unit = (value == 49) ? "°C" : "°F";
            }
        }
        /// <summary>
        /// Recomputes calibration and alarm limits from the sensor type and the temperature unit.
        /// The two-channel branches apply only when both Sensor2AlarmAviable and SensorSetAvailable
        /// are true; otherwise the single-channel branch runs, with a temperature alarm ceiling of
        /// 85 °C or 185 °F instead of 90 °C or 194 °F. Each Fahrenheit alarm bound is the Celsius
        /// bound converted (-40 is the same on both scales), and calibration widens from ±5 in 0.1
        /// steps to ±10 in steps of 1. Any exception is swallowed, leaving whatever limits were
        /// already written.
        /// </summary>
        public override void ModifyParameterRang()
        {
            try
            {
                if (Sensor2AlarmAviable == true && this.SensorSetAvailable == true)
                {
                    // With two temperature sensors, the second channel gets the same limits as the
                    // first, and its unit code follows the first sensor's unit, 49 or 19.
                    if (base.SensorTypeValue == 21)//双温度
                    {
                        if (base.SensorTempUnitVAL == 49)
                        {
                            this.RegulateRangeMaxTemp = 5;
                            this.RegulateRangeMinTemp = -5;
                            this.RegulateIncrementTemp = 0.1f;
                            this.AlarmRangeMaxTemp = 90;
                            this.AlarmRangeMinTemp = -40;

                            this.RegulateRangeMaxHumi = 5;
                            this.RegulateRangeMinHumi = -5;
                            this.RegulateIncrementHumi = 0.1f;
                            this.AlarmRangeMaxHumi = 90;
                            this.AlarmRangeMinHumi = -40;
                            base.Sensor2HumiUnitVAL = 49;
                        }
                        else
                        {
                            this.RegulateRangeMaxTemp = 10;
                            this.RegulateRangeMinTemp = -10;
                            this.RegulateIncrementTemp = 1;
                            this.AlarmRangeMaxTemp = 194;
                            this.AlarmRangeMinTemp = -40;

                            this.RegulateRangeMaxHumi = 10;
                            this.RegulateRangeMinHumi = -10;
                            this.RegulateIncrementHumi = 1;
                            this.AlarmRangeMaxHumi = 194;
                            this.AlarmRangeMinHumi = -40;
                            base.Sensor2HumiUnitVAL = 19;
                        }
                    }
                    else if (base.SensorTypeValue == 19 || base.SensorTypeValue == 49)
                    {
                        if (base.SensorTempUnitVAL == 49)
                        {
                            this.RegulateRangeMaxTemp = 5;
                            this.RegulateRangeMinTemp = -5;
                            this.RegulateIncrementTemp = 0.1f;
                            this.AlarmRangeMaxTemp = 90;
                            this.AlarmRangeMinTemp = -40;
                        }
                        else
                        {
                            this.RegulateRangeMaxTemp = 10;
                            this.RegulateRangeMinTemp = -10;
                            this.RegulateIncrementTemp = 1;
                            this.AlarmRangeMaxTemp = 194;
                            this.AlarmRangeMinTemp = -40;
                        }
                        this.RegulateRangeMaxHumi = 20;
                        this.RegulateRangeMinHumi = -20;
                        this.RegulateIncrementHumi = 1;
                        this.AlarmRangeMaxHumi = 100;
                        this.AlarmRangeMinHumi = 0;
                        base.Sensor2HumiUnitVAL = 0;
                    }
                }
                else
                {
                    // Single-channel branch: the humidity limits are still reset to their
                    // defaults, so they have defined values even though the second channel is off.
                    if (base.SensorTempUnitVAL == 49)
                    {
                        this.RegulateRangeMaxTemp = 5;
                        this.RegulateRangeMinTemp = -5;
                        this.RegulateIncrementTemp = 0.1f;
                        this.AlarmRangeMaxTemp = 85;
                        this.AlarmRangeMinTemp = -40;
                    }
                    else
                    {
                        this.RegulateRangeMaxTemp = 10;
                        this.RegulateRangeMinTemp = -10;
                        this.RegulateIncrementTemp = 1;
                        this.AlarmRangeMaxTemp = 185;
                        this.AlarmRangeMinTemp = -40;
                    }
                    this.RegulateRangeMaxHumi = 20;
                    this.RegulateRangeMinHumi = -20;
                    this.RegulateIncrementHumi = 1;
                    this.AlarmRangeMaxHumi = 100;
                    this.AlarmRangeMinHumi = 0;
                    base.Sensor2HumiUnitVAL = 0;
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region 传感器类型: temp:19温度+湿度(单传感器H);21双温度(双传感器T+T);49温度+湿度(双传感器T+H)
        public override int SensorTypeValue
        {
            // The base stores every code, but only 19, 21, 22 and 49 also adjust SensorNumberValue
            // and the second-channel flag; other codes leave both unchanged. Code 49 depends on
            // the model, so ModelValue should be set before the sensor type. On model 65 it
            // becomes a single-channel type with the second channel off.
            set
            {
                base.SensorTypeValue = value;
                switch (value)
                {
                    case 19:
                        base.SensorNumberValue = 0;
                        this.Sensor2AlarmAviable = true;
                        break;
                    case 21:
                        base.SensorNumberValue = 3;
                        this.Sensor2AlarmAviable = true;
                        break;
                    case 22:
                        base.SensorNumberValue = 1;
                        this.Sensor2AlarmAviable = false;
                        break;
                    case 49:
                        if (ModelValue == 65)//Medi-Log™ II
                        {
                            base.SensorNumberValue = 1;
                            this.Sensor2AlarmAviable = false;
                        }
                        else
                        {
                            base.SensorNumberValue = 0;
                            this.Sensor2AlarmAviable = true;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Text is compared with translated labels, so it must come from SensorTypeTempCollection
        /// in the current language. Models 61 to 63 choose among three types and model 80 among
        /// two. Model 65 ignores the text and always selects type 49 with the second channel off.
        /// On any other model, or with unmatched text, the type is left alone. ModifyParameterRang
        /// runs at the end in every case, after the type is stored, so the limits match the final
        /// type.
        /// </summary>
        public override void SetSensorType(string Desc)
        {
            if (this.ModelValue == 62 || this.ModelValue == 61||this.ModelValue==63)
            {
                // For two temperature sensors, the second channel's unit code copies the current
                // temperature unit, 49 or 19; the humidity types use 0.
                if (Desc == T._("温度+湿度(单传感器H)")) { SensorTypeValue = 19; base.Sensor2HumiUnitVAL = 0; }
                else if (Desc == T._("双温度(双传感器T+T)")) { SensorTypeValue = 21; base.Sensor2HumiUnitVAL = SensorTempUnitVAL; }
                else if (Desc == T._("温度+湿度(双传感器T+H)")) { SensorTypeValue = 49; base.Sensor2HumiUnitVAL = 0; }
            }
            else if (this.ModelValue == 80)
            {
                // Model 80 also sets Sensor2AlarmAviable here, to the same value the
                // SensorTypeValue setter has just written for 19 and 22.
                if (Desc == T._("外置温湿度")) { SensorTypeValue = 19; base.Sensor2HumiUnitVAL = 0; Sensor2AlarmAviable = true; }
                else if (Desc == T._("内置温度")) { SensorTypeValue = 22; base.Sensor2HumiUnitVAL = 0; Sensor2AlarmAviable = false; }
            }
            else if (this.ModelValue == 65)//Medi-Log™ II
            {
                // Type 49 is stored before the flag is cleared, and the setter has already cleared
                // it for model 65.
                SensorTypeValue = 49;
                base.Sensor2HumiUnitVAL = 0;
                Sensor2AlarmAviable = false;
            }

            ModifyParameterRang();
        }
        /// <summary>
        /// The second channel is named as a second temperature only for type 21, on a model that
        /// has both the second channel and sensor-type setting; in every other case it is named
        /// humidity.
        /// </summary>
        public override string Sensor2HumiName
        {
            get
            {
                if (Sensor2AlarmAviable == true && this.SensorSetAvailable == true)
                {
                    if (SensorTypeValue == 21)//双温度
                    {
                        return T._("温度2");
                    }
                    else
                        return T._("湿度");
                }
                else
                {
                    return T._("湿度");
                }
            }
        }
        /// <summary>
        /// Likewise, the first channel is numbered only when there are two temperature sensors, so
        /// the pair reads temperature 1 and temperature 2.
        /// </summary>
        public override string Sensor1TempName
        {
            get
            {
                if (Sensor2AlarmAviable == true && this.SensorSetAvailable == true)
                {
                    if (SensorTypeValue == 21)
                    {
                        return T._("温度1");
                    }
                    else
                        return T._("温度");
                }
                else
                {
                    return T._("温度");
                }
            }
        }

        /// <summary>
        /// When the second channel is a temperature, its unit shows °C for code 49 and °F for any
        /// other code; otherwise it is %. The code read here is the one ModifyParameterRang copies
        /// from the first sensor.
        /// </summary>
        public override string Sensor2HumiUnitDesc
        {
            get
            {
                if (Sensor2AlarmAviable == true && this.SensorSetAvailable == true)
                {
                    if (SensorTypeValue == 21)//双温度
                    {
                        if (Sensor2HumiUnitVAL == 49)
                        {
                            return T._("°C");
                        }
                        else return T._("°F");
                    }
                    else return T._("%");
                }
                else
                {
                    return T._("%");
                }
            }
        }
        #endregion
        #region 记录模式：temp:19环回存储;49记满停止
        /// <summary>
        /// Only the translated cyclic-storage text selects 19; any other text, including an empty
        /// or untranslated one, selects 49, stop-when-full.
        /// </summary>
        public override void SetStorageModel(string Desc)
        {
            base.StroageModelValue = (Desc == T._("循环存储")) ? 19 : 49;
        }
        #endregion
        #region 接口方法
        #region 报警设置
        #region 报警上限输入框
        /// <summary>
        /// Only slot 0 carries the real limit, formatted with the default ToString of the stored
        /// value; slots 1 and 2 always hold the not-applicable text. A new array is built on each
        /// read.
        /// </summary>
        public override string[] UpperLimitTempDSC
        {
            get
            {
                string[] Data = new string[3];
                //为了适应web接口所返回的数据出现null的问题，在这里把null及可能为null的数据全部转化为字符串输出给web端。
                Data[2] = LanroVel.Consts.Default.NotApplicable;
                Data[1] = LanroVel.Consts.Default.NotApplicable;
                Data[0] = base.UpperLimitTempValue[0].ToString();
                return Data;
            }
        }
        /// <summary>
        /// Same three-slot layout for the lower temperature limit.
        /// </summary>
        public override string[] LowerLimitTempDSC
        {
            get
            {
                string[] Data = new string[3];
                Data[2] = LanroVel.Consts.Default.NotApplicable;
                Data[1] = LanroVel.Consts.Default.NotApplicable;
                Data[0] = base.LowerLimitTempValue[0].ToString();
                return Data;
            }
        }
        /// <summary>
        /// The humidity limits follow the same layout, with only the first slot filled from the
        /// stored value.
        /// </summary>
        public override string[] UpperLimitHumiDSC
        {
            get
            {
                string[] Data = new string[3];
                Data[2] = LanroVel.Consts.Default.NotApplicable;
                Data[1] = LanroVel.Consts.Default.NotApplicable;
                Data[0] = base.UpperLimitHumiValue[0].ToString();
                return Data;
            }
        }
        /// <summary>
        /// Lower humidity limit, same layout again.
        /// </summary>
        public override string[] LowerLimitHumiDSC
        {
            get
            {
                string[] data = new string[3];
                data[2] = LanroVel.Consts.Default.NotApplicable;
                data[1] = LanroVel.Consts.Default.NotApplicable;
                data[0] = base.LowerLimitHumiValue[0].ToString();
                return data;
            }
        }
        /// <summary>
        /// Validates proposed temperature alarm limits: one to three upper limits and one or two
        /// lower limits. No upper limit may exceed AlarmRangeMaxTemp and no lower limit may fall
        /// below AlarmRangeMinTemp, the bounds ModifyParameterRang last set. Upper limits must rise
        /// strictly, the first upper limit may not be below the first lower one, and a second lower
        /// limit may not exceed the first. For example, UP {30, 40} with Down {2} passes, while UP
        /// {30, 30} fails. Arrays shorter than the counts throw inside the try and give false.
        /// </summary>
        public override bool AlarmLegitimacyTemp(float[] UP, float[] Down, int upNumber, int downNumber)
        {
            try
            {
                if (upNumber <= 0 || upNumber > 3 || downNumber <= 0 || downNumber > 2) return false;
                for (int i = 0; i < upNumber; i++)
                {
                    if (UP[i] > base.AlarmRangeMaxTemp)
                        return false;
                }
                for (int u = 0; u < downNumber; u++)
                {
                    if (Down[u] < base.AlarmRangeMinTemp)
                        return false;
                }
                // Only adjacent pairs are compared, which together make the whole set of upper
                // limits strictly increasing. Equality between UP[0] and Down[0] is allowed.
                if (upNumber == 3)
                {
                    if (UP[2] <= UP[1])
                        return false;
                    else if (UP[1] <= UP[0])
                        return false;
                    else if (UP[0] < Down[0])
                        return false;
                }
                if (upNumber == 2)
                {
                    if (UP[1] <= UP[0])
                        return false;
                    else if (UP[0] < Down[0])
                        return false;
                }
                if (upNumber == 1)
                {
                    if (UP[0] < Down[0])
                        return false;
                }
                if (downNumber == 2)
                {
                    if (Down[0] < Down[1])
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #endregion
        #region 停止按钮
        /// <summary>
        /// Code 49 means the stop button is disabled; 19 and every other code show it as allowed.
        /// </summary>
        public override string ButtonStopAllowDesc
        {
            get
            {
                if (ButtonStopAllowValue == 49)
                {
                    return T._("禁止");
                }
                else
                {
                    return T._("允许");
                }
            }
        }
        public override List<string> ButtonStopAllowValueCollection
        {
            get
            {
                return new List<string> { T._("允许"), T._("禁止") };
            }
        }
        /// <summary>
        /// Any text other than the translated allow label disables the button. This is the opposite
        /// default from SetKeyToneAllow, which enables on unmatched text.
        /// </summary>
        public override void SetButtonStopAllow(string Desc)
        {
            if (Desc == T._("允许"))
            {
                ButtonStopAllowValue = 19;
            }
            else
            {
                ButtonStopAllowValue = 49;
            }
        }
        #endregion
        #region 按键音
        /// <summary>
        /// As for the stop button, only 49 shows as disabled.
        /// </summary>
        public override string KeyToneAllowDesc
        {
            get
            {
                if (KeyToneAllowValue == 49)
                {
                    return T._("禁止");
                }
                else
                {
                    return T._("允许");
                }
            }
        }
        /// <summary>
        /// Only the disabled label stores 49; all other text enables the key tone with 19.
        /// </summary>
        public override void SetKeyToneAllow(string str)
        {
            if (str == T._("禁止"))
            {
                KeyToneAllowValue = 49;
            }
            else
            {
                KeyToneAllowValue = 19;
            }
        }
        #endregion
        #region 警告音 0禁止1允许
        /// <summary>
        /// Model 65 always reports allowed, before the stored code is looked at. For other models
        /// the code is a beep count: 3 and 10 have their own labels, and 0 or any other value shows
        /// as disabled.
        /// </summary>
        public override string AlarmToneAllowDesc
        {
            get
            {
                //Medi-log不支持alarmtone，有时alarmtone标志为20，但是没有报警记录
                if (ModelValue == 65) return T._("允许");

                switch (AlarmToneAllowValue)
                {
                    case 0: return T._("禁止");
                    case 3: return T._("3声");
                    case 10: return T._("10声");
                    default: return T._("禁止");
                }
            }

        }
        public override List<string> AlarmToneAllowCollection
        {
            get
            {
                return new List<string> { T._("禁止"), T._("3声"), T._("10声") };
            }
        }
        /// <summary>
        /// Unmatched text stores 0, so the tone is turned off rather than left unchanged.
        /// </summary>
        public override void SetAlarmToneAllow(string str)
        {
            if (str == T._("禁止"))
            {
                AlarmToneAllowValue = 0;
            }
            else if (str == T._("3声"))
            {
                AlarmToneAllowValue = 3;
            }
            else if (str == T._("10声"))
            {
                AlarmToneAllowValue = 10;
            }
            else
            {
                AlarmToneAllowValue = 0;
            }

        }
        #endregion
        #region 报警间隔时间
        /// <summary>
        /// Codes 0 to 3 select 5, 10, 20 or 30 minutes, and one minute uses the separate code 129.
        /// Unknown codes read as 10M, and SetAlarmToneInerval stores 1 for unknown text, which also
        /// reads back as 10M.
        /// </summary>
        public override string AlarmToneInervalDesc
        {
            get
            {
                switch (AlarmToneInervalValue)
                {
                    case 0: return "5M";
                    case 1: return "10M";
                    case 2: return "20M";
                    case 3: return "30M";
                    case 129: return "1M";
                    default: return "10M";
                }
            }
        }
        public override void SetAlarmToneInerval(string str)
        {
            switch (str)
            {
                case "5M": AlarmToneInervalValue = 0; break;//5分钟
                case "10M": AlarmToneInervalValue = 1; break;//10分钟
                case "20M": AlarmToneInervalValue = 2; break;//20分钟
                case "30M": AlarmToneInervalValue = 3; break;//30分钟
                case "1M": AlarmToneInervalValue = 129; break;//1分钟
                default: AlarmToneInervalValue = 1; break;
            }
        }
        /// <summary>
        /// The list puts 1M first even though its code, 129, is the largest, so an entry's index is
        /// not its code; mapping goes by text through SetAlarmToneInerval.
        /// </summary>
        public override List<string> AlarmToneInervalCollection
        {
            get
            {
                return new List<string> { "1M", "5M", "10M", "20M", "30M" };
            }
        }
        #endregion
        #region 采样时长小于30秒支持 19是，49否
        /// <summary>
        /// Code 19 means the shortened interval is allowed; any other code reads as disallowed.
        /// </summary>
        public override string IntervalShortenedDesc
        {
            get
            {
                if (IntervalShortenedValue == 19)
                {
                    return T._("允许");
                }
                else
                {
                    return T._("禁止");
                }
            }
        }
        /// <summary>
        /// Unmatched text disables the option with 49.
        /// </summary>
        public override void SetIntervalShortened(string str)
        {
            if (str == T._("允许"))
            {
                IntervalShortenedValue = 19; //int型
            }
            else
            {
                IntervalShortenedValue = 49;  //int型
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// The parameter block length follows the protocol: 0x13 for 16, 30 for 48, and 0x19
        /// for all others, including 32.
        /// </summary>
        public int ParByteLen
        {
            get
            {
                int len = 0x19;
                if (base.ProtocolVersion == 16)
                {
                    len = 0x13;   //16对应双路温湿度
                }
                else if (base.ProtocolVersion == 48)
                {
                    len = 30;
                }
                else
                {
                    len = 0x19;
                }
                return len;
            }
        }
        #region 计算运行统计参数
        /// <summary>
        /// 计算运行参数,直接存入类内
        /// </summary>
        public override bool CalculateParameters()
        {
            // Needs RecordDT to hold at least one row with time and Value1 columns, plus Value2
            // for the second channel, and needs the alarm limits and IntervalValue to be set
            // already. With an empty table the first-row read throws, so the method returns false
            // before any statistic is written.
            try
            {
                int numWithoutTemp = 0;
                int numWithoutHumi = 0;
                int numInLimitTemp = 0;
                int numInLimitHumi = 0;
                bool oktemp = false;
                bool okhumi = false;
                double MKTTemp = 0;
                bool firstAlarmTempFlag = false;
                bool firstAlarmHumiFlag = false;

                DateTime firstAlarmTempDT = LanroVel.Consts.Default.ZeroDateTime;
                DateTime firstAlarmHumiDT = LanroVel.Consts.Default.ZeroDateTime;
                float AverTemp = 0;
                float AverHumi = 0;
                // The extremes start at -800 and 800 so that the first valid reading replaces
                // both. If no reading is valid they stay there, and MaxTemValue and MinTemValue
                // are stored as -800 and 800.
                float MaxTemp = -800;
                float MinTemp = 800;
                float MaxHumi = -800;
                float MinHumi = 800;
                int UpperLimitAlarmKoeffTemper = 0;
                int UpperLimitAlarmKoeffHumi = 0;
                int DownLimitAlarmKoeffTemper = 0;
                int DownLimitAlarmKoeffHumi = 0;
                RecordsNumberActual = RecordDT.Rows.Count;
                FirstRecordTimeValue = (DateTime)RecordDT.Rows[0]["time"];
                // Elapsed time takes the first and last rows as its bounds, so the rows must be in
                // time order for it to be the real span; with one row it is zero.
                LastRecordTimeValue = (DateTime)RecordDT.Rows[RecordDT.Rows.Count - 1]["time"];

                TimeSpan spa = LastRecordTimeValue.Subtract(FirstRecordTimeValue);
                ElapsedTimeDesc = LanroVel.Consts.Public.TimeToString((long)spa.TotalSeconds, false);
                foreach (System.Data.DataRow dr in RecordDT.Rows)
                {

                    // Each row has its own try, so one row with a missing or non-float cell does
                    // not stop the run. A row whose Value1 is such a cell counts as missing for both
                    // channels and leaves all other totals unchanged; a missing or non-float Value2
                    // counts as a missing humidity reading only.
                    try
                    {
                        oktemp = true;
                        okhumi = true;
                        // Readings on or beyond the alarm range bounds are treated as missing:
                        // they count in numWithoutTemp and are left out of the sum, the extremes,
                        // MKT and the alarm counts. Both comparisons are strict, so a reading
                        // exactly equal to AlarmRangeMaxTemp also counts as missing.
                        if ((float)dr["Value1"] > AlarmRangeMinTemp & (float)dr["Value1"] < AlarmRangeMaxTemp)
                        {
                            // Each valid reading adds exp(-10000 / T), where T is the reading plus
                            // 273.1; this is the summand of the mean kinetic temperature formula
                            // with a constant of 10000 K. For a single reading of 25 the final
                            // steps invert it exactly: the log gives 10000 / 298.1, and 10000
                            // divided by that, minus 273.1, returns 25.0.
                            MKTTemp += Math.Exp(-10000 / (Convert.ToSingle(dr["Value1"]) + 273.1));
                            AverTemp += (float)dr["Value1"];
                            if ((float)dr["Value1"] > MaxTemp)
                            {
                                MaxTemp = (float)dr["Value1"];
                            }
                            if ((float)dr["Value1"] < MinTemp)
                            {
                                MinTemp = (float)dr["Value1"];
                            }
                            // A reading above the upper limit or below the lower one counts as one
                            // alarm record on that side, using only slot 0 of each limit array.
                            // The first such row on either side sets the first-alarm time, and the
                            // flag keeps later rows from overwriting it.
                            if ((float)dr["Value1"] > this.UpperLimitTempValue[0])//温度报警系数
                            {
                                oktemp = false;
                                UpperLimitAlarmKoeffTemper++;
                                if (!firstAlarmTempFlag)
                                {
                                    firstAlarmTempDT = Convert.ToDateTime(dr["Time"]);
                                    firstAlarmTempFlag = true;
                                }
                            }
                            else if ((float)dr["Value1"] < this.LowerLimitTempValue[0])//温度超下限报警系数
                            {
                                oktemp = false;
                                DownLimitAlarmKoeffTemper++;
                                if (!firstAlarmTempFlag)
                                {
                                    firstAlarmTempDT = Convert.ToDateTime(dr["Time"]);
                                    firstAlarmTempFlag = true;
                                }
                            }
                        }
                        else
                        {
                            oktemp = false;
                            numWithoutTemp++;
                        }
                        // The second channel is examined only when it is available; otherwise
                        // okhumi stays true and the row counts as in limit for humidity. The type
                        // test runs first, so a DBNull or other non-float Value2 is counted as
                        // missing without an exception.
                        if (this.Sensor2AlarmAviable)
                        {
                            if (dr["Value2"] is float && (float)dr["Value2"] > this.AlarmRangeMinHumi & (float)dr["Value2"] < this.AlarmRangeMaxHumi)
                            {
                                AverHumi += (float)dr["Value2"];
                                if ((float)dr["Value2"] > MaxHumi)
                                {
                                    MaxHumi = (float)dr["Value2"];
                                }
                                if ((float)dr["Value2"] < MinHumi)
                                {
                                    MinHumi = (float)dr["Value2"];
                                }
                                if ((float)dr["Value2"] > this.UpperLimitHumiValue[0])//湿度超上限报警系数
                                {
                                    okhumi = false;
                                    UpperLimitAlarmKoeffHumi++;
                                    if (!firstAlarmHumiFlag)
                                    {
                                        firstAlarmHumiDT = Convert.ToDateTime(dr["Time"]);
                                        firstAlarmHumiFlag = true;
                                    }
                                }
                                else if ((float)dr["Value2"] < this.LowerLimitHumiValue[0])//湿度超下限报警系数
                                {
                                    okhumi = false;
                                    DownLimitAlarmKoeffHumi++;
                                    if (!firstAlarmHumiFlag)
                                    {
                                        firstAlarmHumiDT = Convert.ToDateTime(dr["Time"]);
                                        firstAlarmHumiFlag = true;
                                    }
                                }
                            }
                            else
                            {
                                okhumi = false;
                                numWithoutHumi++;
                            }
                        }
                        // A row is in limit on a channel only if its reading was valid and raised
                        // no alarm. These counts, multiplied by the interval, become the
                        // reasonable-time values.
                        if (oktemp)
                        {
                            numInLimitTemp++;
                        }
                        if (okhumi)
                        {
                            numInLimitHumi++;
                        }
                    }
                    catch (Exception)
                    {
                        numWithoutTemp++;
                        numWithoutHumi++;
                    }
                }
                // The divisor is the number of readings that entered the sum. Rows that fell
                // outside the range or threw while being read are excluded. With no such reading the
                // sum stays 0, which the steps below turn into an MKT of 0, as for the average.
                if (RecordDT.Rows.Count > numWithoutTemp) MKTTemp /= RecordDT.Rows.Count - numWithoutTemp;
                MKTTemp = -Math.Log(MKTTemp);
                MKTTemp = Math.Round(10000 / MKTTemp - 273.1, 1);
                if (MKTTemp == -273.1)
                {
                    MKTValue = 0;
                }
                else
                {
                    MKTValue = (float)MKTTemp;
                }
                MaxTemValue = MaxTemp;
                MinTemValue = MinTemp;
                FirstTiggeredTempValue = firstAlarmTempDT;
                FirstTiggeredHumiValue = firstAlarmHumiDT;
                // In-limit time is the row count times the interval in seconds: 120 in-limit rows
                // at a 60-second interval give 7200.
                ReasonableTimeTempValue = numInLimitTemp * IntervalValue;
                ReasonableTimeHumiValue = numInLimitHumi * IntervalValue;
                if (RecordDT.Rows.Count > numWithoutTemp)
                {
                    // The average divides by the same valid-reading count as MKT and is rounded to
                    // one decimal; with no valid reading it is stored as 0.
                    AverageTemValue = (float)Math.Round((AverTemp / (RecordDT.Rows.Count - numWithoutTemp)), 1);
                }
                else
                {
                    AverageTemValue = 0;
                }
                if (this.Sensor2AlarmAviable)
                {
                    // Humidity extremes are stored only when the second channel is on, so with no
                    // valid humidity reading they become -800 and 800.
                    MaxHumiValue = MaxHumi;
                    MinHumiValue = MinHumi;
                    // For protocol 48, or when no humidity reading was usable, the humidity average is
                    // not recalculated and keeps its earlier value.
                    if (this.Sensor2AlarmAviable && this.ProtocolVersion != 48 && RecordDT.Rows.Count > numWithoutHumi)
                    {
                        AverageHumiValue = (float)Math.Round((AverHumi / (RecordDT.Rows.Count - numWithoutHumi)), 1);
                    }
                }
                // Each alarm side gets three outputs from its count: status 1 or 0, total seconds
                // as count times interval, and the event count. For example, 5 rows above the
                // upper limit at a 60-second interval give status 1, 300 seconds and 5 events.
                // Only slot 0 of each array is written.
                if (UpperLimitAlarmKoeffTemper > 0)
                {
                    AlarmStatusUpTempValue[0] = 1;
                    TotalTimeUpTempValue[0] = UpperLimitAlarmKoeffTemper * IntervalValue;
                    AlarmEventUpTemp[0] = UpperLimitAlarmKoeffTemper;
                }
                else
                {
                    AlarmStatusUpTempValue[0] = 0;
                    TotalTimeUpTempValue[0] = 0;
                    AlarmEventUpTemp[0] = 0;
                }
                if (DownLimitAlarmKoeffTemper > 0)
                {
                    AlarmStatusDownTempValue[0] = 1;
                    TotalTimeDownTempValue[0] = DownLimitAlarmKoeffTemper * IntervalValue;
                    AlarmEventDownTemp[0] = DownLimitAlarmKoeffTemper;
                }
                else
                {
                    AlarmStatusDownTempValue[0] = 0;
                    TotalTimeDownTempValue[0] = 0;
                    AlarmEventDownTemp[0] = 0;
                }
                if (UpperLimitAlarmKoeffHumi > 0)
                {
                    AlarmStatusUpHumiValue[0] = 1;
                    TotalTimeUpHumiValue[0] = UpperLimitAlarmKoeffHumi * IntervalValue;
                    AlarmEventUpHumi[0] = UpperLimitAlarmKoeffHumi;
                }
                else
                {
                    AlarmStatusUpHumiValue[0] = 0;
                    TotalTimeUpHumiValue[0] = 0;
                    AlarmEventUpHumi[0] = 0;
                }
                if (DownLimitAlarmKoeffHumi > 0)
                {
                    AlarmStatusDownHumiValue[0] = 1;
                    TotalTimeDownHumiValue[0] = DownLimitAlarmKoeffHumi * IntervalValue;
                    AlarmEventDwonHumi[0] = DownLimitAlarmKoeffHumi;
                }
                else
                {
                    AlarmStatusDownHumiValue[0] = 0;
                    TotalTimeDownHumiValue[0] = 0;
                    AlarmEventDwonHumi[0] = 0;
                }
                // The device-wide alarm status is 1 if any of the four counts is above zero. The
                // humidity counts stay zero when the second channel is off.
                if (UpperLimitAlarmKoeffTemper > 0 || DownLimitAlarmKoeffTemper > 0 || UpperLimitAlarmKoeffHumi > 0 || DownLimitAlarmKoeffHumi > 0)
                {
                    DeviceAlarmStatusValue = 1;
                }
                else
                {
                    DeviceAlarmStatusValue = 0;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
        /// <summary>
        /// Fixed at 23 for every model handled here.
        /// </summary>
        public override int IntervalOptionMaxHour
        {
            get
            {
                //碰到机型陆续增加，就归集到这个地方进行修改与增加。
                return 23;
            }
        }
        #region 传感器校准参数设置
        /// <summary>
        /// In Celsius the calibration offset is stored as given. In Fahrenheit it is halved and
        /// rounded to one decimal, so an entry of 3 is stored as 1.5 and 7 as 3.5.
        /// </summary>
        public override void SetRegulateTValue(float value)
        {
            if (SensorTempUnitVAL == 49)
            {
                base.RegulateTValue = value;
            }
            else
            {
                base.RegulateTValue = (float)Math.Round(value * 0.5, 1);
            }
        }
        /// <summary>
        /// The second offset is halved only when the second channel is a temperature (type 21) and
        /// the unit is Fahrenheit, so -5 becomes -2.5; humidity offsets are stored unchanged.
        /// </summary>
        public override void SetRegulateHValue(float value)
        {
            if (SensorTypeValue == 21 && SensorTempUnitVAL == 19)
            {
                base.RegulateHValue = (float)Math.Round(value * 0.5, 1);
            }
            else
            {
                base.RegulateHValue = value;
            }
        }
        #endregion
        /// <summary>
        /// Since SetStorageModel stores 49 for anything but the cyclic text, only an explicit
        /// cyclic choice (code 19) hides the estimate. Every other code passes the base value
        /// through unchanged.
        /// </summary>
        public override string expectStopTime
        {
            get
            {
                //循环记录情况下不显示预计停止记录时间
                if (base.StroageModelValue != 19)
                {
                    return base.expectStopTime;
                }
                else
                {
                    return "";
                }
            }
        }
    }
}
