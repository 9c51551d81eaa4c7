namespace GC_Calculator_Tools
{
    partial class VaporCalc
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VaporCalc));
            this.ud_SolventDensity = new System.Windows.Forms.NumericUpDown();
            this.ud_SolventMolWt = new System.Windows.Forms.NumericUpDown();
            this.cb_liner = new System.Windows.Forms.ComboBox();
            this.ud_SolventBP = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.tbox_SolventName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.btn_AddLiner = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btn_cancelSolvent = new System.Windows.Forms.Button();
            this.tbox_LinerName = new System.Windows.Forms.TextBox();
            this.ud_LinerVolume = new System.Windows.Forms.NumericUpDown();
            this.btn_okSolvent = new System.Windows.Forms.Button();
            this.btn_AddSolvent = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.btn_cancelLiner = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.btn_okLiner = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lbl_ErrLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cb_solvent = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_rmvSolv = new System.Windows.Forms.Button();
            this.panel_CapacityBar = new System.Windows.Forms.Panel();
            this.btn_rmvLiner = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.tbox_VaporVolume = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tbox_VolumePercentage = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.err_AddFields = new System.Windows.Forms.ErrorProvider(this.components);
            this.lbl_Capacity = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.panel_AddButtons = new System.Windows.Forms.Panel();
            this.panel2 = new DevExpress.XtraEditors.PanelControl();
            this.label23 = new System.Windows.Forms.Label();
            this.btn_defLiner = new System.Windows.Forms.Button();
            this.panel1 = new DevExpress.XtraEditors.PanelControl();
            this.label22 = new System.Windows.Forms.Label();
            this.btn_defSolv = new System.Windows.Forms.Button();
            this.panel_logo = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel_Solvent = new DevExpress.XtraEditors.PanelControl();
            this.panel_Liner = new DevExpress.XtraEditors.PanelControl();
            this.panel_AddSolvent = new DevExpress.XtraEditors.PanelControl();
            this.panel_AddLiner = new DevExpress.XtraEditors.PanelControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_Kpa = new System.Windows.Forms.RadioButton();
            this.rb_Bar = new System.Windows.Forms.RadioButton();
            this.rb_Psi = new System.Windows.Forms.RadioButton();
            this.ud_Pressure = new System.Windows.Forms.NumericUpDown();
            this.tbar_Pressure = new System.Windows.Forms.HScrollBar();
            this.ud_Temperature = new System.Windows.Forms.NumericUpDown();
            this.tbar_Temperature = new System.Windows.Forms.HScrollBar();
            this.ud_Volume = new System.Windows.Forms.NumericUpDown();
            this.tbar_Injection = new System.Windows.Forms.HScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.ud_SolventDensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_SolventMolWt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_SolventBP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_LinerVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err_AddFields)).BeginInit();
            this.panel_AddButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel_logo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_Solvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_Liner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_AddSolvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_AddLiner)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ud_Pressure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_Temperature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_Volume)).BeginInit();
            this.SuspendLayout();
            // 
            // ud_SolventDensity
            // 
            resources.ApplyResources(this.ud_SolventDensity, "ud_SolventDensity");
            this.ud_SolventDensity.DecimalPlaces = 3;
            this.ud_SolventDensity.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ud_SolventDensity.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ud_SolventDensity.Name = "ud_SolventDensity";
            // 
            // ud_SolventMolWt
            // 
            resources.ApplyResources(this.ud_SolventMolWt, "ud_SolventMolWt");
            this.ud_SolventMolWt.DecimalPlaces = 2;
            this.ud_SolventMolWt.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.ud_SolventMolWt.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ud_SolventMolWt.Name = "ud_SolventMolWt";
            // 
            // cb_liner
            // 
            this.cb_liner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_liner.DropDownWidth = 300;
            this.cb_liner.FormattingEnabled = true;
            resources.ApplyResources(this.cb_liner, "cb_liner");
            this.cb_liner.Name = "cb_liner";
            this.cb_liner.SelectedIndexChanged += new System.EventHandler(this.cb_liner_SelectedIndexChanged);
            // 
            // ud_SolventBP
            // 
            resources.ApplyResources(this.ud_SolventBP, "ud_SolventBP");
            this.ud_SolventBP.DecimalPlaces = 1;
            this.ud_SolventBP.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ud_SolventBP.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ud_SolventBP.Name = "ud_SolventBP";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // tbox_SolventName
            // 
            resources.ApplyResources(this.tbox_SolventName, "tbox_SolventName");
            this.tbox_SolventName.Name = "tbox_SolventName";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Name = "label12";
            // 
            // btn_AddLiner
            // 
            resources.ApplyResources(this.btn_AddLiner, "btn_AddLiner");
            this.btn_AddLiner.Name = "btn_AddLiner";
            this.btn_AddLiner.UseVisualStyleBackColor = true;
            this.btn_AddLiner.Click += new System.EventHandler(this.button2_Click);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Name = "label14";
            // 
            // btn_cancelSolvent
            // 
            resources.ApplyResources(this.btn_cancelSolvent, "btn_cancelSolvent");
            this.btn_cancelSolvent.Name = "btn_cancelSolvent";
            this.btn_cancelSolvent.UseVisualStyleBackColor = true;
            this.btn_cancelSolvent.Click += new System.EventHandler(this.button4_Click);
            // 
            // tbox_LinerName
            // 
            resources.ApplyResources(this.tbox_LinerName, "tbox_LinerName");
            this.tbox_LinerName.Name = "tbox_LinerName";
            // 
            // ud_LinerVolume
            // 
            resources.ApplyResources(this.ud_LinerVolume, "ud_LinerVolume");
            this.ud_LinerVolume.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ud_LinerVolume.Name = "ud_LinerVolume";
            // 
            // btn_okSolvent
            // 
            resources.ApplyResources(this.btn_okSolvent, "btn_okSolvent");
            this.btn_okSolvent.Name = "btn_okSolvent";
            this.btn_okSolvent.UseVisualStyleBackColor = true;
            this.btn_okSolvent.Click += new System.EventHandler(this.button3_Click);
            // 
            // btn_AddSolvent
            // 
            resources.ApplyResources(this.btn_AddSolvent, "btn_AddSolvent");
            this.btn_AddSolvent.Name = "btn_AddSolvent";
            this.btn_AddSolvent.UseVisualStyleBackColor = true;
            this.btn_AddSolvent.Click += new System.EventHandler(this.button1_Click);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Name = "label19";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Name = "label18";
            // 
            // btn_cancelLiner
            // 
            resources.ApplyResources(this.btn_cancelLiner, "btn_cancelLiner");
            this.btn_cancelLiner.Name = "btn_cancelLiner";
            this.btn_cancelLiner.UseVisualStyleBackColor = true;
            this.btn_cancelLiner.Click += new System.EventHandler(this.button6_Click);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Name = "label16";
            // 
            // btn_okLiner
            // 
            resources.ApplyResources(this.btn_okLiner, "btn_okLiner");
            this.btn_okLiner.Name = "btn_okLiner";
            this.btn_okLiner.UseVisualStyleBackColor = true;
            this.btn_okLiner.Click += new System.EventHandler(this.button5_Click);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Name = "label17";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Name = "label11";
            // 
            // lbl_ErrLabel
            // 
            this.lbl_ErrLabel.BackColor = System.Drawing.Color.GhostWhite;
            resources.ApplyResources(this.lbl_ErrLabel, "lbl_ErrLabel");
            this.lbl_ErrLabel.Name = "lbl_ErrLabel";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Name = "label9";
            // 
            // cb_solvent
            // 
            resources.ApplyResources(this.cb_solvent, "cb_solvent");
            this.cb_solvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_solvent.FormattingEnabled = true;
            this.cb_solvent.Name = "cb_solvent";
            this.cb_solvent.SelectedIndexChanged += new System.EventHandler(this.cb_solvent_SelectedIndexChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // btn_rmvSolv
            // 
            resources.ApplyResources(this.btn_rmvSolv, "btn_rmvSolv");
            this.btn_rmvSolv.Name = "btn_rmvSolv";
            this.btn_rmvSolv.UseVisualStyleBackColor = true;
            this.btn_rmvSolv.Click += new System.EventHandler(this.btn_rmvSolv_Click);
            // 
            // panel_CapacityBar
            // 
            resources.ApplyResources(this.panel_CapacityBar, "panel_CapacityBar");
            this.panel_CapacityBar.BackColor = System.Drawing.Color.White;
            this.panel_CapacityBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_CapacityBar.Name = "panel_CapacityBar";
            this.panel_CapacityBar.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_CapacityBar_Paint);
            // 
            // btn_rmvLiner
            // 
            resources.ApplyResources(this.btn_rmvLiner, "btn_rmvLiner");
            this.btn_rmvLiner.Name = "btn_rmvLiner";
            this.btn_rmvLiner.UseVisualStyleBackColor = true;
            this.btn_rmvLiner.Click += new System.EventHandler(this.btn_rmvLiner_Click);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Name = "label25";
            // 
            // tbox_VaporVolume
            // 
            this.tbox_VaporVolume.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbox_VaporVolume, "tbox_VaporVolume");
            this.tbox_VaporVolume.Name = "tbox_VaporVolume";
            this.tbox_VaporVolume.ReadOnly = true;
            this.tbox_VaporVolume.TabStop = false;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label24.Name = "label24";
            // 
            // tbox_VolumePercentage
            // 
            this.tbox_VolumePercentage.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tbox_VolumePercentage, "tbox_VolumePercentage");
            this.tbox_VolumePercentage.Name = "tbox_VolumePercentage";
            this.tbox_VolumePercentage.ReadOnly = true;
            this.tbox_VolumePercentage.TabStop = false;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label21.Name = "label21";
            // 
            // err_AddFields
            // 
            this.err_AddFields.ContainerControl = this;
            // 
            // lbl_Capacity
            // 
            resources.ApplyResources(this.lbl_Capacity, "lbl_Capacity");
            this.lbl_Capacity.ForeColor = System.Drawing.Color.Red;
            this.lbl_Capacity.Name = "lbl_Capacity";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label20.Name = "label20";
            // 
            // panel_AddButtons
            // 
            this.panel_AddButtons.Controls.Add(this.panel2);
            this.panel_AddButtons.Controls.Add(this.panel1);
            resources.ApplyResources(this.panel_AddButtons, "panel_AddButtons");
            this.panel_AddButtons.Name = "panel_AddButtons";
            this.panel_AddButtons.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_AddButtons_Paint);
            // 
            // panel2
            // 
            this.panel2.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel2.Appearance.BackColor")));
            this.panel2.Appearance.Options.UseBackColor = true;
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.btn_AddLiner);
            this.panel2.Controls.Add(this.btn_defLiner);
            this.panel2.Controls.Add(this.btn_rmvLiner);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panel2.LookAndFeel.UseWindowsXPTheme = true;
            this.panel2.Name = "panel2";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label23.Name = "label23";
            // 
            // btn_defLiner
            // 
            resources.ApplyResources(this.btn_defLiner, "btn_defLiner");
            this.btn_defLiner.Name = "btn_defLiner";
            this.btn_defLiner.UseVisualStyleBackColor = true;
            this.btn_defLiner.Click += new System.EventHandler(this.btn_defLiner_Click);
            // 
            // panel1
            // 
            this.panel1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel1.Appearance.BackColor")));
            this.panel1.Appearance.Options.UseBackColor = true;
            this.panel1.Controls.Add(this.label22);
            this.panel1.Controls.Add(this.btn_AddSolvent);
            this.panel1.Controls.Add(this.btn_defSolv);
            this.panel1.Controls.Add(this.btn_rmvSolv);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panel1.LookAndFeel.UseWindowsXPTheme = true;
            this.panel1.Name = "panel1";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.label22.Name = "label22";
            // 
            // btn_defSolv
            // 
            resources.ApplyResources(this.btn_defSolv, "btn_defSolv");
            this.btn_defSolv.Name = "btn_defSolv";
            this.btn_defSolv.UseVisualStyleBackColor = true;
            this.btn_defSolv.Click += new System.EventHandler(this.btn_defSolv_Click);
            // 
            // panel_logo
            // 
            this.panel_logo.BackColor = System.Drawing.Color.White;
            this.panel_logo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_logo.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panel_logo, "panel_logo");
            this.panel_logo.Name = "panel_logo";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::GC_Calculator_Tools.Properties.Resources.agilent_logo;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panel_Solvent
            // 
            this.panel_Solvent.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel_Solvent.Appearance.BackColor")));
            this.panel_Solvent.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("panel_Solvent.Appearance.ForeColor")));
            this.panel_Solvent.Appearance.Options.UseBackColor = true;
            this.panel_Solvent.Appearance.Options.UseForeColor = true;
            this.panel_Solvent.Controls.Add(this.label5);
            this.panel_Solvent.Controls.Add(this.label11);
            this.panel_Solvent.Controls.Add(this.label6);
            this.panel_Solvent.Controls.Add(this.label7);
            this.panel_Solvent.Controls.Add(this.label10);
            this.panel_Solvent.Controls.Add(this.label8);
            this.panel_Solvent.Controls.Add(this.cb_solvent);
            this.panel_Solvent.Controls.Add(this.label9);
            resources.ApplyResources(this.panel_Solvent, "panel_Solvent");
            this.panel_Solvent.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panel_Solvent.LookAndFeel.UseWindowsXPTheme = true;
            this.panel_Solvent.Name = "panel_Solvent";
            // 
            // panel_Liner
            // 
            this.panel_Liner.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel_Liner.Appearance.BackColor")));
            this.panel_Liner.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("panel_Liner.Appearance.ForeColor")));
            this.panel_Liner.Appearance.Options.UseBackColor = true;
            this.panel_Liner.Appearance.Options.UseForeColor = true;
            this.panel_Liner.Controls.Add(this.label3);
            this.panel_Liner.Controls.Add(this.label13);
            this.panel_Liner.Controls.Add(this.label12);
            this.panel_Liner.Controls.Add(this.cb_liner);
            resources.ApplyResources(this.panel_Liner, "panel_Liner");
            this.panel_Liner.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panel_Liner.LookAndFeel.UseWindowsXPTheme = true;
            this.panel_Liner.Name = "panel_Liner";
            // 
            // panel_AddSolvent
            // 
            this.panel_AddSolvent.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel_AddSolvent.Appearance.BackColor")));
            this.panel_AddSolvent.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("panel_AddSolvent.Appearance.ForeColor")));
            this.panel_AddSolvent.Appearance.Options.UseBackColor = true;
            this.panel_AddSolvent.Appearance.Options.UseForeColor = true;
            this.panel_AddSolvent.Controls.Add(this.label24);
            this.panel_AddSolvent.Controls.Add(this.label17);
            this.panel_AddSolvent.Controls.Add(this.label16);
            this.panel_AddSolvent.Controls.Add(this.btn_okSolvent);
            this.panel_AddSolvent.Controls.Add(this.label15);
            this.panel_AddSolvent.Controls.Add(this.btn_cancelSolvent);
            this.panel_AddSolvent.Controls.Add(this.label14);
            this.panel_AddSolvent.Controls.Add(this.tbox_SolventName);
            this.panel_AddSolvent.Controls.Add(this.ud_SolventDensity);
            this.panel_AddSolvent.Controls.Add(this.ud_SolventBP);
            this.panel_AddSolvent.Controls.Add(this.ud_SolventMolWt);
            resources.ApplyResources(this.panel_AddSolvent, "panel_AddSolvent");
            this.panel_AddSolvent.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panel_AddSolvent.LookAndFeel.UseWindowsXPTheme = true;
            this.panel_AddSolvent.Name = "panel_AddSolvent";
            // 
            // panel_AddLiner
            // 
            this.panel_AddLiner.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panel_AddLiner.Appearance.BackColor")));
            this.panel_AddLiner.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("panel_AddLiner.Appearance.ForeColor")));
            this.panel_AddLiner.Appearance.Options.UseBackColor = true;
            this.panel_AddLiner.Appearance.Options.UseForeColor = true;
            this.panel_AddLiner.Controls.Add(this.label25);
            this.panel_AddLiner.Controls.Add(this.label18);
            this.panel_AddLiner.Controls.Add(this.btn_cancelLiner);
            this.panel_AddLiner.Controls.Add(this.label19);
            this.panel_AddLiner.Controls.Add(this.ud_LinerVolume);
            this.panel_AddLiner.Controls.Add(this.btn_okLiner);
            this.panel_AddLiner.Controls.Add(this.tbox_LinerName);
            resources.ApplyResources(this.panel_AddLiner, "panel_AddLiner");
            this.panel_AddLiner.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panel_AddLiner.LookAndFeel.UseWindowsXPTheme = true;
            this.panel_AddLiner.Name = "panel_AddLiner";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.ud_Pressure);
            this.groupBox2.Controls.Add(this.tbar_Pressure);
            this.groupBox2.Controls.Add(this.ud_Temperature);
            this.groupBox2.Controls.Add(this.tbar_Temperature);
            this.groupBox2.Controls.Add(this.ud_Volume);
            this.groupBox2.Controls.Add(this.tbar_Injection);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb_Kpa);
            this.groupBox1.Controls.Add(this.rb_Bar);
            this.groupBox1.Controls.Add(this.rb_Psi);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rb_Kpa
            // 
            this.rb_Kpa.BackColor = System.Drawing.Color.Transparent;
            this.rb_Kpa.Checked = true;
            resources.ApplyResources(this.rb_Kpa, "rb_Kpa");
            this.rb_Kpa.Name = "rb_Kpa";
            this.rb_Kpa.TabStop = true;
            this.rb_Kpa.Tag = "bar";
            this.rb_Kpa.UseVisualStyleBackColor = false;
            this.rb_Kpa.CheckedChanged += new System.EventHandler(this.radioButtonChanged);
            // 
            // rb_Bar
            // 
            this.rb_Bar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rb_Bar, "rb_Bar");
            this.rb_Bar.Name = "rb_Bar";
            this.rb_Bar.Tag = "bar";
            this.rb_Bar.UseVisualStyleBackColor = false;
            this.rb_Bar.CheckedChanged += new System.EventHandler(this.radioButtonChanged);
            // 
            // rb_Psi
            // 
            this.rb_Psi.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.rb_Psi, "rb_Psi");
            this.rb_Psi.Name = "rb_Psi";
            this.rb_Psi.Tag = "bar";
            this.rb_Psi.UseVisualStyleBackColor = false;
            this.rb_Psi.CheckedChanged += new System.EventHandler(this.radioButtonChanged);
            // 
            // ud_Pressure
            // 
            resources.ApplyResources(this.ud_Pressure, "ud_Pressure");
            this.ud_Pressure.Maximum = new decimal(new int[] {
            1035,
            0,
            0,
            0});
            this.ud_Pressure.Name = "ud_Pressure";
            this.ud_Pressure.ValueChanged += new System.EventHandler(this.ud_Pressure_ValueChanged);
            // 
            // tbar_Pressure
            // 
            resources.ApplyResources(this.tbar_Pressure, "tbar_Pressure");
            this.tbar_Pressure.Maximum = 1044;
            this.tbar_Pressure.Name = "tbar_Pressure";
            this.tbar_Pressure.TabStop = true;
            this.tbar_Pressure.Scroll += new System.Windows.Forms.ScrollEventHandler(this.tbar_Pressure_Scroll);
            // 
            // ud_Temperature
            // 
            resources.ApplyResources(this.ud_Temperature, "ud_Temperature");
            this.ud_Temperature.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.ud_Temperature.Name = "ud_Temperature";
            this.ud_Temperature.ValueChanged += new System.EventHandler(this.ud_Temperature_ValueChanged);
            // 
            // tbar_Temperature
            // 
            resources.ApplyResources(this.tbar_Temperature, "tbar_Temperature");
            this.tbar_Temperature.LargeChange = 100;
            this.tbar_Temperature.Maximum = 4100;
            this.tbar_Temperature.Name = "tbar_Temperature";
            this.tbar_Temperature.SmallChange = 10;
            this.tbar_Temperature.TabStop = true;
            this.tbar_Temperature.Scroll += new System.Windows.Forms.ScrollEventHandler(this.tbar_Temperature_Scroll);
            // 
            // ud_Volume
            // 
            resources.ApplyResources(this.ud_Volume, "ud_Volume");
            this.ud_Volume.DecimalPlaces = 2;
            this.ud_Volume.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.ud_Volume.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ud_Volume.Name = "ud_Volume";
            this.ud_Volume.ValueChanged += new System.EventHandler(this.ud_Volume_ValueChanged);
            // 
            // tbar_Injection
            // 
            resources.ApplyResources(this.tbar_Injection, "tbar_Injection");
            this.tbar_Injection.LargeChange = 100;
            this.tbar_Injection.Maximum = 1100;
            this.tbar_Injection.Name = "tbar_Injection";
            this.tbar_Injection.SmallChange = 10;
            this.tbar_Injection.TabStop = true;
            this.tbar_Injection.Scroll += new System.Windows.Forms.ScrollEventHandler(this.tbar_Injection_Scroll);
            // 
            // VaporCalc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panel_Liner);
            this.Controls.Add(this.panel_Solvent);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.lbl_Capacity);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.lbl_ErrLabel);
            this.Controls.Add(this.panel_CapacityBar);
            this.Controls.Add(this.tbox_VaporVolume);
            this.Controls.Add(this.tbox_VolumePercentage);
            this.Controls.Add(this.panel_AddSolvent);
            this.Controls.Add(this.panel_AddLiner);
            this.Controls.Add(this.panel_logo);
            this.Controls.Add(this.panel_AddButtons);
            this.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.Name = "VaporCalc";
            this.Load += new System.EventHandler(this.VaporCalc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ud_SolventDensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_SolventMolWt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_SolventBP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_LinerVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err_AddFields)).EndInit();
            this.panel_AddButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel_logo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_Solvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_Liner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_AddSolvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_AddLiner)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ud_Pressure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_Temperature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ud_Volume)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown ud_SolventDensity;
        private System.Windows.Forms.NumericUpDown ud_SolventMolWt;
        private System.Windows.Forms.ComboBox cb_liner;
        private System.Windows.Forms.NumericUpDown ud_SolventBP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbox_SolventName;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btn_AddLiner;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btn_cancelSolvent;
        private System.Windows.Forms.TextBox tbox_LinerName;
        private System.Windows.Forms.NumericUpDown ud_LinerVolume;
        private System.Windows.Forms.Button btn_okSolvent;
        private System.Windows.Forms.Button btn_AddSolvent;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btn_cancelLiner;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btn_okLiner;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lbl_ErrLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cb_solvent;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel_CapacityBar;
        private System.Windows.Forms.TextBox tbox_VaporVolume;
        private System.Windows.Forms.TextBox tbox_VolumePercentage;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ErrorProvider err_AddFields;
        private System.Windows.Forms.Label lbl_Capacity;
        private System.Windows.Forms.Button btn_rmvLiner;
        private System.Windows.Forms.Button btn_rmvSolv;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel panel_AddButtons;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel panel_logo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btn_defLiner;
        private System.Windows.Forms.Button btn_defSolv;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private DevExpress.XtraEditors.PanelControl panel_Liner;
        private DevExpress.XtraEditors.PanelControl panel_Solvent;
        private DevExpress.XtraEditors.PanelControl panel_AddSolvent;
        private DevExpress.XtraEditors.PanelControl panel_AddLiner;
        private DevExpress.XtraEditors.PanelControl panel2;
        private DevExpress.XtraEditors.PanelControl panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb_Kpa;
        private System.Windows.Forms.RadioButton rb_Bar;
        private System.Windows.Forms.RadioButton rb_Psi;
        private System.Windows.Forms.NumericUpDown ud_Pressure;
        private System.Windows.Forms.HScrollBar tbar_Pressure;
        private System.Windows.Forms.NumericUpDown ud_Temperature;
        private System.Windows.Forms.HScrollBar tbar_Temperature;
        private System.Windows.Forms.NumericUpDown ud_Volume;
        private System.Windows.Forms.HScrollBar tbar_Injection;
    }
}
