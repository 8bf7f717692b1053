/*
 * Builds a mesh of a cylinder with rSegments sides, an open bottom and a pointed cap, as vertex
 * and index arrays for the caller. SetAbsoluteTransform rebuilds the live vertices from an
 * untransformed copy, so transforms replace each other rather than accumulate.
 */
using System;
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace TreeGen.Visualization {
	class Cylinder {
		Vertex[] verts;
		Vertex[] vertsVanilla;
		uint[] indices;
		Matrix4 transform;

		private float r;
		private float h;

		private uint rSegments;

		public float Height {
			get {
				return h;
			}
		}

		public Cylinder(float r, float h, uint rSegments = 8) {
			this.h = h;
			this.r = r;
			this.rSegments = rSegments;

			transform = Matrix4.Identity;

			// Two rings of rSegments + 1 vertices, the last repeating the first so texture u
			// reaches 1 at the seam, plus one cap tip; rSegments 8 gives 9 + 9 + 1 = 19.
			verts = new Vertex[(rSegments + 1) * 2 + 1];

			// Circle
			double stepSize = Math.PI * 2 / rSegments;
			for(int i = 0; i < rSegments + 1; i++) {
				verts[i].Position = new Vector3((float)(r * Math.Sin(stepSize * i)), 0, (float)(r * Math.Cos(stepSize * i)));
				verts[i].Normal = new Vector3(verts[i].Position.X, 0, verts[i].Position.Z);
				verts[i].Normal.Normalize();
			}
			// Copy the bottom to the top
			System.Array.Copy(verts, 0, verts, verts.Length / 2, verts.Length / 2);
			for(int i = verts.Length / 2; i < verts.Length; i++) {
				verts[i].Position.Y = h;
			}

			// Texture
			for(int i = 0; i < verts.Length / 2; i++) {
				float u = i / (float)rSegments;
				verts[i].TexCoord = new Vector2(u, 2);
				verts[i + verts.Length / 2].TexCoord = new Vector2(u, 0);
			}

			// Construct the body of the cylinder
			indices = new uint[6 * (rSegments) + 3 * (rSegments)];
			// Side quad i is two triangles joining bottom vertices i and i + 1 to the top vertices
			// above them, i + rSegments + 1 and i + rSegments + 2.
			for(uint i = 0; i < rSegments; i++) {
				indices[6 * i] = i;
				indices[6 * i + 1] = i + 1;
				indices[6 * i + 2] = i + rSegments + 1;
				indices[6 * i + 3] = i + 1;
				indices[6 * i + 4] = i + rSegments + 2;
				indices[6 * i + 5] = i + rSegments + 1;
			}

			// Construct the top triangular fan
			uint topCenterIndex = (uint)verts.Length - 1;
			verts[topCenterIndex] = new Vertex();
			// Determine the y value of the center of the circle section formed by the last segment. I don't know why, but 
			// moving it up a *little* helps to soften it. Good enough.
			verts[topCenterIndex].Position = new Vector3(0, h + r * 2.5f, 0);
			verts[topCenterIndex].Normal = Vector3.UnitY; // Doesn't matter anyway
			verts[topCenterIndex].TexCoord = new Vector2(0.5f, -1);

			uint indicesIndex = 6 * (rSegments);
			// With 19 vertices the top ring starts at 9, so fan triangle i is (9 + i, 18, 10 + i).
			uint topOffset = (uint)(verts.Length - 1) / 2;
			for(uint i = 0; i < rSegments; i++) {
				indices[indicesIndex + 3 * i] = topOffset + i;
				indices[indicesIndex + 3 * i + 1] = topCenterIndex;
				indices[indicesIndex + 3 * i + 2] = topOffset + i + 1; 
			}

			vertsVanilla = new Vertex[verts.Length];
			Array.Copy(verts, vertsVanilla, verts.Length);
		}

		public Vertex[] GetVertices() {
			return verts;
		}

		public uint[] GetIndices() {
			return indices;
		}

		public void SetAbsoluteTransform(Matrix4 m) {
			transform = m;
			Matrix4 mInv = Matrix4.Invert(m);
			// Not the greatest style
			for(int i = 0; i < verts.Length; i++) {
				verts[i].Position = Vector3.Transform(vertsVanilla[i].Position, m);
				// Normals use the inverse transpose of m, keeping them perpendicular under
				// non-uniform scaling.
				verts[i].Normal = Vector3.TransformNormalInverse(vertsVanilla[i].Normal, mInv);
			}
		}

		/// <summary>
		/// Midpoint of the transformed ends (0,0,0) and (0,h,0), ignoring the cap tip;
		/// untransformed with h 2 it is (0,1,0).
		/// </summary>
		public Vector3 GetCenter() {
			Vector3 top = new Vector3(0, this.h, 0);
			Vector3 bottom = new Vector3(0, 0, 0);

			top = Vector3.Transform(top, transform);
			bottom = Vector3.Transform(bottom, transform);

			Vector3 center = (bottom + top) / 2;

			return center;
		}
	}
}
