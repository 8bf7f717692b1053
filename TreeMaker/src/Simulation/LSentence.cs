using System.Collections.Generic;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// A sentence of the L-system: symbols in the order they are read
    /// </summary>
    public class LSentence : List<LSymbol>
    {
        public LSentence()
        {
        }

        public LSentence(LSymbol s)
        {
            Add(s);
        }

        /// <summary>
        /// Clones every symbol, so random ranges are rolled anew in the copy.
        /// </summary>
        public LSentence Clone()
        {
            LSentence sentence = new LSentence();
            foreach (LSymbol s in this)
            {
                sentence.Add(s.Clone());
            }
            return sentence;
        }
    }
}
