/*
 * Copies the drawing settings into a small dialog and back. The constructor fills one control per
 * setting from the SettingsClass it is given. Only the OK button writes the controls back, into
 * that same object, which Settings returns. Closing the window any other way leaves the settings
 * as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TreeMaker.GUI
{
    /// <summary>
    /// Edits the drawing options; OK writes them into the settings
    /// </summary>
    public class OptionsForm : Form
    {
        private SettingsClass settings;
        private CheckBox chkAutoRad;
        private NumericUpDown numRadMin;
        private NumericUpDown numRadMax;
        private NumericUpDown numCylSides;
        private CheckBox chkShowDebug;

        public SettingsClass Settings { get { return settings; } }

        public OptionsForm(SettingsClass settings)
        {
            this.settings = settings;
            Text = "Opcje";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(250, 180);

            chkAutoRad = AddCheckBox("Progresywne zwężanie", settings.AutoRad, 10);
            numRadMin = AddNumber("Promień minimalny", 3, (decimal)settings.RadMin, 40);
            numRadMax = AddNumber("Promień maksymalny", 3, (decimal)settings.RadMax, 66);
            numCylSides = AddNumber("Liczba boków", 0, settings.CylSides, 92);
            // Raised after the value is already set, so a stored side count below 3 is lifted to 3
            // by NumericUpDown, and OK then saves 3.
            numCylSides.Minimum = 3;
            chkShowDebug = AddCheckBox("Tryb debugowania", settings.ShowDebug, 120);

            Button bOK = new Button();
            bOK.Text = "OK";
            bOK.Location = new Point(160, 148);
            bOK.Click += bOK_Click;
            Controls.Add(bOK);
            AcceptButton = bOK;
        }

        private CheckBox AddCheckBox(string text, bool value, int top)
        {
            CheckBox chk = new CheckBox();
            chk.Text = text;
            chk.Checked = value;
            chk.Location = new Point(10, top);
            chk.Size = new Size(230, 20);
            Controls.Add(chk);
            return chk;
        }

        /// <summary>
        /// Adds a labelled box ranging from 0 to 100. Maximum is set before Value because
        /// NumericUpDown throws for a value outside its range. Whole-number boxes step by 1,
        /// decimal ones by 0.01.
        /// </summary>
        private NumericUpDown AddNumber(string text, int decimalPlaces, decimal value, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(10, top + 3);
            label.Size = new Size(140, 16);
            NumericUpDown num = new NumericUpDown();
            num.DecimalPlaces = decimalPlaces;
            num.Increment = decimalPlaces == 0 ? 1 : 0.01m;
            num.Maximum = 100;
            num.Location = new Point(155, top);
            num.Size = new Size(80, 20);
            num.Value = value;
            Controls.Add(label);
            Controls.Add(num);
            return num;
        }

        /// <summary>
        /// Writes every control back, changed or not, and then closes the dialog.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            settings.AutoRad = chkAutoRad.Checked;
            settings.RadMin = (float)numRadMin.Value;
            settings.RadMax = (float)numRadMax.Value;
            settings.CylSides = (int)numCylSides.Value;
            settings.ShowDebug = chkShowDebug.Checked;
            Close();
        }
    }
}
