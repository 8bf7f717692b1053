using OpenTK;
using OpenTK.Graphics;

namespace TreeGen.Visualization {
	/// <summary>
	/// A GL view that asks for 4x multisampling, so branch edges are smoothed.
	/// </summary>
	class MultisampledGLControl : GLControl {
		public MultisampledGLControl()
			: base(new GraphicsMode(32, 24, 0, 4)) {
		}
	}
}
