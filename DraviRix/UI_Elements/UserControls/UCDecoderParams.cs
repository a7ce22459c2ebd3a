/*
 * A WinForms control that shows and edits five timing values (TE, min/max TE, min/max 2TE) for one
 * decoder, chosen by DecoderId, through the DaliDecoderHandler singleton. All five numeric boxes
 * share one ValueChanged handler. Any change to a box, whether typed, read back or set by the
 * Default button, writes all five current box values to the decoder. DecoderId should be set
 * before any read or write, since every handler call passes it.
 */
using DraviRix.DaliDecoderWrapper;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DraviRix.UI_Elements.UserControls {
    public class UCDecoderParams : UserControl {
        private uint decoder_id = 0;
        private IContainer components;
        private Button buttonDefaultDecoderParams;
        private Label labelInterval;
        private Label label11;
        private NumericUpDown numericUpDownMax2TE;
        private Label label8;
        private NumericUpDown numericUpDownMin2TE;
        private Label label6;
        private Label label9;
        private NumericUpDown numericUpDownTE;
        private NumericUpDown numericUpDownMaxTE;
        private NumericUpDown numericUpDownMinTE;
        private Label label7;
        private Label labelDecoderId;
        /// <summary>
        /// Divisor for the Default button's values and shown in labelInterval; it must be nonzero,
        /// because the Default button divides by it.
        /// </summary>
        private uint tick_interval = 10;

        public UCDecoderParams() {
            InitializeComponent();
        }

        public uint TickInterval {
            get {
                return tick_interval;
            }
            set {
                tick_interval = value;
                labelInterval.Text = $"[{tick_interval}us]";
            }
        }

        public uint DecoderId {
            get {
                return decoder_id;
            }
            set {
                decoder_id = value;
                labelDecoderId.Text = decoder_id.ToString();
            }
        }

        /// <summary>
        /// Reads parameters from DaliDecoder and displays them in the numericUpDown controls
        /// </summary>
        public void GetDaliDecoderParams() {
            // Each assignment below fires ValueChanged and writes all five boxes back, so until
            // the last box is set, those writes mix new and old values. The stop condition is read
            // but not shown.
            DaliDecoderHandler.Instance.GetDaliDecoderParams(DecoderId, out uint te, out uint min_te, out uint max_te, out uint min_2te, out uint max_2te, out uint stop_condition);
            numericUpDownTE.Value = te;
            numericUpDownMinTE.Value = min_te;
            numericUpDownMaxTE.Value = max_te;
            numericUpDownMin2TE.Value = min_2te;
            numericUpDownMax2TE.Value = max_2te;
        }

        /// <summary>
        /// Reads parameters from DaliDecoder and displays them in the numericUpDown controls
        /// </summary>
        public void GetDaliDecoderParams(out uint te, out uint min_te, out uint max_te, out uint min_2te, out uint max_2te, out uint stopCondition) {
            // Same as the parameterless overload, but it also hands the raw values, including
            // stopCondition, back to the caller.
            DaliDecoderHandler.Instance.GetDaliDecoderParams(DecoderId, out te, out min_te, out max_te, out min_2te, out max_2te, out stopCondition);
            numericUpDownTE.Value = te;
            numericUpDownMinTE.Value = min_te;
            numericUpDownMaxTE.Value = max_te;
            numericUpDownMin2TE.Value = min_2te;
            numericUpDownMax2TE.Value = max_2te;
        }

        /// <summary>
        /// Sets the DaliDecoder parameteters if user insert new value in one of any numerialUpDown controls 
        /// </summary>
        public void SetDaliDecoderParams() {
            uint te = (uint)numericUpDownTE.Value;
            uint min_te = (uint)numericUpDownMinTE.Value;
            uint max_te = (uint)numericUpDownMaxTE.Value;
            uint min_2te = (uint)numericUpDownMin2TE.Value;
            uint max_2te = (uint)numericUpDownMax2TE.Value;
            // The stop condition is always the constant 4 * 60, whatever was read back. The casts
            // lose nothing, because the boxes keep their default of zero decimals and a minimum of
            // 0.
            DaliDecoderHandler.Instance.SetDaliDecoderParams(DecoderId, te, min_te, max_te, min_2te, max_2te, 4 * 60);
        }

        public void SetDaliDecoderParams(uint te, uint min_te, uint max_te, uint min_2te, uint max_2te) {
            numericUpDownTE.Value = te;
            numericUpDownMinTE.Value = min_te;
            numericUpDownMaxTE.Value = max_te;
            numericUpDownMin2TE.Value = min_2te;
            numericUpDownMax2TE.Value = max_2te;
            // Each box that actually changes has already written once through ValueChanged; this
            // final call writes the given arguments.
            DaliDecoderHandler.Instance.SetDaliDecoderParams(DecoderId, te, min_te, max_te, min_2te, max_2te, 4 * 60);
        }

        private void numericUpDownTE_ValueChanged(object sender, EventArgs e) {
            SetDaliDecoderParams();
        }

        /// <summary>
        /// Sets the DaliDecoder parameters to its default values
        /// </summary>
        private void buttonDefaultDecoderParams_Click(object sender, EventArgs e) {
            // Integer division truncates. With TickInterval 10 this gives 42, 29, 56, 58 and 100,
            // and with 25, TE becomes 420/25 = 16. Smaller intervals can exceed the boxes' default
            // maximum of 100.
            numericUpDownTE.Value = 420 / TickInterval;
            numericUpDownMinTE.Value = 290 / TickInterval;
            numericUpDownMaxTE.Value = 560 / TickInterval;
            numericUpDownMin2TE.Value = 580 / TickInterval;
            numericUpDownMax2TE.Value = 1000 / TickInterval;
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No Minimum or Maximum is set here, so every box keeps the NumericUpDown default range of
        /// 0–100.
        /// </summary>
        private void InitializeComponent() {
            this.buttonDefaultDecoderParams = new System.Windows.Forms.Button();
            this.labelInterval = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDownMax2TE = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDownMin2TE = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDownTE = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMaxTE = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMinTE = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.labelDecoderId = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax2TE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin2TE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxTE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinTE)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDefaultDecoderParams
            // 
            this.buttonDefaultDecoderParams.Location = new System.Drawing.Point(3, 117);
            this.buttonDefaultDecoderParams.Name = "buttonDefaultDecoderParams";
            this.buttonDefaultDecoderParams.Size = new System.Drawing.Size(66, 26);
            this.buttonDefaultDecoderParams.TabIndex = 33;
            this.buttonDefaultDecoderParams.Text = "Default";
            this.buttonDefaultDecoderParams.UseVisualStyleBackColor = true;
            this.buttonDefaultDecoderParams.Click += new System.EventHandler(this.buttonDefaultDecoderParams_Click);
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(74, 117);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(36, 13);
            this.labelInterval.TabIndex = 32;
            this.labelInterval.Text = "[10us]";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(7, 93);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 27;
            this.label11.Text = "max. 2TE";
            // 
            // numericUpDownMax2TE
            // 
            this.numericUpDownMax2TE.Location = new System.Drawing.Point(63, 91);
            this.numericUpDownMax2TE.Name = "numericUpDownMax2TE";
            this.numericUpDownMax2TE.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMax2TE.TabIndex = 26;
            this.numericUpDownMax2TE.ValueChanged += new System.EventHandler(this.numericUpDownTE_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "min. 2TE";
            // 
            // numericUpDownMin2TE
            // 
            this.numericUpDownMin2TE.Location = new System.Drawing.Point(63, 69);
            this.numericUpDownMin2TE.Name = "numericUpDownMin2TE";
            this.numericUpDownMin2TE.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMin2TE.TabIndex = 24;
            this.numericUpDownMin2TE.ValueChanged += new System.EventHandler(this.numericUpDownTE_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "TE";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 49);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(46, 13);
            this.label9.TabIndex = 23;
            this.label9.Text = "max. TE";
            // 
            // numericUpDownTE
            // 
            this.numericUpDownTE.Location = new System.Drawing.Point(63, 3);
            this.numericUpDownTE.Name = "numericUpDownTE";
            this.numericUpDownTE.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownTE.TabIndex = 18;
            this.numericUpDownTE.ValueChanged += new System.EventHandler(this.numericUpDownTE_ValueChanged);
            // 
            // numericUpDownMaxTE
            // 
            this.numericUpDownMaxTE.Location = new System.Drawing.Point(63, 47);
            this.numericUpDownMaxTE.Name = "numericUpDownMaxTE";
            this.numericUpDownMaxTE.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMaxTE.TabIndex = 22;
            this.numericUpDownMaxTE.ValueChanged += new System.EventHandler(this.numericUpDownTE_ValueChanged);
            // 
            // numericUpDownMinTE
            // 
            this.numericUpDownMinTE.Location = new System.Drawing.Point(63, 25);
            this.numericUpDownMinTE.Name = "numericUpDownMinTE";
            this.numericUpDownMinTE.Size = new System.Drawing.Size(53, 20);
            this.numericUpDownMinTE.TabIndex = 20;
            this.numericUpDownMinTE.ValueChanged += new System.EventHandler(this.numericUpDownTE_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "min. TE";
            // 
            // labelDecoderId
            // 
            this.labelDecoderId.AutoSize = true;
            this.labelDecoderId.Location = new System.Drawing.Point(74, 132);
            this.labelDecoderId.Name = "labelDecoderId";
            this.labelDecoderId.Size = new System.Drawing.Size(16, 13);
            this.labelDecoderId.TabIndex = 34;
            this.labelDecoderId.Text = "---";
            // 
            // UCDecoderParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDecoderId);
            this.Controls.Add(this.buttonDefaultDecoderParams);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.numericUpDownMax2TE);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.numericUpDownMin2TE);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.numericUpDownTE);
            this.Controls.Add(this.numericUpDownMaxTE);
            this.Controls.Add(this.numericUpDownMinTE);
            this.Controls.Add(this.label7);
            this.Name = "UCDecoderParams";
            this.Size = new System.Drawing.Size(158, 151);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax2TE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin2TE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxTE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinTE)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
