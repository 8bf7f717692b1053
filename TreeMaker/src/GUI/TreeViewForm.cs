using System.Drawing;
using System.Windows.Forms;
using TreeMaker.Simulation;

namespace TreeMaker.GUI
{
    /// <summary>
    /// Shows a tree as a list of nested nodes, each named by its value
    /// </summary>
    /// <typeparam name="T">Type which each node should have</typeparam>
    public class TreeViewForm<T> : Form
    {
        public TreeViewForm(Tree<T> tree)
        {
            Text = "Graf drzewa";
            ClientSize = new Size(600, 500);
            TreeView view = new TreeView();
            view.Dock = DockStyle.Fill;
            view.BeginUpdate();
            view.Nodes.Add(CreateNode(tree));
            view.ExpandAll();
            view.EndUpdate();
            Controls.Add(view);
        }

        private TreeNode CreateNode(TreeElement<T> element)
        {
            TreeNode node = new TreeNode(element.ToString());
            foreach (TreeElement<T> child in element.Children)
            {
                node.Nodes.Add(CreateNode(child));
            }
            return node;
        }
    }
}
