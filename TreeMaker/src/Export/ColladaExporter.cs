/*
 * Writes a triangle mesh to a COLLADA 1.4.1 file as one textured object. Export fills three flat
 * float arrays from the vertex array: positions, normals and texture coordinates. It wires them
 * into a mesh whose polygons reuse one index for all three inputs, then adds the image, material,
 * effect and a visual scene that places the mesh under a single node. These pieces are linked only
 * by matching id strings and "#id" references, so renaming any id means renaming every reference
 * to it. Nothing reaches the disk until the final Save call.
 */
using Collada_1_4_1;
using TreeMaker.Visualization;
using TreeGen.Visualization;

namespace TreeMaker.Export
{
    class ColladaExporter
    {
        /// <summary>
        /// Each run of three entries in indices forms one triangle. Any one or two entries left
        /// over past a multiple of three are not written.
        /// </summary>
        public static void Export(string filename, Vertex[] vertices, uint[] indices, string textureFilename)
        {
            COLLADA collada = new COLLADA();

            // Accessor that tells a reader how to walk the position array. Count is the number of
            // vertices, not floats, and stride 3 takes X, Y and Z from each run of three values.
            // Its source must name the float_array id set further down.
            var csTechPosition = new sourceTechnique_common();
            csTechPosition.accessor = new accessor();
            csTechPosition.accessor.count = (ulong)vertices.Length;
            csTechPosition.accessor.stride = 3;
            csTechPosition.accessor.param = new param[3];
            csTechPosition.accessor.param[0] = new Collada_1_4_1.param();
            csTechPosition.accessor.param[0].name = "X";
            csTechPosition.accessor.param[0].type = "float";
            csTechPosition.accessor.param[1] = new Collada_1_4_1.param();
            csTechPosition.accessor.param[1].name = "Y";
            csTechPosition.accessor.param[1].type = "float";
            csTechPosition.accessor.param[2] = new Collada_1_4_1.param();
            csTechPosition.accessor.param[2].name = "Z";
            csTechPosition.accessor.param[2].type = "float";
            csTechPosition.accessor.source = "#Obj1-Position-array";

            // Normals use the same three-value layout as positions but read from the normal array.
            var csTechNormal = new sourceTechnique_common();
            csTechNormal.accessor = new accessor();
            csTechNormal.accessor.count = (ulong)vertices.Length;
            csTechNormal.accessor.stride = 3;
            csTechNormal.accessor.param = new param[3];
            csTechNormal.accessor.param[0] = new Collada_1_4_1.param();
            csTechNormal.accessor.param[0].name = "X";
            csTechNormal.accessor.param[0].type = "float";
            csTechNormal.accessor.param[1] = new Collada_1_4_1.param();
            csTechNormal.accessor.param[1].name = "Y";
            csTechNormal.accessor.param[1].type = "float";
            csTechNormal.accessor.param[2] = new Collada_1_4_1.param();
            csTechNormal.accessor.param[2].name = "Z";
            csTechNormal.accessor.param[2].type = "float";
            csTechNormal.accessor.source = "#Obj1-Normal-array";

            // Texture coordinates are two values per vertex, so stride and param count are 2 and
            // the matching float array holds vertices.Length * 2 values.
            var csTechUv0 = new sourceTechnique_common();
            csTechUv0.accessor = new accessor();
            csTechUv0.accessor.count = (ulong)vertices.Length;
            csTechUv0.accessor.stride = 2;
            csTechUv0.accessor.param = new param[2];
            csTechUv0.accessor.param[0] = new Collada_1_4_1.param();
            csTechUv0.accessor.param[0].name = "S";
            csTechUv0.accessor.param[0].type = "float";
            csTechUv0.accessor.param[1] = new Collada_1_4_1.param();
            csTechUv0.accessor.param[1].name = "T";
            csTechUv0.accessor.param[1].type = "float";
            csTechUv0.accessor.source = "#Obj1-UV0-array";

            var mesh1 = new Collada_1_4_1.mesh();
            // The slot order (0 position, 1 normal, 2 UV) only sets the layout in the file,
            // because the inputs below find each source by id.
            mesh1.source = new source[3];

            var floatArray0 = new float_array();
            floatArray0.id = "Obj1-Position-array";
            // Positions are interleaved as X, Y, Z per vertex and widened to double. With 4
            // vertices the array holds 12 values, and vertex 2's Y sits at index 2 * 3 + 1 = 7.
            floatArray0.Values = new double[vertices.Length * 3];
            floatArray0.count = (ulong)(vertices.Length * 3);
            for (int i = 0; i < vertices.Length; i++)
            {
                floatArray0.Values[i * 3] = vertices[i].Position.X;
                floatArray0.Values[i * 3+ 1] = vertices[i].Position.Y;
                floatArray0.Values[i * 3+ 2] = vertices[i].Position.Z;
            }

            mesh1.source[0] = new source();
            mesh1.source[0].id = "Obj1-Position";
            mesh1.source[0].technique_common = csTechPosition;
            mesh1.source[0].Item = floatArray0;

            var floatArray1 = new float_array();
            floatArray1.id = "Obj1-Normal-array";
            floatArray1.Values = new double[vertices.Length * 3];
            floatArray1.count = (ulong)(vertices.Length * 3);
            for (int i = 0; i < vertices.Length; i++)
            {
                floatArray1.Values[i * 3] = vertices[i].Normal.X;
                floatArray1.Values[i * 3 + 1] = vertices[i].Normal.Y;
                floatArray1.Values[i * 3 + 2] = vertices[i].Normal.Z;
            }

            mesh1.source[1] = new source();
            mesh1.source[1].id = "Obj1-Normal";
            mesh1.source[1].technique_common = csTechNormal;
            mesh1.source[1].Item = floatArray1;

            var floatArray2 = new float_array();
            floatArray2.id = "Obj1-UV0-array";
            floatArray2.Values = new double[vertices.Length * 2];
            floatArray2.count = (ulong)(vertices.Length * 2);
            for (int i = 0; i < vertices.Length; i++)
            {
                // UVs are packed two per vertex, so vertex 3's T lands at index 3 * 2 + 1 = 7.
                floatArray2.Values[i * 2] = vertices[i].TexCoord.X;
                floatArray2.Values[i * 2 + 1] = vertices[i].TexCoord.Y;
            }

            mesh1.source[2] = new source();
            mesh1.source[2].id = "Obj1-UV0";
            mesh1.source[2].technique_common = csTechUv0;
            mesh1.source[2].Item = floatArray2;

            // The vertices element wraps only the position source. Polygons reach positions
            // through it via the VERTEX semantic, while normals and UVs are referenced directly.
            mesh1.vertices = new vertices();
            mesh1.vertices.id = "Obj1-Vertex";
            mesh1.vertices.input = new InputLocal[1];
            mesh1.vertices.input[0] = new InputLocal();
            mesh1.vertices.input[0].semantic = "POSITION";
            mesh1.vertices.input[0].source = "#Obj1-Position";

            mesh1.Items = new polygons[1];
            // There is one polygons block bound to the BarkMaterial symbol. Its three inputs sit
            // at offsets 0, 1 and 2, so each polygon entry lists three indices per corner in that
            // order.
            mesh1.Items[0] = new polygons();
            ((polygons)mesh1.Items[0]).material = "BarkMaterial";
            ((polygons)mesh1.Items[0]).input = new InputLocalOffset[3];
            ((polygons)mesh1.Items[0]).input[0] = new InputLocalOffset();
            ((polygons)mesh1.Items[0]).input[0].offset = 0;
            ((polygons)mesh1.Items[0]).input[0].semantic = "VERTEX";
            ((polygons)mesh1.Items[0]).input[0].source = "#Obj1-Vertex";
            ((polygons)mesh1.Items[0]).input[1] = new InputLocalOffset();
            ((polygons)mesh1.Items[0]).input[1].offset = 1;
            ((polygons)mesh1.Items[0]).input[1].semantic = "NORMAL";
            ((polygons)mesh1.Items[0]).input[1].source = "#Obj1-Normal";
            ((polygons)mesh1.Items[0]).input[2] = new InputLocalOffset();
            ((polygons)mesh1.Items[0]).input[2].offset = 2;
            ((polygons)mesh1.Items[0]).input[2].semantic = "TEXCOORD";
            ((polygons)mesh1.Items[0]).input[2].source = "#Obj1-UV0";
            ((polygons)mesh1.Items[0]).input[2].set = 0;
            // One string is built per triangle, and integer division drops any partial triangle at
            // the end.
            string[] p = new string[indices.Length / 3];

            for (int i = 0; i < indices.Length / 3; i++)
            {
                // Each corner index is repeated three times, once per input offset, because
                // position, normal and UV share the same vertex index. Indices {2, 5, 7} give "2 2
                // 2 5 5 5 7 7 7".
                p[i] = string.Format("{0} {0} {0} {1} {1} {1} {2} {2} {2}", indices[i * 3], indices[i * 3 + 1], indices[i * 3 + 2]);
            }
            ((polygons)mesh1.Items[0]).Items = p;
            ((polygons)mesh1.Items[0]).count = (ulong)p.Length;

            // Geometry id Obj1 is the target of the scene node's instance_geometry url.
            var libgeo = new library_geometries();
            libgeo.geometry = new geometry[1];
            libgeo.geometry[0] = new geometry();
            libgeo.geometry[0].id = "Obj1";
            libgeo.geometry[0].name = "Obj1";
            libgeo.geometry[0].Item = mesh1;

            var libimg = new library_images();
            libimg.image = new image[1];
            libimg.image[0] = new image();
            libimg.image[0].name = libimg.image[0].id = "bark-bitmap";
            libimg.image[0].Item = "file://" + textureFilename;

            var libmats = new library_materials();
            libmats.material = new material[1];
            libmats.material[0] = new material();
            // The material only points at the effect. Its id is also the target bound to the
            // polygons' material symbol in the node below.
            libmats.material[0].name = libmats.material[0].id = "BarkMaterial";
            libmats.material[0].instance_effect = new instance_effect();
            libmats.material[0].instance_effect.url = "#BarkMaterial-fx";

            var libeffects = new library_effects();
            libeffects.effect = new effect[1];
            libeffects.effect[0] = new effect();
            libeffects.effect[0].name = libeffects.effect[0].id = "BarkMaterial-fx";

            var effectCommon = new effectFx_profile_abstractProfile_COMMON();
            effectCommon.technique = new effectFx_profile_abstractProfile_COMMONTechnique();
            effectCommon.technique.sid = "standard";

            // This is a Phong technique under the common profile. Diffuse comes from the bark
            // image sampled through the CHANNEL0 texture coordinate name, and specular is opaque
            // black (RGBA 0, 0, 0, 1), so the surface shows no highlight.
            var commonTech = new effectFx_profile_abstractProfile_COMMONTechniquePhong();
            commonTech.diffuse = new common_color_or_texture_type();

            var tex = new common_color_or_texture_typeTexture();
            tex.texture = "bark-bitmap";
            tex.texcoord = "CHANNEL0";
            commonTech.diffuse.Item = tex;

            commonTech.specular = new common_color_or_texture_type();
            var color = new common_color_or_texture_typeColor();
            color.sid = "specular";
            color.Values = new double[] { 0, 0, 0, 1 };
            commonTech.specular.Item = color;

            effectCommon.technique.Item = commonTech;

            libeffects.effect[0].Items = new effectFx_profile_abstractProfile_COMMON[] { effectCommon };

            var libvis = new library_visual_scenes();
            var visScene = new visual_scene();
            visScene.name = visScene.id = "RootNode";

            var node = new node();
            node.name = node.id = "Obj1";
            // This row-major matrix swaps Y and Z, so a point (x, y, z) maps to (x, z, y).
            // Geometry grown along +Y therefore points along +Z, which matches the Z_UP axis set
            // on the asset below.
            var matrix = new matrix();
            matrix.sid = "matrix";
            matrix.Values = new double[] { 1, 0, 0, 0,
                                           0, 0, 1, 0,
                                           0, 1, 0, 0,
                                           0, 0, 0, 1};
            // Items and ItemsElementName are parallel arrays for the serializer. The entry at each
            // index of ItemsElementName names the element that the object at the same index in
            // Items is written as, so both must keep the same length and order.
            node.Items = new object[] { matrix };
            node.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.matrix };

            node.instance_geometry = new instance_geometry[1];
            node.instance_geometry[0] = new instance_geometry();
            node.instance_geometry[0].url = "#Obj1";
            node.instance_geometry[0].bind_material = new bind_material();
            // bind_material maps the polygons' material symbol BarkMaterial to the material whose
            // id is BarkMaterial.
            node.instance_geometry[0].bind_material.technique_common = new instance_material[1]; 
            node.instance_geometry[0].bind_material.technique_common[0] = new instance_material();
            node.instance_geometry[0].bind_material.technique_common[0].symbol = "BarkMaterial";
            node.instance_geometry[0].bind_material.technique_common[0].target = "#BarkMaterial";

            visScene.node = new node[] { node };
            libvis.visual_scene = new visual_scene[] { visScene };

            var scene = new COLLADAScene();
            var iScene = new InstanceWithExtra();
            // This url must match visScene.id so the file's scene instantiates the RootNode visual
            // scene.
            iScene.url = "#RootNode";
            scene.instance_visual_scene = iScene;
            collada.scene = scene;

            var aAsset = new asset();
            aAsset.up_axis = UpAxisType.Z_UP;
            collada.asset = aAsset;

            // The libraries are written in this order, with the visual scene that refers to the
            // others by id placed last.
            collada.Items = new object[] { libimg, libmats, libeffects, libgeo, libvis };

            // Serializes the whole object graph built above to filename.
            collada.Save(filename);
        }
    }
}
