/*
 * Groups three FuzzyFloat ranges, one per axis, and forwards work to them: Randomize calls each
 * axis's Randomize, and Clone builds a new vector from each axis's own Clone.
 */
namespace TreeGen.Simulation
{
    /// <summary>
    /// Three random ranges, one for each axis.
    /// </summary>
    public class FuzzyVector
    {
        public FuzzyFloat X { get; set; }
        public FuzzyFloat Y { get; set; }
        public FuzzyFloat Z { get; set; }

        public FuzzyVector()
            : this(FuzzyFloat.Zero, FuzzyFloat.Zero, FuzzyFloat.Zero)
        {
        }

        public FuzzyVector(FuzzyFloat x, FuzzyFloat y, FuzzyFloat z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public void Randomize()
        {
            X.Randomize();
            Y.Randomize();
            Z.Randomize();
        }

        public FuzzyVector Clone()
        {
            return new FuzzyVector(X.Clone(), Y.Clone(), Z.Clone());
        }

        public override string ToString()
        {
            // Gives "X x Y y Z z", with each axis in its own ToString form.
            return "X " + X + " Y " + Y + " Z " + Z;
        }
    }
}
