/*
 * Runs the same check on both Collada exporters. Two cylinders are merged into one vertex and
 * index list the way the renderer does, written to a temporary .dae file and read back as XML.
 * Array lengths, a texture coordinate, a moved position, the triangle list and every internal
 * reference are then checked against the input.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using OpenTK;
using TreeGen.Visualization;
using Xunit;

public class ExportTests
{
    static readonly XNamespace C = "http://www.collada.org/2005/11/COLLADASchema";

    public static TheoryData<string> Exporters = new TheoryData<string> { "TreeGen", "TreeMaker" };

    [Theory, MemberData(nameof(Exporters))]
    public void ExportHoldsEveryDrawnTriangle(string part)
    {
        // Two branches, the second's indices offset past the first's vertices as the renderer does.
        var a = new Cylinder(0.2f, 1, 8);
        var b = new Cylinder(0.1f, 2, 6);
        b.SetAbsoluteTransform(Matrix4.CreateTranslation(1, 2, 3));
        Vertex[] vertices = a.GetVertices().Concat(b.GetVertices()).ToArray();
        // b's indices are shifted by a's vertex count, so they point past a's vertices into the
        // joined array.
        uint[] indices = a.GetIndices().Concat(b.GetIndices().Select(i => i + (uint)a.GetVertices().Length)).ToArray();

        string file = Path.Combine(Path.GetTempPath(), part + "-export.dae");
        if (part == "TreeGen") TreeGen.Export.ColladaExporter.Export(file, vertices, indices, "/tmp/bark.jpg");
        else TreeMaker.Export.ColladaExporter.Export(file, vertices, indices, "/tmp/bark.jpg");
        XDocument doc = XDocument.Load(file);

        Assert.Equal("1.4.1", doc.Root.Attribute("version").Value);
        var arrays = doc.Descendants(C + "float_array").ToDictionary(e => e.Attribute("id").Value,
            e => e.Value.Split(' ').Select(double.Parse).ToArray());
        // Three numbers per vertex for positions and normals, two for texture coordinates.
        Assert.Equal(vertices.Length * 3, arrays["Obj1-Position-array"].Length);
        Assert.Equal(vertices.Length * 3, arrays["Obj1-Normal-array"].Length);
        Assert.Equal(vertices.Length * 2, arrays["Obj1-UV0-array"].Length);
        // The texture wraps once around: the seam vertex, the ninth, ends at u = 1.
        Assert.Equal(1, arrays["Obj1-UV0-array"][8 * 2], 4);
        // Index a.Length * 3 + 1 is the y of b's first vertex; the value 2 shows b's translation
        // reached the exported positions.
        Assert.Equal(2, arrays["Obj1-Position-array"][a.GetVertices().Length * 3 + 1], 4);

        var polygons = doc.Descendants(C + "polygons").Single();
        var p = polygons.Elements(C + "p").Select(e => e.Value.Split(' ').Select(uint.Parse).ToArray()).ToArray();
        Assert.Equal(indices.Length / 3, p.Length);
        Assert.Equal(indices.Length / 3, int.Parse(polygons.Attribute("count").Value));
        // Each p element holds one triangle as nine numbers, three per corner, and the first of
        // each three is the vertex index; taken in order, these must give back the index list.
        Assert.Equal(indices, p.SelectMany(t => new[] { t[0], t[3], t[6] }));

        var ids = doc.Descendants().Select(e => e.Attribute("id")).Where(x => x != null).Select(x => x.Value).ToList();
        var refs = doc.Descendants().SelectMany(e => e.Attributes()).Where(x => x.Value.StartsWith("#")).Select(x => x.Value.Substring(1));
        // Every attribute starting with "#" must name an id in the file.
        Assert.All(refs, r => Assert.Contains(r, ids));
        Assert.Contains("bark-bitmap", ids);
    }
}
