/*
 * Lets the user edit a list of productions as tiles. Each row is a FlowLayoutPanel whose children
 * are, in order, the left side tile, an arrow label, the right side panel (an IconFlowPanel) and a
 * remove button; Productions, IsLeftSide and the drop code all rely on this order. The mouse
 * handlers wired by CreateIcon drive everything: MouseDown selects and records dragStart,
 * MouseMove starts the drag, DragOver moves an insertion cursor, and DragDrop moves, copies or
 * replaces tiles. Rows hold the given symbol objects, while palette tiles are cloned on every
 * drop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TreeGen.GUI;
using TreeMaker.Properties;
using TreeMaker.Simulation;

namespace TreeMaker.GUI
{
    /// <summary>
    /// The rule editor: one row per production, with its left side tile and its right side of
    /// tiles. Tiles are dragged from the palette into a right side, or moved within the right
    /// sides; a drop on a left side sets that side.
    /// </summary>
    public class RuleBuilder : Form
    {
        /// <summary>
        /// Holds the source tiles. Handlers compare a tile's Parent with this panel, so palette
        /// tiles can be dragged but are never selected, edited or removed.
        /// </summary>
        private FlowLayoutPanel palette;
        private FlowLayoutPanel rows;
        private FuzzyFloatControl fuzValue;
        private TextBox txtName;
        /// <summary>
        /// The highlighted tile whose symbol the side editors show, or null. Whatever takes a tile
        /// off the form clears it through Select(null), so the editors never write into a symbol
        /// that is no longer shown.
        /// </summary>
        private SymbolIcon selected;
        /// <summary>
        /// The right side currently drawing the insertion cursor, or null; keeping it lets
        /// HideCursor clear the old panel when a drag moves to another one.
        /// </summary>
        private IconFlowPanel cursorPanel;
        /// <summary>
        /// Pointer position at the last MouseDown, in the pressed tile's coordinates; MouseMove
        /// measures the drag distance from it.
        /// </summary>
        private Point dragStart;

        public RuleBuilder()
            : this(new List<Production>())
        {
        }

        /// <summary>
        /// Rows show the productions' own symbol objects, not copies, so editing a tile changes the
        /// caller's productions.
        /// </summary>
        public RuleBuilder(List<Production> productions)
        {
            Text = "Edytor reguł";
            ClientSize = new Size(900, 560);
            // Lets the form's KeyDown see Delete whichever child has the focus.
            KeyPreview = true;
            KeyDown += RuleBuilder_KeyDown;

            // Docking takes the controls in reverse order of adding, so the rows fill what the
            // side panel and the palette leave.
            rows = new FlowLayoutPanel();
            rows.Dock = DockStyle.Fill;
            rows.FlowDirection = FlowDirection.TopDown;
            rows.WrapContents = false;
            rows.AutoScroll = true;
            Controls.Add(rows);

            Panel side = new Panel();
            side.Dock = DockStyle.Right;
            side.Width = 130;
            Button bAdd = new Button();
            bAdd.Text = "Dodaj produkcję";
            bAdd.Location = new Point(10, 10);
            bAdd.Size = new Size(110, 23);
            // A new row starts as a Forward symbol with an empty right side.
            bAdd.Click += delegate { AddRow(new Production() { LeftSide = new LSymForward(), RightSide = new LSentence() }); };
            // fuzValue and txtName share one spot; Select shows fuzValue only for Forward and
            // Scale symbols, and txtName only for Var.
            fuzValue = new FuzzyFloatControl();
            fuzValue.Location = new Point(10, 50);
            fuzValue.DecimalPlaces = 2;
            fuzValue.Visible = false;
            // Edits land in the symbol at once; its tile is redrawn to show them.
            foreach (NumericUpDown num in fuzValue.Controls.OfType<NumericUpDown>())
            {
                num.ValueChanged += delegate { if (selected != null) selected.Invalidate(); };
            }
            txtName = new TextBox();
            txtName.Location = new Point(10, 50);
            txtName.Width = 108;
            txtName.Visible = false;
            txtName.TextChanged += txtName_TextChanged;
            Label help = new Label();
            help.Text = "Przeciągnij symbol z palety.\nDelete usuwa zaznaczony symbol.\nDwuklik na Angle zmienia kąt.";
            help.Location = new Point(10, 110);
            help.Size = new Size(115, 120);
            side.Controls.Add(bAdd);
            side.Controls.Add(fuzValue);
            side.Controls.Add(txtName);
            side.Controls.Add(help);
            Controls.Add(side);

            palette = new FlowLayoutPanel();
            palette.Dock = DockStyle.Top;
            // One tile high plus 12 pixels of margin.
            palette.Height = Resources.rect_mask.Height + 12;
            // Every drop clones one of these, so the palette's symbols themselves never enter a
            // rule.
            foreach (LSymbol symbol in new LSymbol[] { new LSymAxiom(), new LSymForward(), new LSymAngle(),
                new LSymPush(), new TreeGen.Simulation.LSymPop(), new LSymVar(), new LSymScale() })
            {
                palette.Controls.Add(CreateIcon(symbol));
            }
            Controls.Add(palette);

            // Rows are added in list order, which Productions gives back.
            foreach (Production production in productions)
            {
                AddRow(production);
            }
        }

        /// <summary>
        /// The rows as productions: the left side, and the right side's symbols in order.
        /// </summary>
        public List<Production> Productions
        {
            get
            {
                // Builds fresh Production objects on each call, holding the tiles' own symbols.
                // The right side follows the panel's child order, which Drop keeps equal to the
                // visual order.
                List<Production> productions = new List<Production>();
                foreach (Control row in rows.Controls)
                {
                    Production production = new Production();
                    // Index 0 is the left tile and index 2 the right side panel, by AddRow's
                    // order; a drop on a left side puts its replacement back at index 0.
                    production.LeftSide = ((SymbolIcon)row.Controls[0]).Symbol;
                    production.RightSide = new LSentence();
                    foreach (SymbolIcon icon in row.Controls[2].Controls)
                    {
                        production.RightSide.Add(icon.Symbol);
                    }
                    productions.Add(production);
                }
                return productions;
            }
        }

        private void AddRow(Production production)
        {
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.AutoSize = true;
            row.WrapContents = false;
            row.Controls.Add(CreateIcon(production.LeftSide));
            Label arrow = new Label();
            arrow.Text = "→";
            arrow.AutoSize = true;
            arrow.Anchor = AnchorStyles.Left;
            row.Controls.Add(arrow);

            IconFlowPanel sentence = new IconFlowPanel();
            // Fixed width with no wrapping, so a long right side scrolls sideways inside the panel
            // instead of widening the row.
            sentence.Size = new Size(560, Resources.rect_mask.Height + 26);
            sentence.WrapContents = false;
            sentence.AutoScroll = true;
            sentence.BackColor = Color.White;
            // The panel itself takes drops, so a drop on its empty part, or on an empty right
            // side, still lands.
            sentence.AllowDrop = true;
            sentence.DragOver += Icon_DragOver;
            sentence.DragDrop += Icon_DragDrop;
            foreach (LSymbol symbol in production.RightSide)
            {
                sentence.Controls.Add(CreateIcon(symbol));
            }
            row.Controls.Add(sentence);

            Button bRemove = new Button();
            bRemove.Text = "Usuń";
            bRemove.Anchor = AnchorStyles.Left;
            bRemove.Click += delegate
            {
                // Clears the selection first if it lies anywhere inside this row (Contains also
                // matches nested children), so the editors let go of a symbol that is about to
                // leave the form.
                if (selected != null && row.Contains(selected)) Select(null);
                rows.Controls.Remove(row);
            };
            row.Controls.Add(bRemove);
            rows.Controls.Add(row);
        }

        /// <summary>
        /// Every tile gets the same handlers, wherever it sits; each handler tells palette, left
        /// side and right side tiles apart by the tile's Parent.
        /// </summary>
        private SymbolIcon CreateIcon(LSymbol symbol)
        {
            SymbolIcon icon = new SymbolIcon(symbol);
            icon.MouseDown += Icon_MouseDown;
            icon.MouseMove += Icon_MouseMove;
            icon.DoubleClick += Icon_DoubleClick;
            icon.DragOver += Icon_DragOver;
            icon.DragDrop += Icon_DragDrop;
            return icon;
        }

        private void Select(SymbolIcon icon)
        {
            if (selected != null) selected.Selected = false;
            // selected is set before the editors are filled. Assigning txtName.Text raises
            // TextChanged, which renames selected's symbol, so with the old tile still selected,
            // the old Var would take the new tile's name.
            selected = icon;
            if (icon != null) icon.Selected = true;

            LSymbol symbol = icon == null ? null : icon.Symbol;
            // fuzValue gets the symbol's own FuzzyFloat, so its boxes edit the symbol directly.
            if (symbol is LSymForward) fuzValue.Value = ((LSymForward)symbol).Length;
            if (symbol is LSymScale) fuzValue.Value = ((LSymScale)symbol).Scale;
            fuzValue.Visible = symbol is LSymForward || symbol is LSymScale;
            if (symbol is LSymVar) txtName.Text = ((LSymVar)symbol).Name;
            txtName.Visible = symbol is LSymVar;
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Also runs while txtName is being filled or is hidden; the check keeps it from
            // touching a symbol that is not a Var.
            if (selected != null && selected.Symbol is LSymVar)
            {
                ((LSymVar)selected.Symbol).Name = txtName.Text;
                selected.Invalidate();
            }
        }

        private void Icon_MouseDown(object sender, MouseEventArgs e)
        {
            SymbolIcon icon = (SymbolIcon)sender;
            // Recorded for palette tiles too, because they are dragged as well.
            dragStart = e.Location;
            // Palette tiles are only copied, never edited. A clicked tile takes the focus from
            // the editors, so that Delete acts on it.
            if (icon.Parent == palette) return;
            ActiveControl = icon;
            Select(icon);
        }

        private void Icon_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts once the pressed mouse has moved a few pixels, so a click only selects.
            if (e.Button != MouseButtons.Left || Math.Abs(e.X - dragStart.X) + Math.Abs(e.Y - dragStart.Y) < 5) return;
            ((Control)sender).DoDragDrop(sender, DragDropEffects.Copy | DragDropEffects.Move);
            // DoDragDrop returns only when the drag ends, dropped or cancelled; the cursor is
            // hidden then in case no DragDrop did it.
            HideCursor();
        }

        private void Icon_DoubleClick(object sender, EventArgs e)
        {
            SymbolIcon icon = (SymbolIcon)sender;
            LSymAngle angle = icon.Symbol as LSymAngle;
            // Only Angle tiles in rows open the dialog; the palette's Angle stays as it is.
            if (angle == null || icon.Parent == palette) return;
            RandomAngleForm form = new RandomAngleForm(angle.Angle);
            form.ShowDialog(this);
            // The dialog's Value is written into the same symbol, and the tile is redrawn to show
            // it.
            angle.Angle = form.Value;
            icon.Invalidate();
        }

        private void Icon_DragOver(object sender, DragEventArgs e)
        {
            SymbolIcon dragged = (SymbolIcon)e.Data.GetData(typeof(SymbolIcon));
            IconFlowPanel sentence = SentenceOf((Control)sender);
            // Refused by default: data that is not a SymbolIcon gives null, and a palette tile as
            // target is neither a right side nor a left side.
            e.Effect = DragDropEffects.None;
            if (dragged == null) return;
            if (sentence != null)
            {
                // e.X and e.Y are screen coordinates, hence PointToClient before the index is
                // found.
                ShowCursor(sentence, CursorIndex(sentence, sentence.PointToClient(new Point(e.X, e.Y))));
                // Move for a tile already in a right side, copy for one from the palette or a left
                // side; Drop decides the same way.
                e.Effect = dragged.Parent is IconFlowPanel ? DragDropEffects.Move : DragDropEffects.Copy;
            }
            else
            {
                HideCursor();
                // A left tile accepts only copies; the dragged tile stays where it was.
                if (IsLeftSide(sender)) e.Effect = DragDropEffects.Copy;
            }
        }

        private void Icon_DragDrop(object sender, DragEventArgs e)
        {
            SymbolIcon dragged = (SymbolIcon)e.Data.GetData(typeof(SymbolIcon));
            IconFlowPanel sentence = SentenceOf((Control)sender);
            HideCursor();
            if (dragged == null) return;
            if (sentence != null)
            {
                Drop(sentence, dragged, CursorIndex(sentence, sentence.PointToClient(new Point(e.X, e.Y))));
            }
            else if (IsLeftSide(sender))
            {
                SymbolIcon left = (SymbolIcon)sender;
                Control row = left.Parent;
                // The new left side is always a clone, even of a right side tile, which therefore
                // stays in place.
                SymbolIcon icon = CreateIcon(dragged.Symbol.Clone());
                if (selected == left) Select(null);
                row.Controls.Remove(left);
                row.Controls.Add(icon);
                // Added at the end and then moved to index 0, where Productions and IsLeftSide
                // expect the left tile.
                row.Controls.SetChildIndex(icon, 0);
            }
        }

        /// <summary>
        /// Puts a tile into a right side before the tile at index: a tile of a right side is
        /// moved there, any other tile is copied.
        /// </summary>
        internal void Drop(IconFlowPanel sentence, SymbolIcon dragged, int index)
        {
            SymbolIcon icon = dragged;
            if (dragged.Parent is IconFlowPanel)
            {
                // Within one right side, the tile's own place no longer counts once it is taken out.
                if (dragged.Parent == sentence && sentence.Controls.GetChildIndex(dragged) < index) index--;
                dragged.Parent.Controls.Remove(dragged);
            }
            else
            {
                // From the palette or a left side, a clone goes into a new tile and the source is
                // left untouched.
                icon = CreateIcon(dragged.Symbol.Clone());
            }
            sentence.Controls.Add(icon);
            // After Add the index is at most Count - 1, so a drop at the end (index equal to the
            // old count) puts the tile last.
            sentence.Controls.SetChildIndex(icon, index);
        }

        private void RuleBuilder_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is left alone while either editor has the focus, where it edits text; with
            // nothing selected, Remove does nothing.
            if (e.KeyCode == Keys.Delete && !txtName.Focused && !fuzValue.ContainsFocus) Remove(selected);
        }

        /// <summary>
        /// Removes a tile from its right side; a left side stays.
        /// </summary>
        internal void Remove(SymbolIcon icon)
        {
            // Only right side tiles are removed: a left tile's parent is the row, and a palette
            // tile's is the palette.
            if (icon == null || !(icon.Parent is IconFlowPanel)) return;
            icon.Parent.Controls.Remove(icon);
            if (icon == selected) Select(null);
        }

        private static IconFlowPanel SentenceOf(Control target)
        {
            // Returns the target itself for a right side panel, its parent for a tile in one, and
            // null otherwise.
            return target as IconFlowPanel ?? target.Parent as IconFlowPanel;
        }

        private bool IsLeftSide(object target)
        {
            Control control = (Control)target;
            // A tile in neither the palette nor a right side can only be a row's first control.
            return control is SymbolIcon && control.Parent != palette && !(control.Parent is IconFlowPanel);
        }

        /// <summary>
        /// The index of the tile before which a drop at point lands.
        /// </summary>
        private static int CursorIndex(IconFlowPanel sentence, Point point)
        {
            // Counts the tiles whose horizontal middle lies left of the point. Example: tiles at
            // Left 3 and 60, each 50 wide, have middles 28 and 85, so X = 40 gives 1, X = 10 gives
            // 0 and X = 100 gives 2, the end.
            int index = 0;
            foreach (Control icon in sentence.Controls)
            {
                if (point.X < icon.Left + icon.Width / 2) break;
                index++;
            }
            return index;
        }

        private void ShowCursor(IconFlowPanel sentence, int index)
        {
            // Only one panel shows a cursor; moving to another right side first hides the old one.
            if (cursorPanel != sentence) HideCursor();
            cursorPanel = sentence;
            // Before an existing tile, the cursor takes that tile's place. At the end it goes 6
            // pixels past the last tile, and in an empty right side it sits at (3, 3).
            if (index < sentence.Controls.Count)
            {
                sentence.CursorPosition = sentence.Controls[index].Location;
            }
            else if (index > 0)
            {
                Control last = sentence.Controls[index - 1];
                sentence.CursorPosition = new Point(last.Right + 6, last.Top);
            }
            else
            {
                sentence.CursorPosition = new Point(3, 3);
            }
            sentence.CursorHeight = Resources.rect_mask.Height;
            sentence.CursorVisible = true;
            sentence.Invalidate();
        }

        private void HideCursor()
        {
            // Does nothing when no cursor is shown, so every way a drag ends can call it.
            if (cursorPanel == null) return;
            cursorPanel.CursorVisible = false;
            cursorPanel.Invalidate();
            cursorPanel = null;
        }
    }
}
