/*
 * A flow layout panel that can paint a red insertion bar, 4 pixels wide, over its children. The
 * bar is drawn after the normal paint, starting 3 pixels left of CursorPosition and running
 * CursorHeight pixels down. The cursor setters do not repaint, so a change shows only on the next
 * paint.
 */
using System.Windows.Forms;
using System.Drawing;
using TreeMaker.Simulation;

namespace TreeMaker.GUI
{
    class IconFlowPanel : FlowLayoutPanel
    {
        Pen pen;
        private Point cur = new Point();
        public Point CursorPosition { get { return cur; } set { cur = value; } }

        private int h = 0;
        public int CursorHeight { get { return h; } set { h = value; } }

        private bool vis = false;
        public bool CursorVisible { get { return vis; } set { vis = value; } }

        public IconFlowPanel()
        {
            // Double buffering keeps the panel from flickering when it is repainted to move the
            // bar.
            DoubleBuffered = true;
            pen = new Pen(Color.Red, 4);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (CursorVisible)
            {
                Point top = new Point(CursorPosition.X - 3, CursorPosition.Y);
                e.Graphics.DrawLine(pen, top, Point.Add(top, new Size(0,CursorHeight)));
            }
        }
    }
}
