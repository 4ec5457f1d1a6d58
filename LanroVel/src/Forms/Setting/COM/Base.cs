/*
 * Shows a COM logger's settings in a five-by-five grid of captioned boxes and writes the edited
 * values back into the set. LoadParameters keeps the set in a private field and fills every box
 * from it, so it must run before ValidateParameters and SaveParameters, which both read that
 * field. SaveParameters parses the limit texts without checking them, so a passing
 * ValidateParameters must come first. Controls that a derived dialog hides are skipped on save,
 * and the set keeps its own values for those.
 */
using LanroVel.Consts;
using LanroVel.Forms.MarkControl;
using LanroVel.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanroVel.Forms.Setting.COM
{
    /// <summary>
    /// The settings dialog of a COM logger. Each model's dialog hides and moves what its model
    /// lacks; Save applies the values still shown to the set and closes the dialog with OK.
    /// </summary>
    public class Base : Form
    {
        protected TableLayoutPanel tableLayoutPanel5;
        protected LabelBox lboxLoggerId;
        protected LabelComboBox lcbxSensorType;
        protected PictureBox sensorPic;
        protected LabelControl<NumericUpDown> calibrationSensor2;
        protected Label lblSoundSet;
        protected LabelComboBox lcbxAlarmTone;
        protected LabelComboBox lcbxToneInterval;
        protected LabelComboBox lcbxKeyTone;
        protected LabelComboBox lcbxStorageMode;
        protected LabelComboBox lcbxTempUnit;
        protected Label lblThreshold;
        protected LabelBox lboxTempUpperLimit;
        protected LabelBox lboxTempLowerLimit;
        protected LabelBox lboxHumiUpperLimit;
        protected LabelBox lboxHumiLowerLimit;
        protected Button btnSave;
        /// <summary>
        /// Null until LoadParameters runs; the set is edited in place, so the caller sees the
        /// changes through its own reference.
        /// </summary>
        private COMParameters parameters;

        public Base()
        {
            InitializeComponent();
        }

        protected void LoadParameters(COMParameters p)
        {
            parameters = p;
            lboxLoggerId.Box.Text = p.SerialNum;
            Fill(lcbxSensorType, p.SensorTypeTempCollection, p.SensorTypeTempDesc);
            Fill(lcbxAlarmTone, p.AlarmToneAllowCollection, p.AlarmToneAllowDesc);
            Fill(lcbxToneInterval, p.AlarmToneInervalCollection, p.AlarmToneInervalDesc);
            Fill(lcbxKeyTone, new List<string> { T._("允许"), T._("禁止") }, p.KeyToneAllowDesc);
            Fill(lcbxStorageMode, p.StroageModelCollection, p.StroageModelDesc);
            Fill(lcbxTempUnit, new List<string> { "°C", "°F" }, p.Sensor1TempUnitDesc);
            NumericUpDown offset = calibrationSensor2.Box;
            offset.Minimum = (decimal)p.RegulateRangeMinHumi;
            offset.Maximum = (decimal)p.RegulateRangeMaxHumi;
            offset.Increment = (decimal)p.RegulateIncrementHumi;
            // NumericUpDown throws when Value falls outside Minimum to Maximum, so the stored
            // offset is clamped first: with a range of -10 to 10 and a stored 12, the box shows
            // 10, and a save writes 10 back.
            offset.Value = Math.Max(offset.Minimum, Math.Min(offset.Maximum, (decimal)p.RegulateHValue));
            // Only the first slot of each limit array is shown; the other slots keep their values.
            // A limit of 30 shows as "30.0", and an unused upper slot as "800.0".
            lboxTempUpperLimit.Box.Text = p.UpperLimitTempValue[0].ToString(Default.OneDecimalPoint);
            lboxTempLowerLimit.Box.Text = p.LowerLimitTempValue[0].ToString(Default.OneDecimalPoint);
            lboxHumiUpperLimit.Box.Text = p.UpperLimitHumiValue[0].ToString(Default.OneDecimalPoint);
            lboxHumiLowerLimit.Box.Text = p.LowerLimitHumiValue[0].ToString(Default.OneDecimalPoint);
        }

        /// <summary>
        /// The temperature limits must be numbers that the set's AlarmLegitimacyTemp accepts, and
        /// the humidity limits, where shown, numbers; otherwise a message says which.
        /// </summary>
        protected bool ValidateParameters()
        {
            float up, down;
            // Both temperature texts are parsed in the current culture, and a failed parse stops
            // the check before the range test; the set's check gets one upper and one lower limit.
            if (!float.TryParse(lboxTempUpperLimit.Box.Text, out up) || !float.TryParse(lboxTempLowerLimit.Box.Text, out down)
                || !parameters.AlarmLegitimacyTemp(new[] { up }, new[] { down }, 1, 1))
            {
                MessageBox.Show(this, T._("温度报警阈值不合法"), Text);
                return false;
            }
            // Humidity limits are checked only as numbers, and the lower box counts as shown
            // whenever the upper one is.
            if (lboxHumiUpperLimit.Visible && (!float.TryParse(lboxHumiUpperLimit.Box.Text, out up) || !float.TryParse(lboxHumiLowerLimit.Box.Text, out down)))
            {
                MessageBox.Show(this, T._("湿度报警阈值不合法"), Text);
                return false;
            }
            return true;
        }

        protected void SaveParameters()
        {
            COMParameters p = parameters;
            // The unit goes first: a dual-temperature sensor type copies it to the second channel.
            Apply(lcbxTempUnit, text => p.SetTempUnit(text));
            // A hidden list leaves the set's value as it was; a shown one passes its text to the
            // setter, which maps it back to a value.
            Apply(lcbxSensorType, p.SetSensorType);
            Apply(lcbxStorageMode, p.SetStorageModel);
            Apply(lcbxKeyTone, p.SetKeyToneAllow);
            Apply(lcbxAlarmTone, p.SetAlarmToneAllow);
            Apply(lcbxToneInterval, p.SetAlarmToneInerval);
            if (calibrationSensor2.Visible)
            {
                p.SetRegulateHValue((float)calibrationSensor2.Box.Value);
            }
            // float.Parse throws on any text that ValidateParameters would reject.
            p.UpperLimitTempValue[0] = float.Parse(lboxTempUpperLimit.Box.Text);
            p.LowerLimitTempValue[0] = float.Parse(lboxTempLowerLimit.Box.Text);
            if (lboxHumiUpperLimit.Visible)
            {
                p.UpperLimitHumiValue[0] = float.Parse(lboxHumiUpperLimit.Box.Text);
                p.LowerLimitHumiValue[0] = float.Parse(lboxHumiLowerLimit.Box.Text);
            }
            // Setting DialogResult to OK makes ShowDialog return OK, which is what makes the
            // caller write the set to disk.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The set's current description is selected only if it equals one of the items.
        /// </summary>
        private static void Fill(LabelComboBox list, List<string> items, string current)
        {
            list.Box.Items.Clear();
            list.Box.Items.AddRange(items.ToArray());
            list.Box.SelectedItem = current;
        }

        /// <summary>
        /// Control.Visible is true only while the control and all its parents are shown, so this
        /// must run while the dialog is open; before then every list counts as hidden and nothing
        /// is applied.
        /// </summary>
        private static void Apply(LabelComboBox list, Action<string> set)
        {
            if (list.Visible)
            {
                set(list.Box.Text);
            }
        }

        /// <summary>
        /// The grid has five 20% columns and five 45-pixel rows. The save button is added after the
        /// grid, so it docks first at the bottom and the grid fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.lboxLoggerId = new LabelBox();
            this.lcbxSensorType = new LabelComboBox();
            this.sensorPic = new PictureBox();
            this.calibrationSensor2 = new LabelControl<NumericUpDown>();
            this.lblSoundSet = new Label();
            this.lcbxAlarmTone = new LabelComboBox();
            this.lcbxToneInterval = new LabelComboBox();
            this.lcbxKeyTone = new LabelComboBox();
            this.lcbxStorageMode = new LabelComboBox();
            this.lcbxTempUnit = new LabelComboBox();
            this.lblThreshold = new Label();
            this.lboxTempUpperLimit = new LabelBox();
            this.lboxTempLowerLimit = new LabelBox();
            this.lboxHumiUpperLimit = new LabelBox();
            this.lboxHumiLowerLimit = new LabelBox();
            this.btnSave = new Button();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 5;
            for (int i = 0; i < 5; i++)
            {
                this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
                this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            }
            this.tableLayoutPanel5.RowCount = 5;
            this.tableLayoutPanel5.Controls.Add(this.lboxLoggerId, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.lcbxSensorType, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.sensorPic, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.calibrationSensor2, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.lblSoundSet, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.lcbxAlarmTone, 1, 1);
            // Mono gives no cell to a control whose cell another control holds, even a hidden one,
            // so the cells that a model's dialog moves controls into are left free here.
            this.tableLayoutPanel5.Controls.Add(this.lcbxToneInterval, 3, 1);
            this.tableLayoutPanel5.Controls.Add(this.lcbxKeyTone, 4, 1);
            this.tableLayoutPanel5.Controls.Add(this.lcbxStorageMode, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.lcbxTempUnit, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.lblThreshold, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.lboxTempUpperLimit, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.lboxTempLowerLimit, 1, 4);
            this.tableLayoutPanel5.Controls.Add(this.lboxHumiUpperLimit, 2, 4);
            this.tableLayoutPanel5.Controls.Add(this.lboxHumiLowerLimit, 3, 4);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // the labelled boxes
            // 
            this.lboxLoggerId.Label.Text = T._("设备号");
            this.lboxLoggerId.Box.ReadOnly = true;
            this.lcbxSensorType.Label.Text = T._("传感器类型");
            this.calibrationSensor2.Label.Text = T._("传感器2校准");
            this.calibrationSensor2.Box.DecimalPlaces = 1;
            this.lcbxAlarmTone.Label.Text = T._("报警声音");
            this.lcbxToneInterval.Label.Text = T._("报警声音间隔");
            this.lcbxKeyTone.Label.Text = T._("按键音");
            this.lcbxStorageMode.Label.Text = T._("记录模式");
            this.lcbxTempUnit.Label.Text = T._("温度单位");
            this.lboxTempUpperLimit.Label.Text = T._("温度上限");
            this.lboxTempLowerLimit.Label.Text = T._("温度下限");
            this.lboxHumiUpperLimit.Label.Text = T._("湿度上限");
            this.lboxHumiLowerLimit.Label.Text = T._("湿度下限");
            foreach (Control control in this.tableLayoutPanel5.Controls)
            {
                control.Dock = DockStyle.Fill;
            }
            // 
            // lblSoundSet
            // 
            this.lblSoundSet.Text = T._("声音设置");
            this.lblSoundSet.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblThreshold
            // 
            this.lblThreshold.Text = T._("报警阈值");
            this.lblThreshold.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnSave
            // 
            this.btnSave.Dock = DockStyle.Bottom;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = T._("保存");
            // 
            // Base
            // 
            this.Controls.Add(this.tableLayoutPanel5);
            this.Controls.Add(this.btnSave);
            this.Name = "Base";
            this.Text = T._("参数设置");
            this.tableLayoutPanel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
