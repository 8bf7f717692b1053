/*
 * Defines the axiom and angle symbols, each of which draws its own tile image. Each Image read
 * loads a new tile bitmap from the resources, writes a centred label on it and returns it, so the
 * caller owns and disposes it. The label box takes the mask bitmap's size. The angle symbol holds
 * a fuzzy vector, shrinks its font until the label fits, and randomizes the vector in every clone.
 */
using System.Xml.Serialization;
using TreeMaker.Properties;
using System.Drawing;
using TreeGen.Simulation;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// A generic, drawable symbol for the system axiom
    /// </summary>
    public class LSymAxiom : LSymbol
    {
        public LSymAxiom()
            : base(Roles.Axiom)
        {

        }

        /// <summary>
        /// Draws "Axiom" in a fixed 10 pt font with no fitting loop, because the label never
        /// changes.
        /// </summary>
        public override Bitmap Image
        {
            get
            {
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                RectangleF rect;
                // The mask is loaded only for its width and height, which become the label box,
                // and is then disposed at once.
                using (Bitmap mask = Resources.rect_mask)
                    rect = new RectangleF(0, 0, mask.Width, mask.Height);
                Font font = new Font(FontFamily.GenericSansSerif, 10);

                Bitmap bmp = Resources.rect_white;
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.DrawString("Axiom", font, Brushes.Black, rect, stringFormat);
                }
                font.Dispose();
                stringFormat.Dispose();
                return bmp;
            }
        }

        /// <summary>
        /// The axiom has no parameters, so a fresh instance is enough, though it gets a new random
        /// Id.
        /// </summary>
        public override LSymbol Clone()
        {
            return new LSymAxiom();
        }
        public override string ToString()
        {
            return "Axiom";
        }
    }

    /// <summary>
    /// An L-system symbol that changes the direction of drawing
    /// </summary>
    public class LSymAngle : LSymbol
    {
        private FuzzyVector vec;
        public FuzzyVector Angle { get { return vec; } set { vec = value; } }

        public LSymAngle()
            : base(Roles.Angle)
        {
            // Starts with all three components built from FuzzyFloat(0, 0).
            Angle = new FuzzyVector(new FuzzyFloat(0, 0), new FuzzyFloat(0, 0), new FuzzyFloat(0, 0));
        }

        public override Bitmap Image
        {
            get
            {
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                RectangleF rect;
                using (Bitmap mask = Resources.rect_mask)
                    rect = new RectangleF(0, 0, mask.Width, mask.Height);
                Font font = new Font(FontFamily.GenericSansSerif, 9);

                Bitmap bmp = Resources.rect_green;
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    SizeF stringSize = g.MeasureString("Angle\n" + Angle.ToString(), font, rect.Size);
                    // Shrinks the font by 0.5 pt per pass, for example 9 to 8.5 to 8, until the
                    // wrapped label's height is below the tile height.
                    while (stringSize.Height >= rect.Height)
                    {
                        Font smaller = new Font(FontFamily.GenericSansSerif, font.Size - 0.5f);
                        font.Dispose();
                        font = smaller;
                        stringSize = g.MeasureString("Angle\n" + Angle.ToString(), font, rect.Size);
                    }
                    g.DrawString("Angle\n" + Angle.ToString(), font, Brushes.Black, rect, stringFormat);
                }
                font.Dispose();
                stringFormat.Dispose();
                return bmp;
            }
        }

        public override string ToString()
        {
            return "Angle(" + Angle.ToString() + ")";
        }

        /// <summary>
        /// The clone copies the vector and then randomizes the copy, so a clone's angle can differ
        /// from its source.
        /// </summary>
        public override LSymbol Clone()
        {
            LSymAngle sym = new LSymAngle();
            sym.Angle = Angle.Clone();
            sym.Angle.Randomize();
            return sym;
        }
    }
}
