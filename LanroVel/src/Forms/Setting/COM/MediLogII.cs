/*
 * Configures a COM parameter form for one logger model on top of Base. The constructor builds the
 * controls, hides the ones this model does not use, and rearranges the remaining ones in
 * tableLayoutPanel5. It then hands the parameters to LoadParameters. Saving goes through a
 * validate-then-save step wired to btnSave.
 */
using LanroVel.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanroVel.Forms.Setting.COM
{
    public class MediLogII : Base
    {
        private IContainer components;

        public MediLogII(COMParameters p)
        {
            InitializeComponent();
            // Layout changes run before LoadParameters, so values are loaded into controls that
            // already sit in their final cells.
            SetParamters();
            LoadParameters(p);
        }

        private void SetParamters()
        {
            lboxLoggerId.Visible = false; //设备号
            lcbxSensorType.Visible = false; //传感器类型
            sensorPic.Visible = false; //传感器图片
            lcbxAlarmTone.Visible = false; //报警声音
            lcbxToneInterval.Visible = false; //报警声音间隔
            calibrationSensor2.Visible = false; //温度2
            lboxHumiUpperLimit.Visible = false;
            lboxHumiLowerLimit.Visible = false;

            lblSoundSet.Visible = false; //声音设置
            // Row 3 shrinks to hold just the threshold label, and row 4 is sized for the limit
            // boxes.
            tableLayoutPanel5.RowStyles[3].Height = 15; //设置行高
            tableLayoutPanel5.RowStyles[4].Height = 45;
            tableLayoutPanel5.SetRow(lcbxStorageMode, 1); //模式放至声音的位置
            tableLayoutPanel5.SetColumn(lcbxStorageMode, 2);
            tableLayoutPanel5.SetRow(lcbxKeyTone, 1);
            tableLayoutPanel5.SetColumn(lcbxKeyTone, 4);
            tableLayoutPanel5.SetRow(lcbxTempUnit, 2);
            tableLayoutPanel5.SetColumn(lcbxTempUnit, 4);
            tableLayoutPanel5.SetRow(lblThreshold, 3);
            tableLayoutPanel5.SetColumn(lblThreshold, 0);
            // The upper and lower temperature limits share row 4, in columns 0 and 1.
            tableLayoutPanel5.SetRow(lboxTempUpperLimit, 4);
            tableLayoutPanel5.SetColumn(lboxTempUpperLimit, 0);
            tableLayoutPanel5.SetRow(lboxTempLowerLimit, 4);
            tableLayoutPanel5.SetColumn(lboxTempLowerLimit, 1);

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is saved when validation fails.
            if (!ValidateParameters())
            {
                return;
            }
            SaveParameters();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it may be null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is where btnSave_Click is attached to the save button's Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // MediLogII
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Name = "MediLogII";
            this.Text = "MediLogII";
            this.ResumeLayout(false);
        }
    }
}
