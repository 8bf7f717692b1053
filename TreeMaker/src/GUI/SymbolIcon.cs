using System.Windows.Forms;
using TreeMaker.Properties;
using System.Drawing;
using TreeMaker.Simulation;

namespace TreeMaker.GUI
{
    /// <summary>
    /// An autoscaling icon for an L-system symbol
    /// </summary>
    class SymbolIcon : Panel
    {
        private bool selected;
        public bool Selected { get { return selected; } set { selected = value; this.Invalidate(); } }

        /// <summary>
        /// The represented symbol
        /// </summary>
        private LSymbol sym;
        public LSymbol Symbol { get { return sym; } private set { sym = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sym">The reference to this icon's symbol</param>
        public SymbolIcon(LSymbol sym)
        {
            DoubleBuffered = true;
            Margin = new Padding(3);
            
            Paint += new PaintEventHandler(SymbolIcon_Paint);

            Symbol = sym;
            // The icon takes the size of the symbol's bitmap, so its size is fixed when it is
            // created.
            using (Bitmap symImg = sym.Image)
                Size = symImg.Size;
            //icons are draggable
            AllowDrop = true;
        }
        private void SymbolIcon_Paint(object sender, PaintEventArgs e)
        {
            // Image and the mask give new bitmaps on each read, so each paint releases its own.
            using (Bitmap symImg = Symbol.Image)
            {
                e.Graphics.DrawImage(symImg, 0, 0, symImg.Width, symImg.Height);
                // The mask is drawn after the symbol image and stretched to its size, so the
                // highlight sits on top.
                if(selected)
                    using (Bitmap mask = Resources.rect_mask)
                        e.Graphics.DrawImage(mask, 0, 0, symImg.Width, symImg.Height);
            }
        }

        public SymbolIcon Clone()
        {
            // The symbol is cloned as well, so the copy gets a new Id and never shares a symbol
            // object with this icon.
            SymbolIcon clone = new SymbolIcon(Symbol.Clone());
            clone.selected = false;
            return clone;
        }
    }

}
