namespace TreeMaker.Simulation
{
    /// <summary>
    /// A whole tree, standing for its root node
    /// </summary>
    /// <typeparam name="T">Type which each node should have</typeparam>
    public class Tree<T> : TreeElement<T>
    {
        /// <summary>
        /// The tree shares the root's children, so nodes added below the root belong to it.
        /// </summary>
        public Tree(TreeElement<T> root)
            : base(root)
        {
        }
    }
}
