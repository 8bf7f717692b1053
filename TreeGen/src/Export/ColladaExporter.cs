/*
 * Builds an in-memory COLLADA 1.4.1 document for one textured triangle mesh and saves it to a
 * file. The vertex array is flattened into three float arrays for position, normal and UV, each
 * described by an accessor. A single polygons element reads those arrays through VERTEX, NORMAL
 * and TEXCOORD inputs. The image, effect and material are chained by id, and a visual scene node
 * places the geometry and binds the material to it. The parts refer to each other only by id
 * strings, with a leading "#" in URL references, so a renamed id must be renamed at every place
 * that points to it.
 */
using System;
using System.Linq;
using System.Text;
using TreeGen.Visualization;
using System.Xml.Serialization;
using Collada_1_4_1;

namespace TreeGen.Export
{
    /// <summary>
    /// Has no fields; Export builds and writes a whole document in one call.
    /// </summary>
    class ColladaExporter
    {
        public static void Export(string filename, Vertex[] vertices, UInt32[] indices, string textureFilename)
        {
            #region Make Collada here

            COLLADA c = new COLLADA();

            #region Make Geometry

            // make sources
            sourceTechnique_common csTechPosition = new sourceTechnique_common();
            // count is the number of vertices, not of floats. stride 3 says each vertex takes
            // three floats of the array, and the three params name those floats in order.
            csTechPosition.accessor = new accessor();
            csTechPosition.accessor.count = (uint)vertices.Length;
            csTechPosition.accessor.stride = 3;
            csTechPosition.accessor.param = new param[3];
            csTechPosition.accessor.param[0] = new param();
            csTechPosition.accessor.param[0].name = "X";
            csTechPosition.accessor.param[0].type = "float";
            csTechPosition.accessor.param[1] = new param();
            csTechPosition.accessor.param[1].name = "Y";
            csTechPosition.accessor.param[1].type = "float";
            csTechPosition.accessor.param[2] = new param();
            csTechPosition.accessor.param[2].name = "Z";
            csTechPosition.accessor.param[2].type = "float";
            // This must equal floatArray0.id below with a "#" in front, or the accessor points at
            // nothing.
            csTechPosition.accessor.source = "#Obj1-Position-array";

            // Same layout as the position accessor, but it reads the normal array.
            sourceTechnique_common csTechNormal = new sourceTechnique_common();
            csTechNormal.accessor = new accessor();
            csTechNormal.accessor.count = (uint)vertices.Length;
            csTechNormal.accessor.stride = 3;
            csTechNormal.accessor.param = new param[3];
            csTechNormal.accessor.param[0] = new param();
            csTechNormal.accessor.param[0].name = "X";
            csTechNormal.accessor.param[0].type = "float";
            csTechNormal.accessor.param[1] = new param();
            csTechNormal.accessor.param[1].name = "Y";
            csTechNormal.accessor.param[1].type = "float";
            csTechNormal.accessor.param[2] = new param();
            csTechNormal.accessor.param[2].name = "Z";
            csTechNormal.accessor.param[2].type = "float";
            csTechNormal.accessor.source = "#Obj1-Normal-array";

            // UVs take two floats per vertex, named S and T, so stride and param count are 2
            // rather than 3.
            sourceTechnique_common csTechUv0 = new sourceTechnique_common();
            csTechUv0.accessor = new accessor();
            csTechUv0.accessor.count = (uint)vertices.Length;
            csTechUv0.accessor.stride = 2;
            csTechUv0.accessor.param = new param[2];
            csTechUv0.accessor.param[0] = new param();
            csTechUv0.accessor.param[0].name = "S";
            csTechUv0.accessor.param[0].type = "float";
            csTechUv0.accessor.param[1] = new param();
            csTechUv0.accessor.param[1].name = "T";
            csTechUv0.accessor.param[1].type = "float";
            csTechUv0.accessor.source = "#Obj1-UV0-array";

            mesh geomMesh = new mesh();
            // The three sources are stored in a fixed order: position, normal, UV.
            geomMesh.source = new source[3];
            float_array floatArray0 = new float_array();
            floatArray0.id = "Obj1-Position-array";
            // Positions are stored per vertex as X, Y, Z, so vertex i fills slots i*3 to i*3+2.
            // count must equal the array length: 10 vertices give 30.
            floatArray0.Values = new double[vertices.Length * 3];
            floatArray0.count = (uint)vertices.Length * 3;
            for (int i = 0; i < vertices.Length; i++)
            {
                floatArray0.Values[i * 3] = vertices[i].Position.X;
                floatArray0.Values[i * 3 + 1] = vertices[i].Position.Y;
                floatArray0.Values[i * 3 + 2] = vertices[i].Position.Z;
            }
            geomMesh.source[0] = new source();
            // Only the vertices element below refers to this id. The polygons element refers to
            // the normal and UV sources directly.
            geomMesh.source[0].id = "Obj1-Position";
            geomMesh.source[0].technique_common = csTechPosition;
            geomMesh.source[0].Item = floatArray0;

            float_array floatArray1 = new float_array();
            floatArray1.id = "Obj1-Normal-array";
            floatArray1.Values = new double[vertices.Length * 3];
            floatArray1.count = (uint)vertices.Length * 3;
            for (int i = 0; i < vertices.Length; i++)
            {
                floatArray1.Values[i * 3] = vertices[i].Normal.X;
                floatArray1.Values[i * 3 + 1] = vertices[i].Normal.Y;
                floatArray1.Values[i * 3 + 2] = vertices[i].Normal.Z;
            }
            geomMesh.source[1] = new source();
            geomMesh.source[1].id = "Obj1-Normal";
            geomMesh.source[1].technique_common = csTechNormal;
            geomMesh.source[1].Item = floatArray1;

            float_array floatArray2 = new float_array();
            floatArray2.id = "Obj1-UV0-array";
            // TexCoord.X and TexCoord.Y become S and T, two slots per vertex, so 10 vertices give
            // 20 values.
            floatArray2.Values = new double[vertices.Length * 2];
            floatArray2.count = (uint)vertices.Length * 2;
            for (int i = 0; i < vertices.Length; i++)
            {
                floatArray2.Values[i * 2] = vertices[i].TexCoord.X;
                floatArray2.Values[i * 2 + 1] = vertices[i].TexCoord.Y;
            }
            geomMesh.source[2] = new source();
            geomMesh.source[2].id = "Obj1-UV0";
            geomMesh.source[2].technique_common = csTechUv0;
            geomMesh.source[2].Item = floatArray2;

            // vertices
            geomMesh.vertices = new Collada_1_4_1.vertices();
            // Only positions go through the vertices element. Normals and UVs are attached per
            // polygon by the inputs below.
            geomMesh.vertices.id = "Obj1-Vertex";
            geomMesh.vertices.input = new InputLocal[1];
            geomMesh.vertices.input[0] = new InputLocal();
            geomMesh.vertices.input[0].semantic = "POSITION";
            geomMesh.vertices.input[0].source = "#Obj1-Position";

            // polygons
            geomMesh.Items = new polygons[1];
            // material is a symbol that bind_material later maps to the material. count is the
            // number of triangles, so 9 indices give 3.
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
                // A new builder is used for each triangle, so each string holds that triangle's
                // numbers only.
                StringBuilder sb = new StringBuilder();
                // j runs over the three index slots of triangle i, from i*3 to i*3+2.
                for (int j = i * 3; j < i * 3 + 3; j++)
                    for (int k = 0; k < 3; k++)
                    {
                        sb.Append(indices[j]);
                        sb.Append(" ");
                    }
                // Trim drops the space after the last number, leaving nine numbers separated by
                // single spaces.
                polygonData[i] = sb.ToString().Trim();
            }
            
            ((polygons)geomMesh.Items[0]).Items = polygonData;


            // connect parts
            library_geometries libgeo = new library_geometries();
            // The geometry id "Obj1" is what the node's instance_geometry url "#Obj1" points to.
            libgeo.geometry = new geometry[1];
            libgeo.geometry[0] = new geometry();
            libgeo.geometry[0].id = "Obj1";
            libgeo.geometry[0].name = "Obj1";
            libgeo.geometry[0].Item = geomMesh;

            #endregion
            #region Make Images
            library_images libimg = new library_images();
            libimg.image = new image[1];
            libimg.image[0] = new image();
            // This chained assignment gives name and id the same value, "bark-bitmap". The
            // effect's diffuse texture refers to that value.
            libimg.image[0].name =
            libimg.image[0].id = "bark-bitmap";
            libimg.image[0].Item = "file://" + textureFilename;
            #endregion
            #region Make Materials
            // The id "BarkMaterial" matches both the polygons' material symbol and the bind target
            // "#BarkMaterial". Its instance_effect points at the effect built next.
            library_materials libmats = new library_materials();
            libmats.material = new material[1];
            libmats.material[0] = new material();
            libmats.material[0].name =
            libmats.material[0].id = "BarkMaterial";
            libmats.material[0].instance_effect = new instance_effect();
            libmats.material[0].instance_effect.url = "#BarkMaterial-fx";
            #endregion
            #region Make Effects
            library_effects libeffects = new library_effects();
            libeffects.effect = new effect[1];
            libeffects.effect[0] = new effect();
            libeffects.effect[0].name =
            libeffects.effect[0].id = "BarkMaterial-fx";
            // A profile_COMMON effect with a Phong technique. Its diffuse comes from the bark
            // image and its specular is a fixed color.
            effectFx_profile_abstractProfile_COMMON effectCommon = new effectFx_profile_abstractProfile_COMMON();
            effectCommon.technique = new effectFx_profile_abstractProfile_COMMONTechnique();
            effectCommon.technique.sid = "standard";
            effectFx_profile_abstractProfile_COMMONTechniquePhong commonTech = new effectFx_profile_abstractProfile_COMMONTechniquePhong();
            commonTech.diffuse = new common_color_or_texture_type();
            common_color_or_texture_typeTexture tex = new common_color_or_texture_typeTexture();
            // The texture refers to the image id "bark-bitmap", and texcoord names the UV channel
            // symbol "CHANNEL0".
            tex.texture = "bark-bitmap";
            tex.texcoord = "CHANNEL0";
            commonTech.diffuse.Item = tex;
            commonTech.specular = new common_color_or_texture_type();
            common_color_or_texture_typeColor color = new common_color_or_texture_typeColor();
            color.sid = "specular";
            // Unset components stay 0, giving RGBA (0, 0, 0, 1): black specular, full alpha.
            color.Values = new double[4];
            color.Values[3] = 1;
            commonTech.specular.Item = color;
            effectCommon.technique.Item = commonTech;
            // This is the only profile the effect carries.
            libeffects.effect[0].Items = new effectFx_profile_abstractProfile_COMMON[] { effectCommon };
            #endregion

            #region Visual scenes
            visual_scene vscene = new visual_scene();
            // The scene's instance url "#RootNode" below points at this id.
            vscene.name = vscene.id = "RootNode";

            node gnode = new node();
            gnode.name = gnode.id = "Obj1";
            matrix hmatrix = new matrix();
            hmatrix.sid = "matrix";
            // COLLADA matrices are row-major, so the rows are (1,0,0,0), (0,0,1,0), (0,1,0,0) and
            // (0,0,0,1). A point (x, y, z) becomes (x, z, y), which turns the mesh's Y axis into
            // Z, the up axis declared in the asset below.
            hmatrix.Values = new double[] { 1, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, 0, 0, 0, 0, 1 };
            gnode.instance_geometry = new instance_geometry[1];
            gnode.instance_geometry[0] = new instance_geometry();
            gnode.instance_geometry[0].url = "#Obj1";
            // bind_material maps the symbol "BarkMaterial" used by the polygons to the material
            // with that id.
            gnode.instance_geometry[0].bind_material = new bind_material();
            gnode.instance_geometry[0].bind_material.technique_common = new instance_material[1];
            gnode.instance_geometry[0].bind_material.technique_common[0] = new instance_material();
            gnode.instance_geometry[0].bind_material.technique_common[0].symbol = "BarkMaterial";
            gnode.instance_geometry[0].bind_material.technique_common[0].target = "#BarkMaterial";
            // ItemsElementName names the element for the item at the same index of Items. The two
            // arrays must therefore have the same length and order, here one matrix.
            gnode.Items = new object[] { hmatrix };
            gnode.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.matrix };
            vscene.node = new node[1] { gnode };

            library_visual_scenes libvis = new library_visual_scenes();
            libvis.visual_scene = new visual_scene[1] { vscene };
            #endregion

            #region Scene
            // The scene picks which visual scene the file shows, by the url "#RootNode".
            COLLADAScene cs = new COLLADAScene();
            InstanceWithExtra cis = new InstanceWithExtra();
            cis.url = "#RootNode";
            cs.instance_visual_scene = cis;
            c.scene = cs;
            #endregion

            #region Asset
            asset a = new asset();
            // Z is declared as up, matching the node matrix that maps Y to Z.
            a.up_axis = UpAxisType.Z_UP;
            c.asset = a;
            #endregion

            #region Assembling components
            // A library built above reaches the document only if it is listed here. The scene and
            // asset reach it through c.scene and c.asset.
            c.Items = new object[] { libimg, libmats, libeffects, libgeo, libvis };
            #endregion

            #endregion

            // Nothing is written to disk until this call, after every part has been attached to c.
            c.Save(filename);
        }
    }
}
