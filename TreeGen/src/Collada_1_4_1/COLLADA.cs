/*
 * Models a COLLADA document as a tree of classes that XmlSerializer turns into XML, with COLLADA
 * as the root holding an asset header, an ordered array of library elements and a scene reference.
 * A caller builds the tree bottom-up, links its parts through plain string ids and URIs, and then
 * calls Save, which serializes the whole graph in one pass. Numeric lists (float_array, color,
 * matrix) live only as double arrays marked XmlIgnore. Each also exposes a Text property that the
 * serializer reads and writes, converting through ToText and FromText on every access. Nothing
 * here checks that references resolve or that count attributes match the data they describe;
 * keeping them consistent is left to whoever fills the tree.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

// The part of the COLLADA 1.4.1 schema that the two ColladaExporter classes write. Element order
// within each class follows the schema's xs:sequence, since XmlSerializer writes members in
// declaration order. Lists of numbers go through COLLADA.ToText / FromText, which use XmlConvert,
// so the decimal point is '.' whatever the current culture.
namespace Collada_1_4_1
{
    /// <summary>
    /// Root element of the document; IsNullable=false means a null root can't be written as an
    /// xsi:nil element. Reference-typed members left null are omitted from the output, so the
    /// caller decides which parts appear simply by assigning them or not.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.collada.org/2005/11/COLLADASchema", IsNullable=false)]
    public class COLLADA {

        /// <summary>
        /// Written first, before any library; when null no asset element appears at all.
        /// </summary>
        private asset assetField;

        /// <summary>
        /// Holds library objects of mixed types; the order of the array is the order the libraries
        /// appear in the file, and each entry's element name is picked from its runtime type.
        /// </summary>
        private object[] itemsField;

        private COLLADAScene sceneField;

        /// <summary>
        /// Starts as "1.4.1" and, with no DefaultValue attribute on the property, the version
        /// attribute is always written unless set to null.
        /// </summary>
        private string versionField = "1.4.1";

        public asset asset {
            get {
                return this.assetField;
            }
            set {
                this.assetField = value;
            }
        }

        /// <summary>
        /// Each attribute pairs a library type with its element name. An entry of any other type
        /// makes XmlSerializer throw InvalidOperationException during Save, since it can't choose a
        /// name for it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("library_images", typeof(library_images))]
        [System.Xml.Serialization.XmlElementAttribute("library_materials", typeof(library_materials))]
        [System.Xml.Serialization.XmlElementAttribute("library_effects", typeof(library_effects))]
        [System.Xml.Serialization.XmlElementAttribute("library_geometries", typeof(library_geometries))]
        [System.Xml.Serialization.XmlElementAttribute("library_visual_scenes", typeof(library_visual_scenes))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// Written after all libraries, matching the root's element order; null omits the scene
        /// element.
        /// </summary>
        public COLLADAScene scene {
            get {
                return this.sceneField;
            }
            set {
                this.sceneField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        /// <summary>
        /// Writes the document to filename (created or overwritten) as UTF-8 without a byte order
        /// mark, with the COLLADA namespace as the default namespace.
        /// </summary>
        public void Save(string filename) {
            // Built from typeof(COLLADA), so the serializer reflects over every class reachable
            // from the root. The Type-only constructor caches its generated serializer, so
            // repeated saves don't rebuild it.
            XmlSerializer serializer = new XmlSerializer(typeof(COLLADA));
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the COLLADA namespace makes every element unprefixed.
            // Passing an explicit namespace set also stops XmlSerializer adding its default xsi
            // and xsd declarations to the root.
            namespaces.Add("", "http://www.collada.org/2005/11/COLLADASchema");
            XmlWriterSettings settings = new XmlWriterSettings();
            // The XML declaration the writer emits will name utf-8, matching the bytes written.
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            // The using block disposes the writer, which flushes buffered output and closes the
            // file, including when Serialize throws.
            using (XmlWriter writer = XmlWriter.Create(filename, settings)) {
                serializer.Serialize(writer, this, namespaces);
            }
        }

        // Space-separated, culture-invariant, round-trip ("R") text of values; null stays null.
        internal static string ToText(double[] values) {
            // Null in gives null out, so the Text property returns null and XmlSerializer writes
            // no text for the element.
            if (values == null) {
                return null;
            }
            // Builds the string by appending each value's XmlConvert form: {1, 0.5, -2} becomes "1
            // 0.5 -2". NaN and infinities come out as "NaN", "INF" and "-INF", which FromText
            // reads back.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < values.Length; i++) {
                // The separator goes only before the second and later values, so the result has no
                // leading or trailing space; an empty array gives empty text.
                if (i > 0) {
                    sb.Append(' ');
                }
                sb.Append(XmlConvert.ToString(values[i]));
            }
            return sb.ToString();
        }

        // Parses what ToText writes (any XML whitespace between values).
        internal static double[] FromText(string text) {
            // Mirrors ToText: null text leaves the array null rather than creating an empty one.
            if (text == null) {
                return null;
            }
            string[] parts = text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            double[] values = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++) {
                values[i] = XmlConvert.ToDouble(parts[i]);
            }
            return values;
        }
    }

    /// <summary>
    /// Document header; every field gets a usable value in the constructor, so a freshly created
    /// asset can be written without further setup.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class asset {

        /// <summary>
        /// DateTime.Now has Kind Local, so XmlSerializer writes these as xs:dateTime local times
        /// carrying their UTC offset.
        /// </summary>
        private System.DateTime createdField;

        private System.DateTime modifiedField;

        /// <summary>
        /// Defaults to Y_UP; with no DefaultValue attribute the up_axis element is always written,
        /// even when left at the default.
        /// </summary>
        private UpAxisType up_axisField = UpAxisType.Y_UP;

        // created and modified are required by the schema; both start as the creation time,
        // to the second.
        public asset() {
            // Reads the clock once so created and modified can't differ by the time between two
            // reads.
            System.DateTime now = System.DateTime.Now;
            // Drops the sub-second part: TicksPerSecond is 10,000,000, so ticks 1,234,567,891,234
            // lose the remainder 7,891,234 and become 1,234,560,000,000. Passing now.Kind keeps
            // the value Local so its offset is still written.
            this.createdField = new System.DateTime(now.Ticks - now.Ticks % System.TimeSpan.TicksPerSecond, now.Kind);
            // Same value as created, so a new document shows no edit after creation until the
            // caller changes modified.
            this.modifiedField = this.createdField;
        }

        public System.DateTime created {
            get {
                return this.createdField;
            }
            set {
                this.createdField = value;
            }
        }

        public System.DateTime modified {
            get {
                return this.modifiedField;
            }
            set {
                this.modifiedField = value;
            }
        }

        public UpAxisType up_axis {
            get {
                return this.up_axisField;
            }
            set {
                this.up_axisField = value;
            }
        }
    }

    /// <summary>
    /// XmlSerializer writes the member names as they stand, so the element text is X_UP, Y_UP or
    /// Z_UP.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public enum UpAxisType {
        X_UP,
        Y_UP,
        Z_UP,
    }

    /// <summary>
    /// Wrapper for image entries; each array item becomes an image element directly under
    /// library_images, and a null array writes an empty library element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class library_images {

        /// <summary>
        /// Written in array order; null writes no image elements.
        /// </summary>
        private image[] imageField;

        [System.Xml.Serialization.XmlElementAttribute("image")]
        public image[] image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
            }
        }
    }

    /// <summary>
    /// Wrapper for material entries, written the same way as the other library classes: one child
    /// per array item, in array order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class library_materials {

        private material[] materialField;

        [System.Xml.Serialization.XmlElementAttribute("material")]
        public material[] material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
            }
        }
    }

    /// <summary>
    /// Wrapper for effect entries; each array item becomes an effect child in order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class library_effects {

        private effect[] effectField;

        [System.Xml.Serialization.XmlElementAttribute("effect")]
        public effect[] effect {
            get {
                return this.effectField;
            }
            set {
                this.effectField = value;
            }
        }
    }

    /// <summary>
    /// Wrapper for geometry entries; each array item becomes a geometry child in order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class library_geometries {

        private geometry[] geometryField;

        [System.Xml.Serialization.XmlElementAttribute("geometry")]
        public geometry[] geometry {
            get {
                return this.geometryField;
            }
            set {
                this.geometryField = value;
            }
        }
    }

    /// <summary>
    /// Wrapper for visual_scene entries; each array item becomes a visual_scene child in order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class library_visual_scenes {

        private visual_scene[] visual_sceneField;

        [System.Xml.Serialization.XmlElementAttribute("visual_scene")]
        public visual_scene[] visual_scene {
            get {
                return this.visual_sceneField;
            }
            set {
                this.visual_sceneField = value;
            }
        }
    }

    /// <summary>
    /// One named geometry; its id is the string that instance_geometry url attributes refer to.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class geometry {

        /// <summary>
        /// Only a mesh object can be written here; any other type makes Save throw.
        /// </summary>
        private object itemField;

        private string idField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute("mesh", typeof(mesh))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// Mesh data written in schema order: the sources first, then vertices, then the primitive
    /// elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class mesh {

        /// <summary>
        /// Each source is a named data array that vertices and polygons inputs refer to by string.
        /// </summary>
        private source[] sourceField;

        /// <summary>
        /// Names the position data the mesh's primitives refer to with a VERTEX input.
        /// </summary>
        private vertices verticesField;

        /// <summary>
        /// Only polygons entries are accepted; each becomes its own polygons element in array
        /// order.
        /// </summary>
        private object[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("source")]
        public source[] source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        public vertices vertices {
            get {
                return this.verticesField;
            }
            set {
                this.verticesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("polygons", typeof(polygons))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    /// <summary>
    /// A data array plus an accessor describing how its flat values group into elements; the
    /// accessor's source attribute refers to the float_array id.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class source {

        /// <summary>
        /// Only a float_array object can be written here; another type makes Save throw.
        /// </summary>
        private object itemField;

        private sourceTechnique_common technique_commonField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("float_array", typeof(float_array))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        public sourceTechnique_common technique_common {
            get {
                return this.technique_commonField;
            }
            set {
                this.technique_commonField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class float_array {

        /// <summary>
        /// The numbers themselves; XmlIgnore keeps them out of the XML except through Text.
        /// </summary>
        private double[] valuesField;

        private string idField;

        private ulong countField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public double[] Values {
            get {
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }

        // The element's text: Values as a space-separated list.
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text {
            get {
                return COLLADA.ToText(this.valuesField);
            }
            set {
                this.valuesField = COLLADA.FromText(value);
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        /// <summary>
        /// Not derived from Values: the caller must set it to Values.Length, e.g. 12 for four xyz
        /// points, since nothing here keeps the two in step.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class sourceTechnique_common {

        private accessor accessorField;

        public accessor accessor {
            get {
                return this.accessorField;
            }
            set {
                this.accessorField = value;
            }
        }
    }

    /// <summary>
    /// Tells readers how to walk the float_array: count elements of stride values each, named by
    /// the params. For 12 floats of xyz positions, stride is 3 and count is 4.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class accessor {

        /// <summary>
        /// One param per value within an element, in order; their number normally equals stride.
        /// </summary>
        private param[] paramField;

        private ulong countField;

        private string sourceField;

        /// <summary>
        /// Starts at 1, and with no Specified companion the stride attribute is always written; a
        /// source of xyz data needs it set to 3.
        /// </summary>
        private ulong strideField = 1;

        [System.Xml.Serialization.XmlElementAttribute("param")]
        public param[] param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }

        /// <summary>
        /// Refers to the data array by URI; the anyURI data type writes the string as given without
        /// checking it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong stride {
            get {
                return this.strideField;
            }
            set {
                this.strideField = value;
            }
        }
    }

    /// <summary>
    /// Names one component of an accessor element (such as X, Y or Z) and gives its value type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class param {

        private string nameField;

        private string typeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    /// <summary>
    /// Gathers per-vertex inputs under an id that polygons inputs with the VERTEX semantic point
    /// at.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class vertices {

        /// <summary>
        /// Each input names a semantic and the source supplying it; they become input elements in
        /// array order.
        /// </summary>
        private InputLocal[] inputField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("input")]
        public InputLocal[] input {
            get {
                return this.inputField;
            }
            set {
                this.inputField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    /// <summary>
    /// An input with no offset, used inside vertices where every input shares the vertex index.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class InputLocal {

        private string semanticField;

        private string sourceField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string semantic {
            get {
                return this.semanticField;
            }
            set {
                this.semanticField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
    }

    /// <summary>
    /// Polygon faces of a mesh, each an index list into the inputs declared above them.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class polygons {

        /// <summary>
        /// Written before the p elements. Each input's offset says which slot of each index group
        /// feeds it: with offsets 0 and 1 a triangle's p holds six indices, two per corner.
        /// </summary>
        private InputLocalOffset[] inputField;

        private string[] itemsField;

        private ulong countField;

        private string materialField;

        [System.Xml.Serialization.XmlElementAttribute("input")]
        public InputLocalOffset[] input {
            get {
                return this.inputField;
            }
            set {
                this.inputField = value;
            }
        }

        // One p element per polygon: its index list as text.
        [System.Xml.Serialization.XmlElementAttribute("p")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// Should equal the number of p entries in Items; it is stored separately and not kept in
        /// step automatically.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }

        /// <summary>
        /// A symbol that a node's instance_material binds to a material, not the material id
        /// itself.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
            }
        }
    }

    /// <summary>
    /// Input for primitive elements: like InputLocal but with an offset into each index group and
    /// an optional set number.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class InputLocalOffset {

        private ulong offsetField;

        private string semanticField;

        private string sourceField;

        private ulong setField;

        /// <summary>
        /// Backs setSpecified; false until set is assigned, so a fresh input writes no set
        /// attribute.
        /// </summary>
        private bool setFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string semantic {
            get {
                return this.semanticField;
            }
            set {
                this.semanticField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        // Optional: written only once assigned (setSpecified).
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong set {
            get {
                return this.setField;
            }
            set {
                this.setField = value;
                // Assigning set, even to 0, marks it specified so XmlSerializer writes the
                // attribute; setting setSpecified to false afterwards suppresses it again.
                this.setFieldSpecified = true;
            }
        }

        /// <summary>
        /// XmlSerializer looks for a bool member named after the property plus Specified to decide
        /// whether to write it; XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool setSpecified {
            get {
                return this.setFieldSpecified;
            }
            set {
                this.setFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// An image with an id that texture references use to reach it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class image {

        private string itemField;

        private string idField;

        private string nameField;

        // The image's URI, written as init_from.
        [System.Xml.Serialization.XmlElementAttribute("init_from", DataType="anyURI")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// A material referring to its effect; its id is what instance_material target attributes point
    /// at.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class material {

        /// <summary>
        /// Null writes no instance_effect element, leaving the material with no effect reference.
        /// </summary>
        private instance_effect instance_effectField;

        private string idField;

        private string nameField;

        public instance_effect instance_effect {
            get {
                return this.instance_effectField;
            }
            set {
                this.instance_effectField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// Holds only the url that points a material at an effect.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class instance_effect {

        private string urlField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }

    /// <summary>
    /// An effect made of profile elements, here only profile_COMMON.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class effect {

        /// <summary>
        /// Entries must be profile_COMMON objects; each becomes a profile_COMMON child in array
        /// order.
        /// </summary>
        private object[] itemsField;

        private string idField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute("profile_COMMON", typeof(effectFx_profile_abstractProfile_COMMON))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// The common shading profile; it holds one technique.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class effectFx_profile_abstractProfile_COMMON {

        private effectFx_profile_abstractProfile_COMMONTechnique techniqueField;

        public effectFx_profile_abstractProfile_COMMONTechnique technique {
            get {
                return this.techniqueField;
            }
            set {
                this.techniqueField = value;
            }
        }
    }

    /// <summary>
    /// A shading technique identified by sid, holding one shading model.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class effectFx_profile_abstractProfile_COMMONTechnique {

        /// <summary>
        /// Only a phong object can be written here; other types make Save throw.
        /// </summary>
        private object itemField;

        private string sidField;

        [System.Xml.Serialization.XmlElementAttribute("phong", typeof(effectFx_profile_abstractProfile_COMMONTechniquePhong))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
            }
        }
    }

    // Of phong's children (emission, ambient, diffuse, specular, shininess, ...) only the two the
    // exporters set, in schema order.
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class effectFx_profile_abstractProfile_COMMONTechniquePhong {

        /// <summary>
        /// Diffuse is declared before specular so XmlSerializer writes them in the order the schema
        /// sequence requires.
        /// </summary>
        private common_color_or_texture_type diffuseField;

        private common_color_or_texture_type specularField;

        public common_color_or_texture_type diffuse {
            get {
                return this.diffuseField;
            }
            set {
                this.diffuseField = value;
            }
        }

        public common_color_or_texture_type specular {
            get {
                return this.specularField;
            }
            set {
                this.specularField = value;
            }
        }
    }

    /// <summary>
    /// Either a flat colour or a texture reference; the element name written is chosen from the
    /// runtime type of Item.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class common_color_or_texture_type {

        /// <summary>
        /// Assign a common_color_or_texture_typeColor to write color, or a
        /// common_color_or_texture_typeTexture to write texture; null writes an empty element.
        /// </summary>
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("color", typeof(common_color_or_texture_typeColor))]
        [System.Xml.Serialization.XmlElementAttribute("texture", typeof(common_color_or_texture_typeTexture))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class common_color_or_texture_typeColor {

        /// <summary>
        /// Expected to hold four values; ToText writes whatever length is given, e.g. {1, 0, 0, 1}
        /// as "1 0 0 1".
        /// </summary>
        private double[] valuesField;

        private string sidField;

        // RGBA.
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public double[] Values {
            get {
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }

        /// <summary>
        /// Goes through the same ToText and FromText pair as float_array, so assigning it replaces
        /// Values.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text {
            get {
                return COLLADA.ToText(this.valuesField);
            }
            set {
                this.valuesField = COLLADA.FromText(value);
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
            }
        }
    }

    /// <summary>
    /// Samples an image for a colour slot through a texture name and a texcoord set name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class common_color_or_texture_typeTexture {

        private string textureField;

        private string texcoordField;

        /// <summary>
        /// Names the image or sampler to read; stored as a plain string with no lookup here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string texture {
            get {
                return this.textureField;
            }
            set {
                this.textureField = value;
            }
        }

        /// <summary>
        /// A symbol naming the texture coordinate set, matched by the geometry's inputs when the
        /// material is bound.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string texcoord {
            get {
                return this.texcoordField;
            }
            set {
                this.texcoordField = value;
            }
        }
    }

    /// <summary>
    /// A scene made of a node list; COLLADAScene refers to it by its id.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class visual_scene {

        private node[] nodeField;

        private string idField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute("node")]
        public node[] node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// A scene node: its transforms first, then the geometry it instances, matching schema order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class node {

        /// <summary>
        /// Parallel to itemsElementNameField: index i of one describes index i of the other.
        /// </summary>
        private object[] itemsField;

        /// <summary>
        /// Must have one entry per Items entry, in the same order, for the serializer to name each
        /// transform element.
        /// </summary>
        private ItemsChoiceType2[] itemsElementNameField;

        private instance_geometry[] instance_geometryField;

        private string idField;

        private string nameField;

        // The transformation elements, in order; ItemsElementName names each one.
        [System.Xml.Serialization.XmlElementAttribute("matrix", typeof(matrix))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// Never written itself; XmlSerializer reads it only to pick the element name for each
        /// Items entry.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType2[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        /// <summary>
        /// Each entry becomes an instance_geometry element after all transforms.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("instance_geometry")]
        public instance_geometry[] instance_geometry {
            get {
                return this.instance_geometryField;
            }
            set {
                this.instance_geometryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// Choice identifiers for node.Items; IncludeInSchema=false keeps it out of generated schemas,
    /// and its only member names the matrix element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.collada.org/2005/11/COLLADASchema", IncludeInSchema=false)]
    public enum ItemsChoiceType2 {
        matrix,
    }

    /// <summary>
    /// A 4x4 transform written as 16 numbers in one element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class matrix {

        /// <summary>
        /// For the identity transform this is 1 0 0 0, 0 1 0 0, 0 0 1 0, 0 0 0 1 written on one
        /// line.
        /// </summary>
        private double[] valuesField;

        private string sidField;

        // 16 values, row-major.
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public double[] Values {
            get {
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }

        /// <summary>
        /// Same ToText and FromText pair as float_array; ToText doesn't check the length is 16.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Text {
            get {
                return COLLADA.ToText(this.valuesField);
            }
            set {
                this.valuesField = COLLADA.FromText(value);
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sid {
            get {
                return this.sidField;
            }
            set {
                this.sidField = value;
            }
        }
    }

    /// <summary>
    /// Places a geometry in a node by URI and binds its material symbols.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class instance_geometry {

        /// <summary>
        /// Null omits bind_material, leaving the geometry's material symbols unbound.
        /// </summary>
        private bind_material bind_materialField;

        private string urlField;

        public bind_material bind_material {
            get {
                return this.bind_materialField;
            }
            set {
                this.bind_materialField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }

    /// <summary>
    /// Maps geometry material symbols to material ids for one instanced geometry.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class bind_material {

        /// <summary>
        /// Null omits the technique_common wrapper entirely, while an empty array writes it with no
        /// children.
        /// </summary>
        private instance_material[] technique_commonField;

        // Written as technique_common wrapping one instance_material element per entry.
        [System.Xml.Serialization.XmlArrayItemAttribute("instance_material", IsNullable=false)]
        public instance_material[] technique_common {
            get {
                return this.technique_commonField;
            }
            set {
                this.technique_commonField = value;
            }
        }
    }

    /// <summary>
    /// Binds one symbol used by polygons.material to the material named by target.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class instance_material {

        private string symbolField;

        private string targetField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string symbol {
            get {
                return this.symbolField;
            }
            set {
                this.symbolField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
    }

    /// <summary>
    /// The scene element; it selects which visual scene to show.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class COLLADAScene {

        /// <summary>
        /// Null writes an empty scene element with no instance_visual_scene child.
        /// </summary>
        private InstanceWithExtra instance_visual_sceneField;

        public InstanceWithExtra instance_visual_scene {
            get {
                return this.instance_visual_sceneField;
            }
            set {
                this.instance_visual_sceneField = value;
            }
        }
    }

    /// <summary>
    /// A reference by url; used here to point the scene at a visual scene.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.collada.org/2005/11/COLLADASchema")]
    public class InstanceWithExtra {

        private string urlField;

        /// <summary>
        /// Written as given; anyURI does no checking that the target exists in the document.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
}
