/*
 * Tests for two L-system implementations, the TreeGen and TreeMaker ObjLSystem types, under the
 * aliases GenLSystem and MakerLSystem. They cover rule rewriting, turning sentences into branch
 * trees, XML round trips of rule lists, random values kept inside their ranges, and the animation
 * timer. The static helpers build symbols, sentences and productions in one call. Roles flattens a
 * sentence to text so a whole rewrite result can be checked with one string comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using OpenTK;
using TreeGen.Simulation;
using TreeMaker.Simulation;
using Xunit;
using LSymPush = TreeMaker.Simulation.LSymPush;
using GenLSystem = TreeGen.Simulation.ObjLSystem;
using MakerLSystem = TreeMaker.Simulation.ObjLSystem;

public class SimulationTests
{
    /// <summary>
    /// NaN marks a missing max, so F(1) gives the fixed range 1..1 and F(2, 3) gives the range
    /// 2..3.
    /// </summary>
    internal static LSymForward F(float min, float max = float.NaN)
    {
        return new LSymForward { Length = new FuzzyFloat(min, float.IsNaN(max) ? min : max) };
    }

    internal static LSymVar Var(string name)
    {
        return new LSymVar { Name = name };
    }

    internal static LSymAngle Angle(float x)
    {
        // Only the X component is set, as a fixed value; Y and Z stay zero, so the symbol is a
        // single turn about X.
        return new LSymAngle { Angle = new FuzzyVector(new FuzzyFloat(x, x), FuzzyFloat.Zero, FuzzyFloat.Zero) };
    }

    internal static LSentence Sentence(params LSymbol[] symbols)
    {
        LSentence s = new LSentence();
        s.AddRange(symbols);
        return s;
    }

    internal static Production Rule(LSymbol left, params LSymbol[] right)
    {
        return new Production { LeftSide = left, RightSide = Sentence(right) };
    }

    static string Roles(LSentence s)
    {
        // Variables print by name with their case kept, so "A" and "B" can be told apart; every
        // other symbol prints its role.
        return string.Join(" ", s.Select(x => x.Role == LSymbol.Roles.Var ? ((LSymVar)x).Name : x.Role.ToString()));
    }

    [Fact]
    public void RewritingTakesFirstMatchIgnoresVariableCaseCarriesOverAndAccumulates()
    {
        // Both F(1) rules match, and the results show only the first one fires, because no Pop
        // appears. Var("a") still rewrites the axiom's "A", and the Angle, which has no rule, is
        // copied unchanged.
        var rules = new List<Production>
        {
            Rule(Var("a"), F(1), Var("B")),
            Rule(Var("b"), new LSymPush()),
            Rule(F(1), F(1), F(1)),
            Rule(F(1), new LSymPop()),
        };
        var ls = new GenLSystem(Sentence(Var("A"), Angle(10)), rules);

        ls.Calculate(1);
        Assert.Equal("Forward B Angle", Roles(ls.Sentence));
        // Second step: F becomes F F, B becomes Push, and Angle is carried over, giving "Forward
        // Forward Push Angle".
        ls.Calculate(1);
        Assert.Equal("Forward Forward Push Angle", Roles(ls.Sentence));

        // Reinitialize restores the axiom, and Calculate(2) must match the two single steps above.
        ls.Reinitialize();
        Assert.Equal("A Angle", Roles(ls.Sentence));
        ls.Calculate(2);
        Assert.Equal("Forward Forward Push Angle", Roles(ls.Sentence));
    }

    [Fact]
    public void TreeGenBuildsGenerationsPositionsScaleAndBrackets()
    {
        // Scale 50 halves the length, so the trunk is 4 × 0.5 = 2. Inside the bracket the scale
        // applies again, giving 4 × 0.25 = 1. After Pop the length is back to 2.
        var axiom = Sentence(new LSymScale { Scale = new FuzzyFloat(50, 50) }, F(4),
            new LSymPush(), Angle(90), new LSymScale { Scale = new FuzzyFloat(50, 50) }, F(4), new LSymPop(), F(4));
        var ls = new GenLSystem(axiom, new List<Production>());
        Tree<BranchData> tree = ls.GetTree();

        var first = tree.Children.Single();
        // The bracketed branch is generation 1 and the branch after Pop stays at generation 0.
        // Generations therefore counts two branches at 0 and one at 1.
        Assert.Equal(new[] { 1, 0 }, first.Children.Select(c => c.Value.Generation));
        Assert.Equal(new[] { 2, 1 }, ls.Generations);
        Assert.Equal(2f, first.Value.Length, 4);
        // Inside the bracket the scale compounds and the turn applies; after Pop neither does.
        Assert.Equal(1f, first.Children[0].Value.Length, 4);
        Assert.Equal(2f, first.Children[1].Value.Length, 4);
        Assert.Equal(Quaternion.Identity, first.Children[1].Value.RotationQuat);
        // Both children start at the trunk tip, Y = 2.
        Assert.Equal(2f, first.Children[0].Value.Position.Y, 4);
        Assert.Equal(2f, first.Children[1].Value.Position.Y, 4);
        // The turned branch ends away from the trunk's axis.
        var turned = first.Children[0].Value;
        // The tip is the start point plus the rotated length along Y. A 90° turn about X swings
        // the length of 1 into Z.
        Vector3 tip = turned.Position + Vector3.Transform(Vector3.UnitY * turned.Length, turned.RotationQuat);
        Assert.True(Math.Abs(tip.Z) > 0.9f);

        // A generation with no branch of its own counts 0.
        var nested = new GenLSystem(Sentence(F(1), new LSymPush(), new LSymPush(), F(1), new LSymPop(), new LSymPop()), new List<Production>());
        nested.GetTree();
        Assert.Equal(new[] { 1, 0, 1 }, nested.Generations);
    }

    [Fact]
    public void TreeMakerBuildsFromTheFirstBranch()
    {
        var ls = new MakerLSystem(Sentence(F(1), new LSymPush(), F(1), F(1), new LSymPop(), F(2)), new List<Production>());
        Tree<BranchData> tree = ls.GetTree();

        // In TreeMaker the first F becomes the root at generation 0. The second F inside the
        // bracket nests under the first child at generation 2, which makes MaxAge 2.
        Assert.Equal(0, tree.Value.Generation);
        Assert.Equal(new[] { 1, 1 }, tree.Children.Select(c => c.Value.Generation));
        Assert.Equal(2, tree.Children[0].Children.Single().Value.Generation);
        Assert.Equal(2, ls.MaxAge);
        // F(2) after Pop starts at the root's tip (0, 1, 0) with its full length.
        Assert.Equal(new Vector3(0, 1, 0), tree.Children[1].Value.Position);
        Assert.Equal(2f, tree.Children[1].Value.Length);

        // A bracket that holds the first branch: the branch after it hangs under the root.
        tree = new MakerLSystem(Sentence(new LSymPush(), F(2), new LSymPop(), F(1)), new List<Production>()).GetTree();
        Assert.Equal(1f, tree.Children.Single().Value.Length);
    }

    [Fact]
    public void PopWithoutPushThrows()
    {
        // A Pop with no open Push must throw in both implementations.
        var sentence = Sentence(F(1), new LSymPop(), F(1));
        Assert.Throws<InvalidOperationException>(() => new GenLSystem(sentence, new List<Production>()).GetTree());
        Assert.Throws<InvalidOperationException>(() => new MakerLSystem(sentence, new List<Production>()).GetTree());
    }

    [Fact]
    public void RulesFileRoundTripKeepsEveryKind()
    {
        var rules = new List<Production>
        {
            Rule(new LSymAxiom(), new LSymScale { Scale = new FuzzyFloat(40, 60) }, Var("X")),
            Rule(Var("X"), F(1, 2), new LSymPush(), Angle(25), new LSymPop(), Var("x")),
        };
        var serializer = new XmlSerializer(typeof(List<Production>));
        var stream = new MemoryStream();
        serializer.Serialize(stream, rules);
        stream.Position = 0;
        var loaded = (List<Production>)serializer.Deserialize(stream);

        // Rules are compared by their text forms. RightSide of the second rule is F, Push, Angle,
        // Pop, x, so index 3 is the Pop and index 2 is the Angle.
        Assert.Equal(rules.Select(r => r.LeftSide.ToString() + "->" + string.Join(",", r.RightSide)),
            loaded.Select(r => r.LeftSide.ToString() + "->" + string.Join(",", r.RightSide)));
        Assert.IsType<TreeGen.Simulation.LSymPop>(loaded[1].RightSide[3]);
        Assert.Equal(25f, ((LSymAngle)loaded[1].RightSide[2]).Angle.X.Value);
    }

    [Fact]
    public void RerolledValuesStayInTheirRanges()
    {
        var forward = F(2, 3);
        var angle = new LSymAngle { Angle = new FuzzyVector(new FuzzyFloat(-30, 30), new FuzzyFloat(5, 10), FuzzyFloat.Zero) };
        for (int i = 0; i < 200; i++)
        {
            // Each Clone draws a new length, and Randomize draws each vector component again.
            // Every draw must stay inside its range.
            var copy = (LSymForward)forward.Clone();
            Assert.InRange(copy.Length.Value, 2f, 3f);
            angle.Angle.Randomize();
            Assert.InRange(angle.Angle.X.Value, -30f, 30f);
            Assert.InRange(angle.Angle.Y.Value, 5f, 10f);
        }
        // Fifty clones that were all equal would show that no new value is drawn.
        var values = Enumerable.Range(0, 50).Select(i => ((LSymForward)forward.Clone()).Length.Value);
        Assert.True(values.Distinct().Count() > 1);
    }

    [Fact]
    public void AnimationPlaysPausesAndStops()
    {
        var animation = new AnimationTimer { Duration = 100000 };
        animation.Play();
        Thread.Sleep(200);
        Assert.Equal(AnimationTimer.AnimationStatus.Play, animation.Status);
        // A second Play while playing pauses the timer. Time then stays fixed until Stop sets it
        // back to 0.
        animation.Play();
        Assert.Equal(AnimationTimer.AnimationStatus.Pause, animation.Status);
        Thread.Sleep(50);
        float paused = animation.Time;
        Assert.True(paused > 0);
        Thread.Sleep(100);
        Assert.Equal(paused, animation.Time);
        animation.Stop();
        Assert.Equal(AnimationTimer.AnimationStatus.Stop, animation.Status);
        Assert.Equal(0, animation.Time);
    }
}
