/*
 * Holds an L-system, made of an axiom plus ordered productions, rewrites its sentence a set number
 * of times and turns the result into a branch tree. Calculate replaces the current sentence with a
 * new one on each pass. GetTree then reads that sentence like a turtle, keeping position, heading,
 * scale and generation in a working BranchData and saving or restoring it on Push and Pop.
 * Reinitialize goes back to the axiom, so GetTree reflects all Calculate calls made since the last
 * reset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using OpenTK;
using TreeGen.Simulation;

namespace TreeMaker.Simulation
{
    class ObjLSystem
    {
        private LSentence axiom;
        /// <summary>
        /// Productions are checked in list order, and the first one that matches wins.
        /// </summary>
        private List<Production> productions;

        /// <summary>
        /// Actual L-type sentence
        /// </summary>
        private LSentence sentence;

        /// <summary>
        /// For benchmark
        /// </summary>
        private Stopwatch stopwatch;

        /// <summary>
        /// Highest generation reached by any branch in the last GetTree call; it is reset to 0 when
        /// that call starts.
        /// </summary>
        public int MaxAge { get; private set; }           

        public ObjLSystem(LSentence axiom, List<Production> productions)
        {
            sentence = axiom;
            this.axiom = axiom;
            this.productions = productions;
            stopwatch = new Stopwatch();
        }

        /// <summary>
        /// Each pass builds a fresh sentence from the old one, so symbols produced in a pass are
        /// not rewritten until the next pass. A Var symbol matches a Var production by name,
        /// ignoring case, and any other symbol matches a production with the same role whatever its
        /// parameters. With only Forward -&gt; Forward Push Angle Forward Pop Forward, a
        /// one-Forward axiom has 3 Forwards after one pass and 9 after two.
        /// </summary>
        public void Calculate(int times)
        {
            Trace.Write("Obliczanie L-Systemu... ");
            stopwatch.Restart();

            for (int i = 0; i < times; i++)
            {
                LSentence newSentence = new LSentence();
                for (int j = 0; j < sentence.Count; j++)
                {
                    // This is the default when no production matches: a copy of the symbol itself
                    // is carried over.
                    var replace = (LSentence) sentence[j].Clone();
            
                    foreach (var production in productions)
                    {
                        if(sentence[j].Role == LSymbol.Roles.Var && production.LeftSide.Role == LSymbol.Roles.Var)
                        {
                            if ((production.LeftSide as LSymVar).Name.ToLower() == (sentence[j] as LSymVar).Name.ToLower())
                            {
                                replace = production.RightSide.Clone();
                                break;
                            }
                        }
                        else
                        {
                            if (sentence[j].Role == production.LeftSide.Role)
                            {
                                replace = production.RightSide.Clone();
                                break;
                            }
                        }
                    }
                    newSentence.AddRange(replace);
                }
                sentence = newSentence;
            }

            Trace.WriteLine(stopwatch.ElapsedMilliseconds + "ms");
        }

        /// <summary>
        /// Returns null when the sentence holds no Forward symbol. Num counts Forwards in sentence
        /// order starting at 0. A Pop with no earlier matching Push throws from Stack.Pop.
        /// </summary>
        public Tree<BranchData> GetTree()
        {
            Trace.Write("Generowanie drzewa... ");
            stopwatch.Restart();
            MaxAge = 0;

            Stack<TreeElement<BranchData>> elementStack = new Stack<TreeElement<BranchData>>();
            Stack<BranchData> dataStack = new Stack<BranchData>();
            int num = 0;
            BranchData lastBranchData = new BranchData(); // Default data
            lastBranchData.Length = 0;
            lastBranchData.Generation = 0;
            // This is the working turtle state, starting at identity rotation and scale 1. Push
            // and Pop save and restore copies of it.
            BranchData tempBranchData = new BranchData();
            tempBranchData.RotationQuat = Quaternion.Identity;
            tempBranchData.Length = 0;
            tempBranchData.Scale = 1;
            TreeElement<BranchData> lastElement = null;
            Tree<BranchData> tree = null;

            for (int i = 0; i < sentence.Count; i++)
            {                
                switch (sentence[i].Role)
                {
                    case LSymbol.Roles.Push:
                        // Push stores the element that new branches should hang under, plus a copy
                        // of the turtle state. Turns, scaling and moves made inside the bracket
                        // are then undone at the matching Pop.
                        elementStack.Push(lastElement);
                        dataStack.Push(tempBranchData.Clone());
                        break;
                    case LSymbol.Roles.Pop:
                        lastElement = elementStack.Pop();
                        tempBranchData = dataStack.Pop();
                        break;
                    case LSymbol.Roles.Angle:
                        var v = (sentence[i] as LSymAngle).Angle;
                        // The Angle symbol's Y is yaw, X is pitch and Z is roll, all in degrees.
                        // Multiplying on the right turns relative to the current heading rather
                        // than the world axes.
                        tempBranchData.RotationQuat *= QuaternionFromYawPitchRoll(DegToRad(v.Y.Value),
                            DegToRad(v.X.Value), DegToRad(v.Z.Value));
                        break;
                    case LSymbol.Roles.Scale:
                        // Scale is a percentage applied on top of earlier ones. Scale 50 followed
                        // by Forward 10 gives a branch of length 5, and a second 50 makes the next
                        // Forward 10 only 2.5.
                        tempBranchData.Scale *= (sentence[i] as LSymScale).Scale.Value / 100f;
                        break;
                    case LSymbol.Roles.Forward:
                        // Generation counts the Forwards along the current path, and a Pop
                        // restores the value saved at its Push.
                        tempBranchData.Generation += 1;
                        
                        BranchData branchData = new BranchData();
                        branchData.Position = tempBranchData.Position;
                        branchData.RotationQuat = tempBranchData.RotationQuat;
                        branchData.Generation = tempBranchData.Generation;
                        var len = (sentence[i] as LSymForward).Length;
                        float fLen = len.Value * tempBranchData.Scale;
                        branchData.Length = fLen;
                        branchData.Scale = tempBranchData.Scale;
                        branchData.Num = num++;
                        branchData.Id = sentence[i].Id;

                        if (MaxAge < branchData.Generation)
                            MaxAge = branchData.Generation;

                        TreeElement<BranchData> newElement = new TreeElement<BranchData>(branchData);
                        if (tree == null)
                        {
                            tree = new Tree<BranchData>(newElement);
                            // The root's generation is forced to 0 and the working value is reset
                            // too, so the root's first child gets generation 1.
                            newElement.Value.Generation = 0;
                            tempBranchData.Generation = 0;
                            lastElement = newElement;
                        }
                        else
                        {
                            // After a Pop back to before the first branch there is no last
                            // element, and the branch hangs under the root.
                            (lastElement ?? tree).Children.Add(newElement);
                            lastElement = newElement;
                        }

                        // Moves the turtle to the branch tip by rotating the unit Y vector, scaled
                        // by the length, with the current heading. With identity rotation and
                        // length 10 the position rises by (0, 10, 0).
                        tempBranchData.Position += Vector3.Transform(Vector3.UnitY * fLen, tempBranchData.RotationQuat);
                        break;
                }
            }

            Trace.WriteLine(stopwatch.ElapsedMilliseconds + "ms");
            return tree;
        }

        public void Reinitialize()
        {
            // Only the current sentence reference changes, and Calculate always assigns new
            // sentences instead of editing the axiom.
            sentence = axiom;
        }

        public LSentence Sentence
        {
            get
            {
                return sentence;
            }
        }

        public override string ToString()
        {
            string res = "";
            // Every symbol is followed by ", ", including the last, and an empty sentence gives an
            // empty string.
            foreach (var sym in sentence)
            {
                res += sym.ToString() + ", ";
            }
            return res;
        }

        float DegToRad(float deg)
        {
            // Multiplies by pi / 180, so 90 degrees gives about 1.5708.
            return 0.017453292f * deg;
        }

        /// <summary>
        /// Builds the rotation from half-angle sines and cosines: yaw turns about Y, pitch about X
        /// and roll about Z. Yaw = pi with zero pitch and roll gives X = 0, Y = 1, Z = 0, W = 0, a
        /// half turn about Y.
        /// </summary>
        public static Quaternion QuaternionFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            var retVal = new Quaternion();
            float rollOver2 = roll * 0.5f;
            float sinRollOver2 = (float)Math.Sin(rollOver2);
            float cosRollOver2 = (float)Math.Cos(rollOver2);
            float pitchOver2 = pitch * 0.5f;
            float sinPitchOver2 = (float)Math.Sin(pitchOver2);
            float cosPitchOver2 = (float)Math.Cos(pitchOver2);
            float yawOver2 = yaw * 0.5f;
            float sinYawOver2 = (float)Math.Sin(yawOver2);
            float cosYawOver2 = (float)Math.Cos(yawOver2);
            retVal.X = cosYawOver2 * sinPitchOver2 * cosRollOver2 + sinYawOver2 * cosPitchOver2 * sinRollOver2;
            retVal.Y = sinYawOver2 * cosPitchOver2 * cosRollOver2 - cosYawOver2 * sinPitchOver2 * sinRollOver2;
            retVal.Z = cosYawOver2 * cosPitchOver2 * sinRollOver2 - sinYawOver2 * sinPitchOver2 * cosRollOver2;
            retVal.W = cosYawOver2 * cosPitchOver2 * cosRollOver2 + sinYawOver2 * sinPitchOver2 * sinRollOver2;
            return retVal;
        }
    }
}
