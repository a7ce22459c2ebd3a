namespace DraviRix.UI_Elements.UserControls
{
    partial class UCCommissioning
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panelDali = new System.Windows.Forms.Panel();
            this.buttonNewAdaptor = new System.Windows.Forms.Button();
            this.buttonOrganize = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonRecallFrom = new System.Windows.Forms.Button();
            this.buttonSaveTo = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxMaxX = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonCurrentAdaptor = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.comboBoxShortAddress = new System.Windows.Forms.ComboBox();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.comboBoxScene = new System.Windows.Forms.ComboBox();
            this.numericUpDownLevel = new System.Windows.Forms.NumericUpDown();
            this.buttonSwitchShortAddress = new System.Windows.Forms.Button();
            this.buttonChangeToShortAddress = new System.Windows.Forms.Button();
            this.buttonAddToGroup = new System.Windows.Forms.Button();
            this.buttonStoreAsSceneLevel = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonSelectNone = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevel)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDali
            // 
            this.panelDali.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDali.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDali.Location = new System.Drawing.Point(3, 3);
            this.panelDali.Name = "panelDali";
            this.panelDali.Size = new System.Drawing.Size(658, 640);
            this.panelDali.TabIndex = 0;
            // 
            // buttonNewAdaptor
            // 
            this.buttonNewAdaptor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNewAdaptor.Location = new System.Drawing.Point(6, 43);
            this.buttonNewAdaptor.Name = "buttonNewAdaptor";
            this.buttonNewAdaptor.Size = new System.Drawing.Size(108, 23);
            this.buttonNewAdaptor.TabIndex = 1;
            this.buttonNewAdaptor.Text = "New adaptor";
            this.buttonNewAdaptor.UseVisualStyleBackColor = true;
            this.buttonNewAdaptor.Click += new System.EventHandler(this.buttonNewAdaptor_Click);
            // 
            // buttonOrganize
            // 
            this.buttonOrganize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOrganize.Location = new System.Drawing.Point(6, 19);
            this.buttonOrganize.Name = "buttonOrganize";
            this.buttonOrganize.Size = new System.Drawing.Size(108, 43);
            this.buttonOrganize.TabIndex = 0;
            this.buttonOrganize.Text = "Organize layout";
            this.buttonOrganize.UseVisualStyleBackColor = true;
            this.buttonOrganize.Click += new System.EventHandler(this.buttonOrganize_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.buttonRecallFrom);
            this.groupBox1.Controls.Add(this.buttonSaveTo);
            this.groupBox1.Location = new System.Drawing.Point(666, 458);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(120, 72);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // buttonRecallFrom
            // 
            this.buttonRecallFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRecallFrom.Location = new System.Drawing.Point(6, 43);
            this.buttonRecallFrom.Name = "buttonRecallFrom";
            this.buttonRecallFrom.Size = new System.Drawing.Size(108, 23);
            this.buttonRecallFrom.TabIndex = 3;
            this.buttonRecallFrom.Text = "Open from file";
            this.buttonRecallFrom.UseVisualStyleBackColor = true;
            this.buttonRecallFrom.Click += new System.EventHandler(this.buttonRecallFrom_Click);
            // 
            // buttonSaveTo
            // 
            this.buttonSaveTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveTo.Location = new System.Drawing.Point(7, 14);
            this.buttonSaveTo.Name = "buttonSaveTo";
            this.buttonSaveTo.Size = new System.Drawing.Size(108, 23);
            this.buttonSaveTo.TabIndex = 2;
            this.buttonSaveTo.Text = "Save as";
            this.buttonSaveTo.UseVisualStyleBackColor = true;
            this.buttonSaveTo.Click += new System.EventHandler(this.buttonSaveTo_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.textBoxMaxX);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.buttonOrganize);
            this.groupBox2.Location = new System.Drawing.Point(666, 536);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(120, 106);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // textBoxMaxX
            // 
            this.textBoxMaxX.Location = new System.Drawing.Point(53, 68);
            this.textBoxMaxX.Name = "textBoxMaxX";
            this.textBoxMaxX.Size = new System.Drawing.Size(61, 20);
            this.textBoxMaxX.TabIndex = 2;
            this.textBoxMaxX.TextChanged += new System.EventHandler(this.textBoxMaxX_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Max. x";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.buttonCurrentAdaptor);
            this.groupBox3.Controls.Add(this.buttonNewAdaptor);
            this.groupBox3.Location = new System.Drawing.Point(666, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(120, 72);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            // 
            // buttonCurrentAdaptor
            // 
            this.buttonCurrentAdaptor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCurrentAdaptor.Location = new System.Drawing.Point(6, 14);
            this.buttonCurrentAdaptor.Name = "buttonCurrentAdaptor";
            this.buttonCurrentAdaptor.Size = new System.Drawing.Size(108, 23);
            this.buttonCurrentAdaptor.TabIndex = 0;
            this.buttonCurrentAdaptor.Text = "Current adaptor";
            this.buttonCurrentAdaptor.UseVisualStyleBackColor = true;
            this.buttonCurrentAdaptor.Click += new System.EventHandler(this.buttonCurrentAdaptor_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.comboBoxShortAddress);
            this.groupBox4.Controls.Add(this.comboBoxGroup);
            this.groupBox4.Controls.Add(this.comboBoxScene);
            this.groupBox4.Controls.Add(this.numericUpDownLevel);
            this.groupBox4.Controls.Add(this.buttonSwitchShortAddress);
            this.groupBox4.Controls.Add(this.buttonChangeToShortAddress);
            this.groupBox4.Controls.Add(this.buttonAddToGroup);
            this.groupBox4.Controls.Add(this.buttonStoreAsSceneLevel);
            this.groupBox4.Location = new System.Drawing.Point(666, 159);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(120, 293);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "With selected:";
            // 
            // comboBoxShortAddress
            // 
            this.comboBoxShortAddress.FormattingEnabled = true;
            this.comboBoxShortAddress.Items.AddRange(new object[] {
            "SHORT_0",
            "SHORT_1",
            "SHORT_2",
            "SHORT_3",
            "SHORT_4",
            "SHORT_5",
            "SHORT_6",
            "SHORT_7",
            "SHORT_8",
            "SHORT_9",
            "SHORT_10",
            "SHORT_11",
            "SHORT_12",
            "SHORT_13",
            "SHORT_14",
            "SHORT_15",
            "SHORT_16",
            "SHORT_17",
            "SHORT_18",
            "SHORT_19",
            "SHORT_20",
            "SHORT_21",
            "SHORT_22",
            "SHORT_23",
            "SHORT_24",
            "SHORT_25",
            "SHORT_26",
            "SHORT_27",
            "SHORT_28",
            "SHORT_29",
            "SHORT_30",
            "SHORT_31",
            "SHORT_32",
            "SHORT_33",
            "SHORT_34",
            "SHORT_35",
            "SHORT_36",
            "SHORT_37",
            "SHORT_38",
            "SHORT_39",
            "SHORT_40",
            "SHORT_41",
            "SHORT_42",
            "SHORT_43",
            "SHORT_44",
            "SHORT_45",
            "SHORT_46",
            "SHORT_47",
            "SHORT_48",
            "SHORT_49",
            "SHORT_50",
            "SHORT_51",
            "SHORT_52",
            "SHORT_53",
            "SHORT_54",
            "SHORT_55",
            "SHORT_56",
            "SHORT_57",
            "SHORT_58",
            "SHORT_59",
            "SHORT_60",
            "SHORT_61",
            "SHORT_62",
            "SHORT_63"});
            this.comboBoxShortAddress.Location = new System.Drawing.Point(6, 115);
            this.comboBoxShortAddress.Name = "comboBoxShortAddress";
            this.comboBoxShortAddress.Size = new System.Drawing.Size(108, 21);
            this.comboBoxShortAddress.TabIndex = 11;
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.Items.AddRange(new object[] {
            "GROUP_0",
            "GROUP_1",
            "GROUP_2",
            "GROUP_3",
            "GROUP_4",
            "GROUP_5",
            "GROUP_6",
            "GROUP_7",
            "GROUP_8",
            "GROUP_9",
            "GROUP_10",
            "GROUP_11",
            "GROUP_12",
            "GROUP_13",
            "GROUP_14",
            "GROUP_15"});
            this.comboBoxGroup.Location = new System.Drawing.Point(5, 175);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(108, 21);
            this.comboBoxGroup.TabIndex = 9;
            // 
            // comboBoxScene
            // 
            this.comboBoxScene.FormattingEnabled = true;
            this.comboBoxScene.Items.AddRange(new object[] {
            "SCENE_0",
            "SCENE_1",
            "SCENE_2",
            "SCENE_3",
            "SCENE_4",
            "SCENE_5",
            "SCENE_6",
            "SCENE_7",
            "SCENE_8",
            "SCENE_9",
            "SCENE_10",
            "SCENE_11",
            "SCENE_12",
            "SCENE_13",
            "SCENE_14",
            "SCENE_15"});
            this.comboBoxScene.Location = new System.Drawing.Point(6, 237);
            this.comboBoxScene.Name = "comboBoxScene";
            this.comboBoxScene.Size = new System.Drawing.Size(107, 21);
            this.comboBoxScene.TabIndex = 8;
            // 
            // numericUpDownLevel
            // 
            this.numericUpDownLevel.Location = new System.Drawing.Point(6, 264);
            this.numericUpDownLevel.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownLevel.Name = "numericUpDownLevel";
            this.numericUpDownLevel.Size = new System.Drawing.Size(107, 20);
            this.numericUpDownLevel.TabIndex = 7;
            // 
            // buttonSwitchShortAddress
            // 
            this.buttonSwitchShortAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSwitchShortAddress.Location = new System.Drawing.Point(5, 19);
            this.buttonSwitchShortAddress.Name = "buttonSwitchShortAddress";
            this.buttonSwitchShortAddress.Size = new System.Drawing.Size(108, 43);
            this.buttonSwitchShortAddress.TabIndex = 4;
            this.buttonSwitchShortAddress.Text = "Switch short address";
            this.buttonSwitchShortAddress.UseVisualStyleBackColor = true;
            this.buttonSwitchShortAddress.Click += new System.EventHandler(this.buttonSwitchShortAddress_Click);
            // 
            // buttonChangeToShortAddress
            // 
            this.buttonChangeToShortAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChangeToShortAddress.Location = new System.Drawing.Point(6, 68);
            this.buttonChangeToShortAddress.Name = "buttonChangeToShortAddress";
            this.buttonChangeToShortAddress.Size = new System.Drawing.Size(108, 42);
            this.buttonChangeToShortAddress.TabIndex = 10;
            this.buttonChangeToShortAddress.Text = "Change to short address";
            this.buttonChangeToShortAddress.UseVisualStyleBackColor = true;
            this.buttonChangeToShortAddress.Click += new System.EventHandler(this.buttonChangeToShortAddress_Click);
            // 
            // buttonAddToGroup
            // 
            this.buttonAddToGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddToGroup.Location = new System.Drawing.Point(6, 146);
            this.buttonAddToGroup.Name = "buttonAddToGroup";
            this.buttonAddToGroup.Size = new System.Drawing.Size(108, 23);
            this.buttonAddToGroup.TabIndex = 3;
            this.buttonAddToGroup.Text = "Add to group";
            this.buttonAddToGroup.UseVisualStyleBackColor = true;
            this.buttonAddToGroup.Click += new System.EventHandler(this.buttonAddToGroup_Click);
            // 
            // buttonStoreAsSceneLevel
            // 
            this.buttonStoreAsSceneLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStoreAsSceneLevel.Location = new System.Drawing.Point(6, 202);
            this.buttonStoreAsSceneLevel.Name = "buttonStoreAsSceneLevel";
            this.buttonStoreAsSceneLevel.Size = new System.Drawing.Size(106, 29);
            this.buttonStoreAsSceneLevel.TabIndex = 0;
            this.buttonStoreAsSceneLevel.Text = "Store scene level";
            this.buttonStoreAsSceneLevel.UseVisualStyleBackColor = true;
            this.buttonStoreAsSceneLevel.Click += new System.EventHandler(this.buttonStoreAsSceneLevel_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.buttonSelectAll);
            this.groupBox5.Controls.Add(this.buttonSelectNone);
            this.groupBox5.Location = new System.Drawing.Point(666, 81);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(120, 72);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectAll.Location = new System.Drawing.Point(6, 14);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(108, 23);
            this.buttonSelectAll.TabIndex = 0;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonSelectNone
            // 
            this.buttonSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectNone.Location = new System.Drawing.Point(6, 43);
            this.buttonSelectNone.Name = "buttonSelectNone";
            this.buttonSelectNone.Size = new System.Drawing.Size(108, 23);
            this.buttonSelectNone.TabIndex = 1;
            this.buttonSelectNone.Text = "Select None";
            this.buttonSelectNone.UseVisualStyleBackColor = true;
            this.buttonSelectNone.Click += new System.EventHandler(this.buttonSelectNone_Click);
            // 
            // UCCommissioning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panelDali);
            this.Name = "UCCommissioning";
            this.Size = new System.Drawing.Size(792, 646);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevel)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelDali;
        private System.Windows.Forms.Button buttonNewAdaptor;
        private System.Windows.Forms.Button buttonOrganize;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxMaxX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRecallFrom;
        private System.Windows.Forms.Button buttonSaveTo;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button buttonCurrentAdaptor;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button buttonStoreAsSceneLevel;
        private System.Windows.Forms.Button buttonAddToGroup;
        private System.Windows.Forms.Button buttonSwitchShortAddress;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.Button buttonSelectNone;
        private System.Windows.Forms.NumericUpDown numericUpDownLevel;
        private System.Windows.Forms.ComboBox comboBoxScene;
        private System.Windows.Forms.ComboBox comboBoxGroup;
        private System.Windows.Forms.ComboBox comboBoxShortAddress;
        private System.Windows.Forms.Button buttonChangeToShortAddress;
        #endregion
    }
}
