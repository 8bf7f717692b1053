/*
 * Edits a three-axis random range in a dialog, with one FuzzyFloat per axis in its own control and
 * radio buttons choosing which single axis holds the range. The constructor copies the given
 * vector into the controls and checks an axis. The option handlers enable only the chosen control
 * and move the first nonzero range onto it. OK builds a new FuzzyVector from all three controls.
 * Callers read Value after the dialog closes, and closing without OK leaves the vector that was
 * passed in.
 */
using System;
using System.Windows.Forms;
using TreeMaker.Simulation;
using TreeGen.Simulation;
using TreeGen.GUI;

namespace TreeMaker.GUI
{
	public class RandomAngleForm : Form
	{
		FuzzyVector returnValue;
		private GroupBox groupBox1;
		private Button bOK;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private FuzzyFloatControl fuzX;
		private FuzzyFloatControl fuzY;
		private FuzzyFloatControl fuzZ;
		private RadioButton optX;
		private RadioButton optY;
		private RadioButton optZ;

		public FuzzyVector Value { get { return returnValue; } }

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RandomAngleForm( FuzzyVector vect )
		{
			InitializeComponent();

			// Returned unchanged unless OK replaces it.
			returnValue = vect;
			fuzX.Value = vect.X;
			fuzY.Value = vect.Y;
			fuzZ.Value = vect.Z;
			// Only the first nonzero axis is checked. Its CheckedChanged enables only that control
			// and moves nothing, so the other ranges are kept. With all three ranges zero, nothing
			// is checked and every control stays enabled.
			if( vect.X.Min != 0f || vect.X.Max != 0f ) optX.Checked = true;
			else if( vect.Y.Min != 0f || vect.Y.Max != 0f ) optY.Checked = true;
			else if( vect.Z.Min != 0f || vect.Z.Max != 0f ) optZ.Checked = true;
		}

		private void bOK_Click( object sender, EventArgs e )
		{
			// All three controls are read, enabled or not, so a nonzero range left on a disabled
			// axis stays in the result.
			returnValue = new FuzzyVector( fuzX.Value, fuzY.Value, fuzZ.Value );
			Close();
		}
		
		/// <summary>
		/// Moves the first nonzero range, in X, Y, Z order, to the destination and zeroes its
		/// source. Does nothing when that range already sits in the destination or all three are
		/// zero.
		/// </summary>
		private void moveValueTo( FuzzyFloatControl destination )
		{
			// With X zero, Y at -30..30 and Z zero, checking Z puts -30..30 in Z and zeroes Y.
			// Checking Y afterwards finds Z as the first nonzero range and moves it back.
			if( fuzX.Value.Min != 0f || fuzX.Value.Max != 0f )
			{
				// Without this return the range would be copied onto itself and then zeroed.
				if( destination == fuzX ) return;
				destination.Value = fuzX.Value;
				fuzX.Value = FuzzyFloat.Zero;
			}
			else if( fuzY.Value.Min != 0f || fuzY.Value.Max != 0f )
			{
				if( destination == fuzY ) return;
				destination.Value = fuzY.Value;
				fuzY.Value = FuzzyFloat.Zero;
			}
			else if( fuzZ.Value.Min != 0f || fuzZ.Value.Max != 0f )
			{
				if( destination == fuzZ ) return;
				destination.Value = fuzZ.Value;
				fuzZ.Value = FuzzyFloat.Zero;
			}
		}

		private void optX_CheckedChanged( object sender, EventArgs e )
		{
			fuzX.Enabled = true;
			fuzY.Enabled = false;
			fuzZ.Enabled = false;
			// The event also fires when the option is cleared; only the checked axis receives the
			// range.
			if( optX.Checked ) moveValueTo( fuzX );
		}

		private void optY_CheckedChanged( object sender, EventArgs e )
		{
			fuzX.Enabled = false;
			fuzY.Enabled = true;
			fuzZ.Enabled = false;
			if( optY.Checked ) moveValueTo( fuzY );
		}

		private void optZ_CheckedChanged( object sender, EventArgs e )
		{
			fuzX.Enabled = false;
			fuzY.Enabled = false;
			fuzZ.Enabled = true;
			if( optZ.Checked ) moveValueTo( fuzZ );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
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
	}
}
