namespace TreeGen.GUI {
    partial class RandomAngleForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fuzX = new TreeGen.GUI.FuzzyFloatControl();
            this.optX = new System.Windows.Forms.RadioButton();
            this.bOK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fuzY = new TreeGen.GUI.FuzzyFloatControl();
            this.optY = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.fuzZ = new TreeGen.GUI.FuzzyFloatControl();
            this.optZ = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.fuzX);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(127, 86);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "X";
            // 
            // fuzX
            // 
            this.fuzX.DecimalPlaces = 0;
            this.fuzX.Location = new System.Drawing.Point(6, 19);
            this.fuzX.MaximumSize = new System.Drawing.Size(108, 52);
            this.fuzX.MinimumSize = new System.Drawing.Size(108, 52);
            this.fuzX.Name = "fuzX";
            this.fuzX.Size = new System.Drawing.Size(108, 52);
            this.fuzX.TabIndex = 4;
            this.fuzX.Value.Max = 0F;
            this.fuzX.Value.Min = 0F;
            // 
            // optX
            // 
            this.optX.AutoSize = true;
            this.optX.Location = new System.Drawing.Point(20, 10);
            this.optX.Name = "optX";
            this.optX.Size = new System.Drawing.Size(32, 17);
            this.optX.TabIndex = 1;
            this.optX.TabStop = true;
            this.optX.Text = "X";
            this.optX.UseVisualStyleBackColor = true;
            this.optX.CheckedChanged += new System.EventHandler(this.optX_CheckedChanged);
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(278, 104);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(127, 23);
            this.bOK.TabIndex = 7;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.fuzY);
            this.groupBox2.Location = new System.Drawing.Point(145, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(127, 86);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Y";
            // 
            // fuzY
            // 
            this.fuzY.DecimalPlaces = 0;
            this.fuzY.Location = new System.Drawing.Point(6, 19);
            this.fuzY.MaximumSize = new System.Drawing.Size(108, 52);
            this.fuzY.MinimumSize = new System.Drawing.Size(108, 52);
            this.fuzY.Name = "fuzY";
            this.fuzY.Size = new System.Drawing.Size(108, 52);
            this.fuzY.TabIndex = 5;
            this.fuzY.Value.Max = 0F;
            this.fuzY.Value.Min = 0F;
            // 
            // optY
            // 
            this.optY.AutoSize = true;
            this.optY.Location = new System.Drawing.Point(153, 10);
            this.optY.Name = "optY";
            this.optY.Size = new System.Drawing.Size(32, 17);
            this.optY.TabIndex = 2;
            this.optY.TabStop = true;
            this.optY.Text = "Y";
            this.optY.UseVisualStyleBackColor = true;
            this.optY.CheckedChanged += new System.EventHandler(this.optY_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.fuzZ);
            this.groupBox3.Location = new System.Drawing.Point(278, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(127, 86);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Z";
            // 
            // fuzZ
            // 
            this.fuzZ.DecimalPlaces = 0;
            this.fuzZ.Location = new System.Drawing.Point(6, 19);
            this.fuzZ.MaximumSize = new System.Drawing.Size(108, 52);
            this.fuzZ.MinimumSize = new System.Drawing.Size(108, 52);
            this.fuzZ.Name = "fuzZ";
            this.fuzZ.Size = new System.Drawing.Size(108, 52);
            this.fuzZ.TabIndex = 6;
            this.fuzZ.Value.Max = 0F;
            this.fuzZ.Value.Min = 0F;
            // 
            // optZ
            // 
            this.optZ.AutoSize = true;
            this.optZ.Location = new System.Drawing.Point(286, 10);
            this.optZ.Name = "optZ";
            this.optZ.Size = new System.Drawing.Size(32, 17);
            this.optZ.TabIndex = 3;
            this.optZ.TabStop = true;
            this.optZ.Text = "Z";
            this.optZ.UseVisualStyleBackColor = true;
            this.optZ.CheckedChanged += new System.EventHandler(this.optZ_CheckedChanged);
            // 
            // RandomAngleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 133);
            this.Controls.Add(this.optX);
            this.Controls.Add(this.optY);
            this.Controls.Add(this.optZ);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RandomAngleForm";
            this.Text = "Edycja losowego kąta";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GUI.FuzzyFloatControl fuzX;
        private GUI.FuzzyFloatControl fuzY;
        private GUI.FuzzyFloatControl fuzZ;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton optX;
        private System.Windows.Forms.RadioButton optY;
        private System.Windows.Forms.RadioButton optZ;
    }
}
