/*
 * Holds one shared static integer for each data-view attribute, such as serial number, log
 * interval and stop mode. The class has no instance state, so every caller reads and writes the
 * same values.
 */
namespace LanroVel.Forms.DataView
{
    class RowIndex
    {
        /// <summary>
        /// These fields have no initializers, so each starts at zero. Until one is assigned, every
        /// name yields the same index 0.
        /// </summary>
        public static int DeviceModel;
        public static int SerialNumber;
        public static int LogInterval;
        public static int StartMode;
        public static int StartDelay;
        public static int StopMode;
        public static int StopModeActual;
        public static int TimeZone;
        public static int TemperatureType;
        public static int ProbeMode;
        public static int MultipleStartStops;
        public static int PauseAllow;
        public static int InternalId;
        public static int Description;
        public static int Max;
        public static int Min;
        public static int Average;
        public static int Mkt;
        public static int StartTime;
        public static int StopTime;
        public static int DataSum;
        public static int ElapsedTime;
        public static int H3Over;
        public static int H2Over;
        public static int H1Over;
        public static int L2Low;
        public static int L1Low;
        public static int StorageMode;
        public static int AlarmTone;
        public static int IntervalShortened;
        public static int KeyTone;
    }
}
