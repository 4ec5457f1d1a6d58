using LanroVel.Models;

namespace LanroVel.Consts
{
    /// <summary>
    /// State shared by the whole program: the units and names of the opened set's sensors, the
    /// compliance (FDA) setting and the user who runs the program.
    /// </summary>
    public static class Public
    {
        public static string Sensor1Unit = "°C";
        public static string Sensor2Unit = "%";
        public static string Sensor1Name = T._("温度");
        public static string Sensor2Name = T._("湿度");
        public static bool EnableFDAModule;
        public static User LoginUser;

        public static bool ContainProperty(object instance, string propertyName)
        {
            return instance.GetType().GetProperty(propertyName) != null;
        }

        /// <summary>
        /// A duration as days, hours, minutes and, unless hideSeconds, seconds. For example, 90061
        /// s gives "1天1时1分1秒".
        /// </summary>
        public static string TimeToString(long seconds, bool hideSeconds)
        {
            string text = (seconds / 86400) + T._("天") + (seconds % 86400 / 3600) + T._("时") + (seconds % 3600 / 60) + T._("分");
            return hideSeconds ? text : text + (seconds % 60) + T._("秒");
        }

        // The unused bounds are where CalculateParameters leaves the extremes when no reading is
        // usable, and what a limit slot that holds no limit holds: above and below any reading.
        public static float UnsedUpperSensor1(Parameters par)
        {
            return 800;
        }

        public static float UnsedLowerSensor1(Parameters par)
        {
            return -800;
        }

        public static float UnsedUpperSensor2(Parameters par)
        {
            return 800;
        }

        public static float UnsedLowerSensor2(Parameters par)
        {
            return -800;
        }
    }
}
