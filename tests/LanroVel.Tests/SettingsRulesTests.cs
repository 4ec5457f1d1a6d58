/*
 * Checks the settings rules of the parameters object that Sets.Make builds for a model code. Each
 * test feeds option texts or raw values through the Set methods and properties, then asserts the
 * stored value and the display text read back. RoundTrips drives the shared check that every
 * listed option text survives a set and get. The other asserts cover fallbacks for unknown text,
 * raw-value mapping, unit- and sensor-dependent ranges, serial-number formats and derived times.
 * The unit tests also read the static Public.Sensor1Unit, so that state is shared with any later
 * test reading it.
 */
using System;
using System.Collections.Generic;
using LanroVel.Consts;
using LanroVel.Models;
using Xunit;

namespace LanroVel.Tests
{
    // The settings rules of COMParameters
    public class SettingsRulesTests
    {
        /// <summary>
        /// Sets each text in turn and expects the getter to return the same text. A list entry
        /// whose value maps to a different description fails here, and so do two entries sharing
        /// one value. An empty list passes without asserting anything.
        /// </summary>
        private static void RoundTrips(List<string> texts, Action<string> set, Func<string> get)
        {
            foreach (string text in texts)
            {
                set(text);
                Assert.Equal(text, get());
            }
        }

        [Fact]
        public void DisplayTime()
        {
            var par = Sets.Make(62);
            RoundTrips(par.DisplayTimeCollection, par.SetDisplayTime, () => par.DisplayTimeDesc);
            // A text outside the list is expected to store 1, and raw value 9 reads back as 15S,
            // so value and description map through one table in both directions.
            par.SetDisplayTime("99S");
            Assert.Equal(1, par.DisplayTimeValue);
            par.DisplayTimeValue = 9;
            Assert.Equal("15S", par.DisplayTimeDesc);
        }

        [Fact]
        public void AlarmTone()
        {
            var par = Sets.Make(62);
            RoundTrips(par.AlarmToneAllowCollection, par.SetAlarmToneAllow, () => par.AlarmToneAllowDesc);
            // 3声 is expected to store 3, while the unlisted 5声 falls back to 0.
            par.SetAlarmToneAllow("3声");
            Assert.Equal(3, par.AlarmToneAllowValue);
            par.SetAlarmToneAllow("5声");
            Assert.Equal(0, par.AlarmToneAllowValue);
            // Medi-Log II always shows the tone as allowed.
            var mediLog = Sets.Make(65);
            Assert.Equal("允许", mediLog.AlarmToneAllowDesc);
        }

        [Fact]
        public void AlarmToneInterval()
        {
            var par = Sets.Make(62);
            RoundTrips(par.AlarmToneInervalCollection, par.SetAlarmToneInerval, () => par.AlarmToneInervalDesc);
            // Stored codes do not follow the text: 1M is expected as 129 and 2M as 1, and raw 7
            // reads as 10M. Tests must therefore use the codes, not minute counts.
            par.SetAlarmToneInerval("1M");
            Assert.Equal(129, par.AlarmToneInervalValue);
            par.SetAlarmToneInerval("2M");
            Assert.Equal(1, par.AlarmToneInervalValue);
            par.AlarmToneInervalValue = 7;
            Assert.Equal("10M", par.AlarmToneInervalDesc);
        }

        [Fact]
        public void StorageMode()
        {
            var par = Sets.Make(65);
            RoundTrips(par.StroageModelCollection, par.SetStorageModel, () => par.StroageModelDesc);
            // Choosing circular storage is expected to store 19 and also clear expectStopTime;
            // unknown text falls back to 49.
            par.SetStorageModel("循环存储");
            Assert.Equal(19, par.StroageModelValue);
            Assert.Equal("", par.expectStopTime);
            par.SetStorageModel("x");
            Assert.Equal(49, par.StroageModelValue);
        }

        [Fact]
        public void KeyToneStopButtonAndShortInterval()
        {
            var par = Sets.Make(62);
            // Unknown text falls back per setting, with no shared default: the key tone reverts to
            // allow, the stop button to 49 and interval shortening to forbid.
            par.SetKeyToneAllow("禁止");
            Assert.Equal(49, par.KeyToneAllowValue);
            par.SetKeyToneAllow("x");
            Assert.Equal("允许", par.KeyToneAllowDesc);
            RoundTrips(par.ButtonStopAllowValueCollection, par.SetButtonStopAllow, () => par.ButtonStopAllowDesc);
            par.SetButtonStopAllow("x");
            Assert.Equal(49, par.ButtonStopAllowValue);
            par.SetIntervalShortened("允许");
            Assert.Equal(19, par.IntervalShortenedValue);
            par.SetIntervalShortened("x");
            Assert.Equal("禁止", par.IntervalShortenedDesc);
        }

        [Fact]
        public void TemperatureUnit()
        {
            var par = Sets.Make(65);
            // SetTempUnit reports success and also writes the static Public.Sensor1Unit, so
            // changing the unit on one object changes what any test reading Public sees afterward.
            Assert.True(par.SetTempUnit("°F"));
            Assert.Equal(19, par.SensorTempUnitVAL);
            Assert.Equal("°F", Public.Sensor1Unit);
            par.SetTempUnit("°C");
            Assert.Equal("°C", par.Sensor1TempUnitDesc);
            Assert.Equal("°C", Public.Sensor1Unit);
        }

        [Fact]
        public void SensorType()
        {
            var par = Sets.Make(62);
            RoundTrips(par.SensorTypeTempCollection, par.SetSensorType, () => par.SensorTypeTempDesc);
            // After the dual-temperature choice, an unknown text is expected to leave sensor type
            // 21 with a sensor number of 3.
            par.SetSensorType("双温度(双传感器T+T)");
            par.SetSensorType("x");
            Assert.Equal(21, par.SensorTypeValue);
            Assert.Equal(3, par.SensorNumberValue);

            var emk = Sets.Make(80);
            // Model 80 with the internal sensor is expected to report one sensor and no
            // second-channel alarm.
            emk.SetSensorType("内置温度");
            Assert.Equal(22, emk.SensorTypeValue);
            Assert.Equal(1, emk.SensorNumberValue);
            Assert.False(emk.Sensor2AlarmAviable);

            var mediLog = Sets.Make(65);
            // For model 65, unknown text falls back to the external sensor with one sensor.
            mediLog.SetSensorType("x");
            Assert.Equal("外置温度", mediLog.SensorTypeTempDesc);
            Assert.Equal(1, mediLog.SensorNumberValue);
        }

        [Fact]
        public void RangesFollowUnitAndSensor()
        {
            var par = Sets.Make(65);
            // In °C, model 65 allows alarms up to 85 and calibration up to 5 in steps of 0.1.
            // Switching to °F converts the alarm limit (85 × 9 / 5 + 32 = 185) and widens
            // calibration down to -10 with step 1.
            Assert.Equal(85, par.AlarmRangeMaxTemp);
            Assert.Equal(5, par.RegulateRangeMaxTemp);
            Assert.Equal(0.1f, par.RegulateIncrementTemp);
            par.SetTempUnit("°F");
            Assert.Equal(185, par.AlarmRangeMaxTemp);
            Assert.Equal(-10, par.RegulateRangeMinTemp);
            Assert.Equal(1, par.RegulateIncrementTemp);

            // Two temperatures: the second channel takes the temperature ranges and unit.
            var dual = Sets.Make(62);
            // With the unit set first, the dual-sensor choice makes the second channel report 194
            // and °F under the humidity-named members. Switching back to temperature+humidity
            // restores 100, 20 and %.
            dual.SetTempUnit("°F");
            dual.SetSensorType("双温度(双传感器T+T)");
            Assert.Equal(194, dual.AlarmRangeMaxHumi);
            Assert.Equal(19, dual.Sensor2HumiUnitVAL);
            Assert.Equal("°F", dual.Sensor2HumiUnitDesc);
            Assert.Equal("温度2", dual.Sensor2HumiName);
            dual.SetSensorType("温度+湿度(单传感器H)");
            Assert.Equal(100, dual.AlarmRangeMaxHumi);
            Assert.Equal(20, dual.RegulateRangeMaxHumi);
            Assert.Equal("%", dual.Sensor2HumiUnitDesc);
        }

        [Fact]
        public void SerialNumbers()
        {
            var par = Sets.Make(41);
            // For model 41, changing the prefix digit or putting a letter in its place is
            // rejected, and a rejected call leaves SerialNum at the last accepted value.
            Assert.True(par.SetSerialNum("EF612X345678"));
            Assert.False(par.SetSerialNum("EF512X345678"));
            Assert.False(par.SetSerialNum("EF61XX345678"));
            Assert.Equal("EF612X345678", par.SerialNum);
            Assert.True(Sets.Make(39).SetSerialNum("EF512X345678")); // RC-4, as model 40

            var mediLog = Sets.Make(65);
            // Medi-Log numbers are checked for the HLP ML2 prefix and a six-digit part. Each
            // rejected case changes one of these, and SerialNum keeps the last accepted value.
            Assert.True(mediLog.SetSerialNum("HLP ML2 000123"));
            Assert.False(mediLog.SetSerialNum("HLP ML2 000000"));
            Assert.False(mediLog.SetSerialNum("HLP ML3 000123"));
            Assert.False(mediLog.SetSerialNum("HLP ML2 00012"));
            Assert.Equal("HLP ML2 000123", mediLog.SerialNum);
        }

        /// <summary>
        /// The one legal row has rising upper limits 8 and 10 above falling lower limits 2 and 0.
        /// Each other row breaks one rule: no upper limit, too many upper or lower limits, a limit
        /// above 85 or too low, repeated upper limits, an upper limit below a lower one, rising
        /// lower limits, or a count larger than the array.
        /// </summary>
        [Theory]
        [InlineData(new float[] { 8, 10 }, new float[] { 2, 0 }, 2, 2, true)]
        [InlineData(new float[] { 8 }, new float[] { 2 }, 0, 1, false)]
        [InlineData(new float[] { 8, 9, 10, 11 }, new float[] { 2 }, 4, 1, false)]
        [InlineData(new float[] { 8 }, new float[] { 2, 1, 0 }, 1, 3, false)]
        [InlineData(new float[] { 86 }, new float[] { 2 }, 1, 1, false)]
        [InlineData(new float[] { 8 }, new float[] { -41 }, 1, 1, false)]
        [InlineData(new float[] { 8, 10, 10 }, new float[] { 2 }, 3, 1, false)]
        [InlineData(new float[] { 8, 8 }, new float[] { 2 }, 2, 1, false)]
        [InlineData(new float[] { 1 }, new float[] { 2 }, 1, 1, false)]
        [InlineData(new float[] { 8 }, new float[] { 2, 3 }, 1, 2, false)]
        [InlineData(new float[] { 8 }, new float[] { 2 }, 2, 1, false)]
        public void AlarmLimits(float[] up, float[] down, int upNumber, int downNumber, bool legal)
        {
            Assert.Equal(legal, Sets.Make(65).AlarmLegitimacyTemp(up, down, upNumber, downNumber));
        }

        [Fact]
        public void CalibrationIsHalvedInFahrenheit()
        {
            var par = Sets.Make(62);
            // Calibration is stored as given in °C but halved once the unit is °F, so 3 becomes
            // 1.5. The second channel keeps 5 while it measures humidity and halves to 2.5 only
            // after the dual-temperature choice makes it a temperature channel.
            par.SetRegulateTValue(3);
            Assert.Equal(3, par.RegulateTValue);
            par.SetTempUnit("°F");
            par.SetRegulateTValue(3);
            Assert.Equal(1.5f, par.RegulateTValue);
            par.SetRegulateHValue(5);
            Assert.Equal(5, par.RegulateHValue);
            par.SetSensorType("双温度(双传感器T+T)");
            par.SetRegulateHValue(5);
            Assert.Equal(2.5f, par.RegulateHValue);
        }

        [Fact]
        public void IntervalAndDelayTexts()
        {
            // The second argument sets the interval in seconds: 3725 s is 1 h 2 min 5 s, shown as
            // 1:2:5. Setting the interval to 5 is expected to read back as 10.
            var par = Sets.Make(65, 3725);
            Assert.Equal("1:2:5", par.IntervalDesc);
            par.IntervalValue = 5;
            Assert.Equal(10, par.IntervalValue);
            // Delay codes read their hex digits as whole and tenths, so 0x15 gives 1.5 and 0x20
            // gives 2.0. The value 97 (0x61) is instead expected to give 0.0.
            par.DelayTimeValue = 0x15;
            Assert.Equal("1.5", par.DelayTimeDSC);
            par.DelayTimeValue = 0x20;
            Assert.Equal("2.0", par.DelayTimeDSC);
            par.DelayTimeValue = 97;
            Assert.Equal("0.0", par.DelayTimeDSC);
        }

        [Fact]
        public void ClockError()
        {
            var par = Sets.Make(65);
            // A device clock one minute behind is accepted, while three minutes ahead flags an
            // error; the threshold lies between the two.
            par.DeviceTime = DateTime.Now.AddMinutes(-1);
            Assert.False(par.ClockError);
            par.DeviceTime = DateTime.Now.AddMinutes(3);
            Assert.True(par.ClockError);
        }

        [Fact]
        public void TotalRecordTimeIsCapacityTimesInterval()
        {
            // 16000 records of 601 s: 9616000 s.
            var total = Sets.Make(65, 601).TotalTimeDesc;
            // 9616000 s splits as 111 days (9590400 s), then 7 h (25200 s), 6 min (360 s) and 40
            // s.
            Assert.Equal(111, total["day"]);
            Assert.Equal(7, total["hour"]);
            Assert.Equal(6, total["min"]);
            Assert.Equal(40, total["second"]);
        }
    }
}
