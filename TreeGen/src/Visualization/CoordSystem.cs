/*
 * Draws red, green and blue lines along X, Y and Z from the origin, compiled once into an OpenGL
 * display list, so construction needs a current GL context; Draw replays the list under the stored
 * transform.
 */
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace TreeGen.Visualization {
	class CoordSystem {
		int dispList;
		Matrix4 transform = Matrix4.Identity;

		public CoordSystem(float size = 1.0f) {
			dispList = GL.GenLists(1);
			GL.NewList(dispList, ListMode.Compile);
			GL.Disable(EnableCap.Lighting);
			GL.Begin(BeginMode.Lines);
			GL.Color3(Color.Red);
			GL.Vertex3(0, 0, 0);
			GL.Vertex3(size, 0, 0);
			GL.Color3(Color.LimeGreen);
			GL.Vertex3(0, 0, 0);
			GL.Vertex3(0, size, 0);
			GL.Color3(Color.Blue);
			GL.Vertex3(0, 0, 0);
			GL.Vertex3(0, 0, size);
			GL.End();
			// The list leaves lighting enabled afterwards, whatever its state before.
			GL.Enable(EnableCap.Lighting);
			GL.EndList();
		}

		public void SetAbsoluteTransform(Matrix4 m) {
			transform = m;
		}

		public void Draw() {
			GL.PushMatrix();
			GL.MultMatrix(ref transform);
			GL.CallList(dispList);
			GL.PopMatrix();
		}
	}
}
