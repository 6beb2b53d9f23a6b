namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// The layout of the Direction &amp; Derivation screen. No designer file came with its pieces,
	/// so this one creates the controls they declare, one group box per kind of property, and
	/// hooks the handlers they hold to their controls. The splitters (splitter1, splitter3, splitter2, splitter4) are
	/// created but not placed: the groups are laid out one under another.
	/// </summary>
	public partial class SimpleGrpedPptiesUC
	{
		private void InitializeComponent()
		{
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnGPDerivations = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.btnOK_Simple = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cmdBrowse = new System.Windows.Forms.Button();
			this.btnUpdate_Simple = new System.Windows.Forms.Button();
			this.txtExcelFile = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnGPBrowse = new System.Windows.Forms.Button();
			this.btnGPDirectionExcelMapper = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnDABrowse = new System.Windows.Forms.Button();
			this.btnDADirectionExcelMapper = new System.Windows.Forms.Button();
			this.btnDADerivations = new System.Windows.Forms.Button();
			this.txtDAexcelmapper = new System.Windows.Forms.TextBox();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.chkboxsimple = new System.Windows.Forms.CheckBox();
			this.chkboxGrouped = new System.Windows.Forms.CheckBox();
			this.chkboxDataArrays = new System.Windows.Forms.CheckBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.btnValueClear = new System.Windows.Forms.Button();
			this.chkboxPV = new System.Windows.Forms.CheckBox();
			this.chkboxDD = new System.Windows.Forms.CheckBox();
			this.chkboxAggValue = new System.Windows.Forms.CheckBox();
			this.chkboxAggGropProp = new System.Windows.Forms.CheckBox();
			this.cheBoxValidateSimple1 = new System.Windows.Forms.CheckBox();
			this.cheBoxValidateSimple2 = new System.Windows.Forms.CheckBox();
			this.cheBoxValidateSimple3 = new System.Windows.Forms.CheckBox();
			this.cheBoxUpdateSimple3 = new System.Windows.Forms.CheckBox();
			this.cheBoxUpdateSimple2 = new System.Windows.Forms.CheckBox();
			this.cheBoxValidateGP1 = new System.Windows.Forms.CheckBox();
			this.cheBoxValidateGP2 = new System.Windows.Forms.CheckBox();
			this.cheBoxValidateDA1 = new System.Windows.Forms.CheckBox();
			this.cheBoxValidateDA2 = new System.Windows.Forms.CheckBox();
			this.chkboxOutputClear = new System.Windows.Forms.CheckBox();
			this.btnOutputValueClear = new System.Windows.Forms.Button();
			this.progressBarSimple1 = new System.Windows.Forms.ProgressBar();
			this.lblSimpleProgress = new System.Windows.Forms.Label();
			this.progressBarGrouped = new System.Windows.Forms.ProgressBar();
			this.lblGroupedProgress = new System.Windows.Forms.Label();
			this.progressBarDataArray = new System.Windows.Forms.ProgressBar();
			this.lblDataArrayProgress = new System.Windows.Forms.Label();
			this.buttonSeeding = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 4);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(48, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(400, 24);
			this.label4.Text = "Direction & Derivation";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(180, 20);
			this.label1.Text = "Simple properties Excel mapper";
			// 
			// txtExcelFile
			// 
			this.txtExcelFile.Location = new System.Drawing.Point(200, 20);
			this.txtExcelFile.Name = "txtExcelFile";
			this.txtExcelFile.Size = new System.Drawing.Size(300, 22);
			// 
			// cmdBrowse
			// 
			this.cmdBrowse.Location = new System.Drawing.Point(508, 20);
			this.cmdBrowse.Name = "cmdBrowse";
			this.cmdBrowse.Size = new System.Drawing.Size(30, 22);
			this.cmdBrowse.Text = "...";
			this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
			// 
			// cheBoxValidateSimple1
			// 
			this.cheBoxValidateSimple1.Location = new System.Drawing.Point(12, 52);
			this.cheBoxValidateSimple1.Name = "cheBoxValidateSimple1";
			this.cheBoxValidateSimple1.Size = new System.Drawing.Size(170, 22);
			this.cheBoxValidateSimple1.Text = "Validate";
			this.cheBoxValidateSimple1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxValidateSimple1_MouseClick);
			// 
			// btnOK_Simple
			// 
			this.btnOK_Simple.Location = new System.Drawing.Point(190, 52);
			this.btnOK_Simple.Name = "btnOK_Simple";
			this.btnOK_Simple.Size = new System.Drawing.Size(90, 22);
			this.btnOK_Simple.Text = "Update";
			this.btnOK_Simple.Click += new System.EventHandler(this.btnOK_Simple_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(180, 20);
			this.label3.Text = "Derivations";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// cheBoxValidateSimple2
			// 
			this.cheBoxValidateSimple2.Location = new System.Drawing.Point(196, 20);
			this.cheBoxValidateSimple2.Name = "cheBoxValidateSimple2";
			this.cheBoxValidateSimple2.Size = new System.Drawing.Size(170, 22);
			this.cheBoxValidateSimple2.Text = "Validate derivations";
			this.cheBoxValidateSimple2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxValidateSimple2_MouseClick);
			// 
			// cheBoxUpdateSimple2
			// 
			this.cheBoxUpdateSimple2.Location = new System.Drawing.Point(374, 20);
			this.cheBoxUpdateSimple2.Name = "cheBoxUpdateSimple2";
			this.cheBoxUpdateSimple2.Size = new System.Drawing.Size(170, 22);
			this.cheBoxUpdateSimple2.Text = "Update derivations";
			this.cheBoxUpdateSimple2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxUpdateSimple2_MouseClick);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 52);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(180, 20);
			this.label6.Text = "Directions";
			// 
			// cheBoxValidateSimple3
			// 
			this.cheBoxValidateSimple3.Location = new System.Drawing.Point(196, 52);
			this.cheBoxValidateSimple3.Name = "cheBoxValidateSimple3";
			this.cheBoxValidateSimple3.Size = new System.Drawing.Size(170, 22);
			this.cheBoxValidateSimple3.Text = "Validate directions";
			this.cheBoxValidateSimple3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxValidateSimple3_MouseClick);
			// 
			// cheBoxUpdateSimple3
			// 
			this.cheBoxUpdateSimple3.Location = new System.Drawing.Point(374, 52);
			this.cheBoxUpdateSimple3.Name = "cheBoxUpdateSimple3";
			this.cheBoxUpdateSimple3.Size = new System.Drawing.Size(170, 22);
			this.cheBoxUpdateSimple3.Text = "Update directions";
			this.cheBoxUpdateSimple3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxUpdateSimple3_MouseClick);
			// 
			// btnUpdate_Simple
			// 
			this.btnUpdate_Simple.Location = new System.Drawing.Point(8, 84);
			this.btnUpdate_Simple.Name = "btnUpdate_Simple";
			this.btnUpdate_Simple.Size = new System.Drawing.Size(90, 22);
			this.btnUpdate_Simple.Text = "Update";
			this.btnUpdate_Simple.Click += new System.EventHandler(this.btnUpdate_Simple_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(12, 84);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(620, 120);
			this.groupBox2.Text = "Derivations and Directions";
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {this.label3, this.cheBoxValidateSimple2, this.cheBoxUpdateSimple2, this.label6, this.cheBoxValidateSimple3, this.cheBoxUpdateSimple3, this.btnUpdate_Simple});
			// 
			// progressBarSimple1
			// 
			this.progressBarSimple1.Location = new System.Drawing.Point(12, 212);
			this.progressBarSimple1.Name = "progressBarSimple1";
			this.progressBarSimple1.Size = new System.Drawing.Size(300, 22);
			this.progressBarSimple1.Click += new System.EventHandler(this.progressBarSimple1_Click);
			// 
			// lblSimpleProgress
			// 
			this.lblSimpleProgress.Location = new System.Drawing.Point(320, 212);
			this.lblSimpleProgress.Name = "lblSimpleProgress";
			this.lblSimpleProgress.Size = new System.Drawing.Size(120, 20);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(660, 248);
			this.groupBox1.Text = "Simple Properties";
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {this.label1, this.txtExcelFile, this.cmdBrowse, this.cheBoxValidateSimple1, this.btnOK_Simple, this.groupBox2, this.progressBarSimple1, this.lblSimpleProgress});
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(180, 20);
			this.label5.Text = "Grouped properties Excel mapper";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(200, 20);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(300, 22);
			// 
			// btnGPBrowse
			// 
			this.btnGPBrowse.Location = new System.Drawing.Point(508, 20);
			this.btnGPBrowse.Name = "btnGPBrowse";
			this.btnGPBrowse.Size = new System.Drawing.Size(30, 22);
			this.btnGPBrowse.Text = "...";
			this.btnGPBrowse.Click += new System.EventHandler(this.btnGPBrowse_Click);
			// 
			// cheBoxValidateGP1
			// 
			this.cheBoxValidateGP1.Location = new System.Drawing.Point(8, 20);
			this.cheBoxValidateGP1.Name = "cheBoxValidateGP1";
			this.cheBoxValidateGP1.Size = new System.Drawing.Size(170, 22);
			this.cheBoxValidateGP1.Text = "Validate derivations";
			this.cheBoxValidateGP1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxValidateGP1_MouseClick);
			// 
			// btnGPDerivations
			// 
			this.btnGPDerivations.Location = new System.Drawing.Point(186, 20);
			this.btnGPDerivations.Name = "btnGPDerivations";
			this.btnGPDerivations.Size = new System.Drawing.Size(90, 22);
			this.btnGPDerivations.Text = "Update";
			this.btnGPDerivations.Click += new System.EventHandler(this.btnGPDerivations_Click);
			// 
			// cheBoxValidateGP2
			// 
			this.cheBoxValidateGP2.Location = new System.Drawing.Point(8, 52);
			this.cheBoxValidateGP2.Name = "cheBoxValidateGP2";
			this.cheBoxValidateGP2.Size = new System.Drawing.Size(170, 22);
			this.cheBoxValidateGP2.Text = "Validate directions";
			this.cheBoxValidateGP2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxValidateGP2_MouseClick);
			// 
			// btnGPDirectionExcelMapper
			// 
			this.btnGPDirectionExcelMapper.Location = new System.Drawing.Point(186, 52);
			this.btnGPDirectionExcelMapper.Name = "btnGPDirectionExcelMapper";
			this.btnGPDirectionExcelMapper.Size = new System.Drawing.Size(90, 22);
			this.btnGPDirectionExcelMapper.Text = "Update";
			this.btnGPDirectionExcelMapper.Click += new System.EventHandler(this.btnGPDirectionExcelMapper_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(12, 52);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(620, 88);
			this.groupBox4.Text = "Grouped Properties Derivations and Directions";
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {this.cheBoxValidateGP1, this.btnGPDerivations, this.cheBoxValidateGP2, this.btnGPDirectionExcelMapper});
			this.groupBox4.Enter += new System.EventHandler(this.groupBox4_Enter);
			// 
			// progressBarGrouped
			// 
			this.progressBarGrouped.Location = new System.Drawing.Point(12, 148);
			this.progressBarGrouped.Name = "progressBarGrouped";
			this.progressBarGrouped.Size = new System.Drawing.Size(300, 22);
			// 
			// lblGroupedProgress
			// 
			this.lblGroupedProgress.Location = new System.Drawing.Point(320, 148);
			this.lblGroupedProgress.Name = "lblGroupedProgress";
			this.lblGroupedProgress.Size = new System.Drawing.Size(120, 20);
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(8, 296);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(660, 184);
			this.groupBox3.Text = "Grouped Properties";
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {this.label5, this.textBox2, this.btnGPBrowse, this.groupBox4, this.progressBarGrouped, this.lblGroupedProgress});
			this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(180, 20);
			this.label2.Text = "Data arrays Excel mapper";
			// 
			// txtDAexcelmapper
			// 
			this.txtDAexcelmapper.Location = new System.Drawing.Point(200, 20);
			this.txtDAexcelmapper.Name = "txtDAexcelmapper";
			this.txtDAexcelmapper.Size = new System.Drawing.Size(300, 22);
			// 
			// btnDABrowse
			// 
			this.btnDABrowse.Location = new System.Drawing.Point(508, 20);
			this.btnDABrowse.Name = "btnDABrowse";
			this.btnDABrowse.Size = new System.Drawing.Size(30, 22);
			this.btnDABrowse.Text = "...";
			this.btnDABrowse.Click += new System.EventHandler(this.btnDABrowse_Click);
			// 
			// cheBoxValidateDA1
			// 
			this.cheBoxValidateDA1.Location = new System.Drawing.Point(12, 52);
			this.cheBoxValidateDA1.Name = "cheBoxValidateDA1";
			this.cheBoxValidateDA1.Size = new System.Drawing.Size(170, 22);
			this.cheBoxValidateDA1.Text = "Validate derivations";
			this.cheBoxValidateDA1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxValidateDA1_MouseClick);
			// 
			// btnDADerivations
			// 
			this.btnDADerivations.Location = new System.Drawing.Point(190, 52);
			this.btnDADerivations.Name = "btnDADerivations";
			this.btnDADerivations.Size = new System.Drawing.Size(90, 22);
			this.btnDADerivations.Text = "Update";
			this.btnDADerivations.Click += new System.EventHandler(this.btnDADerivations_Click);
			// 
			// cheBoxValidateDA2
			// 
			this.cheBoxValidateDA2.Location = new System.Drawing.Point(12, 84);
			this.cheBoxValidateDA2.Name = "cheBoxValidateDA2";
			this.cheBoxValidateDA2.Size = new System.Drawing.Size(170, 22);
			this.cheBoxValidateDA2.Text = "Validate directions";
			this.cheBoxValidateDA2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cheBoxValidateDA2_MouseClick);
			// 
			// btnDADirectionExcelMapper
			// 
			this.btnDADirectionExcelMapper.Location = new System.Drawing.Point(190, 84);
			this.btnDADirectionExcelMapper.Name = "btnDADirectionExcelMapper";
			this.btnDADirectionExcelMapper.Size = new System.Drawing.Size(90, 22);
			this.btnDADirectionExcelMapper.Text = "Update";
			this.btnDADirectionExcelMapper.Click += new System.EventHandler(this.btnDADirectionExcelMapper_Click);
			// 
			// progressBarDataArray
			// 
			this.progressBarDataArray.Location = new System.Drawing.Point(12, 116);
			this.progressBarDataArray.Name = "progressBarDataArray";
			this.progressBarDataArray.Size = new System.Drawing.Size(300, 22);
			// 
			// lblDataArrayProgress
			// 
			this.lblDataArrayProgress.Location = new System.Drawing.Point(320, 116);
			this.lblDataArrayProgress.Name = "lblDataArrayProgress";
			this.lblDataArrayProgress.Size = new System.Drawing.Size(120, 20);
			// 
			// groupBox5
			// 
			this.groupBox5.Location = new System.Drawing.Point(8, 488);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(660, 152);
			this.groupBox5.Text = "Data Arrays";
			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {this.label2, this.txtDAexcelmapper, this.btnDABrowse, this.cheBoxValidateDA1, this.btnDADerivations, this.cheBoxValidateDA2, this.btnDADirectionExcelMapper, this.progressBarDataArray, this.lblDataArrayProgress});
			// 
			// chkboxsimple
			// 
			this.chkboxsimple.Location = new System.Drawing.Point(12, 20);
			this.chkboxsimple.Name = "chkboxsimple";
			this.chkboxsimple.Size = new System.Drawing.Size(170, 22);
			this.chkboxsimple.Text = "Simple properties";
			// 
			// chkboxGrouped
			// 
			this.chkboxGrouped.Location = new System.Drawing.Point(190, 20);
			this.chkboxGrouped.Name = "chkboxGrouped";
			this.chkboxGrouped.Size = new System.Drawing.Size(170, 22);
			this.chkboxGrouped.Text = "Grouped properties";
			// 
			// chkboxDataArrays
			// 
			this.chkboxDataArrays.Location = new System.Drawing.Point(368, 20);
			this.chkboxDataArrays.Name = "chkboxDataArrays";
			this.chkboxDataArrays.Size = new System.Drawing.Size(170, 22);
			this.chkboxDataArrays.Text = "Data arrays";
			// 
			// btnValueClear
			// 
			this.btnValueClear.Location = new System.Drawing.Point(546, 20);
			this.btnValueClear.Name = "btnValueClear";
			this.btnValueClear.Size = new System.Drawing.Size(90, 22);
			this.btnValueClear.Text = "Clear";
			this.btnValueClear.Click += new System.EventHandler(this.btnValueClear_Click);
			// 
			// groupBox7
			// 
			this.groupBox7.Location = new System.Drawing.Point(8, 648);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(660, 56);
			this.groupBox7.Text = "Clear Input Values";
			this.groupBox7.Controls.AddRange(new System.Windows.Forms.Control[] {this.chkboxsimple, this.chkboxGrouped, this.chkboxDataArrays, this.btnValueClear});
			// 
			// chkboxOutputClear
			// 
			this.chkboxOutputClear.Location = new System.Drawing.Point(12, 20);
			this.chkboxOutputClear.Name = "chkboxOutputClear";
			this.chkboxOutputClear.Size = new System.Drawing.Size(170, 22);
			this.chkboxOutputClear.Text = "Output values";
			this.chkboxOutputClear.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkboxOutputClear_MouseClick);
			// 
			// chkboxPV
			// 
			this.chkboxPV.Location = new System.Drawing.Point(190, 20);
			this.chkboxPV.Name = "chkboxPV";
			this.chkboxPV.Size = new System.Drawing.Size(170, 22);
			this.chkboxPV.Text = "Property values";
			this.chkboxPV.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkboxPV_MouseClick);
			// 
			// chkboxDD
			// 
			this.chkboxDD.Location = new System.Drawing.Point(368, 20);
			this.chkboxDD.Name = "chkboxDD";
			this.chkboxDD.Size = new System.Drawing.Size(170, 22);
			this.chkboxDD.Text = "Derived data";
			this.chkboxDD.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkboxDD_MouseClick);
			// 
			// chkboxAggValue
			// 
			this.chkboxAggValue.Location = new System.Drawing.Point(12, 52);
			this.chkboxAggValue.Name = "chkboxAggValue";
			this.chkboxAggValue.Size = new System.Drawing.Size(170, 22);
			this.chkboxAggValue.Text = "Aggregate values";
			// 
			// chkboxAggGropProp
			// 
			this.chkboxAggGropProp.Location = new System.Drawing.Point(190, 52);
			this.chkboxAggGropProp.Name = "chkboxAggGropProp";
			this.chkboxAggGropProp.Size = new System.Drawing.Size(170, 22);
			this.chkboxAggGropProp.Text = "Aggregate group properties";
			// 
			// btnOutputValueClear
			// 
			this.btnOutputValueClear.Location = new System.Drawing.Point(368, 52);
			this.btnOutputValueClear.Name = "btnOutputValueClear";
			this.btnOutputValueClear.Size = new System.Drawing.Size(90, 22);
			this.btnOutputValueClear.Text = "Clear";
			this.btnOutputValueClear.Click += new System.EventHandler(this.btnOutputValueClear_Click);
			// 
			// groupBox8
			// 
			this.groupBox8.Location = new System.Drawing.Point(8, 712);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(660, 88);
			this.groupBox8.Text = "Clear Output Values";
			this.groupBox8.Controls.AddRange(new System.Windows.Forms.Control[] {this.chkboxOutputClear, this.chkboxPV, this.chkboxDD, this.chkboxAggValue, this.chkboxAggGropProp, this.btnOutputValueClear});
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(12, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(180, 20);
			this.label7.Text = "Seed the property values of every user";
			this.label7.Click += new System.EventHandler(this.label7_Click);
			// 
			// buttonSeeding
			// 
			this.buttonSeeding.Location = new System.Drawing.Point(200, 20);
			this.buttonSeeding.Name = "buttonSeeding";
			this.buttonSeeding.Size = new System.Drawing.Size(90, 22);
			this.buttonSeeding.Text = "Seeding";
			this.buttonSeeding.Click += new System.EventHandler(this.buttonSeeding_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Location = new System.Drawing.Point(8, 808);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(660, 56);
			this.groupBox6.Text = "Seeding";
			this.groupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {this.label7, this.buttonSeeding});
			// 
			// SimpleGrpedPptiesUC
			// 
			this.AutoScroll = true;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.pictureBox1, this.label4, this.groupBox1, this.groupBox3, this.groupBox5, this.groupBox7, this.groupBox8, this.groupBox6});
			this.Name = "SimpleGrpedPptiesUC";
			this.Size = new System.Drawing.Size(680, 872);
			this.ResumeLayout(false);
		}
	}
}
