using System.Runtime.InteropServices;
using OpenTK;

namespace TreeGen.Visualization {
	/// <summary>
	/// One vertex as the T2fN3fV3f interleaved format reads it: 2 texture, 3 normal and 3 position
	/// floats, 32 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct Vertex {
		public Vector2 TexCoord;
		public Vector3 Normal;
		public Vector3 Position;
	}
}
