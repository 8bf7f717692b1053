/*
 * Holds an L-system: an axiom sentence of symbols and a list of productions. Calculate rewrites
 * the current sentence a given number of times, and Reinitialize returns it to the axiom. GetTree
 * reads the current sentence as turtle commands and builds a tree of branches; it also fills
 * Generations with branch counts per generation, which stays null until GetTree first runs. One
 * Stopwatch times both Calculate and GetTree, and each of them restarts it.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using System.Diagnostics;
using System.Collections;
using System.Linq;
using TreeMaker.Simulation;

namespace TreeGen.Simulation
{
    class ObjLSystem
    {
        private LSentence sentence;
        public LSentence Sentence
        {
            get { return sentence; }
        }
        private LSentence axiom;
        private List<Production> productions;

        public ObjLSystem(LSentence axiom, List<Production> productions)
        {
            // sentence and axiom start as the same object. Calculate never edits a sentence and
            // only assigns new ones, so the axiom is left as it was.
            sentence = axiom;
            this.axiom = axiom;
            this.productions = productions;
            stopwatch = new Stopwatch();
        }

        /// <summary>
        /// Every symbol is followed by ", ", including the last one, and an empty sentence gives
        /// "".
        /// </summary>
        public override string ToString()
        {
            string s = "";
            foreach (LSymbol l in sentence)
                s += l.ToString() + ", ";
            return s;
        }

        private int[] generationCounts;
        public int[] Generations
        {
            get { return generationCounts; }
        }

        /// <summary>
        /// Each pass rewrites every symbol of the old sentence into a new one, so symbols produced
        /// in a pass are rewritten only in the next pass. With F→F[F] and axiom F, where [ and ]
        /// stand for Push and Pop, one pass gives F[F] and two give F[F][F[F]]. If times is 0 or
        /// less, the sentence is unchanged.
        /// </summary>
        public void Calculate(int times)
        {
            Trace.Write("Obliczanie L-Systemu... ");
            stopwatch.Restart();

            for (int i = 0; i < times; i++)
            {
                LSentence ls = new LSentence();

                for (int j = 0; j < sentence.Count; j++)
                {
                    // By default a symbol is replaced by its own clone, so symbols that no
                    // production matches are kept.
                    LSentence replacment = (LSentence)sentence[j].Clone();

                    foreach(Production p in productions)
                    {
                        // Var symbols match only by name, case-insensitive in the current culture,
                        // so "a" matches "A". A symbol of any other role matches a production
                        // whose left side has that role, whatever its values. A mismatch of Var
                        // against a non-Var falls to the else branch, where the roles differ, so
                        // it never matches.
                        if (sentence[j].Role == LSymbol.Roles.Var && p.LeftSide.Role == LSymbol.Roles.Var)
                        {
                            if (((LSymVar)p.LeftSide).Name.Equals(((LSymVar)sentence[j]).Name, StringComparison.CurrentCultureIgnoreCase))
                            {
                                replacment = p.RightSide.Clone();
                                // The first matching production in list order wins, and later ones
                                // are never tried.
                                break;
                            }
                        }
                        else
                        {
                            if (sentence[j].Role == p.LeftSide.Role)
                            {
                                replacment = p.RightSide.Clone();
                                break;
                            }
                        }

                    }

                    ls.AddRange(replacment);
                }

                sentence = ls;
            }

            Trace.WriteLine(stopwatch.ElapsedMilliseconds + "ms");
        }

        public void Reinitialize()
        {
            // Only the sentence is reset; Generations keeps the counts from the last GetTree.
            sentence = axiom;
        }

        private Stopwatch stopwatch;

        public Tree<BranchData> GetTree()
        {
            Trace.Write("Generowanie drzewa... ");
            stopwatch.Restart();

            Dictionary<int, int> generationCounts = new Dictionary<int, int>();

            Stack<TreeElement<BranchData>> stack = new Stack<TreeElement<BranchData>>();
            Stack<BranchData> stackD = new Stack<BranchData>();

            int id = 0;
            // The root is a placeholder with Generation -1 and no length. Each branch that is not
            // inside an earlier branch's chain becomes its child.
            TreeElement<BranchData> cur = new TreeElement<BranchData>(new BranchData() { Length = 0, Generation = -1});
            Tree<BranchData> tree = new Tree<BranchData>(cur);
            BranchData curD = new BranchData() { RotationQuat = Quaternion.Identity, Length = 0, Scale = 1 };

            for (int i = 0; i < sentence.Count; i++)
            {
                switch (sentence[i].Role)
                {
                    case LSymbol.Roles.Push:
                        {
                            // The generation is raised before the state is saved, so the saved
                            // copy carries the inner generation.
                            curD.Generation += 1;
                            stack.Push(cur);
                            stackD.Push(curD.Clone());
                        }
                        break;
                    case LSymbol.Roles.Pop:
                        // Pop restores the element and state saved by the matching Push, then
                        // lowers the generation. Push at generation g followed by Pop leaves
                        // generation g, with the position, rotation and scale from the time of the
                        // Push. A Pop with no Push before it throws from Stack.Pop.
                        cur = stack.Pop();
                        curD = stackD.Pop();
                        curD.Generation -= 1;
                        break;
                    case LSymbol.Roles.Angle:
                         FuzzyVector vec = ((sentence[i] as LSymAngle).Angle);
                        // The new rotation is multiplied on the right, so it turns relative to the
                        // current heading. The Y, X and Z degrees act as yaw, pitch and roll.
                        curD.RotationQuat *= QuaternionFromYawPitchRoll(DegToRad(vec.Y.Value),
                                                                        DegToRad(vec.X.Value),
                                                                        DegToRad(vec.Z.Value));
                        break;
                    case LSymbol.Roles.Scale:
                        // The value is read as a percentage and multiplies earlier scales, so 50
                        // then 50 leave 0.25.
                        curD.Scale *= (sentence[i] as LSymScale).Scale.Value / 100;
                        break;
                    case LSymbol.Roles.Forward:
                        // Position and RotationQuat are OpenTK structs, so brd keeps the
                        // start-of-branch values even after curD moves on.
                        BranchData brd = new BranchData();
                        brd.Position = curD.Position;
                        brd.RotationQuat = curD.RotationQuat;
                        brd.Generation = curD.Generation;
                        float length = ((sentence[i] as LSymForward).Length.Value * curD.Scale);
                        brd.Length = length;
                        brd.Scale = curD.Scale;

                        // Num numbers the Forward symbols from 0 in sentence order.
                        brd.Num = id++;
                        brd.Id = sentence[i].Id;

                        if (!generationCounts.ContainsKey(brd.Generation))
                            generationCounts.Add(brd.Generation, 0);

                        generationCounts[brd.Generation]++;

                        TreeElement<BranchData> te = new TreeElement<BranchData>(brd);
                        // The next Forward chains onto this branch. After a Pop, chaining resumes
                        // from the element saved at the Push.
                        cur.Children.Add(te);
                        cur = te;

                        // The turtle moves to the branch end along its local +Y axis. With the
                        // identity rotation and length 2, it moves by (0, 2, 0).
                        curD.Position += Vector3.Transform(Vector3.UnitY * length, curD.RotationQuat);
                        break;
                }
            }

            // The array has one slot per generation from 0 to the highest one seen. A sentence
            // without Forward gives an empty array.
            this.generationCounts = new int[generationCounts.Count == 0 ? 0 : generationCounts.Keys.Max() + 1];
            // Index i reads key i. A generation with no branch of its own, as the middle one in
            // F [ [ F ] ], counts 0.
            for (int i = 0; i < this.generationCounts.Length; i++)
            {
                generationCounts.TryGetValue(i, out this.generationCounts[i]);
            }

            Trace.WriteLine(stopwatch.ElapsedMilliseconds + "ms");
            return tree;
        }
        
        private float DegToRad(float deg)
        {
            // Multiplying by this factor turns 180 degrees into about 3.1416 radians.
            return 0.017453292f * deg;
        }

        /// <summary>
        /// Uses the half-angle formula, so the result has unit length and all zeros give the
        /// identity (0, 0, 0, 1). Pitch alone θ gives (sin θ/2, 0, 0, cos θ/2), a turn about X. In
        /// the same way, yaw alone turns about Y and roll alone turns about Z.
        /// </summary>
        public static OpenTK.Quaternion QuaternionFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            Quaternion q =new Quaternion();

            float roll2 = roll * 0.5f;
            float fSinRollOver2 = (float)Math.Sin(roll2);
            float fCosRollOver2 = (float)Math.Cos(roll2);
            
            float pitch2 = pitch * 0.5f;
            float fSinPitchOver2 = (float)Math.Sin(pitch2);
            float fCosPitchOver2 = (float)Math.Cos(pitch2);
            
            float yaw2 = yaw * 0.5f;
            float fSinYawOver2 = (float)Math.Sin(yaw2);
            float fCosYawOver2 = (float)Math.Cos(yaw2);
            
            q.X = fCosYawOver2 * fSinPitchOver2 * fCosRollOver2 + fSinYawOver2 * fCosPitchOver2 * fSinRollOver2;
            q.Y = fSinYawOver2 * fCosPitchOver2 * fCosRollOver2 - fCosYawOver2 * fSinPitchOver2 * fSinRollOver2;
            q.Z = fCosYawOver2 * fCosPitchOver2 * fSinRollOver2 - fSinYawOver2 * fSinPitchOver2 * fCosRollOver2;
            q.W = fCosYawOver2 * fCosPitchOver2 * fCosRollOver2 + fSinYawOver2 * fSinPitchOver2 * fSinRollOver2;

            return q;
        }
    }
}
