using OpenTK;

namespace TreeMaker
{
    /// <summary>
    /// The window's settings, kept in settings.xml between runs
    /// </summary>
    public class SettingsClass
    {
        /// <summary>
        /// Older branches get thicker, between RadMin and RadMax
        /// </summary>
        public bool AutoRad { get; set; }
        public float RadMin { get; set; }
        public float RadMax { get; set; }
        public int CylSides { get; set; }
        /// <summary>
        /// Shows each branch's generation and the graph button
        /// </summary>
        public bool ShowDebug { get; set; }
        public Vector2 ViewPan { get; set; }
        public Vector2 ViewRotation { get; set; }
        public float ViewZoom { get; set; }
        public int Iterations { get; set; }

        public SettingsClass()
        {
            AutoRad = true;
            RadMin = 0.01f;
            RadMax = 0.2f;
            CylSides = 8;
            ViewPan = new Vector2(-1, 3);
            ViewZoom = 10;
            Iterations = 4;
        }
    }
}
