/*
 * Drives the windows of both programs and the rule editor in-process. InFolder runs each window
 * test in a fresh temporary folder, Shown pumps messages so a form finishes loading, and Find and
 * All look controls up by name or by type. The window tests check settings files written on close
 * and read on start, and check that bad rules or settings files neither throw nor close the
 * window. The RuleBuilder tests call Drop and Remove directly instead of simulating a drag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using OpenTK;
using TreeGen.Simulation;
using TreeGen.Visualization;
using TreeMaker;
using TreeMaker.GUI;
using TreeMaker.Simulation;
using Xunit;
using LSymPush = TreeMaker.Simulation.LSymPush;
using static SimulationTests;

// The windows read and write their files in the working folder, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GuiTests
{
    /// <summary>
    /// Yields every descendant of type T, depth first in Controls order, each control before its
    /// children. The cast through object is needed because C# won't cast Control to an
    /// unconstrained T.
    /// </summary>
    static IEnumerable<T> All<T>(Control root)
    {
        foreach (Control c in root.Controls)
        {
            if (c is T) yield return (T)(object)c;
            foreach (T t in All<T>(c)) yield return t;
        }
    }

    static void InFolder(string name, Action act)
    {
        string dir = Path.Combine(Path.GetTempPath(), name);
        // Removing a leftover folder first lets every run start without a settings file; only
        // "treegen" gets the shipped rules file copied in.
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        string old = Environment.CurrentDirectory;
        if (name == "treegen") File.Copy(Path.Combine(old, "drzewko3d.lsys"), Path.Combine(dir, "drzewko3d.lsys"));
        Environment.CurrentDirectory = dir;
        // The old folder is restored even when the test throws, so later tests resolve their paths
        // from it.
        try { act(); }
        finally { Environment.CurrentDirectory = old; }
    }

    static T Shown<T>(T form) where T : Form
    {
        form.Show();
        // Thirty rounds of 10 ms, about 0.3 s, give Load handlers and the first layout time to
        // run.
        for (int i = 0; i < 30; i++) { Application.DoEvents(); Thread.Sleep(10); }
        return form;
    }

    static Control Find(Form form, string name)
    {
        // Single fails the test when the name is missing or is given to more than one control.
        return form.Controls.Find(name, true).Single();
    }

    [Fact]
    public void TreeGenStartsWithTheShippedTreeAndKeepsItsSettings()
    {
        InFolder("treegen", () =>
        {
            var form = Shown(new TreeGen.GUI.MainForm());
            var stat = (StatusStrip)Find(form, "stat");
            // The shipped rules give 121 branches, each counted at 19 vertices.
            Assert.Equal("121", stat.Items["statNumCyl"].Text);
            Assert.Equal((121 * 19).ToString(), stat.Items["statNumVert"].Text);
            var age = (TrackBar)Find(form, "sliAge");
            age.Value = 500;
            Assert.Equal("Wiek: 500", Find(form, "labAge").Text);
            ((TrackBar)Find(form, "sliGeneration")).Value = 1;
            Assert.Equal("Generacja: 1", Find(form, "labGeneration").Text);
            ((NumericUpDown)Find(form, "numIterations")).Value = 3;
            form.Close();

            // The first line of settings.txt holds the iteration count, which the next window
            // reads back.
            Assert.Equal("3", File.ReadAllLines("settings.txt")[0]);
            form = Shown(new TreeGen.GUI.MainForm());
            Assert.Equal(3, ((NumericUpDown)Find(form, "numIterations")).Value);
            form.Close();
        });
    }

    [Fact]
    public void RulesFilesThatDoNotLoadKeepTheWindowOpen()
    {
        InFolder("treegen-bad", () =>
        {
            File.WriteAllText("drzewko3d.lsys", "not xml");
            // The window loop hands an escaped exception to this event instead of throwing it.
            Exception thrown = null;
            // thrown stays null only if no exception escaped a handler.
            ThreadExceptionEventHandler keep = (s, e) => thrown = e.Exception;
            Application.ThreadException += keep;
            try
            {
                Shown(new TreeGen.GUI.MainForm()).Close();
                Assert.Null(thrown);

                // Rules without an axiom, at TreeGen's start and through TreeMaker's Wczytaj.
                using (var file = File.Create("drzewko3d.lsys"))
                    new XmlSerializer(typeof(List<Production>)).Serialize(file, new List<Production> { Rule(Var("A"), F(1)) });
                Shown(new TreeGen.GUI.MainForm()).Close();
                var maker = Shown(new TreeMaker.GUI.MainForm());
                // LoadFile is private, so reflection calls it with the file name.
                typeof(TreeMaker.GUI.MainForm).GetMethod("LoadFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(maker, new object[] { "drzewko3d.lsys" });
                maker.Close();
            }
            finally { Application.ThreadException -= keep; }
            // Checked again after the handler is removed, covering the second batch of windows.
            Assert.Null(thrown);
        });
    }

    [Fact]
    public void TreeMakerStartsFromItsSettingsAndWritesThemOnClose()
    {
        InFolder("treemaker", () =>
        {
            var form = Shown(new TreeMaker.GUI.MainForm());
            Assert.Equal(4, ((NumericUpDown)Find(form, "numIterations")).Value);
            Assert.False(Find(form, "bShowGraph").Visible);
            form.Close();

            // Each Replace rewrites one element of the file the first window wrote. The asserts
            // after reopening show the file is read back, and the ones after closing show it is
            // written out again.
            File.WriteAllText("settings.xml", File.ReadAllText("settings.xml").Replace("<Iterations>4<", "<Iterations>6<")
                .Replace("<ShowDebug>false<", "<ShowDebug>true<").Replace("<CylSides>8<", "<CylSides>5<").Replace("<ViewZoom>10<", "<ViewZoom>7<"));
            form = Shown(new TreeMaker.GUI.MainForm());
            Assert.Equal(6, ((NumericUpDown)Find(form, "numIterations")).Value);
            // The graph button follows ShowDebug.
            Assert.True(Find(form, "bShowGraph").Visible);
            form.Close();
            string written = File.ReadAllText("settings.xml");
            Assert.Contains("<CylSides>5<", written);
            Assert.Contains("<ViewZoom>7<", written);

            // A file that does not parse gives the defaults.
            File.WriteAllText("settings.xml", "<SettingsClass><Iterations>");
            form = Shown(new TreeMaker.GUI.MainForm());
            Assert.Equal(4, ((NumericUpDown)Find(form, "numIterations")).Value);
            form.Close();
        });
    }

    [Fact]
    public void RuleBuilderGivesBackTheRulesItWasGiven()
    {
        var rules = new List<Production> { Rule(new LSymAxiom(), F(1), Var("A")), Rule(Var("A"), new LSymPush(), Angle(30), new LSymPop()) };
        var builder = new RuleBuilder(rules);

        var result = builder.Productions;
        Assert.Equal(2, result.Count);
        for (int i = 0; i < 2; i++)
        {
            // Same, not just equal: the rows keep the symbol objects they were given.
            Assert.Same(rules[i].LeftSide, result[i].LeftSide);
            Assert.Equal(rules[i].RightSide, result[i].RightSide);
        }
        Assert.Empty(new RuleBuilder().Productions);
    }

    [Fact]
    public void RuleBuilderDropsCopiesMovesAndRemovesTiles()
    {
        var builder = new RuleBuilder(new List<Production> { Rule(new LSymAxiom(), F(1), Var("A")) });
        var sentence = All<IconFlowPanel>(builder).Single();
        // The form adds the rows before the palette, so All meets the rule's tiles first. The
        // first Angle is therefore the palette's, since the rule has none, and the first Var is
        // the right side's.
        var tiles = All<SymbolIcon>(builder).ToList();
        var paletteAngle = tiles.First(t => t.Symbol is LSymAngle);
        var var = tiles.First(t => t.Symbol is LSymVar);

        builder.Drop(sentence, paletteAngle, 1);
        Assert.Equal("Forward Angle Var", Kinds(builder));
        // A palette tile is copied into the rule, never moved.
        Assert.NotSame(paletteAngle.Symbol, builder.Productions[0].RightSide[1]);

        // A tile already in a right side is moved, here from the end to the front.
        builder.Drop(sentence, var, 0);
        Assert.Equal("Var Forward Angle", Kinds(builder));

        builder.Remove((SymbolIcon)sentence.Controls[1]);
        Assert.Equal("Var Angle", Kinds(builder));
    }

    static string Kinds(RuleBuilder builder)
    {
        return string.Join(" ", builder.Productions[0].RightSide.Select(s => s.Role));
    }

    [Fact]
    public void DebugLabelSitsOnItsBranch()
    {
        var branch = new BranchData { Position = new Vector3(1, 2, 3), RotationQuat = Quaternion.Identity };
        var cylinder = new Cylinder(0.2f, 4);
        cylinder.SetAbsoluteTransform(branch.GetTransform());
        // The centre lies half the cylinder's length of 4 above the branch position along y, under
        // the identity rotation.
        Assert.Equal(new Vector3(1, 4, 3), cylinder.GetCenter());
    }

    [Fact]
    public void GraphWindowHasANodeForEveryBranch()
    {
        var ls = new TreeMaker.Simulation.ObjLSystem(Sentence(F(1)), new List<Production> { Rule(F(1), F(1), new LSymPush(), F(1), new LSymPop(), F(1)) });
        // The rule F → F [ F ] F is applied twice before the tree is built.
        ls.Calculate(2);
        var tree = ls.GetTree();
        var view = All<TreeView>(new TreeViewForm<BranchData>(tree)).Single();

        var nodes = new List<TreeNode>();
        var queue = new Queue<TreeNode>(view.Nodes.Cast<TreeNode>());
        // A breadth-first walk over the view's nodes, to compare with LinearizeBFS order.
        while (queue.Count > 0) { var n = queue.Dequeue(); nodes.Add(n); foreach (TreeNode c in n.Nodes) queue.Enqueue(c); }
        Assert.Equal(tree.CountAll() + 1, nodes.Count);
        Assert.Equal(tree.LinearizeBFS().Select(b => b.ToString()), nodes.Select(n => n.Text));
    }
}
