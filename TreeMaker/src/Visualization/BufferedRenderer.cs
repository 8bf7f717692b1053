using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using TreeGen.Visualization;

namespace TreeMaker.Visualization
{
    /// <summary>
    /// This graphics utility allows vertex buffers to be DrawnElements
    /// Additionally, it allows text overlays for on-screen updates
    /// </summary>
    class BufferedRenderer
    {
        private List<uint> indices;
        private List<Vertex> vertices;

        private uint[] vboID;

        private Bitmap bmp;
        private Font font;
        public BufferedRenderer()
        {
            indices = new List<uint>();
            vertices = new List<Vertex>();
            vboID = new uint[2];

            // Requires a current GL context. Slot 0 holds vertices and slot 1 holds indices.
            GL.GenBuffers(2, vboID);

            GL.Enable(EnableCap.Blend);
            // Blending lets the transparent parts of the text overlay leave the scene visible.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            bmp = new Bitmap(512, 512);
            font = new Font("Consolas", 11);
        }

        /// <summary>
        /// Delete all vertices
        /// </summary>
        public void Clear()
        {
            indices.Clear();
            vertices.Clear();
        }

        /// <summary>
        /// Add the specified vertices and indices to their respective stacks
        /// Indices are offset by the current vertex count
        /// </summary>
        /// <param name="v">specified vertices of type[struct Vertex]</param>
        /// <param name="i">specified indices of type[uint]</param>
        public void AddIndexedVertices(Vertex[] v, uint[] i)
        {
            for (uint k = 0; k < i.Length; k++)
            {
                // The offset must use the vertex count from before v is appended. For example,
                // with 4 vertices stored, local index 0 becomes 4. The caller's array is changed
                // in place.
                i[k] += (uint)vertices.Count;
            }

            indices.AddRange(i);
            vertices.AddRange(v);
        }

        public void Update()
        {
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, vboID[1]);
            GL.BufferData<uint>(BufferTarget.ElementArrayBuffer,
                new IntPtr(indices.Count * sizeof(uint)),
                indices.ToArray(), BufferUsageHint.DynamicDraw);

            GL.BindBuffer(BufferTarget.ArrayBuffer, vboID[0]);
            // 8 floats, or 32 bytes, per vertex matches T2fN3fV3f (2 texture, 3 normal, 3 position
            // floats). Vertex must have exactly this layout.
            GL.BufferData<Vertex>(BufferTarget.ArrayBuffer,
                new IntPtr(vertices.Count * sizeof(float) * 8),
                vertices.ToArray(), BufferUsageHint.DynamicDraw);
        }

        /// <summary>
        /// Render the vertices and latest text with overlay buffer
        /// </summary>
        public void Render()
        {
            // The zero offset reads from the ArrayBuffer and element buffer that are currently
            // bound, so the bindings made in Update must still be in place.
            GL.InterleavedArrays(InterleavedArrayFormat.T2fN3fV3f, 0, IntPtr.Zero);
            GL.DrawElements(BeginMode.Triangles, indices.Count, DrawElementsType.UnsignedInt, 0);

            DrawTextOverlay();
            // The overlay is cleared after every frame, so text must be drawn again with
            // DrawString before each Render.
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
            }
        }

        /// <summary>
        /// Get the total number of vertices to draw
        /// </summary>
        /// <returns></returns>
        public int GetVertexCount()
        {
            return vertices.Count;
        }

        /// <summary>
        /// Get a copy of the current vertex buffer
        /// </summary>
        /// <returns>an array of Vertex obejcts</returns>
        public Vertex[] GetVertexBuffer()
        {
            return vertices.ToArray();
        }

        /// <summary>
        /// Get a copy of the current index buffer
        /// </summary>
        /// <returns>an unsigned integer array of indices</returns>
        public uint[] GetIndexBuffer()
        {
            return indices.ToArray();
        }

        #region Textures and Overlays

        /// <summary>
        /// Load a texture from the specifed file path
        /// </summary>
        /// <param name="filename">the path to the graphics file</param>
        /// <returns>an integer handle to the GL texture</returns>
        public int LoadTexture(string filename)
        {
            using (Bitmap bmp = new Bitmap(filename))
                return LoadTexture(bmp);
        }
        /// <summary>
        /// Load a texture from a bitmap image
        /// </summary>
        /// <param name="bmp">the bitmap to convert to a GL texture</param>
        /// <returns>an integer handle to the GL texture</returns>
        public int LoadTexture(Bitmap bmp)
        {
            int texture = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, texture);
            BitmapData data = bmp.LockBits(
                new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Format32bppArgb stores its bytes in B, G, R, A order, hence Bgra.
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
            bmp.UnlockBits(data);
            // Mipmaps are needed because the min filter samples them.
            GL.GenerateMipmap(GenerateMipmapTarget.Texture2D);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.LinearMipmapLinear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMinFilter.Linear);
            return texture;
        }

        /// <summary>
        /// Refresh the text overlay bitmap and draw it to the screen
        /// </summary>
        private void DrawTextOverlay()
        {
            BitmapData bitmapData = bmp.LockBits(
                new Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            int[] viewport = new int[4];

            GL.GetInteger(GetPName.Viewport, viewport);

            GL.MatrixMode(MatrixMode.Modelview);
            // Both matrices are pushed here and popped below, so the scene's camera survives the
            // overlay.
            GL.PushMatrix();
            // With identity matrices, (-1, 1) is the top-left corner of the viewport.
            GL.LoadIdentity();

            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();

            // Flips the image vertically, because bitmap rows run top-down while GL pixel rows run
            // bottom-up.
            GL.PixelZoom(1.0f, -1.0f);
            GL.RasterPos2(-1, 1);
            GL.DrawPixels(bitmapData.Width, bitmapData.Height,
                OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                PixelType.UnsignedByte, bitmapData.Scan0);

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();

            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();

            bmp.UnlockBits(bitmapData);
        }

        /// <summary>
        /// Flattens a text string to a bitmap overlay in screen coordinates
        /// </summary>
        /// <param name="s">The string to flatten</param>
        /// <param name="pos">The position to draw the string at</param>
        public void DrawString(string s, Vector2 pos)
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The position is in pixels from the overlay's top-left corner. Text accumulates
                // until the next Render clears it.
                g.DrawString(s, font, Brushes.Yellow, new PointF(pos.X, pos.Y));
            }
        }

        /// <summary>
        /// Draws a string a a 2d position in world coordinates
        /// </summary>
        /// <param name="s">The string to flatten</param>
        /// <param name="pos">The position in the world to draw the string at</param>
        public void DrawString3D(string s, Vector3 pos)
        {
            // get the projection matrix
            Matrix4 projectionMatrix;
            GL.GetFloat(GetPName.ProjectionMatrix, out projectionMatrix);

            // get the model/view matrix
            Matrix4 modelViewMatrix;
            GL.GetFloat(GetPName.ModelviewMatrix, out modelViewMatrix);

            // get the window size
            int[] view = new int[4];
            GL.GetInteger(GetPName.Viewport, view);
            Vector2 window = new Vector2(view[2], view[3]);

            Vector2 screenCoords = Project(pos, projectionMatrix, modelViewMatrix, window);

            DrawString(s,screenCoords);
        }
        public Vector2 Project(Vector3 source, Matrix4 projection, Matrix4 modelView, Vector2 window)
        {
            // OpenTK uses row vectors, so the modelview matrix is multiplied before the
            // projection.
            Matrix4 modelProjection = Matrix4.Mult(modelView, projection);
            Vector3 result = Vector3.Transform(source, modelProjection);
            // Vector3.Transform drops w, so w is computed separately for the perspective divide.
            float w = source.X * modelProjection.M14 + source.Y * modelProjection.M24 + source.Z * modelProjection.M34 + modelProjection.M44;
            result /= w;

            // Maps NDC [-1, 1] to pixels, with Y flipped so that 0 is the top, as in GDI. For
            // example, NDC (0, 0) in an 800x600 viewport gives (400, 300).
            result.X = ((result.X + 1.0f) * .5f) * window.X;
            result.Y = ((-result.Y + 1.0f) * .5f) * window.Y;
            result.Z = 0;

            return new Vector2(result.X, result.Y);
        }

        /// <summary>
        /// Resize the text overlay bitmap
        /// </summary>
        /// <param name="newW">the new width</param>
        /// <param name="newH">the new height</param>
        public void Resize(int newW, int newH)
        {
            // Bitmap rejects a zero width or height. A new bitmap discards any text that has not
            // yet been rendered.
            if (newW * newH == 0) return;
            bmp.Dispose();
            bmp = new Bitmap(newW, newH);
        }

        #endregion
    }
}
