/*
 * Stores one branch's number, generation, scale, position, rotation and length, and builds OpenTK
 * matrices from its rotation and position.
 */
using System;
using OpenTK;
namespace TreeGen.Simulation
{
    class BranchData
    {
        public string Id { get; set; }
        public int Num { get; set; }
        public int Generation { get; set; }
        public float Scale { get; set; }
        public Vector3 Position { get; set; }
        public Quaternion RotationQuat { get; set; }
        public float Length { get; set; }
        public override string ToString()
        {
            return "#" + Num + ": Pos={" +
                Math.Round(Position.X, 2) + ", " +
                Math.Round(Position.Y, 2) + ", " +
                Math.Round(Position.Z, 2) +
                "}, RQ=" + RotationQuat.ToString() + "}, Len=" + Length;
        }
        public Matrix4 GetRotationMatrix()
        {
            return Matrix4.Rotate(RotationQuat);
        }
        public Matrix4 GetTransform()
        {
            // OpenTK multiplies row vectors on the left, so this product rotates a point about the
            // origin first and then moves it to Position.
            return Matrix4.Rotate(RotationQuat) * Matrix4.CreateTranslation(Position);
        }
        public BranchData Clone() {
            // Every property is a string or an OpenTK struct, so this field copy shares no mutable
            // state with the original.
            return (BranchData)MemberwiseClone();
        }
    }
}
