/*
 * Checks that setting ModelValue fills in the model's profile: name, protocol version, capacity,
 * sensor count and which settings are available. An unknown code leaves the earlier profile in
 * place.
 */
using LanroVel.Models;
using Xunit;

namespace LanroVel.Tests
{
    // The profile that ModelValue sets
    public class ModelProfileTests
    {
        [Fact]
        public void Protocol32ModelHasHumidityAndNoStorageSetting()
        {
            // Model 41 uses protocol 32: it has a humidity alarm but no storage-mode or cycle
            // setting.
            var par = new COMParameters { ModelValue = 41 };
            Assert.Equal("RC-4HA", par.ModelDesc);
            Assert.Equal(32, par.ProtocolVersion);
            Assert.Equal(8000, par.DevicerCapacityMax);
            Assert.Equal(0, par.SensorNumberValue);
            Assert.True(par.Sensor2AlarmAviable);
            Assert.False(par.StroageModelAvailable);
            Assert.False(par.AllowCycleAvailable);
        }

        [Fact]
        public void Protocol48ModelHasSensorSetup()
        {
            var par = new COMParameters { ModelValue = 62 };
            Assert.Equal("GSP-6", par.ModelDesc);
            Assert.Equal(48, par.ProtocolVersion);
            Assert.Equal(16000, par.DevicerCapacityMax);
            Assert.True(par.SensorSetAvailable);
            Assert.True(par.AllowCycleAvailable);
            Assert.True(par.AlarmToneInervalAvailable);
        }

        [Fact]
        public void MediLogIIHasOneChannelAndLockedSensor()
        {
            // Model 65 is the one the dialog and report tests use: a single sensor and no sensor
            // setup.
            var par = new COMParameters { ModelValue = 65 };
            Assert.Equal("Medi-Log™ II", par.ModelDesc);
            Assert.Equal(48, par.ProtocolVersion);
            Assert.Equal(1, par.SensorNumberValue);
            Assert.False(par.Sensor2AlarmAviable);
            Assert.False(par.SensorSetAvailable);
            Assert.True(par.StroageModelAvailable);
        }

        [Fact]
        public void UnknownCodeChangesNothing()
        {
            var par = new COMParameters { ModelValue = 65 };
            // 99 is not a known code, so the assignment is ignored and the model-65 profile stays.
            par.ModelValue = 99;
            Assert.Equal(65, par.ModelValue);
            Assert.Equal("Medi-Log™ II", par.ModelDesc);
        }
    }
}
