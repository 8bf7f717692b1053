/*
 * Turns a list of L-system productions into a tree of branches and draws that tree in an OpenGL
 * control, grown up to an age taken from the slider or from the running animation.
 * CreateLSystemFromRuleBuilder splits off the axiom, builds an ObjLSystem, expands it for the
 * chosen number of iterations and converts the result into `tree`. Every paint rebuilds the camera
 * from `worldRotation`, `worldPan` and `cameraDist`, then GenerationDraw refills the shared
 * BufferedRenderer with one cylinder per visible branch. Rule files are stored as XML-serialized
 * production lists. View settings are read from settings.xml when the GL control loads and written
 * back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using TreeMaker.Visualization;
using TreeMaker.Export;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using TreeMaker.Properties;
using TreeMaker.Simulation;
using TreeGen.Simulation;
using TreeGen.Visualization;
using ObjLSystem = TreeMaker.Simulation.ObjLSystem;


namespace TreeMaker.GUI
{
    /// <summary>
    /// Glowna klasa programu
    /// </summary>
    public partial class MainForm : Form
    {
        #region Opis pol
        /// <summary>
        /// The full rule set as edited in RuleBuilder, with the axiom production included; it is
        /// null after a rules file fails to deserialize.
        /// </summary>
        private List<Production> allProductions;
        /// <summary>
        /// Drives the growth animation; its Time/Duration ratio supplies the age while it is
        /// playing.
        /// </summary>
        private AnimationTimer animation;

        //zmienne dotyczace OpenGL
        private float cameraDist;
        private Font font;
        private Graphics g;
        /// <summary>
        /// While set, mouse movement over the GL control is ignored, so a drag begun outside the
        /// control (a dialog closing or a resize) cannot jump the view. A mouse press on the
        /// control clears it.
        /// </summary>
        private bool lockGL;
        /// <summary>
        /// The current L-system. `tree` is always derived from it through GetTree, so any change to
        /// the sentence needs a GetTree call before it becomes visible.
        /// </summary>
        private ObjLSystem ols;
        private Tree<BranchData> tree;
        /// <summary>
        /// Camera offset in the rotated view plane, in world units; 100 pixels of middle-button
        /// drag move it by 1.
        /// </summary>
        private Vector2 worldPan;
        /// <summary>
        /// X is the yaw and Y the pitch of the orbiting camera, in radians; 100 pixels of
        /// left-button drag add 1 radian.
        /// </summary>
        private Vector2 worldRotation;

        private CoordSystem cs;
        /// <summary>
        /// Collects the vertices of all cylinders for one frame. It is cleared, filled and rendered
        /// inside GenerationDraw, and Export reads whatever it held after the last paint.
        /// </summary>
        private BufferedRenderer renderer;

        /// <summary>
        /// Persisted options; null until LoadSettings runs from ogl_Load, and every drawing method
        /// reads it.
        /// </summary>
        private SettingsClass settings;

        #endregion

        /// <summary>
        /// Mouse position from the previous move or press, so each move event applies only the
        /// delta since then.
        /// </summary>
        private Vector2 lastMousePos = Vector2.Zero;


        /// <summary>
        /// Tworzy instancję głównej klasy programu.
        /// </summary>
        public MainForm()
        {
            // The designer code does not subscribe to these GL control events, so they are hooked
            // up here after the controls exist.
            InitializeComponent();

            ogl.Load += ogl_Load;
            ogl.Paint += ogl_Paint;
            ogl.Resize += ogl_Resize;
            ogl.MouseMove += ogl_MouseMove;
            ogl.MouseDown += ogl_MouseDown;

            animation = new AnimationTimer();
            animation.TimerTick += animation_TimerTick;
        }

        private void t_Tick(object sender, EventArgs e)
        {
            ogl.Invalidate();
        }

        /// <summary>
        /// The timer raises this on a worker thread, so the slider and repaint are updated through
        /// Invoke on the UI thread. For example, Time 2500 of Duration 5000 moves the slider to 500
        /// of 1000.
        /// </summary>
        private void animation_TimerTick(object sender, ElapsedEventArgs e)
        {
            if (sliAge.InvokeRequired)
            {
                sliAge.Invoke(
                    new Action(
                        () =>
                            {
                                ogl.Invalidate();
                                sliAge.Value = (int)(sliAge.Maximum * (animation.Time/animation.Duration));
                            }
                        )
                    );
            }
        }

        private void bLoadFile_Click(object sender, EventArgs e)
        {
            lockGL = true;
            OpenFileDialog o = new OpenFileDialog();
            o.InitialDirectory = Application.StartupPath;
            o.Filter = "L-Systemy (*.lsys)|*.lsys";
            DialogResult res = o.ShowDialog();

            // Anything but Cancel loads the chosen file; lockGL stays set until the next press on
            // the GL control.
            if (res != DialogResult.Cancel)
            {
                LoadFile(o.FileName);
            }
        }

        /// <summary>
        /// Replaces the rules with a minimal system whose axiom is a single forward symbol, then
        /// expands it with the current iteration count.
        /// </summary>
        private void bNewFile_Click(object sender, EventArgs e)
        {
            allProductions = new List<Production>();

            Production aksjomat = new Production();

            aksjomat.LeftSide = new LSymAxiom();
            aksjomat.RightSide = new LSymForward();
            allProductions.Add(aksjomat);


            CreateLSystemFromRuleBuilder(allProductions);
            ogl.Invalidate();
        }

        /// <summary>
        /// Jumping the slider to its end first means that if the animation stops, the static view
        /// shows the fully grown tree. Duration is in whatever units AnimationTimer measures Time
        /// in.
        /// </summary>
        private void bPlay_Click(object sender, EventArgs e)
        {
            sliAge.Value = sliAge.Maximum;
            animation.Duration = 5000;
            animation.Play();
        }

        /// <summary>
        /// Re-rolls the random length of each forward symbol and the random angle of each angle
        /// symbol in the already expanded sentence. The productions are not rerun, so the branch
        /// structure stays the same and only sizes and angles change.
        /// </summary>
        private void bRand_Click(object sender, EventArgs e)
        {
            if (ols == null) return;
            foreach (LSymbol symbol in ols.Sentence)
            {
                if( symbol.Role == LSymbol.Roles.Forward ) (symbol as LSymForward).Length.Randomize();
                if( symbol.Role == LSymbol.Roles.Angle ) (symbol as LSymAngle).Angle.Randomize();
            }
            tree = ols.GetTree();
            ogl.Invalidate();
        }

        private void bSaveFile_Click(object sender, EventArgs e)
        {
            lockGL = true;
            SaveFileDialog o = new SaveFileDialog();
            o.Filter = "L-Systemy (*.lsys)|*.lsys";
            DialogResult res = o.ShowDialog();

            // After a rules file fails to load there are no rules, and nothing is written.
            if (res != DialogResult.Cancel && allProductions != null)
            {
                Stream fileStream = null;
                try
                {
                    // The serializer is built for the list's runtime type, which matches the
                    // List<Production> that LoadFile deserializes.
                    var serializer = new XmlSerializer(allProductions.GetType());
                    fileStream = new FileStream(o.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    serializer.Serialize(fileStream, allProductions);
                }
                catch (Exception ex) when (ex is InvalidOperationException || ex is IOException || ex is UnauthorizedAccessException)
                {

                    // Serializer, I/O and access errors are only logged. A file that was created
                    // before the error remains on disk.
                    Program.Log("błąd serializacji");
                    Program.Log(ex.Message);
                }
                finally
                {
                    if (null != fileStream) fileStream.Close();
                } 
            }
        }

        /// <summary>
        /// The editor is modal. Whatever list it returns replaces the rules and is expanded
        /// immediately, so an edited set without an axiom throws from CreateLSystemFromRuleBuilder.
        /// </summary>
        private void bShowBuilder_Click(object sender, EventArgs e)
        {
            RuleBuilder rb;
            if (allProductions == null || allProductions.Count == 0)
            {
                rb = new RuleBuilder();
                rb.ShowDialog();
                allProductions = rb.Productions;
                CreateLSystemFromRuleBuilder(allProductions);
            }
            else
            {
                rb = new RuleBuilder(allProductions);
                rb.ShowDialog();
                allProductions = rb.Productions;
                CreateLSystemFromRuleBuilder(allProductions);
            }
            ogl.Invalidate();
        }

        private void bShowTree_Click(object sender, EventArgs e)
        {
            TreeViewForm<BranchData> tvf = new TreeViewForm<BranchData>(tree);

            tvf.ShowDialog(this);
        }

        private void bStop_Click(object sender, EventArgs e)
        {
            animation.Stop();
        }

        private void chkRadiusMod_CheckedChanged(object sender, EventArgs e)
        {
            ogl.Invalidate();
        }

        private void chkShowDebug_CheckedChanged(object sender, EventArgs e)
        {
            ogl.Invalidate();
        }

        private void comInfoType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ogl.Invalidate();
        }

        /// <summary>
        /// Generuje L-System na podstawie listy produkcji podanej w argumencie.
        /// </summary>
        /// <param name="productionsWithAxiom">Lista produkcji L-Systemu razem z aksjomatem.</param>
        public void CreateLSystemFromRuleBuilder(List<Production> productionsWithAxiom)
        {
            // Any production whose left side has the Axiom role supplies the starting sentence; if
            // there are several, the last one wins. All other productions become rewrite rules.
            LSentence axiom = null;
            List<Production> productions = new List<Production>();
            foreach (Production production in productionsWithAxiom)
            {
                if (production.LeftSide.Role == LSymbol.Roles.Axiom)
                {
                    axiom = production.RightSide;
                }
                else
                {
                    productions.Add(production);
                }
            }
            if (axiom == null) throw new InvalidDataException("L-System nie posiada aksjomatu");

            
            ols = new ObjLSystem(axiom,productions);
            // The iteration count comes from the spin box, 1 to 20, so the iterations setting has
            // effect only once LoadSettings has copied it into that control.
            ols.Calculate((int)numIterations.Value);
            tree = ols.GetTree();
        }

        private void DrawTree()
        {
            if (ols != null)
            {
                // The slider reading is reduced by 1 so that the far end gives an age just below
                // MaxAge. With MaxAge 4 and the slider at 1000, the age is 4 × 999/1000 = 3.996,
                // and at slider 0 it is negative, so nothing is drawn.
                if (animation.Status == AnimationTimer.AnimationStatus.Play)
                {
                    GenerationDraw(tree, (ols.MaxAge) * (animation.Time / animation.Duration));
                }
                else
                {
                    GenerationDraw(tree, (ols.MaxAge) * ((float)(sliAge.Value-1) / sliAge.Maximum));
                }
            }
        }

        /// <summary>
        /// Walks the tree breadth-first from the root. A child is drawn only if its generation is
        /// at most floor(age), and its subtree is skipped otherwise. The root is always passed to
        /// DrawCylinder and is not counted in the branch total.
        /// </summary>
        private void GenerationDraw(TreeElement<BranchData> t, float age)
        {
            Queue<TreeElement<BranchData>> queue = new Queue<TreeElement<BranchData>>();
            int cylCount = 0;

            renderer.Clear();

            // The tree is scaled from 0.75 at age 0 up to 1.0 at MaxAge. With age 2 and MaxAge 4
            // the factor is 0.875. The scale multiplies the modelview matrix that ogl_Paint
            // reloads every frame, so it does not build up across frames.
            float zoomf = 0.75f + age / ols.MaxAge / 4.0f;
            GL.Scale(zoomf,zoomf,zoomf);
            
            DrawCylinder(age, t);
            queue.Enqueue(t);
            while(queue.Count > 0)
            {
                var element = queue.Dequeue();
                for (int i = 0; i < element.Children.Count; i++)
                {
                    TreeElement<BranchData> child = element.Children[i];
                    
                    if (child.Value.Generation <= Math.Floor(age))
                    {
                        DrawCylinder(age, child);
                        cylCount++;
                        queue.Enqueue(child);
                    }
                }
                
            }
            statNumCyl.Text = cylCount.ToString();
            statNumVert.Text = renderer.GetVertexCount().ToString();

            // The age shown here is always computed from the slider position, not from the
            // animation clock.
            statAge.Text = string.Format("{0:0.000}",((float)sliAge.Value / sliAge.Maximum * ols.MaxAge));

            renderer.Update();
            renderer.Render();
        }
        

        private void DrawCylinder(float age, TreeElement<BranchData> item)
        {
            // Age 0 or below adds nothing, and this is how an empty view is produced at slider
            // position 0.
            if (age > 0)
            {
                float ageFrac = age - (float)Math.Floor(age);
                float radius;
                // With AutoRad on, older branches get thicker, in proportion to how long they have
                // existed, and never go below RadMin. For example, age 3.5, generation 1, MaxAge
                // 4, RadMax 0.2 and Scale 1 give 2.5/4 × 0.2 = 0.125.
                if (settings.AutoRad)
                {
                    radius = Math.Max(((age - item.Value.Generation) / ols.MaxAge) * settings.RadMax * item.Value.Scale,
                                         settings.RadMin);
                }
                else
                {
                    radius = settings.RadMax * item.Value.Scale;
                }
                Cylinder c;
                
                // Branches from earlier generations have their full length. A branch of the
                // current generation grows with the fractional part of the age, so at age 2.25 a
                // generation-2 branch shows a quarter of its length.
                if (item.Value.Generation < Math.Floor(age))
                {
                    c = new Cylinder(radius, item.Value.Length, (uint)settings.CylSides);
                }
                else
                {
                    c = new Cylinder(radius, item.Value.Length * ageFrac, (uint)settings.CylSides);
                }
                
                // The branch transform positions the cylinder in world space before its vertices
                // are added to the renderer, so the cylinders need no separate matrices.
                Matrix4 m = item.Value.GetTransform();
                c.SetAbsoluteTransform(m);
                
                renderer.AddIndexedVertices(c.GetVertices(), c.GetIndices());
                if (settings.ShowDebug)
                {
                    renderer.DrawString3D(item.Value.Generation.ToString(), c.GetCenter());
                }
            }
        }

        private void LoadFile(string filename)
        {
            // The rules are cleared first. If deserialization throws, they stay null and saving is
            // refused, while the previous L-system and tree remain on screen.
            allProductions = null;
            Stream fileStream = null;
            try
            {
                var serializer = new XmlSerializer(typeof (List<Production>));
                fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None);
                allProductions = (List<Production>) serializer.Deserialize(fileStream);
                CreateLSystemFromRuleBuilder(allProductions);
                // The system is expanded a second time here, which also moves the slider to full
                // age and stores the iteration count in the settings.
                bCalcSystem_Click(null,null);
            }
            catch (IOException)
            {
                MessageBox.Show("Nie można uzyskać dostępu do pliku "+filename,"Błąd",MessageBoxButtons.OK,MessageBoxIcon.Error);
                // If the file cannot be accessed, the default one-symbol system is loaded instead.
                bNewFile_Click(null,null);
            }
            catch (InvalidOperationException ex)
            {

                Program.Log("błąd deserializacji");
                Program.Log(ex.Message);
            }
            catch (InvalidDataException ex)
            {
                // Rules without an axiom are kept for the editor, and the last tree stays.
                Program.Log(ex.Message);
            }
            finally
            {
                if (null != fileStream) fileStream.Close();
            } 
            ogl.Invalidate();
        }
        
        /// <summary>
        /// Any failure to read settings.xml, for example a missing file or bad XML, falls back to
        /// default settings. The path is relative, so it resolves against the current working
        /// directory.
        /// </summary>
        private void LoadSettings()
        {
            Stream fileStream = null;

            try
            {
                var deserializer = new XmlSerializer(typeof (SettingsClass));
                  fileStream = new FileStream("settings.xml", FileMode.Open, FileAccess.Read, FileShare.None);
                  settings = (SettingsClass) deserializer.Deserialize(fileStream);
            }
            catch(Exception)
            {
                settings = new SettingsClass();
            }
            finally
            {
                if (null != fileStream) fileStream.Close();
            } 


            worldPan = settings.ViewPan;
            worldRotation = settings.ViewRotation;
            cameraDist = settings.ViewZoom;
            // Setting the value throws if Iterations lies outside the spin box range of 1 to 20.
            numIterations.Value = settings.Iterations;
            bShowGraph.Visible = settings.ShowDebug;
            ogl.Invalidate();
        }

        /// <summary>
        /// The view state is copied into the settings before they are written, so the camera is
        /// restored on the next start. Errors here are not caught.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            settings.ViewPan = worldPan;
            settings.ViewRotation = worldRotation;
            settings.ViewZoom = cameraDist;
            
            Stream fileStream = null;

            try
            {
                var serializer = new XmlSerializer(settings.GetType());
                fileStream = new FileStream("settings.xml", FileMode.Create, FileAccess.Write, FileShare.None);
                serializer.Serialize(fileStream, settings);
            }
            finally
            {
                if (null != fileStream) fileStream.Close();
            }
        }

        /// <summary>
        /// All GL setup happens here because the context exists only once the control has loaded.
        /// bNewFile_Click runs before LoadSettings, so the first system is expanded with the
        /// designer default of 4 iterations.
        /// </summary>
        private void ogl_Load(object sender, EventArgs e)
        {
            font = new Font("Consolas", 11.0f);
            g = CreateGraphics();
            bNewFile_Click(null, null);
            cs = new CoordSystem(1.0f);
            renderer = new BufferedRenderer();
            renderer.LoadTexture(global::TreeMaker.Properties.Resources.bark);
            renderer.Resize(ogl.Width, ogl.Height);

            ogl.MakeCurrent();
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Normalize);
            GL.ClearColor(Color.Gray);

            // Ustawienia OpenGL: ustawienia swiatla
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light0);
            // A w component of 0 makes Light0 directional, shining along (1,1,1) no matter where
            // the tree is.
            GL.Light(LightName.Light0, LightParameter.Position, new float[] {1, 1, 1, 0}); // kierunkowe
            GL.Light(LightName.Light0, LightParameter.Ambient, new float[] {0.1f, 0.1f, 0.1f, 1});
            GL.Light(LightName.Light0, LightParameter.Diffuse, Vector4.One);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, Vector4.One);
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, Vector4.One);
            // Zero specular and white ambient and diffuse material leave the bark texture colours
            // to be shaded only by the diffuse light.
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, Vector4.Zero);

            LoadSettings();
        }


        private void ogl_MouseDown(object sender, MouseEventArgs e)
        {
            lockGL = false;
            // Storing the press position makes the first move delta start from here, not from
            // wherever the previous drag ended.
            lastMousePos = new Vector2(e.Location.X, e.Location.Y);
        }

        private void ogl_MouseMove(object sender, MouseEventArgs e)
        {
            if (lockGL) return;

            if (e.Button != MouseButtons.None)
            {
                Vector2 diff =  new Vector2(e.Location.X, e.Location.Y) - lastMousePos;
                if (diff.Length > 0)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Dragging 50 pixels to the right with the left button adds 0.5 radians of
                        // yaw.
                        worldRotation += new Vector2(diff.X / 100, diff.Y/ 100);
                    }
                    else if (e.Button == MouseButtons.Middle)
                    {
                        worldPan += new Vector2(diff.X / 100, diff.Y / 100);
                    }
                    ogl.Invalidate();
                }
                lastMousePos = new Vector2( e.Location.X, e.Location.Y);
            }
        }

        private void ogl_Paint(object sender, PaintEventArgs e)
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            // obrot
            Quaternion q = Quaternion.FromAxisAngle(Vector3.UnitY, -worldRotation.X) * Quaternion.FromAxisAngle(Vector3.UnitX, worldRotation.Y);
            // The pan offset is expressed along the camera's rotated up and right axes, so
            // dragging moves the view in screen directions at any orbit angle.
            Vector3 v = Vector3.Transform(Vector3.UnitY, q) * worldPan.Y + Vector3.Transform(Vector3.UnitX, q) * worldPan.X;
            Vector3 baseVec = new Vector3(0, 0, -cameraDist);
            baseVec = Vector3.Transform(baseVec, q);
            

            // kamera
            GL.MatrixMode(MatrixMode.Modelview);

            // The camera sits cameraDist from the pan point, on the rotated -Z axis, and always
            // looks at the pan point, so rotating orbits around it.
            Matrix4 cameraLook = Matrix4.LookAt((baseVec + v), v, Vector3.UnitY);


            GL.LoadMatrix(ref cameraLook);

            cs.Draw();

            DrawTree();
            
            ogl.SwapBuffers();
        }

        private void ogl_Resize(object sender, EventArgs e)
        {
            // This blocks mouse movement after a resize until the user presses on the control
            // again.
            lockGL = true;
            GL.Viewport(0, 0, ogl.Width, ogl.Height);
            // 45-degree vertical field of view, with geometry kept between distances 1 and 640
            // from the camera.
            Matrix4 p = Matrix4.CreatePerspectiveFieldOfView((float)Math.PI / 4, ogl.AspectRatio, 1.0f, 640.0f);

            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref p);
            GL.MatrixMode(MatrixMode.Modelview);
            if (renderer != null) renderer.Resize(ogl.Width, ogl.Height);
            ogl.Refresh();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Only the sign of the wheel delta is used. Each notch forward multiplies the distance
            // by 0.9 and each notch back by 1.1, and the result is kept at 1 or more.
            cameraDist *= 1 - e.Delta / (float) Math.Abs(e.Delta) / 10.0f;
            cameraDist = Math.Max(cameraDist, 1);
            ogl.Invalidate();
        }

        private void sliAge_Scroll(object sender, EventArgs e)
        {
            ogl.Invalidate();
        }

        private void ogl_MouseUp(object sender, MouseEventArgs e)
        {
            lockGL = true;
        }

        private void bExport_Click(object sender, EventArgs e)
        {
            lockGL = true;
            SaveFileDialog dia = new SaveFileDialog();
            dia.Filter = "Collada (*.dae)|*.dae";
            DialogResult res = dia.ShowDialog();

            if (res != DialogResult.Cancel)
            {
                // The texture is written as bark.jpg into the folder of the .dae file, and that
                // path is passed to the exporter. The geometry is whatever the renderer held after
                // the last paint, so the export matches the age currently on screen.
                string texname = Directory.GetParent(dia.FileName).FullName + "\\bark.jpg";
                ColladaExporter.Export(dia.FileName, renderer.GetVertexBuffer(), renderer.GetIndexBuffer(), texname);

                System.Reflection.Assembly _assembly = System.Reflection.Assembly.GetExecutingAssembly();
                Stream resFilestream = _assembly.GetManifestResourceStream("TreeMaker.Resources.bark.jpg");
                Stream outStream = File.Create(texname); 

                byte[] buffer = new byte[8192];

                int bytesRead;
                // Copies the embedded bark image in blocks of up to 8192 bytes.
                while((bytesRead = resFilestream.Read(buffer,0,buffer.Length)) > 0)
                {
                    outStream.Write(buffer,0,bytesRead);
                }
                outStream.Close();
                resFilestream.Close();
            }
        }

        /// <summary>
        /// Re-expands the existing system from its axiom with the current iteration count. The
        /// count is written into the settings, so it is saved when the form closes.
        /// </summary>
        private void bCalcSystem_Click(object sender, EventArgs e)
        {
            ols.Reinitialize();
            ols.Calculate((int)numIterations.Value);
            tree = ols.GetTree();
            sliAge.Value = sliAge.Maximum;
            settings.Iterations = (int)numIterations.Value;
            ogl.Invalidate();
        }

        private void bShowSettings_Click(object sender, EventArgs e)
        {
            OptionsForm optform = new OptionsForm(settings);

            optform.ShowDialog();
            // Whatever settings object the dialog returns replaces the current one. The graph
            // button is shown only while ShowDebug is on.
            settings = optform.Settings;
            bShowGraph.Visible = settings.ShowDebug;
            ogl.Invalidate();
        }

        private void bShowGraph_Click(object sender, EventArgs e)
        {
            // The tree view opens without blocking and gets a freshly built tree from the current
            // system, not the `tree` field.
            TreeViewForm<BranchData> tvf = new TreeViewForm<BranchData>(ols.GetTree());
            tvf.Show();
        }
    }
}
