/*
 * Hosts the main window of an L-system tree viewer: production rules are loaded, edited and saved
 * as XML, expanded by an ObjLSystem, and the resulting branch tree is drawn with OpenGL. Rules
 * flow from a file or the RuleBuilder into allProductions. CreateLSystemFromRuleBuilder then
 * builds ols, runs numIterations steps and takes tree from it. Each paint rebuilds the renderer's
 * geometry through DrawTree and GenerationDraw, with the age slider or the AnimationTimer choosing
 * how many generations show. ogl_Paint relies on the cs and renderer that ogl_Load creates, while
 * mouse input drives the camera and settings.txt keeps the iteration count and pan between runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using TreeGen.Simulation;
using TreeGen.Visualization;
using TreeGen.Export;
using System.Runtime.Serialization;
using System.Reflection;
using TreeGen.Properties;
using TreeMaker.Simulation;
using TreeMaker.GUI;
using TreeMaker.Visualization;
using ObjLSystem = TreeGen.Simulation.ObjLSystem;

namespace TreeGen.GUI
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Keyed by each branch's Num and filled with unit cylinders by PrepareAllCylinders;
		/// GenerationDraw builds its own cylinders instead of reading these.
		/// </summary>
		Dictionary<int, Cylinder> allCylinders;
		List<Production> allProductions;
		AnimationTimer animation;
		Font font;
		Graphics g;
		/// <summary>
		/// Set by dialogs, resize and mouse up, and cleared by a mouse press in the view; while it
		/// is set, ogl_MouseMove ignores drags.
		/// </summary>
		bool lockGL;
		ObjLSystem ols;
		Tree<BranchData> tree;
		CoordSystem cs;
		BufferedRenderer renderer;
		float cameraDist = 10f;
		/// <summary>
		/// The pan starts at (-1, 3). worldRotation.X turns the camera about the Y axis and
		/// worldRotation.Y about the X axis, both in radians.
		/// </summary>
		Vector2 lastMousePos = Vector2.Zero, worldPan = 3 * Vector2.UnitY - Vector2.UnitX, worldRotation = Vector2.Zero;

		#region Eventy

		void t_Tick(object sender, EventArgs e)
		{
			ogl.Invalidate();
		}
		/// <summary>
		/// The System.Timers timer fires off the UI thread, so the work is marshalled through
		/// Invoke; if called on the UI thread this handler does nothing.
		/// </summary>
		void animation_TimerTick(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (sliAge.InvokeRequired)
			{
				sliAge.Invoke(new Action(
					delegate()
					{
						ogl.Invalidate();
						// Maps elapsed time onto the 0–1000 slider, e.g. Time 2500 of Duration
						// 5000 gives 500.
						sliAge.Value = (int)(sliAge.Maximum * (animation.Time / animation.Duration));
					})
				);
			}
		}
		void bLoadFile_Click(object sender, EventArgs e)
		{
			// Mouse moves stay ignored until the next press inside the GL view.
			lockGL = true;
			OpenFileDialog d = new OpenFileDialog();
			d.Filter = "L-Systemy (*.lsys)|*.lsys";
			DialogResult r = d.ShowDialog();
			if (r != System.Windows.Forms.DialogResult.Cancel)
			{
				LoadFile(d.FileName);
			}
		}
		/// <summary>
		/// Starts a minimal rule set, an axiom whose right side is a single forward symbol, so the
		/// tree is one segment.
		/// </summary>
		void bNewFile_Click(object sender, EventArgs e)
		{
			allProductions = new List<Production>();
			Production p = new Production();
			p.LeftSide = new LSymAxiom();
			p.RightSide = new LSymForward();
			allProductions.Add(p);
			CreateLSystemFromRuleBuilder(allProductions);
			ogl.Invalidate();
		}
		void bPlay_Click(object sender, EventArgs e)
		{
			// While the animation runs, DrawTree takes age from the timer instead of sliAge, so
			// these values only matter once it stops.
			sliGeneration.Value = sliGeneration.Maximum;
			sliAge.Value = sliAge.Maximum;
			animation.Duration = 5000;
			animation.Play();
		}
		/// <summary>
		/// Rerolls random lengths and angles in the already expanded sentence and rebuilds the tree
		/// without a new expansion; allCylinders is not rebuilt here.
		/// </summary>
		void bRand_Click(object sender, EventArgs e)
		{
			if (ols == null)
				return;
			
			foreach (LSymbol s in ols.Sentence)
			{
				if (s.Role == LSymbol.Roles.Forward)
					(s as LSymForward).Length.Randomize();
				
				if (s.Role == LSymbol.Roles.Angle)
					(s as LSymAngle).Angle.Randomize();
			}
			
			this.tree = ols.GetTree();
			this.ogl.Invalidate();
		}
		void bSaveFile_Click(object sender, EventArgs e)
		{
			lockGL = true;
			SaveFileDialog d = new SaveFileDialog();
			d.Filter = "L-Systemy (*.lsys)|*.lsys";
			DialogResult r = d.ShowDialog();
			// After a rules file fails to load there are no rules, and nothing is written.
			if (r != System.Windows.Forms.DialogResult.Cancel && allProductions != null)
			{
				Stream file = null;
				try
				{
					XmlSerializer xmls = new XmlSerializer(allProductions.GetType());
					// FileMode.Create overwrites an existing file; errors are only logged and the
					// dialog gives no feedback.
					file = new FileStream(d.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
					xmls.Serialize(file, allProductions);
				}
				catch (Exception se) when (se is InvalidOperationException || se is IOException || se is UnauthorizedAccessException)
				{
					Program.Log("błąd serializacji");
					Program.Log(se.Message);
				}
				finally
				{
					if (null != file)
						file.Close();
				}
			}
		}
		/// <summary>
		/// Both branches replace allProductions with the editor's result. A rule set without an
		/// axiom makes CreateLSystemFromRuleBuilder throw, and that exception is not caught here.
		/// </summary>
		void bShowBuilder_Click(object sender, EventArgs e)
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
		void bShowTree_Click(object sender, EventArgs e)
		{
			TreeViewForm<BranchData> tvf = new TreeViewForm<BranchData>(tree);
			tvf.ShowDialog(this);
		}
		void bStop_Click(object sender, EventArgs e)
		{
			animation.Stop();
		}
		void chkRadiusMod_CheckedChanged(object sender, EventArgs e)
		{
			ogl.Invalidate();
		}
		void chkShowDebug_CheckedChanged(object sender, EventArgs e)
		{
			ogl.Invalidate();
		}
		void comInfoType_SelectedIndexChanged(object sender, EventArgs e)
		{
			ogl.Invalidate();
		}
		#endregion

		/// <summary>
		/// Splits the list into the start sentence and the rewriting rules. If several productions
		/// have an axiom on the left, the last one wins because the loop overwrites axiom. Throws
		/// InvalidDataException when none exists, before ols is replaced.
		/// </summary>
		public void CreateLSystemFromRuleBuilder(List<Production> productionsWithAxiom)
		{
			LSentence axiom = null;
			List<Production> p = new List<Production>();
			foreach (Production pr in productionsWithAxiom)
			{
				if (pr.LeftSide.Role == LSymbol.Roles.Axiom)
				{
					axiom = pr.RightSide;
				}
				else
				{
					p.Add(pr);
				}
			}
			
			if (axiom == null)
				throw new InvalidDataException("L-System nie posiada aksjomatu");
			
			ols = new ObjLSystem(axiom, p);
			ols.Calculate((int)numIterations.Value);
			tree = ols.GetTree();
			PrepareAllCylinders(tree);
		}

		/// <summary>
		/// Age is a generation count with a fraction, e.g. 5 generations and sliAge 600 of 1000
		/// give 3.0.
		/// </summary>
		void DrawTree()
		{
			if (ols != null)
			{
				if (animation.Status == AnimationTimer.AnimationStatus.Stop)
				{
					GenerationDraw(tree, ols.Generations.Length * ((float)sliAge.Value / sliAge.Maximum));
				}
				else
				{
					GenerationDraw(tree, ols.Generations.Length * (animation.Time / animation.Duration));
				}
			}
		}
		/// <summary>
		/// Walks the tree breadth-first from the root; the root gets no cylinder, only its
		/// descendants do. Dictionary.Add throws if two branches share a Num.
		/// </summary>
		void PrepareAllCylinders(TreeElement<BranchData> t)
		{
			Program.Log("tworzenie cylindrów");
			this.allCylinders = new Dictionary<int, Cylinder>();
			
			List<TreeElement<BranchData>> toAdd = new List<TreeElement<BranchData>>();
			List<TreeElement<BranchData>> alreadyAdded = new List<TreeElement<BranchData>>();
			
			toAdd.Add(t);
			
			while (toAdd.Count > 0)
			{
				TreeElement<BranchData> parent = toAdd[0];
				toAdd.RemoveAt(0);
				
				for (int i = 0; i < parent.Children.Count; i++)
				{
					TreeElement<BranchData> child = parent.Children[i];
					
					if (!alreadyAdded.Contains(child))
					{
						Cylinder c = new Cylinder(1, 1, 8);
						allCylinders.Add(child.Value.Num, c);
						toAdd.Add(child);
					}
				}
			}
		}
		/// <summary>
		/// Breadth-first walk that only goes through branches it draws, so anything under a branch
		/// that is not yet grown stays hidden. The counter c and the status bar report how many
		/// branches were drawn.
		/// </summary>
		void GenerationDraw(TreeElement<BranchData> t, float age)
		{
			List<TreeElement<BranchData>> toAdd = new List<TreeElement<BranchData>>();
			List<TreeElement<BranchData>> alreadyAdded = new List<TreeElement<BranchData>>();
			
			int c = 0;
			
			renderer.Clear();
			
			toAdd.Add(t);
			
			while (toAdd.Count > 0)
			{
				TreeElement<BranchData> parent = toAdd[0];
				toAdd.RemoveAt(0);
				
				for (int i = 0; i < parent.Children.Count; i++)
				{
					TreeElement<BranchData> child = parent.Children[i];
					
					if (child.Value.Generation <= Math.Floor(age))
					{
						// Fractional part of age is the growth of the newest generation, e.g. age
						// 3.5 gives 0.5.
						float pos = age - (float)Math.Floor(age);
						
						float r;
						if (chkRadiusMod.Checked)
						{
							// Older branches get thicker, e.g. age 3.5, generation 1, 5
							// generations, scale 1 gives 2.5 / 5 * 0.2 = 0.1; the radius never
							// drops below 0.01.
							r = Math.Max((age - child.Value.Generation) / ols.Generations.Length * 0.2f * child.Value.Scale, 0.01f);
						}
						else
						{
							r = 0.2f * child.Value.Scale;
						}
						
						Cylinder model;
						// Branches from earlier generations get full length; those of generation
						// floor(age) get length times pos, so at a whole age such as 3.0 they have
						// zero length.
						if (child.Value.Generation < Math.Floor(age))
						{
							model = new Cylinder(r, child.Value.Length, 8);
						}
						else
						{
							model = new Cylinder(r, child.Value.Length * pos, 8);
						}
						
						// Turns the cylinder to the branch direction, then moves it to the
						// branch's start position.
						Matrix4 cylinderMatrix = child.Value.GetRotationMatrix() * Matrix4.CreateTranslation(child.Value.Position);
						
						model.SetAbsoluteTransform(cylinderMatrix);
						
						this.renderer.AddIndexedVertices(model.GetVertices(), model.GetIndices());
						
						c++;
						
						alreadyAdded.Add(child);
						toAdd.Add(child);
					}
				}
			}
			statNumCyl.Text = c.ToString();
			statNumVert.Text = renderer.GetVertexCount().ToString();
			// Uploads the collected geometry before drawing it.
			renderer.Update();
			renderer.Render();
		}
		void LoadFile(string filename)
		{
			// Cleared first so that after a failed load allProductions stays null and saving
			// writes nothing.
			allProductions = null;
			Stream file = null;
			try
			{
				XmlSerializer xmls = new XmlSerializer(typeof(List<Production>));
				file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None);
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are refused and no external resolver is set, so the XML cannot pull in
				// outside entities.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				allProductions = (List<Production>)xmls.Deserialize(XmlReader.Create(file, settings));
				CreateLSystemFromRuleBuilder(allProductions);
				// Expands the system again and sets the generation slider range to match the new
				// generation count.
				bCalcSystem_Click(null, null);
			}
			catch (IOException)
			{
				MessageBox.Show("Nie można uzyskać dostępu do pliku " + filename, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
				bNewFile_Click(null, null);
			}
			catch (InvalidOperationException se)
			{
				Program.Log("błąd deserializacji");
				Program.Log(se.Message);
			}
			catch (InvalidDataException ide)
			{
				// Rules without an axiom are kept for the editor, and the last tree stays.
				Program.Log(ide.Message);
			}
			finally
			{
				if (null != file)
					file.Close();
			}

			ogl.Invalidate();
		}
		/// <summary>
		/// Reads up to three lines in order: iteration count, pan X, pan Y. A missing or unparsable
		/// line keeps the current value; an iteration count outside 1–20 makes NumericUpDown throw.
		/// </summary>
		void LoadSettings()
		{
			if (!File.Exists("settings.txt"))
				return;
			StreamReader sr = new StreamReader("settings.txt");
			int iter;
			if (int.TryParse(sr.ReadLine(), out iter))
			{
				numIterations.Value = iter;
			}
			float worldx;
			if (float.TryParse(sr.ReadLine(), out worldx))
			{
				worldPan.X = worldx;
			}
			float worldy;
			if (float.TryParse(sr.ReadLine(), out worldy))
			{
				worldPan.Y = worldy;
			}
			sr.Close();
		}

		#region Metody OpenGL

		void ogl_Load(object sender, EventArgs e)
		{
			font = new Font("Consolas", 11f);
			g = CreateGraphics();
			// Runs before the renderer exists; it only builds the rule set and invalidates the
			// view.
			this.bNewFile_Click(null, null);
			allCylinders = new Dictionary<int, Cylinder>();
			cs = new CoordSystem(1f);
			renderer = new BufferedRenderer();
			this.renderer.LoadTexture(Resources.bark);
			ogl.MakeCurrent();
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			GL.Enable(EnableCap.DepthTest);
			GL.Enable(EnableCap.Texture2D);
			GL.Enable(EnableCap.CullFace);
			GL.ClearColor(Color.Gray);
			GL.Enable(EnableCap.Lighting);
			GL.Enable(EnableCap.Light0);
			// A w component of 0 makes Light0 a directional light along (1, 1, 1).
			GL.Light(LightName.Light0, LightParameter.Position, new float[] { 1, 1, 1, 0 });
			GL.Light(LightName.Light0, LightParameter.Ambient, new float[] { 0.1f, 0.1f, 0.1f, 1 });
			GL.Light(LightName.Light0, LightParameter.Diffuse, Vector4.One);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, Vector4.One);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, Vector4.One);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, Vector4.Zero);
			// The start file is expanded with the current numIterations, before LoadSettings
			// changes it, and is looked up relative to the working directory.
			LoadFile("drzewko3d.lsys");
			LoadSettings();
		}
		void ogl_MouseDown(object sender, MouseEventArgs e)
		{
			lockGL = false;
			lastMousePos = new Vector2(e.Location.X, e.Location.Y);
		}
		/// <summary>
		/// A left drag rotates and a middle drag pans, 100 pixels per radian or per world unit;
		/// other buttons only update lastMousePos.
		/// </summary>
		void ogl_MouseMove(object sender, MouseEventArgs e)
		{
			if (!lockGL)
			{
				if (e.Button != MouseButtons.None)
				{
					Vector2 diff = new Vector2(e.Location.X, e.Location.Y) - lastMousePos;
					if (diff.Length > 0)
					{
						if (e.Button == MouseButtons.Left)
						{
							worldRotation += new Vector2(diff.X / 100, diff.Y / 100);
						}
						else if (e.Button == MouseButtons.Middle)
						{
							worldPan += new Vector2(diff.X / 100, diff.Y / 100);
						}
						ogl.Invalidate();
					}
					lastMousePos = new Vector2(e.Location.X, e.Location.Y);
				}
			}
		}
		void ogl_Paint(object sender, PaintEventArgs e)
		{
			GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
			
			// Yaw about Y by -X, then pitch about X by Y; both the camera offset and the pan axes
			// are turned by this rotation.
			Quaternion rotation = Quaternion.FromAxisAngle(Vector3.UnitY, -worldRotation.X) * Quaternion.FromAxisAngle(Vector3.UnitX, worldRotation.Y);
			// Pan is applied along the rotated axes, so it follows the screen's up and right
			// rather than the world's.
			Vector3 worldPanRotated = Vector3.Transform(Vector3.UnitY, rotation) * worldPan.Y + Vector3.Transform(Vector3.UnitX, rotation) * worldPan.X;
			Vector3 cameraPosition = new Vector3(0, 0, -cameraDist);
			cameraPosition = Vector3.Transform(cameraPosition, rotation);
			
			GL.MatrixMode(MatrixMode.Modelview);
			// The camera sits cameraDist away from the pan point and always looks at it, so
			// rotation orbits that point.
			Matrix4 cameraLook = Matrix4.LookAt(cameraPosition + worldPanRotated, worldPanRotated, Vector3.UnitY);
			GL.LoadMatrix(ref cameraLook);
			
			this.cs.Draw();
			this.DrawTree();
			
			ogl.SwapBuffers();
		}
		void ogl_Resize(object sender, EventArgs e)
		{
			lockGL = true;
			GL.Viewport(0, 0, ogl.Width, ogl.Height);
			
			// 45° field of view with near plane 1 and far plane 640; geometry beyond 640 units is
			// clipped.
			Matrix4 persMat = Matrix4.CreatePerspectiveFieldOfView((float)Math.PI / 4.0f, ogl.AspectRatio, 1, 640);
			GL.MatrixMode(MatrixMode.Projection);
			GL.LoadMatrix(ref persMat);
			GL.MatrixMode(MatrixMode.Modelview);
			ogl.Refresh();
		}
		#endregion

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Delta divided by its absolute value is ±1, so each wheel step scales the distance by
			// 0.9 forward or 1.1 back; the distance is kept at 1 or more.
			cameraDist *= 1 - (float)e.Delta / Math.Abs(e.Delta) / 10;
			cameraDist = Math.Max(cameraDist, 1f);
			ogl.Invalidate();
		}
		void sliAge_Scroll(object sender, EventArgs e)
		{
			ogl.Invalidate();
			// E.g. age 500 with 5 generations gives floor(500 / 1001 * 5) = 2.
			sliGeneration.Value = (int)Math.Floor((((float)sliAge.Value / 1001) * ols.Generations.Length));
		}
		void sliAge_ValueChanged(object sender, EventArgs e)
		{
			labAge.Text = "Wiek: " + sliAge.Value;
		}
		void sliGeneration_Scroll(object sender, EventArgs e)
		{
			ogl.Invalidate();
			// Integer arithmetic, e.g. generation 2 of 5 gives 1000 * 3 / 5 = 600.
			sliAge.Value = sliAge.Maximum * (sliGeneration.Value + 1) / ols.Generations.Length;
		}
		void sliGeneration_ValueChanged(object sender, EventArgs e)
		{
			labGeneration.Text = "Generacja: " + sliGeneration.Value;
		}
		void ogl_MouseUp(object sender, MouseEventArgs e)
		{
			this.lockGL = true;
		}
		void bExport_Click(object sender, EventArgs e)
		{
			lockGL = true;
			SaveFileDialog d = new SaveFileDialog();
			d.Filter = "Collada (*.dae)|*.dae";
			DialogResult r = d.ShowDialog();
			if (r != System.Windows.Forms.DialogResult.Cancel)
			{
				// The texture is written next to the exported file under a fixed name.
				string picPath = Directory.GetParent(d.FileName).FullName + @"\bark.jpg";
				ColladaExporter.Export(d.FileName, renderer.GetVertexBuffer(), renderer.GetIndexBuffer(), picPath);
				
				#region Saving image to file without using Resources.resx
				
				Assembly assembly = Assembly.GetExecutingAssembly();
				
				// Copies the embedded bark image in chunks of 8192 bytes until Read returns 0.
				Stream input = assembly.GetManifestResourceStream("TreeMaker.Resources.bark.jpg");
				Stream output = System.IO.File.Create(picPath);
				
				byte[] buffer = new byte[8192];
				int bufferLength;
				
				while ((bufferLength = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					output.Write(buffer, 0, bufferLength);
				}
				output.Close();
				input.Close();
				
				#endregion
			}
		}
		void bCalcSystem_Click(object sender, EventArgs e)
		{
			// Reinitialize comes before Calculate so the expansion starts again from the axiom.
			ols.Reinitialize();
			ols.Calculate((int)numIterations.Value);
			tree = ols.GetTree();
			sliAge.Value = sliAge.Maximum;
			// The generation slider runs from 0 to the last generation index, e.g. 0–4 for 5
			// generations.
			sliGeneration.Maximum = ols.Generations.Length - 1;
			sliGeneration.Value = sliGeneration.Maximum;
			ogl.Invalidate();
		}
		void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Writes the same three lines in the order LoadSettings reads them.
			StreamWriter sw = new StreamWriter("settings.txt");
			sw.WriteLine(numIterations.Value);
			sw.WriteLine(worldPan.X);
			sw.WriteLine(worldPan.Y);
			sw.Close();
		}

		/******** Inicjalizacja kontrolek ************/

		public MainForm()
		{
			// The GL handlers are hooked after InitializeComponent because ogl exists only from
			// then on. The animation timer is created here so that DrawTree can read its Status.
			InitializeComponent();
			this.ogl.Load += new EventHandler(ogl_Load);
			this.ogl.Paint += new PaintEventHandler(ogl_Paint);
			this.ogl.Resize += new EventHandler(ogl_Resize);
			this.ogl.MouseMove += new MouseEventHandler(ogl_MouseMove);
			this.ogl.MouseDown += new MouseEventHandler(ogl_MouseDown);
			animation = new AnimationTimer();
			animation.TimerTick += new System.Timers.ElapsedEventHandler(animation_TimerTick);
		}
	}
}
