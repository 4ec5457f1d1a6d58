/*
 * Feeds rows into a parameters object with Sets.Add and checks what CalculateParameters derives
 * from them: extremes, averages, MKT, time within limits, alarm events and first-alarm times. The
 * expected times show rows 300 s apart starting at 08:00, so durations are row counts times 300. A
 * missing or out-of-range value drops only that channel's reading.
 */
using LanroVel.Consts;
using Xunit;

namespace LanroVel.Tests
{
    // COMParameters.CalculateParameters
    public class StatisticsTests
    {
        [Fact]
        public void CalculateParametersGivesExtremesMktDurationsAndAlarms()
        {
            var par = Sets.Make(41); // RC-4HA: protocol 32, temperature and humidity
            Sets.Add(par, 5f, 50f);  // in limits
            Sets.Add(par, 9f, 50f);  // temperature above: the first alarm
            Sets.Add(par, 1f, 75f);  // temperature below, humidity above
            Sets.Add(par, 90f, 50f); // outside the sensor's range: no temperature
            Sets.Add(par, null, 50f); // unusable row
            Sets.Add(par, 7f, 20f);  // humidity below

            // Temperature uses the four rows with a reading in range, giving (5 + 9 + 1 + 7) / 4 =
            // 5.5, and the two rows within limits (5 and 7) give 600 s. Humidity keeps the
            // out-of-range row's 50 but drops the null row, giving (50 + 50 + 75 + 50 + 20) / 5 =
            // 49, with three rows within limits giving 900 s.
            Assert.True(par.CalculateParameters());

            Assert.Equal(6, par.RecordsNumberActual);
            Assert.Equal(9f, par.MaxTemValue);
            Assert.Equal(1f, par.MinTemValue);
            Assert.Equal(5.5f, par.AverageTemValue);
            Assert.Equal(6.0f, par.MKTValue);
            Assert.Equal(75f, par.MaxHumiValue);
            Assert.Equal(20f, par.MinHumiValue);
            Assert.Equal(49f, par.AverageHumiValue);
            Assert.Equal(2 * 300, par.ReasonableTimeTempValue);
            Assert.Equal(3 * 300, par.ReasonableTimeHumiValue);
            Assert.Equal(new[] { 1, 0, 0 }, par.AlarmEventUpTemp);
            Assert.Equal(new[] { 1, 0 }, par.AlarmEventDownTemp);
            Assert.Equal(1, par.AlarmEventUpHumi[0]);
            Assert.Equal(1, par.AlarmEventDwonHumi[0]);
            Assert.Equal(300, par.TotalTimeUpTempValue[0]);
            Assert.Equal("报警", par.AlarmStatusDownTempDesc[0]);
            Assert.Equal(1, par.DeviceAlarmStatusValue);
            // The second row is the first temperature alarm (08:05) and the third is the first
            // humidity alarm (08:10). Six rows span 5 × 5 min = 25 min.
            Assert.Equal("2026-12-01 08:05:00", par.FirstTiggeredTempDSC);
            Assert.Equal("2026-12-01 08:10:00", par.FirstTiggeredHumiDSC);
            Assert.Equal("0天0时25分0秒", par.ElapsedTimeDesc);
        }

        [Fact]
        public void ReadingWithoutHumidityStillCountsItsTemperature()
        {
            var par = Sets.Make(41);
            Sets.Add(par, 5f, 50f);
            Sets.Add(par, 7f);

            Assert.True(par.CalculateParameters());

            // A row without humidity adds to temperature only, giving (5 + 7) / 2 = 6. MKT 6.1
            // sits above that mean because it weighs the warmer reading more.
            Assert.Equal(6f, par.AverageTemValue);
            Assert.Equal(6.1f, par.MKTValue);
            Assert.Equal(2 * 300, par.ReasonableTimeTempValue);
            Assert.Equal(50f, par.AverageHumiValue);
        }

        [Fact]
        public void NoUsableReadingLeavesUnusedExtremesAndNoAlarm()
        {
            var par = Sets.Make(65);
            Sets.Add(par, 200f);

            Assert.True(par.CalculateParameters());

            // With no usable temperature, the extremes and first alarm show Default.NotApplicable,
            // the average stays 0 and no alarm status is set.
            Assert.Equal(Default.NotApplicable, par.MaxTemDSC);
            Assert.Equal(Default.NotApplicable, par.MinTemDSC);
            Assert.Equal(0f, par.AverageTemValue);
            Assert.Equal(Default.NotApplicable, par.FirstTiggeredTempDSC);
            Assert.Equal(0, par.DeviceAlarmStatusValue);
        }

        [Fact]
        public void EmptyTableReturnsFalseAndChangesNothing()
        {
            var par = Sets.Make(65);
            par.MaxTemValue = 3;

            // An empty table returns false before touching any result, so the MaxTemValue of 3 set
            // earlier survives.
            Assert.False(par.CalculateParameters());
            Assert.Equal(3, par.MaxTemValue);
            Assert.Equal(0, par.RecordsNumberActual);
        }
    }
}
