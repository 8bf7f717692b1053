using System.Collections.Generic;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// The children of one node of a tree
    /// </summary>
    /// <typeparam name="T">Type which each node should have</typeparam>
    public class TreeElementList<T> : List<TreeElement<T>>
    {
        /// <param name="owner">The node whose children these are</param>
        public TreeElementList(TreeElement<T> owner)
        {
        }
    }
}
