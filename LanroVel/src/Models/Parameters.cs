/*
 * Holds a logger's parameter set and turns its raw values into display texts. Derived families
 * supply the abstract parts: they map each setting between a stored number, its description, the
 * descriptions offered for it and a setter that takes a description back. They also supply the
 * alarm-limit check and CalculateParameters, which fills the statistics from RecordDT. Limits and
 * statistics use the whole-number bounds of 800 and -800 from Public to mean "no value", and the
 * private text helpers turn those bounds, and unset times, into "N/A". Limit and alarm arrays have
 * fixed sizes: three upper and two lower temperature slots, and one slot for each humidity limit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LanroVel.Consts;

namespace LanroVel.Models
{
    /// <summary>
    /// A logger's parameter set: what the model can do, its settings, its readings (RecordDT) and
    /// the statistics computed from them. Each family of loggers derives its own rules from it.
    /// </summary>
    [Serializable]
    public abstract class Parameters
    {
        protected Parameters()
        {
            // Every limit slot starts unused, and each array's length matches the alarm arrays of
            // the same kind below.
            UpperLimitTempValue = new[] { Public.UnsedUpperSensor1(this), Public.UnsedUpperSensor1(this), Public.UnsedUpperSensor1(this) };
            LowerLimitTempValue = new[] { Public.UnsedLowerSensor1(this), Public.UnsedLowerSensor1(this) };
            UpperLimitHumiValue = new[] { Public.UnsedUpperSensor2(this) };
            LowerLimitHumiValue = new[] { Public.UnsedLowerSensor2(this) };
            // Columns are added in the order of HeadData, so each member's value is also its
            // column index, for example Value1 at 2. The extra string column, Illumination, comes
            // last at index 6.
            RecordDT = new DataTable("Records");
            RecordDT.Columns.Add(HeadData.Id.ToString(), typeof(int));
            RecordDT.Columns.Add(HeadData.Time.ToString(), typeof(DateTime));
            RecordDT.Columns.Add(HeadData.Value1.ToString(), typeof(float));
            RecordDT.Columns.Add(HeadData.Value2.ToString(), typeof(float));
            RecordDT.Columns.Add(HeadData.Pause.ToString(), typeof(bool));
            RecordDT.Columns.Add(HeadData.Mark.ToString(), typeof(bool));
            RecordDT.Columns.Add("Illumination", typeof(string));
        }

        #region 机型与通讯
        /// <summary>
        /// Program opens the settings dialog only for a set whose value is 65.
        /// </summary>
        public virtual int ModelValue { get; set; }
        public string ModelDesc { get; set; }
        public int ProtocolVersion { get; set; }
        public int DeviceWorkMode { get; set; }
        public int DeviceProtocolMode { get; set; }
        public int RecordLength { get; set; }
        public int PacketRecordNumber { get; set; }
        public int UploadSpeed { get; set; }
        public bool IsCompatible { get; set; }
        public bool shadowAvailable { get; set; }
        public string SerialNum { get; set; }
        public int FirmwareVersionValue { get; set; }
        public DateTime DeviceTime { get; set; }
        public int DeviceStateValue { get; set; }
        /// <summary>0 for temperature and humidity, 1 or 2 for one channel, 3 for two temperatures.</summary>
        public int SensorNumberValue { get; set; }
        public int DevicerCapacityMax { get; set; }
        public float MeasureRangeTempUpperC { get; set; }
        public float MeasureRangeTempLowerC { get; set; }
        #endregion

        #region 功能
        public bool AllowCycleAvailable { get; set; }
        public bool ButtonStopAllowAvailable { get; set; }
        public bool StartModelAvailable { get; set; }
        public bool RepeatedlyStartAvailable { get; set; }
        public bool PauseAllowAvailable { get; set; }
        public bool TimeZoneAvailable { get; set; }
        public bool TravelNumAvailable { get; set; }
        public bool MKTAvailable { get; set; }
        public bool StopModeActualAvailable { get; set; }
        public bool StopModeSetAvailable { get; set; }
        public bool DispalyTimeAvailable { get; set; }
        public bool Sensor2AlarmAviable { get; set; }
        public bool RegulateHAvailable { get; set; }
        public bool IntervalShortenedAvailable { get; set; }
        public bool KeyToneAllowAvailable { get; set; }
        public bool AlarmToneAllowAvailable { get; set; }
        public bool AlarmToneInervalAvailable { get; set; }
        public bool StroageModelAvailable { get; set; }
        public bool SensorSetAvailable { get; set; }
        public bool IlluminationAviable { get; set; }
        #endregion

        #region 设置
        public virtual int IntervalValue { get; set; }
        /// <summary>
        /// The abstract Desc, Collection and Set members of each setting work as a group: Desc must
        /// be one of the texts in Collection for the settings dialog to select it, and Set must
        /// accept any of those texts.
        /// </summary>
        public abstract string IntervalDesc { get; }
        public abstract int IntervalOptionMaxHour { get; }
        public abstract Dictionary<string, int> TotalTimeDesc { get; }
        public virtual int SensorTypeValue { get; set; }
        public abstract string SensorTypeTempDesc { get; }
        public abstract List<string> SensorTypeTempCollection { get; }
        public abstract void SetSensorType(string Desc);
        public virtual int SensorTempUnitVAL { get; set; }
        public int Sensor2HumiUnitVAL { get; set; }
        public abstract string Sensor1TempUnitDesc { get; }
        public abstract string Sensor2HumiUnitDesc { get; }
        public abstract string Sensor1TempName { get; }
        public abstract string Sensor2HumiName { get; }
        public abstract bool SetTempUnit(string Desc);
        public abstract void ModifyParameterRang();
        public abstract string FirmwareVersionDesc { get; }
        public abstract bool SetSerialNum(string serial);
        public abstract string DeviceStateDesc { get; }
        public abstract bool DeviceStatusStopped { get; }
        public int StroageModelValue { get; set; }
        public abstract string StroageModelDesc { get; }
        public abstract List<string> StroageModelCollection { get; }
        public abstract void SetStorageModel(string Desc);
        public int DisplayTimeValue { get; set; }
        public abstract string DisplayTimeDesc { get; }
        public abstract List<string> DisplayTimeCollection { get; }
        public abstract void SetDisplayTime(string Desc);
        public int DelayTimeValue { get; set; }
        public abstract string DelayTimeDSC { get; }
        public int ButtonStopAllowValue { get; set; }
        public abstract string ButtonStopAllowDesc { get; }
        public abstract List<string> ButtonStopAllowValueCollection { get; }
        public abstract void SetButtonStopAllow(string Desc);
        public int KeyToneAllowValue { get; set; }
        public abstract string KeyToneAllowDesc { get; }
        public abstract void SetKeyToneAllow(string str);
        public int AlarmToneAllowValue { get; set; }
        public abstract string AlarmToneAllowDesc { get; }
        public abstract List<string> AlarmToneAllowCollection { get; }
        public abstract void SetAlarmToneAllow(string str);
        public int AlarmToneInervalValue { get; set; }
        public abstract string AlarmToneInervalDesc { get; }
        public abstract List<string> AlarmToneInervalCollection { get; }
        public abstract void SetAlarmToneInerval(string str);
        public int IntervalShortenedValue { get; set; }
        public abstract string IntervalShortenedDesc { get; }
        public abstract void SetIntervalShortened(string str);
        /// <summary>
        /// Stays "N/A" unless a family fills it in.
        /// </summary>
        public string TravelNum { get; set; } = Default.NotApplicable;
        public string TravelDesc { get; set; } = Default.NotApplicable;

        // Options that no COM model has (their flags stay off); a family that has them overrides.
        public virtual string StartModelDesc { get { return Default.NotApplicable; } }
        public virtual string RepeatedlyStartDesc { get { return Default.NotApplicable; } }
        public virtual string TimeZoneDesc { get { return Default.NotApplicable; } }
        public virtual string StopModeSetDesc { get { return Default.NotApplicable; } }
        public virtual string IlluminationDesc { get { return Default.NotApplicable; } }

        /// <summary>
        /// When a set that stops when full would stop: the first record plus capacity times interval.
        /// </summary>
        public virtual string expectStopTime
        {
            // Adds capacity times interval, in seconds, to the first record's time. For example, a
            // first record at 08:00:00 with a capacity of 100 and an interval of 60 gives
            // 09:40:00. The double cast keeps a large capacity times interval from overflowing
            // int. Unlike the other time texts, an unset first record gives a date here, not
            // "N/A".
            get { return FirstRecordTimeValue.AddSeconds((double)DevicerCapacityMax * IntervalValue).ToString(Default.DateTimeFormat); }
        }
        #endregion

        #region 校准
        public float RegulateTValue { get; set; }
        public float RegulateHValue { get; set; }
        public float RegulateRangeMaxTemp { get; set; }
        public float RegulateRangeMinTemp { get; set; }
        public float RegulateIncrementTemp { get; set; }
        /// <summary>
        /// These bounds and this step become the settings dialog's offset box limits, and the
        /// stored offset is clamped to them for display.
        /// </summary>
        public float RegulateRangeMaxHumi { get; set; }
        public float RegulateRangeMinHumi { get; set; }
        public float RegulateIncrementHumi { get; set; }
        public abstract void SetRegulateTValue(float value);
        public abstract void SetRegulateHValue(float value);
        #endregion

        #region 报警
        /// <summary>0: no alarm.</summary>
        public virtual int AlarmModeTempValue { get; set; }
        public string AlarmModeTempDesc
        {
            // Any nonzero mode reads as an alarm.
            get { return AlarmModeTempValue == 0 ? T._("无报警") : T._("报警"); }
        }
        public float AlarmRangeMaxTemp { get; set; }
        public float AlarmRangeMinTemp { get; set; }
        public float AlarmRangeMaxHumi { get; set; }
        public float AlarmRangeMinHumi { get; set; }
        // A slot that holds no limit holds the unused bound (Public.Unsed...).
        public float[] UpperLimitTempValue { get; set; }
        public float[] LowerLimitTempValue { get; set; }
        public float[] UpperLimitHumiValue { get; set; }
        public float[] LowerLimitHumiValue { get; set; }
        public abstract string[] UpperLimitTempDSC { get; }
        public abstract string[] LowerLimitTempDSC { get; }
        public abstract string[] UpperLimitHumiDSC { get; }
        public abstract string[] LowerLimitHumiDSC { get; }
        /// <summary>
        /// The settings dialog calls this with one-element arrays and counts of 1, for the single
        /// pair of limits it edits.
        /// </summary>
        public abstract bool AlarmLegitimacyTemp(float[] UP, float[] Down, int upNumber, int downNumber);
        // COM models hold no alarm delay.
        public string[] AlarmDelayUpperTempDesc { get; } = { Default.NotApplicable, Default.NotApplicable, Default.NotApplicable };
        public string[] AlarmDelayLowerTempDesc { get; } = { Default.NotApplicable, Default.NotApplicable };
        public string[] AlarmDelayUpperHumiDesc { get; } = { Default.NotApplicable };
        public string[] AlarmDelayLowerHumiDesc { get; } = { Default.NotApplicable };
        #endregion

        #region 读数与统计
        /// <summary>
        /// Settable so that a whole table, for example one restored with the set, can replace the
        /// empty one built here.
        /// </summary>
        public DataTable RecordDT { get; set; }
        public List<string> MarkRecord { get; set; } = new List<string>();
        public int RecordsNumberActual { get; set; }
        public DateTime FirstRecordTimeValue { get; set; }
        public DateTime LastRecordTimeValue { get; set; }
        /// <summary>
        /// Times equal to DateTime.MinValue, the unset marker, read as "N/A".
        /// </summary>
        public string FirstRecordTimeDSC { get { return TimeText(FirstRecordTimeValue); } }
        public string LastRecordTIimeDSC { get { return TimeText(LastRecordTimeValue); } }
        public string ElapsedTimeDesc { get; set; }
        /// <summary>
        /// Program calls this before exporting a report, so the statistics below are stale until it
        /// runs.
        /// </summary>
        public abstract bool CalculateParameters();

        public float MaxTemValue { get; set; }
        public float MinTemValue { get; set; }
        public float AverageTemValue { get; set; }
        public float MKTValue { get; set; }
        public float MaxHumiValue { get; set; }
        public float MinHumiValue { get; set; }
        public float AverageHumiValue { get; set; }
        /// <summary>
        /// The statistic texts go through Sensor1Text or Sensor2Text: a maximum left at 800 reads
        /// "N/A", and 23.46 reads "23.5".
        /// </summary>
        public string MaxTemDSC { get { return Sensor1Text(MaxTemValue); } }
        public string MinTemDSC { get { return Sensor1Text(MinTemValue); } }
        public string AverageTemDSC { get { return Sensor1Text(AverageTemValue); } }
        public string MKTDSC { get { return Sensor1Text(MKTValue); } }
        public string MaxHumiDSC { get { return Sensor2Text(MaxHumiValue); } }
        public string MinHumiDSC { get { return Sensor2Text(MinHumiValue); } }
        public string AverageHumiDSC { get { return Sensor2Text(AverageHumiValue); } }

        public DateTime FirstTiggeredTempValue { get; set; }
        public DateTime FirstTiggeredHumiValue { get; set; }
        /// <summary>
        /// A first trigger that never happened keeps DateTime.MinValue and reads "N/A".
        /// </summary>
        public string FirstTiggeredTempDSC { get { return TimeText(FirstTiggeredTempValue); } }
        public string FirstTiggeredHumiDSC { get { return TimeText(FirstTiggeredHumiValue); } }
        public int ReasonableTimeTempValue { get; set; }
        public int ReasonableTimeHumiValue { get; set; }
        public virtual string ReasonableTimeTempDSC { get; set; }
        public virtual string ReasonableTimeHumiDSC { get; set; }
        public int DeviceAlarmStatusValue { get; set; }

        // Per limit: upper temperature 3, lower temperature 2, humidity 1.
        public int[] AlarmStatusUpTempValue { get; } = new int[3];
        public int[] AlarmStatusDownTempValue { get; } = new int[2];
        public int[] AlarmStatusUpHumiValue { get; } = new int[1];
        public int[] AlarmStatusDownHumiValue { get; } = new int[1];
        /// <summary>
        /// Sized like the matching value arrays above, one text per limit slot.
        /// </summary>
        public virtual string[] AlarmStatusUpTempDesc { get; } = new string[3];
        public virtual string[] AlarmStatusDownTempDesc { get; } = new string[2];
        public virtual string[] AlarmStatusUpHumiDesc { get; } = new string[1];
        public virtual string[] AlarmStatusDownHumiDesc { get; } = new string[1];
        public int[] AlarmEventUpTemp { get; } = new int[3];
        public int[] AlarmEventDownTemp { get; } = new int[2];
        public int[] AlarmEventUpHumi { get; } = new int[1];
        public int[] AlarmEventDwonHumi { get; } = new int[1];
        public int[] TotalTimeUpTempValue { get; } = new int[3];
        public int[] TotalTimeDownTempValue { get; } = new int[2];
        public int[] TotalTimeUpHumiValue { get; } = new int[1];
        public int[] TotalTimeDownHumiValue { get; } = new int[1];
        public virtual string[] TotalTimeUpTempDesc { get; } = new string[3];
        public virtual string[] TotalTimeDownTempDesc { get; } = new string[2];
        public virtual string[] TotalTimeUpHumiDesc { get; } = new string[1];
        public virtual string[] TotalTimeDownHumiDesc { get; } = new string[1];
        #endregion

        #region 签名与审计
        /// <summary>Set when the set carries its own signatures and audit entries.</summary>
        public bool EltType { get; set; }
        /// <summary>
        /// Start empty rather than null, so a new set can be signed or logged at once.
        /// </summary>
        public List<SignInfo> Signs { get; set; } = new List<SignInfo>();
        public List<UserLog> Logs { get; set; } = new List<UserLog>();
        #endregion

        private static string TimeText(DateTime time)
        {
            // Compared exactly to DateTime.MinValue; any other time is formatted with seconds.
            return time == Default.ZeroDateTime ? Default.NotApplicable : time.ToString(Default.DateTimeFormat);
        }

        // A value at an unused bound is one that no usable reading gave.
        private string Sensor1Text(float value)
        {
            // Exact float equality works because the bounds are whole numbers stored unchanged.
            // The set is passed in, but the shown bounds do not depend on it.
            bool none = value == Public.UnsedUpperSensor1(this) || value == Public.UnsedLowerSensor1(this);
            return none ? Default.NotApplicable : value.ToString(Default.OneDecimalPoint);
        }

        private string Sensor2Text(float value)
        {
            // Sensor 2 reads "N/A" for every statistic when its alarm flag is off, whatever the
            // stored value.
            bool none = !Sensor2AlarmAviable || value == Public.UnsedUpperSensor2(this) || value == Public.UnsedLowerSensor2(this);
            return none ? Default.NotApplicable : value.ToString(Default.OneDecimalPoint);
        }
    }
}
