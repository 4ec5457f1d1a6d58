using System;

namespace LanroVel.Consts
{
    public static class Default
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        public const string NotApplicable = "N/A";
        public const string OneDecimalPoint = "0.0";
        public const string illuminationSymbol = "*";
        /// <summary>The reading of a sensor that is not connected.</summary>
        public const float ErrorValueSoftware = -1000f;
        /// <summary>A time that was never set, such as a first alarm that never happened.</summary>
        public static readonly DateTime ZeroDateTime = DateTime.MinValue;
    }
}
