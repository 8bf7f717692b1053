using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// Represents each element (node) of a tree
    /// </summary>
    /// <typeparam name="T">Type which each node should have</typeparam>
    public class TreeElement<T> 
    {
        /// <summary>
        /// Node's parent
        /// </summary>
        private TreeElement<T> parent;
        /// <summary>
        /// List of node's children
        /// </summary>
        private TreeElementList<T> children;
        /// <summary>
        /// Payload
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public TreeElement()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Value">Payload</param>
        public TreeElement(T Value)
        {
            this.Value = Value;
            parent = null;
            children = new TreeElementList<T>(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Value">Payload</param>
        /// <param name="Parent">Parrent</param>
        public TreeElement(T Value, TreeElement<T> Parent )
        {
            this.Value = Value;
            // Only the back-link is set. This node is not added to Parent.Children.
            this.parent = Parent;
            children = new TreeElementList<T>(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="existing">Node to copy</param>
        public TreeElement(TreeElement<T> existing)
        {
            Value = existing.Value;
            parent = null;
            // The children list object is shared with existing, not copied, so adding a child to
            // one node adds it to both.
            children = existing.Children;
        }

        /// <summary>
        /// Sets or gets the parent
        /// </summary>
        public TreeElement<T> Parent
        {
            get { return parent; }
            set
            {
                // Detaches the node from the old parent's list and joins the new one. Assigning
                // the current parent does nothing, and null only detaches.
                if (value == parent)
                    return;
                if (parent != null)
                {
                    parent.Children.Remove(this);
                }
                if (value != null && !value.Children.Contains(this))
                {
                    value.Children.Add(this);
                }
                parent = value;
            }
        }
        /// <summary>
        /// Recursively finds the root of this node
        /// </summary>
        public TreeElement<T> Root
        {
            get
            {
                TreeElement<T> result = this;
                // Follows Parent links only, so it reaches the top only as far as those links are
                // set.
                while (result.Parent != null)
                    result = result.Parent;
                return result;
            }
        }
        
        /// <summary>
        /// Gets or sets the node's children
        /// </summary>
        public TreeElementList<T> Children
        {
            get
            {
                return children;
            }
            private set
            {
                children = value;
            }
        }

        /// <summary>
        /// Returns payload
        /// </summary>
        /// <returns>Payload</returns>
        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Debug function to check Breath First Search
        /// </summary>
        public void PrintBFS()
        {
            List<TreeElement<T>> q = new List<TreeElement<T>>();
            Trace.WriteLine(this.Value);
            q.Add(this);
            while (q.Count > 0)
            {
                TreeElement<T> t = q[0];
                q.RemoveAt(0);
                foreach (TreeElement<T> te in t.Children)
                {
                    Trace.WriteLine(te.Value);
                    q.Add(te);
                }
            }
        }

        /// <summary>
        /// Gets all tree elements using BFS and returns them as a list
        /// </summary>
        /// <returns>BFS-ed linear list of all nodes</returns>
        public List<T> LinearizeBFS()
        {
            // Breadth-first order with this node first: a root with children A and B, where A has
            // child C, yields root, A, B, C.
            List<TreeElement<T>> q = new List<TreeElement<T>>();
            List<T> l = new List<T>();
            l.Add(Value);
            q.Add(this);
            while (q.Count > 0)
            {
                TreeElement<T> t = q[0];
                q.RemoveAt(0);
                foreach (TreeElement<T> te in t.Children)
                {
                    l.Add(te.Value);
                    q.Add(te);
                }
            }

            return l;
        }

        /// <summary>
        /// Debug function to check Depth-first Search
        /// </summary>
        public void ToStringDFS()
        {
            DFS(this);
        }

        /// <summary>
        /// Recursive function for checking DFS
        /// </summary>
        /// <param name="t">A node</param>
        private void DFS(TreeElement<T> t)
        {
            Trace.WriteLine(t.Value);
            foreach (TreeElement<T> te in t.Children)
            {
                // Recursion depth equals the depth of the tree.
                DFS(te);
            }
        }

        public TreeElement<T> Clone()
        {
            // Shallow copy: the clone shares the parent, the children list and, for reference
            // types, the payload.
            return (TreeElement<T>)this.MemberwiseClone();
        }


        /// <summary>
        /// Recursive auxiliary function for CountAll()
        /// </summary>
        /// <param name="t">A node</param>
        /// <returns>Num of node's children</returns>
        private int Count(TreeElement<T> t)
        {
            // Counts the node itself plus all of its descendants.
            int n = 1;
            foreach (TreeElement<T> te in t.Children)
            {
                n += Count(te);
            }
            return n;
        }

        /// <summary>
        /// Returns number of all children of node
        /// </summary>
        public int CountAll()
        {
            // Counts descendants only, so a leaf gives 0.
            return Count(this)-1;
        }
    }
}
