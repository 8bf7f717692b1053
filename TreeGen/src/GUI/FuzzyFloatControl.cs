/*
 * Shows a FuzzyFloat range as two labelled number boxes and writes every change straight into the
 * range object it holds. Value hands over the object to edit. From then on, each box's
 * ValueChanged handler copies its number into Min or Max of that same object, so callers see edits
 * without a save step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TreeGen.Simulation;

namespace TreeGen.GUI {
    /// <summary>
    /// Edits the Min and Max of a FuzzyFloat in place.
    /// </summary>
    public class FuzzyFloatControl : UserControl {
        private NumericUpDown numMin;
        private NumericUpDown numMax;
        private FuzzyFloat value = FuzzyFloat.Zero;

        public FuzzyFloatControl() {
            numMin = AddRow("Min", 3);
            numMax = AddRow("Max", 29);
            // The handlers read the field when they fire, so after Value is set they write into
            // the new range, not the one held before.
            numMin.ValueChanged += delegate { value.Min = (float)numMin.Value; };
            numMax.ValueChanged += delegate { value.Max = (float)numMax.Value; };
            Size = new Size(108, 52);
        }

        /// <summary>
        /// Places a label and a box on one row starting top pixels down. The label sits 3 pixels
        /// lower to line up with the box's text, and the boxes accept -10000 to 10000.
        /// </summary>
        private NumericUpDown AddRow(string text, int top) {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(0, top + 3);
            label.Size = new Size(30, 16);
            NumericUpDown num = new NumericUpDown();
            num.Minimum = -10000;
            num.Maximum = 10000;
            num.Location = new Point(32, top);
            num.Size = new Size(74, 20);
            Controls.Add(label);
            Controls.Add(num);
            return num;
        }

        public int DecimalPlaces {
            // Reads only numMin; the setter keeps both boxes at the same number of places.
            get { return numMin.DecimalPlaces; }
            set { numMin.DecimalPlaces = numMax.DecimalPlaces = value; }
        }

        /// <summary>
        /// The edited range itself, never null: changes land in it at once.
        /// </summary>
        public FuzzyFloat Value {
            get { return value; }
            set {
                this.value = value;
                // Assigning a box raises ValueChanged, which writes the number back into the new
                // range. A Min or Max outside ±10000 makes NumericUpDown throw.
                numMin.Value = (decimal)value.Min;
                numMax.Value = (decimal)value.Max;
            }
        }
    }
}
