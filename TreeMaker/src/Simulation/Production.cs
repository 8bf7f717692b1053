namespace TreeMaker.Simulation
{
    /// <summary>
    /// A rule of the L-system: the left side symbol is rewritten to the right side sentence
    /// </summary>
    public class Production
    {
        public LSymbol LeftSide { get; set; }
        public LSentence RightSide { get; set; }
    }
}
