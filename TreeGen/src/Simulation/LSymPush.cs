/*
 * Defines the Push symbol of the L-system. It carries the Push role, which makes a tree walk save
 * the current branch and state so a later Pop can return to them. Its picture is a cyan resource
 * rectangle with "Push" centered in the mask-sized area. It has no state, so Clone just builds a
 * new one.
 */
using System.Drawing;
using TreeMaker.Simulation;

namespace TreeGen.Simulation
{
    public class LSymPush : LSymbol
    {
        public LSymPush()
            : base(Roles.Push)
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
                using (Bitmap mask = Properties.Resources.rect_mask)
                    bounds = new RectangleF(0, 0, mask.Width, mask.Height);
                Font f = new Font(FontFamily.GenericSansSerif, 10);
                
                // The text is drawn onto this resource bitmap, which is handed to the caller and
                // not disposed here.
                Bitmap bmp = Properties.Resources.rect_cyan;
                using(Graphics grf = Graphics.FromImage(bmp))
                    grf.DrawString("Push", f, Brushes.Black, bounds, format);
                f.Dispose();
                format.Dispose();
                
                return bmp;
            }
        }

        public override LSymbol Clone()
        {
            return new LSymPush();
        }

        public override string ToString()
        {
            return "Push";
        }
    }
}
