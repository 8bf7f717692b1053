/*
 * An L-system symbol of role Scale that holds a FuzzyFloat percentage. It defaults to 100 to 100,
 * so a new symbol leaves sizes as they are. Its tile shows the range on a yellow tile, and Clone
 * copies the range and randomizes only the copy.
 */
using System.Drawing;
using TreeGen.Simulation;
using TreeMaker.Properties;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// An L-system symbol that scales the following branches, in percent
    /// </summary>
    public class LSymScale : LSymbol
    {
        public FuzzyFloat Scale { get; set; }

        public LSymScale()
            : base(Roles.Scale)
        {
            Scale = new FuzzyFloat(100, 100);
        }

        public override Bitmap Image
        {
            get { return DrawLabel(Resources.rect_yellow, "Scale\n" + Scale + "%"); }
        }

        public override LSymbol Clone()
        {
            LSymScale sym = new LSymScale();
            sym.Scale = Scale.Clone();
            sym.Scale.Randomize();
            return sym;
        }

        public override string ToString()
        {
            return "Scale(" + Scale + "%)";
        }
    }
}
