using DraviRix.DaliBuster2Driver;
using DraviRix.UI_Elements.Forms;

namespace DraviRix.UI_Elements.UserControls
{
    partial class UCFramescopeViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BusMonitorFilter busMonitorFilter1 = new BusMonitorFilter();
            this.label5 = new System.Windows.Forms.Label();
            this.labelTicks = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelBarUS = new System.Windows.Forms.Label();
            this.labelBarMSEC = new System.Windows.Forms.Label();
            this.comboBoxBars = new System.Windows.Forms.ComboBox();
            this.labelBarMSEC_Value = new System.Windows.Forms.Label();
            this.labelBarUS_Value = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDelta = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxFrameFilter = new System.Windows.Forms.CheckBox();
            this.checkBoxAlt = new System.Windows.Forms.CheckBox();
            this.checkBoxFrameTiming = new System.Windows.Forms.CheckBox();
            this.checkBoxBitTiming = new System.Windows.Forms.CheckBox();
            this.buttonViewToDataSelector = new System.Windows.Forms.Button();
            this.buttonNextFrame = new System.Windows.Forms.Button();
            this.buttonPrefFrame = new System.Windows.Forms.Button();
            this.checkBoxOfflineDecoderEnabled = new System.Windows.Forms.CheckBox();
            this.checkBoxLockViewport = new System.Windows.Forms.CheckBox();
            this.buttonFirstFrame = new System.Windows.Forms.Button();
            this.buttonLastFrame = new System.Windows.Forms.Button();
            this.newTabControl1 = new NewTabControl();
            this.tabPageGraph = new System.Windows.Forms.TabPage();
            this.zg = new ZedGraph.ZedGraphControl();
            this.tabPageOfflineDecoder = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ucDecoderParams1 = new UCDecoderParams();
            this.tabPageFrameFilter = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.buttonApplyFilter = new System.Windows.Forms.Button();
            this.buttonOpenFilter = new System.Windows.Forms.Button();
            this.buttonSaveFilter = new System.Windows.Forms.Button();
            this.ucFrameFilter1 = new UCFrameFilter();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.newTabControl1.SuspendLayout();
            this.tabPageGraph.SuspendLayout();
            this.tabPageOfflineDecoder.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPageFrameFilter.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(2, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Time [us]:";
            // 
            // labelTicks
            // 
            this.labelTicks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelTicks.Location = new System.Drawing.Point(60, 4);
            this.labelTicks.Name = "labelTicks";
            this.labelTicks.Size = new System.Drawing.Size(89, 17);
            this.labelTicks.TabIndex = 1;
            this.labelTicks.Text = "Ticks";
            this.labelTicks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(781, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(166, 492);
            this.panel1.TabIndex = 11;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.labelBarUS);
            this.panel3.Controls.Add(this.labelBarMSEC);
            this.panel3.Controls.Add(this.comboBoxBars);
            this.panel3.Controls.Add(this.labelBarMSEC_Value);
            this.panel3.Controls.Add(this.labelBarUS_Value);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.labelTicks);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.labelDelta);
            this.panel3.Location = new System.Drawing.Point(4, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(157, 117);
            this.panel3.TabIndex = 0;
            // 
            // labelBarUS
            // 
            this.labelBarUS.AutoSize = true;
            this.labelBarUS.Location = new System.Drawing.Point(2, 71);
            this.labelBarUS.Name = "labelBarUS";
            this.labelBarUS.Size = new System.Drawing.Size(24, 13);
            this.labelBarUS.TabIndex = 5;
            this.labelBarUS.Text = "[us]";
            // 
            // labelBarMSEC
            // 
            this.labelBarMSEC.AutoSize = true;
            this.labelBarMSEC.Location = new System.Drawing.Point(2, 93);
            this.labelBarMSEC.Name = "labelBarMSEC";
            this.labelBarMSEC.Size = new System.Drawing.Size(38, 13);
            this.labelBarMSEC.TabIndex = 7;
            this.labelBarMSEC.Text = "[msec]";
            // 
            // comboBoxBars
            // 
            this.comboBoxBars.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxBars.Cursor = System.Windows.Forms.Cursors.Default;
            this.comboBoxBars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBars.IntegralHeight = false;
            this.comboBoxBars.Items.AddRange(new object[] {
            "A-B",
            "B-A",
            "C-A",
            "C-B"});
            this.comboBoxBars.Location = new System.Drawing.Point(3, 45);
            this.comboBoxBars.Name = "comboBoxBars";
            this.comboBoxBars.Size = new System.Drawing.Size(146, 21);
            this.comboBoxBars.TabIndex = 4;
            this.comboBoxBars.SelectedIndexChanged += new System.EventHandler(this.comboBoxBars_SelectedIndexChanged);
            // 
            // labelBarMSEC_Value
            // 
            this.labelBarMSEC_Value.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelBarMSEC_Value.Location = new System.Drawing.Point(60, 91);
            this.labelBarMSEC_Value.Name = "labelBarMSEC_Value";
            this.labelBarMSEC_Value.Size = new System.Drawing.Size(89, 17);
            this.labelBarMSEC_Value.TabIndex = 8;
            this.labelBarMSEC_Value.Text = "Delta";
            this.labelBarMSEC_Value.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBarUS_Value
            // 
            this.labelBarUS_Value.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelBarUS_Value.Location = new System.Drawing.Point(60, 69);
            this.labelBarUS_Value.Name = "labelBarUS_Value";
            this.labelBarUS_Value.Size = new System.Drawing.Size(89, 17);
            this.labelBarUS_Value.TabIndex = 6;
            this.labelBarUS_Value.Text = "Delta";
            this.labelBarUS_Value.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Delta [us]:";
            // 
            // labelDelta
            // 
            this.labelDelta.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelDelta.Location = new System.Drawing.Point(60, 25);
            this.labelDelta.Name = "labelDelta";
            this.labelDelta.Size = new System.Drawing.Size(89, 17);
            this.labelDelta.TabIndex = 3;
            this.labelDelta.Text = "Delta";
            this.labelDelta.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.checkBoxFrameFilter);
            this.panel2.Controls.Add(this.checkBoxAlt);
            this.panel2.Controls.Add(this.checkBoxFrameTiming);
            this.panel2.Controls.Add(this.checkBoxBitTiming);
            this.panel2.Controls.Add(this.buttonViewToDataSelector);
            this.panel2.Controls.Add(this.buttonNextFrame);
            this.panel2.Controls.Add(this.buttonPrefFrame);
            this.panel2.Controls.Add(this.checkBoxOfflineDecoderEnabled);
            this.panel2.Controls.Add(this.checkBoxLockViewport);
            this.panel2.Controls.Add(this.buttonFirstFrame);
            this.panel2.Controls.Add(this.buttonLastFrame);
            this.panel2.Location = new System.Drawing.Point(4, 125);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(157, 149);
            this.panel2.TabIndex = 0;
            // 
            // checkBoxFrameFilter
            // 
            this.checkBoxFrameFilter.AutoSize = true;
            this.checkBoxFrameFilter.Location = new System.Drawing.Point(6, 127);
            this.checkBoxFrameFilter.Name = "checkBoxFrameFilter";
            this.checkBoxFrameFilter.Size = new System.Drawing.Size(77, 17);
            this.checkBoxFrameFilter.TabIndex = 10;
            this.checkBoxFrameFilter.Text = "Frame filter";
            this.checkBoxFrameFilter.UseVisualStyleBackColor = true;
            this.checkBoxFrameFilter.Click += new System.EventHandler(this.checkBoxFrameFilter_Click);
            // 
            // checkBoxAlt
            // 
            this.checkBoxAlt.AutoSize = true;
            this.checkBoxAlt.Enabled = false;
            this.checkBoxAlt.Location = new System.Drawing.Point(91, 73);
            this.checkBoxAlt.Name = "checkBoxAlt";
            this.checkBoxAlt.Size = new System.Drawing.Size(38, 17);
            this.checkBoxAlt.TabIndex = 7;
            this.checkBoxAlt.Text = "Alt";
            this.checkBoxAlt.UseVisualStyleBackColor = true;
            // 
            // checkBoxFrameTiming
            // 
            this.checkBoxFrameTiming.AutoSize = true;
            this.checkBoxFrameTiming.Location = new System.Drawing.Point(7, 91);
            this.checkBoxFrameTiming.Name = "checkBoxFrameTiming";
            this.checkBoxFrameTiming.Size = new System.Drawing.Size(85, 17);
            this.checkBoxFrameTiming.TabIndex = 8;
            this.checkBoxFrameTiming.Text = "Frame timing";
            this.checkBoxFrameTiming.UseVisualStyleBackColor = true;
            // 
            // checkBoxBitTiming
            // 
            this.checkBoxBitTiming.AutoSize = true;
            this.checkBoxBitTiming.Location = new System.Drawing.Point(7, 73);
            this.checkBoxBitTiming.Name = "checkBoxBitTiming";
            this.checkBoxBitTiming.Size = new System.Drawing.Size(68, 17);
            this.checkBoxBitTiming.TabIndex = 6;
            this.checkBoxBitTiming.Text = "Bit timing";
            this.checkBoxBitTiming.UseVisualStyleBackColor = true;
            this.checkBoxBitTiming.CheckedChanged += new System.EventHandler(this.checkBoxBitTiming_CheckedChanged);
            // 
            // buttonViewToDataSelector
            // 
            this.buttonViewToDataSelector.Location = new System.Drawing.Point(3, 29);
            this.buttonViewToDataSelector.Name = "buttonViewToDataSelector";
            this.buttonViewToDataSelector.Size = new System.Drawing.Size(146, 23);
            this.buttonViewToDataSelector.TabIndex = 4;
            this.buttonViewToDataSelector.Text = "View to Data selector";
            this.buttonViewToDataSelector.UseVisualStyleBackColor = true;
            this.buttonViewToDataSelector.Click += new System.EventHandler(this.buttonViewToDataSelector_Click);
            // 
            // buttonNextFrame
            // 
            this.buttonNextFrame.Location = new System.Drawing.Point(79, 3);
            this.buttonNextFrame.Name = "buttonNextFrame";
            this.buttonNextFrame.Size = new System.Drawing.Size(32, 22);
            this.buttonNextFrame.TabIndex = 2;
            this.buttonNextFrame.Text = ">>";
            this.buttonNextFrame.UseVisualStyleBackColor = true;
            this.buttonNextFrame.Click += new System.EventHandler(this.buttonNextFrame_Click);
            // 
            // buttonPrefFrame
            // 
            this.buttonPrefFrame.Location = new System.Drawing.Point(41, 3);
            this.buttonPrefFrame.Name = "buttonPrefFrame";
            this.buttonPrefFrame.Size = new System.Drawing.Size(32, 22);
            this.buttonPrefFrame.TabIndex = 1;
            this.buttonPrefFrame.Text = "<<";
            this.buttonPrefFrame.UseVisualStyleBackColor = true;
            this.buttonPrefFrame.Click += new System.EventHandler(this.buttonPrefFrame_Click);
            // 
            // checkBoxOfflineDecoderEnabled
            // 
            this.checkBoxOfflineDecoderEnabled.AutoSize = true;
            this.checkBoxOfflineDecoderEnabled.Location = new System.Drawing.Point(7, 109);
            this.checkBoxOfflineDecoderEnabled.Name = "checkBoxOfflineDecoderEnabled";
            this.checkBoxOfflineDecoderEnabled.Size = new System.Drawing.Size(98, 17);
            this.checkBoxOfflineDecoderEnabled.TabIndex = 9;
            this.checkBoxOfflineDecoderEnabled.Text = "Offline decoder";
            this.checkBoxOfflineDecoderEnabled.UseVisualStyleBackColor = true;
            this.checkBoxOfflineDecoderEnabled.Click += new System.EventHandler(this.checkBoxOfflineDecoderEnabled_Click);
            // 
            // checkBoxLockViewport
            // 
            this.checkBoxLockViewport.AutoSize = true;
            this.checkBoxLockViewport.Location = new System.Drawing.Point(7, 55);
            this.checkBoxLockViewport.Name = "checkBoxLockViewport";
            this.checkBoxLockViewport.Size = new System.Drawing.Size(93, 17);
            this.checkBoxLockViewport.TabIndex = 5;
            this.checkBoxLockViewport.Text = "Lock viewport";
            this.checkBoxLockViewport.UseVisualStyleBackColor = true;
            // 
            // buttonFirstFrame
            // 
            this.buttonFirstFrame.Location = new System.Drawing.Point(3, 3);
            this.buttonFirstFrame.Name = "buttonFirstFrame";
            this.buttonFirstFrame.Size = new System.Drawing.Size(32, 22);
            this.buttonFirstFrame.TabIndex = 0;
            this.buttonFirstFrame.Text = "|<<";
            this.buttonFirstFrame.UseVisualStyleBackColor = true;
            this.buttonFirstFrame.Click += new System.EventHandler(this.buttonFirstFrame_Click);
            // 
            // buttonLastFrame
            // 
            this.buttonLastFrame.Location = new System.Drawing.Point(117, 3);
            this.buttonLastFrame.Name = "buttonLastFrame";
            this.buttonLastFrame.Size = new System.Drawing.Size(32, 22);
            this.buttonLastFrame.TabIndex = 3;
            this.buttonLastFrame.Text = ">>|";
            this.buttonLastFrame.UseVisualStyleBackColor = true;
            this.buttonLastFrame.Click += new System.EventHandler(this.buttonLastFrame_Click);
            // 
            // newTabControl1
            // 
            this.newTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newTabControl1.Controls.Add(this.tabPageGraph);
            this.newTabControl1.Controls.Add(this.tabPageOfflineDecoder);
            this.newTabControl1.Controls.Add(this.tabPageFrameFilter);
            this.newTabControl1.Location = new System.Drawing.Point(0, 2);
            this.newTabControl1.Multiline = true;
            this.newTabControl1.Name = "newTabControl1";
            this.newTabControl1.SelectedIndex = 0;
            this.newTabControl1.Size = new System.Drawing.Size(779, 490);
            this.newTabControl1.TabIndex = 0;
            // 
            // tabPageGraph
            // 
            this.tabPageGraph.Controls.Add(this.zg);
            this.tabPageGraph.Location = new System.Drawing.Point(4, 23);
            this.tabPageGraph.Name = "tabPageGraph";
            this.tabPageGraph.Padding = new System.Windows.Forms.Padding(1);
            this.tabPageGraph.Size = new System.Drawing.Size(771, 463);
            this.tabPageGraph.TabIndex = 0;
            this.tabPageGraph.Text = "Graph";
            this.tabPageGraph.UseVisualStyleBackColor = true;
            // 
            // zg
            // 
            this.zg.Cursor = System.Windows.Forms.Cursors.Default;
            this.zg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zg.IsEnableHEdit = true;
            this.zg.IsEnableVZoom = false;
            this.zg.IsShowHScrollBar = true;
            this.zg.Location = new System.Drawing.Point(1, 1);
            this.zg.Margin = new System.Windows.Forms.Padding(0);
            this.zg.Name = "zg";
            this.zg.ScrollGrace = 0D;
            this.zg.ScrollMaxX = 0D;
            this.zg.ScrollMaxY = 0D;
            this.zg.ScrollMaxY2 = 0D;
            this.zg.ScrollMinX = 0D;
            this.zg.ScrollMinY = 0D;
            this.zg.ScrollMinY2 = 0D;
            this.zg.Size = new System.Drawing.Size(769, 461);
            this.zg.TabIndex = 0;
            this.zg.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zg_MouseDownEvent);
            this.zg.MouseUpEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zg_MouseUpEvent);
            this.zg.MouseMoveEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zg_MouseMoveEvent);
            this.zg.DoubleClick += new System.EventHandler(this.zg_DoubleClick);
            // 
            // tabPageOfflineDecoder
            // 
            this.tabPageOfflineDecoder.Controls.Add(this.panel4);
            this.tabPageOfflineDecoder.Location = new System.Drawing.Point(4, 23);
            this.tabPageOfflineDecoder.Name = "tabPageOfflineDecoder";
            this.tabPageOfflineDecoder.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOfflineDecoder.Size = new System.Drawing.Size(771, 463);
            this.tabPageOfflineDecoder.TabIndex = 1;
            this.tabPageOfflineDecoder.Text = "Offline decoder settings";
            this.tabPageOfflineDecoder.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.tabControl1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(3);
            this.panel4.Size = new System.Drawing.Size(765, 457);
            this.panel4.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(755, 447);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ucDecoderParams1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(747, 421);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Decoder settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ucDecoderParams1
            // 
            this.ucDecoderParams1.DecoderId = ((uint)(0u));
            this.ucDecoderParams1.Location = new System.Drawing.Point(6, 6);
            this.ucDecoderParams1.Name = "ucDecoderParams1";
            this.ucDecoderParams1.Size = new System.Drawing.Size(163, 173);
            this.ucDecoderParams1.TabIndex = 2;
            this.ucDecoderParams1.TickInterval = ((uint)(10u));
            // 
            // tabPageFrameFilter
            // 
            this.tabPageFrameFilter.Controls.Add(this.panel5);
            this.tabPageFrameFilter.Location = new System.Drawing.Point(4, 23);
            this.tabPageFrameFilter.Name = "tabPageFrameFilter";
            this.tabPageFrameFilter.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFrameFilter.Size = new System.Drawing.Size(771, 463);
            this.tabPageFrameFilter.TabIndex = 2;
            this.tabPageFrameFilter.Text = "Frame filter";
            this.tabPageFrameFilter.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(765, 457);
            this.panel5.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.AutoScroll = true;
            this.panel6.Controls.Add(this.buttonApplyFilter);
            this.panel6.Controls.Add(this.buttonOpenFilter);
            this.panel6.Controls.Add(this.buttonSaveFilter);
            this.panel6.Controls.Add(this.ucFrameFilter1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(761, 453);
            this.panel6.TabIndex = 1;
            // 
            // buttonApplyFilter
            // 
            this.buttonApplyFilter.Location = new System.Drawing.Point(540, 235);
            this.buttonApplyFilter.Name = "buttonApplyFilter";
            this.buttonApplyFilter.Size = new System.Drawing.Size(75, 23);
            this.buttonApplyFilter.TabIndex = 55;
            this.buttonApplyFilter.Text = "Apply";
            this.buttonApplyFilter.UseVisualStyleBackColor = true;
            this.buttonApplyFilter.Click += new System.EventHandler(this.buttonApplyFilter_Click);
            // 
            // buttonOpenFilter
            // 
            this.buttonOpenFilter.Location = new System.Drawing.Point(459, 235);
            this.buttonOpenFilter.Name = "buttonOpenFilter";
            this.buttonOpenFilter.Size = new System.Drawing.Size(75, 23);
            this.buttonOpenFilter.TabIndex = 53;
            this.buttonOpenFilter.Text = "Open";
            this.buttonOpenFilter.UseVisualStyleBackColor = true;
            this.buttonOpenFilter.Click += new System.EventHandler(this.buttonOpenFilter_Click);
            // 
            // buttonSaveFilter
            // 
            this.buttonSaveFilter.Location = new System.Drawing.Point(378, 235);
            this.buttonSaveFilter.Name = "buttonSaveFilter";
            this.buttonSaveFilter.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFilter.TabIndex = 52;
            this.buttonSaveFilter.Text = "Save";
            this.buttonSaveFilter.UseVisualStyleBackColor = true;
            this.buttonSaveFilter.Click += new System.EventHandler(this.buttonSaveFilter_Click);
            // 
            // ucFrameFilter1
            // 
            this.ucFrameFilter1.AutoScroll = true;
            busMonitorFilter1.CheckDali = false;
            busMonitorFilter1.CheckErrorFrames = false;
            busMonitorFilter1.CheckValidFrames = false;
            busMonitorFilter1.Dali = null;
            busMonitorFilter1.DaliAndError = false;
            busMonitorFilter1.Error = null;
            busMonitorFilter1.ErrorAndValid = false;
            busMonitorFilter1.Valid = null;
            this.ucFrameFilter1.Filter = busMonitorFilter1;
            this.ucFrameFilter1.Location = new System.Drawing.Point(0, 0);
            this.ucFrameFilter1.Name = "ucFrameFilter1";
            this.ucFrameFilter1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.ucFrameFilter1.Size = new System.Drawing.Size(627, 272);
            this.ucFrameFilter1.TabIndex = 54;
            // 
            // UCFramescopeViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.newTabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "UCFramescopeViewer";
            this.Size = new System.Drawing.Size(947, 492);
            this.Load += new System.EventHandler(this.UCFramescopeViewer_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.newTabControl1.ResumeLayout(false);
            this.tabPageGraph.ResumeLayout(false);
            this.tabPageOfflineDecoder.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPageFrameFilter.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZedGraph.ZedGraphControl zg;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelTicks;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDelta;
        private NewTabControl newTabControl1;
        private System.Windows.Forms.TabPage tabPageGraph;
        private System.Windows.Forms.CheckBox checkBoxLockViewport;
        private System.Windows.Forms.Button buttonPrefFrame;
        private System.Windows.Forms.Button buttonNextFrame;
        private System.Windows.Forms.Button buttonFirstFrame;
        private System.Windows.Forms.Button buttonLastFrame;
        private System.Windows.Forms.CheckBox checkBoxOfflineDecoderEnabled;
        private UCDecoderParams ucDecoderParams1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonViewToDataSelector;
        private System.Windows.Forms.CheckBox checkBoxFrameTiming;
        private System.Windows.Forms.CheckBox checkBoxBitTiming;
        private System.Windows.Forms.CheckBox checkBoxAlt;
        private System.Windows.Forms.TabPage tabPageOfflineDecoder;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox checkBoxFrameFilter;
        private System.Windows.Forms.TabPage tabPageFrameFilter;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private UCFrameFilter ucFrameFilter1;
        private System.Windows.Forms.Button buttonOpenFilter;
        private System.Windows.Forms.Button buttonSaveFilter;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button buttonApplyFilter;
        private System.Windows.Forms.Label labelBarUS_Value;
        private System.Windows.Forms.Label labelBarMSEC_Value;
        private System.Windows.Forms.ComboBox comboBoxBars;
        private System.Windows.Forms.Label labelBarUS;
        private System.Windows.Forms.Label labelBarMSEC;
    }
}
