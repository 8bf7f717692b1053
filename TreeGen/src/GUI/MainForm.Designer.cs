namespace TreeGen.GUI
{
	partial class MainForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.bRand = new System.Windows.Forms.Button();
			this.bShowBuilder = new System.Windows.Forms.Button();
			this.bSaveFile = new System.Windows.Forms.Button();
			this.bNewFile = new System.Windows.Forms.Button();
			this.bLoadFile = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.bCalcSystem = new System.Windows.Forms.Button();
			this.chkRadiusMod = new System.Windows.Forms.CheckBox();
			this.bStop = new System.Windows.Forms.Button();
			this.bPlay = new System.Windows.Forms.Button();
			this.sliGeneration = new System.Windows.Forms.TrackBar();
			this.labGeneration = new System.Windows.Forms.Label();
			this.sliAge = new System.Windows.Forms.TrackBar();
			this.numIterations = new System.Windows.Forms.NumericUpDown();
			this.labAge = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.stat = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.statNumCyl = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.statNumVert = new System.Windows.Forms.ToolStripStatusLabel();
			this.ogl = new TreeGen.Visualization.MultisampledGLControl();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.bExport = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sliGeneration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sliAge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numIterations)).BeginInit();
			this.stat.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox1
			//
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.bRand);
			this.groupBox1.Controls.Add(this.bShowBuilder);
			this.groupBox1.Controls.Add(this.bSaveFile);
			this.groupBox1.Controls.Add(this.bNewFile);
			this.groupBox1.Controls.Add(this.bLoadFile);
			this.groupBox1.Location = new System.Drawing.Point(664, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(154, 166);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Reguły produkcji";
			//
			// bRand
			//
			this.bRand.Location = new System.Drawing.Point(6, 135);
			this.bRand.Name = "bRand";
			this.bRand.Size = new System.Drawing.Size(133, 23);
			this.bRand.TabIndex = 16;
			this.bRand.Text = "Przelicz wartości losowe";
			this.bRand.UseVisualStyleBackColor = true;
			this.bRand.Click += new System.EventHandler(this.bRand_Click);
			//
			// bShowBuilder
			//
			this.bShowBuilder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bShowBuilder.Location = new System.Drawing.Point(6, 106);
			this.bShowBuilder.Name = "bShowBuilder";
			this.bShowBuilder.Size = new System.Drawing.Size(133, 23);
			this.bShowBuilder.TabIndex = 14;
			this.bShowBuilder.Text = "Edytor";
			this.bShowBuilder.UseVisualStyleBackColor = true;
			this.bShowBuilder.Click += new System.EventHandler(this.bShowBuilder_Click);
			//
			// bSaveFile
			//
			this.bSaveFile.Location = new System.Drawing.Point(6, 77);
			this.bSaveFile.Name = "bSaveFile";
			this.bSaveFile.Size = new System.Drawing.Size(133, 23);
			this.bSaveFile.TabIndex = 14;
			this.bSaveFile.Text = "Zapisz";
			this.bSaveFile.UseVisualStyleBackColor = true;
			this.bSaveFile.Click += new System.EventHandler(this.bSaveFile_Click);
			//
			// bNewFile
			//
			this.bNewFile.Location = new System.Drawing.Point(6, 19);
			this.bNewFile.Name = "bNewFile";
			this.bNewFile.Size = new System.Drawing.Size(133, 23);
			this.bNewFile.TabIndex = 14;
			this.bNewFile.Text = "Nowa";
			this.bNewFile.UseVisualStyleBackColor = true;
			this.bNewFile.Click += new System.EventHandler(this.bNewFile_Click);
			//
			// bLoadFile
			//
			this.bLoadFile.Location = new System.Drawing.Point(6, 48);
			this.bLoadFile.Name = "bLoadFile";
			this.bLoadFile.Size = new System.Drawing.Size(133, 23);
			this.bLoadFile.TabIndex = 14;
			this.bLoadFile.Text = "Wczytaj";
			this.bLoadFile.UseVisualStyleBackColor = true;
			this.bLoadFile.Click += new System.EventHandler(this.bLoadFile_Click);
			//
			// groupBox2
			//
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.bCalcSystem);
			this.groupBox2.Controls.Add(this.chkRadiusMod);
			this.groupBox2.Controls.Add(this.bStop);
			this.groupBox2.Controls.Add(this.bPlay);
			this.groupBox2.Controls.Add(this.sliGeneration);
			this.groupBox2.Controls.Add(this.labGeneration);
			this.groupBox2.Controls.Add(this.sliAge);
			this.groupBox2.Controls.Add(this.numIterations);
			this.groupBox2.Controls.Add(this.labAge);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(664, 193);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(154, 276);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Kontrola wzrostu";
			//
			// bCalcSystem
			//
			this.bCalcSystem.Location = new System.Drawing.Point(69, 39);
			this.bCalcSystem.Name = "bCalcSystem";
			this.bCalcSystem.Size = new System.Drawing.Size(70, 23);
			this.bCalcSystem.TabIndex = 26;
			this.bCalcSystem.Text = "Wygeneruj";
			this.bCalcSystem.UseVisualStyleBackColor = true;
			this.bCalcSystem.Click += new System.EventHandler(this.bCalcSystem_Click);
			//
			// chkRadiusMod
			//
			this.chkRadiusMod.AutoSize = true;
			this.chkRadiusMod.Checked = true;
			this.chkRadiusMod.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRadiusMod.Location = new System.Drawing.Point(9, 187);
			this.chkRadiusMod.Name = "chkRadiusMod";
			this.chkRadiusMod.Size = new System.Drawing.Size(134, 17);
			this.chkRadiusMod.TabIndex = 25;
			this.chkRadiusMod.Text = "Progresywne zwężanie";
			this.chkRadiusMod.UseVisualStyleBackColor = true;
			this.chkRadiusMod.CheckedChanged += new System.EventHandler(this.chkRadiusMod_CheckedChanged);
			//
			// bStop
			//
			this.bStop.Image = TreeGen.Properties.Resources.stop;
			this.bStop.Location = new System.Drawing.Point(97, 210);
			this.bStop.Name = "bStop";
			this.bStop.Size = new System.Drawing.Size(43, 23);
			this.bStop.TabIndex = 23;
			this.bStop.UseVisualStyleBackColor = true;
			this.bStop.Click += new System.EventHandler(this.bStop_Click);
			//
			// bPlay
			//
			this.bPlay.Image = ((System.Drawing.Image)(resources.GetObject("bPlay.Image")));
			this.bPlay.Location = new System.Drawing.Point(9, 210);
			this.bPlay.Name = "bPlay";
			this.bPlay.Size = new System.Drawing.Size(82, 23);
			this.bPlay.TabIndex = 23;
			this.bPlay.UseVisualStyleBackColor = true;
			this.bPlay.Click += new System.EventHandler(this.bPlay_Click);
			//
			// sliGeneration
			//
			this.sliGeneration.Location = new System.Drawing.Point(6, 139);
			this.sliGeneration.Name = "sliGeneration";
			this.sliGeneration.Size = new System.Drawing.Size(133, 45);
			this.sliGeneration.TabIndex = 20;
			this.sliGeneration.Scroll += new System.EventHandler(this.sliGeneration_Scroll);
			this.sliGeneration.ValueChanged += new System.EventHandler(this.sliGeneration_ValueChanged);
			//
			// labGeneration
			//
			this.labGeneration.AutoSize = true;
			this.labGeneration.Location = new System.Drawing.Point(6, 123);
			this.labGeneration.Name = "labGeneration";
			this.labGeneration.Size = new System.Drawing.Size(56, 13);
			this.labGeneration.TabIndex = 16;
			this.labGeneration.Text = "Generacja";
			//
			// sliAge
			//
			this.sliAge.Location = new System.Drawing.Point(6, 91);
			this.sliAge.Maximum = 1000;
			this.sliAge.Name = "sliAge";
			this.sliAge.Size = new System.Drawing.Size(133, 45);
			this.sliAge.TabIndex = 21;
			this.sliAge.TickFrequency = 100;
			this.sliAge.Scroll += new System.EventHandler(this.sliAge_Scroll);
			this.sliAge.ValueChanged += new System.EventHandler(this.sliAge_ValueChanged);
			//
			// numIterations
			//
			this.numIterations.Location = new System.Drawing.Point(9, 42);
			this.numIterations.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numIterations.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numIterations.Name = "numIterations";
			this.numIterations.Size = new System.Drawing.Size(54, 20);
			this.numIterations.TabIndex = 18;
			this.numIterations.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			//
			// labAge
			//
			this.labAge.AutoSize = true;
			this.labAge.Location = new System.Drawing.Point(6, 75);
			this.labAge.Name = "labAge";
			this.labAge.Size = new System.Drawing.Size(32, 13);
			this.labAge.TabIndex = 15;
			this.labAge.Text = "Wiek";
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(42, 13);
			this.label3.TabIndex = 15;
			this.label3.Text = "Iteracje";
			//
			// stat
			//
			this.stat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.statNumCyl,
            this.toolStripStatusLabel2,
            this.statNumVert});
			this.stat.Location = new System.Drawing.Point(0, 540);
			this.stat.Name = "stat";
			this.stat.Size = new System.Drawing.Size(830, 24);
			this.stat.TabIndex = 4;
			this.stat.Text = "statusStrip1";
			//
			// toolStripStatusLabel1
			//
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(47, 19);
			this.toolStripStatusLabel1.Text = "Gałęzie:";
			//
			// statNumCyl
			//
			this.statNumCyl.Name = "statNumCyl";
			this.statNumCyl.Size = new System.Drawing.Size(13, 19);
			this.statNumCyl.Text = "0";
			//
			// toolStripStatusLabel2
			//
			this.toolStripStatusLabel2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.toolStripStatusLabel2.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(75, 19);
			this.toolStripStatusLabel2.Text = "Wierzchołki:";
			//
			// statNumVert
			//
			this.statNumVert.Name = "statNumVert";
			this.statNumVert.Size = new System.Drawing.Size(13, 19);
			this.statNumVert.Text = "0";
			//
			// ogl
			//
			this.ogl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ogl.BackColor = System.Drawing.Color.Black;
			this.ogl.Location = new System.Drawing.Point(12, 12);
			this.ogl.Name = "ogl";
			this.ogl.Size = new System.Drawing.Size(646, 540);
			this.ogl.TabIndex = 3;
			this.ogl.VSync = true;
			//
			// groupBox3
			//
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.bExport);
			this.groupBox3.Location = new System.Drawing.Point(664, 475);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(154, 54);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Eksport bieżącego stanu";
			//
			// bExport
			//
			this.bExport.Location = new System.Drawing.Point(6, 19);
			this.bExport.Name = "bExport";
			this.bExport.Size = new System.Drawing.Size(137, 23);
			this.bExport.TabIndex = 0;
			this.bExport.Text = "Eksportuj...";
			this.bExport.UseVisualStyleBackColor = true;
			this.bExport.Click += new System.EventHandler(this.bExport_Click);
			//
			// MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(830, 564);
			this.Controls.Add(this.stat);
			this.Controls.Add(this.ogl);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TreeGen";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sliGeneration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sliAge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numIterations)).EndInit();
			this.stat.ResumeLayout(false);
			this.stat.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button bShowBuilder;
		private System.Windows.Forms.Button bSaveFile;
		private System.Windows.Forms.Button bLoadFile;
		private System.Windows.Forms.Button bRand;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TrackBar sliGeneration;
		private System.Windows.Forms.Label labGeneration;
		private System.Windows.Forms.TrackBar sliAge;
		private System.Windows.Forms.NumericUpDown numIterations;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labAge;
		private System.Windows.Forms.Button bPlay;
		private System.Windows.Forms.Button bStop;
		private System.Windows.Forms.CheckBox chkRadiusMod;
		private System.Windows.Forms.Button bNewFile;
		private TreeGen.Visualization.MultisampledGLControl ogl;
		private System.Windows.Forms.StatusStrip stat;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripStatusLabel statNumCyl;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripStatusLabel statNumVert;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button bExport;
		private System.Windows.Forms.Button bCalcSystem;
	}
}
