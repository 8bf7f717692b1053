using System;
using System.Linq;
using System.Text;
using TreeGen.Visualization;
using System.Xml.Serialization;
using Collada_1_4_1;

namespace TreeGen.Export
{
    class ColladaExporter
    {
        /// <summary>
        /// Writes one mesh, Obj1, with the bark image as diffuse texture. Position, normal and UV
        /// of vertex n sit at slot n of their arrays, so one index selects all three.
        /// </summary>
        public static void Export(string filename, Vertex[] vertices, UInt32[] indices, string textureFilename)
        {
            #region Make Collada here

            COLLADA c = new COLLADA();

            #region Make Geometry

            // make sources
            sourceTechnique_common src1_tech = new sourceTechnique_common();
            src1_tech.accessor = new accessor();
            // Accessor counts are per vertex; the float_array counts are that times the stride.
            // For example, 100 vertices give 300 floats for positions and normals and 200 for UVs.
            src1_tech.accessor.count = (uint)vertices.Length;
            src1_tech.accessor.stride = 3;
            src1_tech.accessor.param = new param[3];
            src1_tech.accessor.param[0] = new param();
            src1_tech.accessor.param[0].name = "X";
            src1_tech.accessor.param[0].type = "float";
            src1_tech.accessor.param[1] = new param();
            src1_tech.accessor.param[1].name = "Y";
            src1_tech.accessor.param[1].type = "float";
            src1_tech.accessor.param[2] = new param();
            src1_tech.accessor.param[2].name = "Z";
            src1_tech.accessor.param[2].type = "float";
            // Each accessor source must be "#" plus the id of its float_array; renaming only one
            // side breaks the link.
            src1_tech.accessor.source = "#Obj1-Position-array";

            sourceTechnique_common src2_tech = new sourceTechnique_common();
            src2_tech.accessor = new accessor();
            src2_tech.accessor.count = (uint)vertices.Length;
            src2_tech.accessor.stride = 3;
            src2_tech.accessor.param = new param[3];
            src2_tech.accessor.param[0] = new param();
            src2_tech.accessor.param[0].name = "X";
            src2_tech.accessor.param[0].type = "float";
            src2_tech.accessor.param[1] = new param();
            src2_tech.accessor.param[1].name = "Y";
            src2_tech.accessor.param[1].type = "float";
            src2_tech.accessor.param[2] = new param();
            src2_tech.accessor.param[2].name = "Z";
            src2_tech.accessor.param[2].type = "float";
            src2_tech.accessor.source = "#Obj1-Normal-array";

            sourceTechnique_common src3_tech = new sourceTechnique_common();
            src3_tech.accessor = new accessor();
            src3_tech.accessor.count = (uint)vertices.Length;
            // UVs have two components (S, T), so both stride and param count are 2.
            src3_tech.accessor.stride = 2;
            src3_tech.accessor.param = new param[2];
            src3_tech.accessor.param[0] = new param();
            src3_tech.accessor.param[0].name = "S";
            src3_tech.accessor.param[0].type = "float";
            src3_tech.accessor.param[1] = new param();
            src3_tech.accessor.param[1].name = "T";
            src3_tech.accessor.param[1].type = "float";
            src3_tech.accessor.source = "#Obj1-UV0-array";

            mesh geomMesh = new mesh();
            geomMesh.source = new source[3];
            float_array temp_source1 = new float_array();
            temp_source1.id = "Obj1-Position-array";
            temp_source1.Values = new double[vertices.Length * 3];
            temp_source1.count = (uint)vertices.Length * 3;
            for (int i = 0; i < vertices.Length; i++)
            {
                temp_source1.Values[i * 3] = vertices[i].Position.X;
                temp_source1.Values[i * 3 + 1] = vertices[i].Position.Y;
                temp_source1.Values[i * 3 + 2] = vertices[i].Position.Z;
            }
            geomMesh.source[0] = new source();
            geomMesh.source[0].id = "Obj1-Position";
            geomMesh.source[0].technique_common = src1_tech;
            geomMesh.source[0].Item = temp_source1;

            float_array temp_source2 = new float_array();
            temp_source2.id = "Obj1-Normal-array";
            temp_source2.Values = new double[vertices.Length * 3];
            temp_source2.count = (uint)vertices.Length * 3;
            for (int i = 0; i < vertices.Length; i++)
            {
                temp_source2.Values[i * 3] = vertices[i].Normal.X;
                temp_source2.Values[i * 3 + 1] = vertices[i].Normal.Y;
                temp_source2.Values[i * 3 + 2] = vertices[i].Normal.Z;
            }
            geomMesh.source[1] = new source();
            geomMesh.source[1].id = "Obj1-Normal";
            geomMesh.source[1].technique_common = src2_tech;
            geomMesh.source[1].Item = temp_source2;

            float_array temp_source3 = new float_array();
            temp_source3.id = "Obj1-UV0-array";
            temp_source3.Values = new double[vertices.Length * 2];
            temp_source3.count = (uint)vertices.Length * 2;
            for (int i = 0; i < vertices.Length; i++)
            {
                // Only X and Y of TexCoord are written, matching the two-component accessor.
                temp_source3.Values[i * 2] = vertices[i].TexCoord.X;
                temp_source3.Values[i * 2 + 1] = vertices[i].TexCoord.Y;
            }
            geomMesh.source[2] = new source();
            geomMesh.source[2].id = "Obj1-UV0";
            geomMesh.source[2].technique_common = src3_tech;
            geomMesh.source[2].Item = temp_source3;

            // vertices
            geomMesh.vertices = new Collada_1_4_1.vertices();
            // This element wraps positions only; normals and UVs enter through the polygon inputs
            // below.
            geomMesh.vertices.id = "Obj1-Vertex";
            geomMesh.vertices.input = new InputLocal[1];
            geomMesh.vertices.input[0] = new InputLocal();
            geomMesh.vertices.input[0].semantic = "POSITION";
            geomMesh.vertices.input[0].source = "#Obj1-Position";

            // polygons
            geomMesh.Items = new polygons[1];
            // The material string is a symbol, and it must equal the instance_material symbol in
            // the visual scene.
            geomMesh.Items[0] = new polygons();
            ((polygons)geomMesh.Items[0]).material = "BarkMaterial";
            ((polygons)geomMesh.Items[0]).count = (uint)indices.Length / 3;

            // inputs
            ((polygons)geomMesh.Items[0]).input = new InputLocalOffset[3];
            ((polygons)geomMesh.Items[0]).input[0] = new InputLocalOffset();
            ((polygons)geomMesh.Items[0]).input[0].offset = 0;
            ((polygons)geomMesh.Items[0]).input[0].semantic = "VERTEX";
            ((polygons)geomMesh.Items[0]).input[0].source = "#Obj1-Vertex";
            ((polygons)geomMesh.Items[0]).input[1] = new InputLocalOffset();
            ((polygons)geomMesh.Items[0]).input[1].offset = 1;
            ((polygons)geomMesh.Items[0]).input[1].semantic = "NORMAL";
            ((polygons)geomMesh.Items[0]).input[1].source = "#Obj1-Normal";
            ((polygons)geomMesh.Items[0]).input[2] = new InputLocalOffset();
            ((polygons)geomMesh.Items[0]).input[2].offset = 2;
            ((polygons)geomMesh.Items[0]).input[2].semantic = "TEXCOORD";
            ((polygons)geomMesh.Items[0]).input[2].source = "#Obj1-UV0";
            ((polygons)geomMesh.Items[0]).input[2].set = 0;

            // data
            string[] polygonData = new string[indices.Length / 3];

            // Each triangle reads three consecutive entries of indices and writes each entry three
            // times, because the VERTEX, NORMAL and TEXCOORD inputs use offsets 0, 1 and 2 with
            // one shared index. Indices 4, 5, 6 give "4 4 4 5 5 5 6 6 6". indices is the
            // renderer's triangle list, so every whole triple is one triangle.
            for (int i = 0; i < indices.Length / 3; i++)
            {
                StringBuilder sb = new StringBuilder();
                for (int j = i * 3; j < i * 3 + 3; j++)
                    for (int k = 0; k < 3; k++)
                    {
                        sb.Append(indices[j]);
                        sb.Append(" ");
                    }
                // Trim drops the space left after the last index.
                polygonData[i] = sb.ToString().Trim();
            }
            
            ((polygons)geomMesh.Items[0]).Items = polygonData;


            // connect parts
            library_geometries lib1 = new library_geometries();
            lib1.geometry = new geometry[1];
            lib1.geometry[0] = new geometry();
            // This id is what the instance_geometry url "#Obj1" resolves to.
            lib1.geometry[0].id = "Obj1";
            lib1.geometry[0].name = "Obj1";
            lib1.geometry[0].Item = geomMesh;

            #endregion
            #region Make Images
            library_images lib0 = new library_images();
            lib0.image = new image[1];
            lib0.image[0] = new image();
            // The chained assignment gives name and id the same string; the effect texture refers
            // to the image by this id.
            lib0.image[0].name =
            lib0.image[0].id = "bark-bitmap";
            lib0.image[0].Item = "file://" + textureFilename;
            #endregion
            #region Make Materials
            library_materials lib2 = new library_materials();
            lib2.material = new material[1];
            lib2.material[0] = new material();
            lib2.material[0].name =
            lib2.material[0].id = "BarkMaterial";
            lib2.material[0].instance_effect = new instance_effect();
            // Must match the effect id set below.
            lib2.material[0].instance_effect.url = "#BarkMaterial-fx";
            #endregion
            #region Make Effects
            library_effects le3 = new library_effects();
            le3.effect = new effect[1];
            le3.effect[0] = new effect();
            le3.effect[0].name =
            le3.effect[0].id = "BarkMaterial-fx";
            effectFx_profile_abstractProfile_COMMON le4 = new effectFx_profile_abstractProfile_COMMON();
            le4.technique = new effectFx_profile_abstractProfile_COMMONTechnique();
            le4.technique.sid = "standard";
            effectFx_profile_abstractProfile_COMMONTechniquePhong le5 = new effectFx_profile_abstractProfile_COMMONTechniquePhong();
            le5.diffuse = new common_color_or_texture_type();
            common_color_or_texture_typeTexture le6 = new common_color_or_texture_typeTexture();
            le6.texture = "bark-bitmap";
            le6.texcoord = "CHANNEL0";
            le5.diffuse.Item = le6;
            le5.specular = new common_color_or_texture_type();
            common_color_or_texture_typeColor le1 = new common_color_or_texture_typeColor();
            le1.sid = "specular";
            // le2 and le1 are the same object, so Values set here land in the specular colour.
            // Unset components stay 0, giving RGBA (0, 0, 0, 1): black specular, full alpha.
            common_color_or_texture_typeColor le2 = le1;
            le2.Values = new double[4];
            le2.Values[3] = 1;
            le5.specular.Item = le1;
            le4.technique.Item = le5;
            le3.effect[0].Items = new effectFx_profile_abstractProfile_COMMON[] { le4 };
            #endregion

            #region Visual scenes
            visual_scene vscene = new visual_scene();
            vscene.name = vscene.id = "RootNode";

            node gnode = new node();
            gnode.name = gnode.id = "Obj1";
            matrix hmatrix = new matrix();
            hmatrix.sid = "matrix";
            // This symmetric matrix swaps Y and Z, so row or column order makes no difference. The
            // tree grows along +Y and after the swap runs along +Z, matching the Z_UP asset below.
            hmatrix.Values = new double[] { 1, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, 0, 0, 0, 0, 1 };
            gnode.instance_geometry = new instance_geometry[1];
            gnode.instance_geometry[0] = new instance_geometry();
            gnode.instance_geometry[0].url = "#Obj1";
            gnode.instance_geometry[0].bind_material = new bind_material();
            gnode.instance_geometry[0].bind_material.technique_common = new instance_material[1];
            gnode.instance_geometry[0].bind_material.technique_common[0] = new instance_material();
            // The symbol must equal the polygons' material string, and the target points at the
            // material id.
            gnode.instance_geometry[0].bind_material.technique_common[0].symbol = "BarkMaterial";
            gnode.instance_geometry[0].bind_material.technique_common[0].target = "#BarkMaterial";
            gnode.Items = new object[] { hmatrix };
            // ItemsElementName needs one entry per Items element, in the same order; it tells the
            // serializer to write the object as a matrix element.
            gnode.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.matrix };
            vscene.node = new node[1] { gnode };

            library_visual_scenes ls6 = new library_visual_scenes();
            ls6.visual_scene = new visual_scene[1] { vscene };
            #endregion

            #region Scene
            COLLADAScene cs = new COLLADAScene();
            InstanceWithExtra cis = new InstanceWithExtra();
            // Points at the visual_scene id set above.
            cis.url = "#RootNode";
            cs.instance_visual_scene = cis;
            c.scene = cs;
            #endregion

            #region Asset
            asset a = new asset();
            a.up_axis = UpAxisType.Z_UP;
            c.asset = a;
            #endregion

            #region Assembling components
            c.Items = new object[] { lib0, lib2, le3, lib1, ls6 };
            #endregion

            #endregion

            c.Save(filename);
        }
    }
}
