using System;

namespace TreeGen.Simulation
{
    /// <summary>
    /// A random number from a range: Value is rolled anew from [Min, Max] by Randomize.
    /// </summary>
    public class FuzzyFloat
    {
        private static Random rand = new Random();

        public float Min { get; set; }
        public float Max { get; set; }
        public float Value { get; set; }

        /// <summary>
        /// A new 0..0 range on every read, so one that is edited never changes another.
        /// </summary>
        public static FuzzyFloat Zero
        {
            get { return new FuzzyFloat(0, 0); }
        }

        public FuzzyFloat()
        {
        }

        public FuzzyFloat(float min, float max)
        {
            Min = min;
            Max = max;
            Randomize();
        }

        public void Randomize()
        {
            Value = Min + (float)rand.NextDouble() * (Max - Min);
        }

        public FuzzyFloat Clone()
        {
            return (FuzzyFloat)MemberwiseClone();
        }

        public override string ToString()
        {
            return Min == Max ? Min.ToString() : Min + ".." + Max;
        }
    }
}
