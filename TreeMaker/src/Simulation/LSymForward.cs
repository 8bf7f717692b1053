using System.Drawing;
using TreeGen.Simulation;
using TreeMaker.Properties;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// An L-system symbol that draws a branch forward
    /// </summary>
    public class LSymForward : LSymbol
    {
        public FuzzyFloat Length { get; set; }

        public LSymForward()
            : base(Roles.Forward)
        {
            Length = new FuzzyFloat(1, 1);
        }

        /// <summary>
        /// Lets a single forward stand as a whole sentence, as a new rule set's axiom does.
        /// </summary>
        public static implicit operator LSentence(LSymForward s)
        {
            return new LSentence(s);
        }

        public override Bitmap Image
        {
            get { return DrawLabel(Resources.rect_red, "Forward\n" + Length); }
        }

        public override LSymbol Clone()
        {
            LSymForward sym = new LSymForward();
            sym.Length = Length.Clone();
            // Only the copy is rolled, as LSymAngle does.
            sym.Length.Randomize();
            return sym;
        }

        public override string ToString()
        {
            return "Forward(" + Length + ")";
        }
    }
}
