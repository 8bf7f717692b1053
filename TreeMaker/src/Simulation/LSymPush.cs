/*
 * Represents the Push symbol, which ObjLSystem.GetTree treats as saving the current branch and
 * turtle state; it shows as the word Push on a cyan tile.
 */
using System.Drawing;
using TreeMaker.Properties;

namespace TreeMaker.Simulation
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
                var format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                RectangleF rect;
                // The mask bitmap is read only for its size, which becomes the layout rectangle
                // for the text, and is disposed right away.
                using (var mask = Resources.rect_mask)
                    rect = new RectangleF(0, 0, mask.Width, mask.Height);
                var font = new Font(FontFamily.GenericSansSerif, 10);
                // The label is drawn straight into this bitmap, which is then returned for the
                // caller to own.
                var bmp = Resources.rect_cyan;
                using (var grx = Graphics.FromImage(bmp))
                {
                    grx.DrawString("Push", font, Brushes.Black, rect, format);
                }
                font.Dispose();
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
