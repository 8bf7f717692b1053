using System.Collections.Generic;
using System.IO;
using System.Linq;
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

public class GuiTests
{
    static IEnumerable<T> All<T>(Control root)
    {
        foreach (Control c in root.Controls)
        {
            if (c is T) yield return (T)(object)c;
            foreach (T t in All<T>(c)) yield return t;
        }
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
        var tiles = All<SymbolIcon>(builder).ToList();
        var paletteAngle = tiles.First(t => t.Symbol is LSymAngle);
        var var = tiles.First(t => t.Symbol is LSymVar);

        builder.Drop(sentence, paletteAngle, 1);
        Assert.Equal("Forward Angle Var", Kinds(builder));
        Assert.NotSame(paletteAngle.Symbol, builder.Productions[0].RightSide[1]);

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
    public void SettingsRoundTripThroughSettingsXml()
    {
        var settings = new SettingsClass { AutoRad = false, RadMin = 0.05f, RadMax = 0.5f, CylSides = 5, ShowDebug = true,
            ViewPan = new Vector2(1, 2), ViewRotation = new Vector2(0.5f, -0.25f), ViewZoom = 7, Iterations = 6 };
        var serializer = new XmlSerializer(settings.GetType());
        using (var stream = new FileStream("settings.xml", FileMode.Create)) serializer.Serialize(stream, settings);
        SettingsClass read;
        using (var stream = new FileStream("settings.xml", FileMode.Open)) read = (SettingsClass)serializer.Deserialize(stream);

        Assert.Equal(new object[] { false, 0.05f, 0.5f, 5, true, new Vector2(1, 2), new Vector2(0.5f, -0.25f), 7f, 6 },
            new object[] { read.AutoRad, read.RadMin, read.RadMax, read.CylSides, read.ShowDebug, read.ViewPan, read.ViewRotation, read.ViewZoom, read.Iterations });
        Assert.InRange(new SettingsClass().Iterations, 1, 20);
    }

    [Fact]
    public void DebugLabelSitsOnItsBranch()
    {
        var branch = new BranchData { Position = new Vector3(1, 2, 3), RotationQuat = Quaternion.Identity };
        var cylinder = new Cylinder(0.2f, 4);
        cylinder.SetAbsoluteTransform(branch.GetTransform());
        Assert.Equal(new Vector3(1, 4, 3), cylinder.GetCenter());
    }

    [Fact]
    public void GraphWindowHasANodeForEveryBranch()
    {
        var ls = new TreeMaker.Simulation.ObjLSystem(Sentence(F(1)), new List<Production> { Rule(F(1), F(1), new LSymPush(), F(1), new LSymPop(), F(1)) });
        ls.Calculate(2);
        var tree = ls.GetTree();
        var view = All<TreeView>(new TreeViewForm<BranchData>(tree)).Single();

        var nodes = new List<TreeNode>();
        var queue = new Queue<TreeNode>(view.Nodes.Cast<TreeNode>());
        while (queue.Count > 0) { var n = queue.Dequeue(); nodes.Add(n); foreach (TreeNode c in n.Nodes) queue.Enqueue(c); }
        Assert.Equal(tree.CountAll() + 1, nodes.Count);
        Assert.Equal(tree.LinearizeBFS().Select(b => b.ToString()), nodes.Select(n => n.Text));
    }
}
