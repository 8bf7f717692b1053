/*
 * Abstract base for all L-system symbols, fixing each symbol's role at construction and giving it
 * a random 8-letter Id. The XmlInclude attributes let the XML serializer read and write every
 * listed subclass through this base type. Subclasses supply Clone and Image, and can use DrawLabel
 * to write a fitted label on a tile.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
using TreeGen.Simulation;
using TreeMaker.Properties;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// An L-system symbol which represents some action
    /// Each symbol has a unique ID
    /// </summary>
    [XmlInclude(typeof(LSymAxiom))]
    [XmlInclude(typeof(LSymForward))]
    [XmlInclude(typeof(LSymAngle))]
    [XmlInclude(typeof(LSymPush))]
    [XmlInclude(typeof(LSymPop))]
    [XmlInclude(typeof(LSymVar))]
    [XmlInclude(typeof(LSymScale))]
    public abstract class LSymbol
    {
        private string id;
        /// <summary>
        /// One Random, created once in the static constructor, is shared by every symbol, so all
        /// Ids come from a single sequence.
        /// </summary>
        private static Random rand;
        private Roles role;
        
        public abstract LSymbol Clone();
        public abstract Bitmap Image { get; }

        private int iteration;
        public int Iteration { get { return iteration; } set { iteration = value; } }

        public enum Roles { Forward, Angle, Push, Pop, Var, Axiom, Scale }

        public string Id { get { return id; } }
        public Roles Role { get { return role; } }

        static LSymbol()
        {
            rand = new Random();
        }

        public LSymbol(Roles r)
        {
            // Next(97, 122) excludes 122, so each character is 'a' through 'y', giving 25^8
            // possible Ids. Nothing here checks for duplicates.
            for (int i = 0; i < 8; i++) { id += (char)rand.Next(97, 122); }
            role = r;
        }

        /// <summary>
        /// An explicit cast wraps the symbol by passing it to the LSentence constructor.
        /// </summary>
        public static explicit operator LSentence(LSymbol s)
        {
            return new LSentence(s);
        }
        public override string ToString()
        {
            // Gives the role name followed by the Id in brackets, for example "Pop[abcdefgh]".
            return role.ToString() + "[" + Id + "]";
        }

        /// <summary>
        /// Writes a label centred on a tile, in a font that shrinks until the label fits.
        /// </summary>
        protected static Bitmap DrawLabel(Bitmap tile, string text)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            RectangleF rect;
            using (Bitmap mask = Resources.rect_mask)
                rect = new RectangleF(0, 0, mask.Width, mask.Height);
            Font font = new Font(FontFamily.GenericSansSerif, 9);
            using (Graphics g = Graphics.FromImage(tile))
            {
                // Remeasures each pass with the wrap width of the label box, and stops once the
                // height is below the box height.
                while (g.MeasureString(text, font, rect.Size).Height >= rect.Height)
                {
                    Font smaller = new Font(FontFamily.GenericSansSerif, font.Size - 0.5f);
                    font.Dispose();
                    font = smaller;
                }
                g.DrawString(text, font, Brushes.Black, rect, format);
            }
            font.Dispose();
            format.Dispose();
            // Returns the same tile it was given, now drawn on, so ownership stays with the
            // caller.
            return tile;
        }
    }
}
