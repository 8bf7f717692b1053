/*
 * Defines the Pop symbol of the L-system. It carries the Pop role, so a tree walk returns to the
 * branch point and state saved by the matching Push. Its picture is a cyan resource rectangle with
 * "Pop" centered in the area of the mask's size. It has no state of its own, so a clone is simply
 * a new instance.
 */
using System.Drawing;
using TreeMaker.Simulation;

namespace TreeGen.Simulation
{
    public class LSymPop : LSymbol
    {
        public LSymPop()
            : base(Roles.Pop)
        {
        }

        public override Bitmap Image
        {
            get
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                RectangleF bounds;
                // The mask bitmap is used only for its width and height and is disposed at once.
                using (Bitmap mask = Properties.Resources.rect_mask)
                    bounds = new RectangleF(0, 0, mask.Width, mask.Height);
                Font f = new Font(FontFamily.GenericSansSerif, 10);

                // The text is drawn straight onto this resource bitmap, which is returned to the
                // caller without being disposed here.
                Bitmap bmp = Properties.Resources.rect_cyan;
                using (Graphics grf = Graphics.FromImage(bmp))
                    grf.DrawString("Pop", f, Brushes.Black, bounds, format);
                f.Dispose();
                format.Dispose();

                return bmp;
            }
        }

        public override LSymbol Clone()
        {
            return new LSymPop();
        }

        public override string ToString()
        {
            return "Pop";
        }
    }
}
