using System.Drawing;
using TreeMaker.Properties;

namespace TreeMaker.Simulation
{
    /// <summary>
    /// A named L-system variable; it draws nothing and is only rewritten by productions
    /// </summary>
    public class LSymVar : LSymbol
    {
        public string Name { get; set; }

        public LSymVar()
            : base(Roles.Var)
        {
            Name = "A";
        }

        public override Bitmap Image
        {
            get { return DrawLabel(Resources.rect_orange, "Var\n" + Name); }
        }

        public override LSymbol Clone()
        {
            LSymVar sym = new LSymVar();
            sym.Name = Name;
            return sym;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
