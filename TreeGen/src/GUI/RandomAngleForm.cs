/*
 * Edits a fuzzy vector with its range kept on one selected axis. The constructor loads the three
 * components into their editors and checks a radio button. Choosing an axis moves the current
 * nonzero range onto it and enables only that editor. OK builds a new vector from the editors and
 * closes, so Value returns the vector passed in until OK is clicked.
 */
using System;
using System.Windows.Forms;

namespace TreeGen.GUI {
    public partial class RandomAngleForm : Form {
        Simulation.FuzzyVector returnValue;

        public Simulation.FuzzyVector Value {
            get { return returnValue; }
        }

        public RandomAngleForm(Simulation.FuzzyVector vect) {
            InitializeComponent();
            returnValue = vect;
            fuzX.Value = vect.X;
            fuzY.Value = vect.Y;
            fuzZ.Value = vect.Z;

            // Only the first nonzero axis is checked, so its handler moves nothing and the other
            // ranges are kept. With all axes zero, no button is checked.
            if (vect.X.Min != 0.0f || vect.X.Max != 0.0f)
                optX.Checked = true;
            else if (vect.Y.Min != 0.0f || vect.Y.Max != 0.0f)
                optY.Checked = true;
            else if (vect.Z.Min != 0.0f || vect.Z.Max != 0.0f)
                optZ.Checked = true;
        }

        private void bOK_Click(object sender, EventArgs e) {
            returnValue = new Simulation.FuzzyVector(fuzX.Value, fuzY.Value, fuzZ.Value);
            Close();
        }

        /// <summary>
        /// Takes the first nonzero axis in X, Y, Z order, copies its range to the destination and
        /// zeroes it; nothing changes if that axis is the destination or all axes are zero.
        /// Example: with Y = [-10, 10], choosing Z leaves Z = [-10, 10] and Y zero.
        /// </summary>
        private void moveValueTo(FuzzyFloatControl destination) {
            if (fuzX.Value.Min != 0.0f || fuzX.Value.Max != 0.0f) {
                if (destination == fuzX)
                    return;

                destination.Value = fuzX.Value;
                fuzX.Value = Simulation.FuzzyFloat.Zero;
            } else if (fuzY.Value.Min != 0.0f || fuzY.Value.Max != 0.0f) {
                if (destination == fuzY)
                    return;

                destination.Value = fuzY.Value;
                fuzY.Value = Simulation.FuzzyFloat.Zero;
            } else if (fuzZ.Value.Min != 0.0f || fuzZ.Value.Max != 0.0f) {
                if (destination == fuzZ)
                    return;

                destination.Value = fuzZ.Value;
                fuzZ.Value = Simulation.FuzzyFloat.Zero;
            }
        }

        private void optX_CheckedChanged(object sender, EventArgs e) {
            fuzX.Enabled = true;
            fuzY.Enabled = false;
            fuzZ.Enabled = false;

            // The handler also runs for the button being unchecked, so only the newly checked one
            // moves a value.
            if (optX.Checked)
                moveValueTo(fuzX);
        }

        private void optY_CheckedChanged(object sender, EventArgs e) {
            fuzX.Enabled = false;
            fuzY.Enabled = true;
            fuzZ.Enabled = false;

            if (optY.Checked)
                moveValueTo(fuzY);
        }

        private void optZ_CheckedChanged(object sender, EventArgs e) {
            fuzX.Enabled = false;
            fuzY.Enabled = false;
            fuzZ.Enabled = true;

            if (optZ.Checked)
                moveValueTo(fuzZ);
        }

    }
}
