/*
 * Tests the Medi-Log II settings dialog against a model-65 set: which controls it shows and where,
 * that Save refuses limits the set rejects and leaves the set unchanged, and that Save writes
 * every shown value. Each test builds the set with Set and opens a non-modal dialog through Open.
 * It reaches the dialog's controls through Control, by reflection, because they are non-public
 * fields.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanroVel.Forms.MarkControl;
using LanroVel.Forms.Setting.COM;
using LanroVel.Models;
using Xunit;

namespace LanroVel.Tests
{
    // The Medi-Log II settings dialog, under Xvfb
    public class MediLogIITests
    {
        /// <summary>
        /// The field is looked up on Base, not on the dialog's own type, so only controls declared
        /// there can be reached. An unknown name makes GetField return null, and the call then
        /// throws.
        /// </summary>
        private static T Control<T>(Form dialog, string name)
        {
            return (T)typeof(Base).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        private static MediLogII Open(COMParameters par)
        {
            var dialog = new MediLogII(par);
            // Show rather than ShowDialog, so that the call returns. DoEvents then runs the
            // messages queued by showing the dialog, so layout and load are done before a test
            // reads any control.
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        private static COMParameters Set()
        {
            // The limits of 2..8 °C come from Make; the three setters take the texts that the
            // dialog's lists display.
            var par = Sets.Make(65);
            par.SetStorageModel("记满停止");
            par.SetKeyToneAllow("允许");
            par.SetAlarmToneAllow("3声");
            return par;
        }

        [Fact]
        public void ShowsTheSetWhereSetParamtersPlacesIt()
        {
            using (MediLogII dialog = Open(Set()))
            {
                var table = Control<TableLayoutPanel>(dialog, "tableLayoutPanel5");
                (string Name, int Column, int Row, string Text)[] shown =
                {
                    ("lcbxStorageMode", 2, 1, "记满停止"), ("lcbxKeyTone", 4, 1, "允许"), ("lcbxTempUnit", 4, 2, "°C"),
                };
                // Each list must be visible, sit in its own cell of tableLayoutPanel5 and show the
                // text Set chose; °C comes from Make.
                foreach (var (name, column, row, text) in shown)
                {
                    var list = Control<LabelComboBox>(dialog, name);
                    Assert.True(list.Visible, name);
                    Assert.Equal(new TableLayoutPanelCellPosition(column, row), table.GetPositionFromControl(list));
                    Assert.Equal(text, list.Box.Text);
                }
                var upper = Control<LabelBox>(dialog, "lboxTempUpperLimit");
                var lower = Control<LabelBox>(dialog, "lboxTempLowerLimit");
                Assert.Equal(new TableLayoutPanelCellPosition(0, 4), table.GetPositionFromControl(upper));
                Assert.Equal(new TableLayoutPanelCellPosition(1, 4), table.GetPositionFromControl(lower));
                // Make's limits of 8 and 2 are shown with one decimal.
                Assert.Equal("8.0", upper.Box.Text);
                Assert.Equal("2.0", lower.Box.Text);
                foreach (string hidden in new[] { "lboxLoggerId", "lcbxSensorType", "sensorPic", "lcbxAlarmTone", "lcbxToneInterval", "calibrationSensor2", "lboxHumiUpperLimit", "lboxHumiLowerLimit", "lblSoundSet" })
                {
                    Assert.False(Control<Control>(dialog, hidden).Visible, hidden);
                }
            }
        }

        [Fact]
        public void SaveRefusesLimitsThatTheSetRejects()
        {
            COMParameters par = Set();
            using (MediLogII dialog = Open(par))
            {
                // A lower limit of 9 is above the upper limit of 8, so Save must refuse. The key
                // tone is changed as well, to show that nothing is applied when the limits are
                // refused.
                Control<LabelBox>(dialog, "lboxTempLowerLimit").Box.Text = "9";
                Control<LabelComboBox>(dialog, "lcbxKeyTone").Box.SelectedItem = "禁止";
                // The message box is modal: close it once it is open.
                var timer = new Timer { Interval = 200 };
                int messages = 0;
                // The WinForms timer ticks on the UI thread, which the message box's own loop
                // keeps serving while PerformClick waits. Every open form other than the dialog is
                // counted and then closed.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form message in Application.OpenForms.Cast<Form>().Where(form => form != dialog).ToList())
                    {
                        messages++;
                        message.Close();
                    }
                };
                timer.Start();
                Control<Button>(dialog, "btnSave").PerformClick();
                timer.Stop();

                // Expects one message, the dialog still open with no result, and both values as
                // Set left them.
                Assert.Equal(1, messages);
                Assert.True(dialog.Visible);
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Equal(2, par.LowerLimitTempValue[0]);
                Assert.Equal(19, par.KeyToneAllowValue);
            }
        }

        [Fact]
        public void SaveAppliesEveryShownValue()
        {
            COMParameters par = Set();
            using (MediLogII dialog = Open(par))
            {
                Control<LabelComboBox>(dialog, "lcbxStorageMode").Box.SelectedItem = "循环存储";
                Control<LabelComboBox>(dialog, "lcbxKeyTone").Box.SelectedItem = "禁止";
                Control<LabelComboBox>(dialog, "lcbxTempUnit").Box.SelectedItem = "°F";
                Control<LabelBox>(dialog, "lboxTempUpperLimit").Box.Text = "40";
                Control<LabelBox>(dialog, "lboxTempLowerLimit").Box.Text = "35.5";
                Control<Button>(dialog, "btnSave").PerformClick();

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // These are the stored codes for the chosen texts. The limits are stored as typed, 40
            // and 35.5, with no conversion after the unit changes to °F.
            Assert.Equal(19, par.StroageModelValue);
            Assert.Equal(49, par.KeyToneAllowValue);
            Assert.Equal(19, par.SensorTempUnitVAL);
            Assert.Equal(40, par.UpperLimitTempValue[0]);
            Assert.Equal(35.5f, par.LowerLimitTempValue[0]);
            // The alarm tone is hidden for this model, so Save leaves it as it was.
            Assert.Equal(3, par.AlarmToneAllowValue);
        }
    }
}
