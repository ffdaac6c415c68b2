using System.Linq;
using XYZ = MathLib.Geometry.XYZ;
namespace Frame3D {
    abstract public class FiniteElement {
        internal string Label;
        internal string Group;
        public int index;
        internal int StartOffset;
        internal int EndOffset;
        public System.Collections.ArrayList Nodes;
        public Material Material;
        internal bool Ignored = false;
        internal MatrixMath.Matrix TransformMatrix;
        internal MatrixModels.StiffnessMatrix MassMatrix;
        internal MatrixMath.Matrix GlobalStiffness;
        internal MatrixModels.StiffnessMatrix Displacements;
        internal MatrixMath.Matrix Rotation;
        internal Vectors.Vector[] Segments;
        internal abstract void ComputeStiffness(bool IgnoreElement);
        internal abstract void Assemble();
        internal abstract void ComputeMass(bool IgnoreElement);
        internal abstract void ApplyLoads();
        internal abstract void ComputeDamping(bool IgnoreElement);
        internal abstract void Reset();
        internal abstract void ComputeForces(bool IgnoreElement);
        protected FiniteElement() {
        }
        
        /// <summary>
        /// Each type here installs and then loads the native library once, before its first use;
        /// the loader needs the installed file.
        /// </summary>
        static FiniteElement() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class FrameElementSection {
        public string Name;
        public double Area = 0.0;
        public double Height = 0.0;
        public double TorsionalConstant = 0.0;
        public double MomentOfInertiaY = 0.0;
        public double MomentOfInertiaZ = 0.0;
        public FrameElementSection() {
        }
        
        static FrameElementSection() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class FrameSuperElement : FiniteElement {
        public SuperNode StartingNode;
        public SuperNode EndingNode;
        public FrameElementSection Section;
        public XYZ PointInPlaneXY;
        public System.Collections.Generic.List<LinearLoadCaseForSuperFrameElement> LinearLoadCasesList;
        public MemberReleases StartingNode_Releases;
        public MemberReleases EndingNode_Releases;
        internal MemberType Type;
        public bool ConsiderShearEffect;
        public double ShearStiffnessY;
        public double ShearStiffnessZ;
        internal double Torsion = 0.0;
        public double RigidOffsetStartDx = 0.0;
        public double RigidOffsetEndDx = 0.0;
        public bool CompressionOnlyMember = false;
        internal System.Collections.Generic.List<double> Stations = null;
        internal System.Collections.Generic.List<ElementModels.FrameElementModel> AnalysisElements = null;
        internal System.Collections.Generic.List<NamedItems.NamedItem> LoadCaseNames = null;
        public FrameSuperElement(int _index, SuperNode _StartingNode, SuperNode _EndingNode, XYZ _PointInPlaneXY, Material _Material, FrameElementSection _Section, MemberReleases _StartingNode_Releases, MemberReleases _EndingNode_Releases, bool _ConsiderShearEffect, double _ky, double _kz) {
            index = _index;
            StartingNode = _StartingNode;
            EndingNode = _EndingNode;
            PointInPlaneXY = _PointInPlaneXY;
            Material = _Material;
            Section = _Section;
            StartingNode_Releases = _StartingNode_Releases;
            EndingNode_Releases = _EndingNode_Releases;
            ConsiderShearEffect = _ConsiderShearEffect;
            ShearStiffnessY = _ky;
            ShearStiffnessZ = _kz;
            LinearLoadCasesList = new System.Collections.Generic.List<LinearLoadCaseForSuperFrameElement>();
        }
        
        static FrameSuperElement() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        /// <summary>
        /// Node to node, rigid offsets included; relative load positions scale by this length.
        /// </summary>
        public double Length() {
            return new XYZ(EndingNode.x - StartingNode.x, EndingNode.y - StartingNode.y, EndingNode.z - StartingNode.z).Magnitude();
        }
        private int FindSegmentIndex(double location, ref double localLocation) {
            return 0;
        }
        private int FindLoadCaseIndex(string name) {
            // Returns -1 until PrepareElements shares the model's case names, and for a name not
            // among them.
            return LoadCaseNames == null ? -1 : LoadCaseNames.IndexOf(new NamedItems.NamedItem(name));
        }
        public double[] GetDisplacementsForLoadCase(double Loc, string LoadCaseName) {
            // An unknown case gives six zeros. Only entries 0-5 (the start node's) of the stored
            // displacements and forces are read; the rest of the member follows from them and the
            // case's loads.
            int i = FindLoadCaseIndex(LoadCaseName);
            if (i < 0) {
                return new double[6];
            }
            Solution.SolutionBuffers results = AnalysisElements[0].LoadCaseResults;
            return DisplacementsAt(Loc, results.Displacements[i].Values, results.Forces[i].Values, LoadCaseName);
        }
        /// <summary>
        /// comb must be a LoadCombination; each of its cases is evaluated at the same Loc.
        /// </summary>
        public void GetDisplacementsForLoadCombination(double Loc, object comb, out double[] MinValues, out double[] MaxValues) {
            ((LoadCombination)comb).Evaluate(name => GetDisplacementsForLoadCase(Loc, name), out MinValues, out MaxValues);
        }
        public double[] GetInternalForcesForLoadCase(double Loc, string LoadCaseName) {
            int i = FindLoadCaseIndex(LoadCaseName);
            if (i < 0) {
                return new double[6];
            }
            // Forces at Loc follow from the start forces and the case's loads before Loc.
            return ForcesAt(Loc, AnalysisElements[0].LoadCaseResults.Forces[i].Values, LoadCaseName);
        }
        public void GetInternalForcesForLoadCombination(double Loc, object comb, out double[] MinValues, out double[] MaxValues) {
            ((LoadCombination)comb).Evaluate(name => GetInternalForcesForLoadCase(Loc, name), out MinValues, out MaxValues);
        }
        internal override void ComputeStiffness(bool IgnoreElement) {
            AnalysisElements[0].ComputeStiffness(IgnoreElement);
        }
        internal override void Assemble() {
        }
        internal override void ComputeMass(bool IgnoreElement) {
        }
        // Stations: where the member's loads and rigid offsets begin or end. Then the fixed end forces
        // (local, member side) of each load case; none for a member taken out.
        internal override void ApplyLoads() {
            // Stations must be set before the fixed end forces are computed, because those
            // integrate between stations.
            double length = Length();
            // 0, the two offset ends and the length are always stations, so no integration
            // interval straddles a rigid offset. Duplicates are kept; they only give empty
            // intervals.
            Stations = new System.Collections.Generic.List<double> { 0, RigidOffsetStartDx, length - RigidOffsetEndDx, length };
            foreach (LinearLoadCaseForSuperFrameElement c in LinearLoadCasesList) {
                foreach (System.Collections.Generic.List<SuperPointLoad> loads in new[] { c.PointLoad.VerticalPointLoadsY, c.PointLoad.VerticalPointLoadsZ, c.PointLoad.PointMomentsAboutX, c.PointLoad.PointMomentsAboutY, c.PointLoad.PointMomentsAboutZ }) {
                    foreach (SuperPointLoad load in loads) {
                        Stations.Add(load.Position * Scale(load.LoadDefinition));
                    }
                }
                foreach (SuperUniformLoad load in c.UniformLoad.VerticalUniformLoadsY.Concat(c.UniformLoad.VerticalUniformLoadsZ)) {
                    Stations.Add(load.StartPosition * Scale(load.LoadDefinition));
                    Stations.Add(load.EndPosition * Scale(load.LoadDefinition));
                }
            }
            // DisplacementsAt integrates from one station to the next and skips any pair that is
            // not ascending, so the list must be sorted.
            Stations.Sort();
            ElementModels.FrameElementModel segment = AnalysisElements[0];
            // Loads[i] follows LoadCaseNames order; a case with no loads on this member still gets
            // its entry.
            for (int i = 0; i < LoadCaseNames.Count; i++) {
                segment.LoadCaseResults.Loads[i] = Ignored ? new Vectors.Vector(new double[12]) : FixedEndForces(LoadCaseNames[i].Name);
            }
        }
        // The member fixed at its start carries the loads as a cantilever; the end is then brought back
        // to its place by the member's own stiffness.
        private Vectors.Vector FixedEndForces(string name) {
            double length = Length();
            // With zero start forces, r is the loads' effect at the end. start moves it to the
            // start so that ForcesAt(length, start) is zero and the end is free. Example: a load
            // of 10 in Y at 2 on a member 5 long gives r1 = -10, r5 = 30 and start5 = 30 + 5·(-10)
            // = -20.
            double[] r = ForcesAt(length, new double[6], name);
            double[] start = { r[0], r[1], r[2], r[3], r[4] - length * r[2], r[5] + length * r[1] };
            // Free end displacements with the start held fixed (zero u0).
            double[] end = DisplacementsAt(length, new double[6], start, name);
            double[] forces = new double[12];
            MatrixMath.Matrix k = AnalysisElements[0].LocalStiffness;
            // Start forces less the end columns of the local stiffness times those displacements
            // give the forces that hold both ends fixed. The end rows get only the stiffness part.
            for (int a = 0; a < 12; a++) {
                forces[a] = a < 6 ? start[a] : 0;
                for (int b = 0; b < 6; b++) {
                    forces[a] -= k.Data[a, b + 6] * end[b];
                }
            }
            return new Vectors.Vector(forces);
        }
        private double Scale(LoadDefinitionFromStartingNode definition) {
            // Relative positions are fractions of Length(); absolute ones are used as given.
            return definition == LoadDefinitionFromStartingNode.Relatively ? Length() : 1;
        }
        // Three point Gauss rule on [a, b]: exact for the polynomials of a member's piecewise linear loads
        private static void Gauss(double a, double b, System.Action<double, double> add) {
            // Points lie at the middle and at ±√0.6 of the half width. Weights 5/9, 8/9 and 5/9 of
            // the half width sum to b - a. Example, [0, 2]: points 0.225, 1 and 1.775.
            double half = (b - a) / 2, middle = (a + b) / 2, offset = half * System.Math.Sqrt(0.6);
            add(middle - offset, half * 5 / 9);
            add(middle, half * 8 / 9);
            add(middle + offset, half * 5 / 9);
        }
        // N, Vy, Vz, T, My, Mz at x: what the part beyond x exerts on the part before it, which takes the
        // start forces (f0, from the starting node) and the loads of the case before x.
        private double[] ForcesAt(double x, double[] f0, string name) {
            // Start moments are carried to x by the start shears. Every case with this name adds.
            double[] r = { f0[0], f0[1], f0[2], f0[3], f0[4] + x * f0[2], f0[5] - x * f0[1] };
            foreach (LinearLoadCaseForSuperFrameElement c in LinearLoadCasesList) {
                if (c.name != name) {
                    continue;
                }
                // Y loads bend about z with arm +1, and Z loads bend about y with arm -1. Point
                // moments add straight to their own component (arm 0).
                AddPointLoads(r, x, c.PointLoad.VerticalPointLoadsY, 1, 5, 1);
                AddPointLoads(r, x, c.PointLoad.VerticalPointLoadsZ, 2, 4, -1);
                AddPointLoads(r, x, c.PointLoad.PointMomentsAboutX, 3, 3, 0);
                AddPointLoads(r, x, c.PointLoad.PointMomentsAboutY, 4, 4, 0);
                AddPointLoads(r, x, c.PointLoad.PointMomentsAboutZ, 5, 5, 0);
                AddUniformLoads(r, x, c.UniformLoad.VerticalUniformLoadsY, 1, 5, 1);
                AddUniformLoads(r, x, c.UniformLoad.VerticalUniformLoadsZ, 2, 4, -1);
                // UniformLoadX counts as constant per unit length from 0 to x, rigid offsets
                // included.
                r[0] += c.UniformLoad.UniformLoadX * x;
            }
            for (int k = 0; k < 6; k++) {
                r[k] = -r[k];
            }
            return r;
        }
        private void AddPointLoads(double[] r, double x, System.Collections.Generic.List<SuperPointLoad> loads, int component, int moment, double arm) {
            foreach (SuperPointLoad load in loads) {
                double position = load.Position * Scale(load.LoadDefinition);
                // Strictly before x: a load exactly at x, such as one at the end when x is the
                // length, is not counted.
                if (position < x) {
                    r[component] += load.Magnitude;
                    r[moment] += arm * (position - x) * load.Magnitude;
                }
            }
        }
        private void AddUniformLoads(double[] r, double x, System.Collections.Generic.List<SuperUniformLoad> loads, int component, int moment, double arm) {
            foreach (SuperUniformLoad load in loads) {
                double scale = Scale(load.LoadDefinition);
                // Only the part of the load from its start up to x counts. A load starting at or
                // after x, or ending before it starts, adds nothing.
                double a = load.StartPosition * scale;
                double b = System.Math.Min(x, load.EndPosition * scale);
                if (a < b) {
                    Gauss(a, b, (t, w) => {
                        // EvaluateAt takes the position in the load's own units, so t is divided
                        // back by scale.
                        double q = w * load.EvaluateAt(t / scale);
                        r[component] += q;
                        r[moment] += arm * (t - x) * q;
                    });
                }
            }
        }
        // ux, uy, uz, rx, ry, rz at x from the start displacements (u0) and forces (f0), by integrating
        // the strains of the flexible part: axial and thermal, torsion, bending, and shear where considered.
        private double[] DisplacementsAt(double x, double[] u0, double[] f0, string name) {
            double E = Material.ElasticModulus, G = Material.ShearModulus, A = Section.Area;
            double dT = 0, gradient = 0;
            foreach (LinearLoadCaseForSuperFrameElement c in LinearLoadCasesList) {
                if (c.name == name) {
                    dT += c.UniformLoad.TemperatureChange;
                    gradient += c.UniformLoad.TemperatureGradient;
                }
            }
            // A zero gradient skips the division, so a section with Height 0 gives no NaN.
            double thermalCurvature = gradient == 0 ? 0 : Material.ThermalExpansion * gradient / Section.Height;
            // Shear flexibility is 1/(G·k·A), applied only when shear is considered.
            double shearY = ConsiderShearEffect ? 1 / (G * ShearStiffnessY * A) : 0;
            double shearZ = ConsiderShearEffect ? 1 / (G * ShearStiffnessZ * A) : 0;
            double[] u = new double[6];
            // b is clipped to x. The interval midpoint decides whether it is rigid or flexible,
            // which holds because the offset ends are stations. Rigid intervals add no strain.
            for (int k = 0; k + 1 < Stations.Count; k++) {
                double a = Stations[k], b = System.Math.Min(Stations[k + 1], x);
                if (b <= a || (a + b) / 2 < RigidOffsetStartDx || (a + b) / 2 > Length() - RigidOffsetEndDx) {
                    continue;
                }
                Gauss(a, b, (s, w) => {
                    double[] f = ForcesAt(s, f0, name);
                    double curvatureY = f[4] / (E * Section.MomentOfInertiaY);
                    double curvatureZ = f[5] / (E * Section.MomentOfInertiaZ) - thermalCurvature;
                    u[0] += w * (f[0] / (E * A) + Material.ThermalExpansion * dT);
                    // Curvature at s turns the part from s to x by the lever x - s; uy goes with
                    // rz and uz with -ry, as in the stiffness.
                    u[1] += w * ((x - s) * curvatureZ + f[1] * shearY);
                    u[2] += w * (-(x - s) * curvatureY + f[2] * shearZ);
                    u[3] += w * f[3] / (G * Section.TorsionalConstant);
                    u[4] += w * curvatureY;
                    u[5] += w * curvatureZ;
                });
            }
            // The start rotations move x rigidly: uy gains rz·x and uz loses ry·x.
            return new double[] { u0[0] + u[0], u0[1] + u0[5] * x + u[1], u0[2] - u0[4] * x + u[2], u0[3] + u[3], u0[4] + u[4], u0[5] + u[5] };
        }
        internal override void ComputeDamping(bool IgnoreElement) {
        }
        internal override void Reset() {
        }
        internal override void ComputeForces(bool IgnoreElement) {
        }
    }
    public class FrameSuperElementPointLoad {
        public System.Collections.Generic.List<SuperPointLoad> VerticalPointLoadsY = new System.Collections.Generic.List<SuperPointLoad>();
        public System.Collections.Generic.List<SuperPointLoad> VerticalPointLoadsZ = new System.Collections.Generic.List<SuperPointLoad>();
        public System.Collections.Generic.List<SuperPointLoad> PointMomentsAboutX = new System.Collections.Generic.List<SuperPointLoad>();
        public System.Collections.Generic.List<SuperPointLoad> PointMomentsAboutZ = new System.Collections.Generic.List<SuperPointLoad>();
        public System.Collections.Generic.List<SuperPointLoad> PointMomentsAboutY = new System.Collections.Generic.List<SuperPointLoad>();
        public FrameSuperElementPointLoad() {
        }
        
        static FrameSuperElementPointLoad() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class FrameSuperElementUniformLoad {
        public System.Collections.Generic.List<SuperUniformLoad> VerticalUniformLoadsY = new System.Collections.Generic.List<SuperUniformLoad>();
        public System.Collections.Generic.List<SuperUniformLoad> VerticalUniformLoadsZ = new System.Collections.Generic.List<SuperUniformLoad>();
        public double UniformLoadX = 0.0;
        public double TemperatureGradient = 0.0;
        public double TemperatureChange = 0.0;
        public FrameSuperElementUniformLoad() {
        }
        
        static FrameSuperElementUniformLoad() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class LinearLoadCaseForSuperFrameElement {
        public string name = "";
        public LoadCaseType Type;
        public FrameSuperElementPointLoad PointLoad = null;
        public FrameSuperElementUniformLoad UniformLoad = null;
        public LinearLoadCaseForSuperFrameElement(string _name, LoadCaseType _type) {
            name = _name;
            Type = _type;
            PointLoad = new FrameSuperElementPointLoad();
            UniformLoad = new FrameSuperElementUniformLoad();
        }
        
        static LinearLoadCaseForSuperFrameElement() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        /// <summary>
        /// Cases are equal by name, which List lookups such as Contains and IndexOf use.
        /// </summary>
        public override bool Equals(object obj) {
            return obj is LinearLoadCaseForSuperFrameElement && ((LinearLoadCaseForSuperFrameElement)obj).name == name;
        }
    }
    public class LinearLoadCaseForSuperNode {
        public string name = "";
        public LoadCaseType Type;
        public double Px = 0.0;
        public double Py = 0.0;
        public double Pz = 0.0;
        public double Mx = 0.0;
        public double My = 0.0;
        public double Mz = 0.0;
        public LinearLoadCaseForSuperNode(string _name, LoadCaseType _type) {
            name = _name;
            Type = _type;
        }
        
        static LinearLoadCaseForSuperNode() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public override bool Equals(object obj) {
            return obj is LinearLoadCaseForSuperNode && ((LinearLoadCaseForSuperNode)obj).name == name;
        }
    }
    public class LoadCaseWithFactor {
        public string LoadCaseName;
        public double Factor;
        public LoadCaseWithFactor(string _LoadCaseName, double _Factor) {
            LoadCaseName = _LoadCaseName;
            Factor = _Factor;
        }
        
        static LoadCaseWithFactor() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class LoadCombination {
        public string name;
        public ComboType Type;
        public System.Collections.ArrayList InputLoadCasesOrCombos;
        public LoadCombination(string _name, ComboType _type) {
            name = _name;
            Type = _type;
            InputLoadCasesOrCombos = new System.Collections.ArrayList();
        }
        
        public System.Collections.Generic.List<LoadCaseWithFactor> LoadCases {
            get {
                // Builds a new list on each call, holding only the factored cases. Nested
                // combinations are left out, and changes to the list do not reach
                // InputLoadCasesOrCombos.
                return InputLoadCasesOrCombos.OfType<LoadCaseWithFactor>().ToList();
            }
        }
        // Min and Max of a result (6 values) over the combination's items, from each load case's result
        internal void Evaluate(System.Func<string, double[]> caseResult, out double[] MinValues, out double[] MaxValues) {
            // With no items, both come back as six zeros.
            MinValues = new double[6];
            MaxValues = new double[6];
            bool first = true;
            // Items must be LoadCaseWithFactor or LoadCombination, since anything else throws. A
            // combination must not contain itself, directly or nested, or this recurses without
            // end.
            foreach (object item in InputLoadCasesOrCombos) {
                double[] min, max;
                LoadCaseWithFactor loadCase = item as LoadCaseWithFactor;
                if (loadCase != null) {
                    // A case contributes its factored result as both min and max; a nested
                    // combination brings its own range.
                    min = caseResult(loadCase.LoadCaseName).Select(v => loadCase.Factor * v).ToArray();
                    max = min;
                }
                else {
                    ((LoadCombination)item).Evaluate(caseResult, out min, out max);
                }
                for (int k = 0; k < 6; k++) {
                    // ADD sums mins and maxes separately, e.g. 1.2·10 + 1.6·5 = 20. Other types
                    // take the envelope, with the first item starting it; e.g. 3 and -2 give min
                    // -2 and max 3.
                    if (Type == ComboType.ADD) {
                        MinValues[k] += min[k];
                        MaxValues[k] += max[k];
                    }
                    else {
                        MinValues[k] = first ? min[k] : System.Math.Min(MinValues[k], min[k]);
                        MaxValues[k] = first ? max[k] : System.Math.Max(MaxValues[k], max[k]);
                    }
                }
                first = false;
            }
        }
        static LoadCombination() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class Material {
        public string Name;
        public double ElasticModulus = 0.0;
        public double ShearModulus = 0.0;
        public double ThermalExpansion = 0.0;
        public double Density = 0.0;
        public Material() {
        }
        
        static Material() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class MemberReleases {
        public bool tx = false;
        public bool ty = false;
        public bool tz = false;
        public bool rx = false;
        public bool ry = false;
        public bool rz = false;
        public double ktx = 0.0;
        public double kty = 0.0;
        public double ktz = 0.0;
        public double krx = 0.0;
        public double kry = 0.0;
        public double krz = 0.0;
        public MemberReleases() {
        }
        
        static MemberReleases() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class Model {
        public System.Collections.Generic.List<FiniteElement> InputFiniteElements;
        public System.Collections.Generic.List<SuperNode> InputNodes;
        internal System.Collections.Generic.List<global::Boundaries.BoundaryRegion> Boundaries;
        internal System.Collections.Generic.List<Definitions.LoadCombination2> ElementLoads;
        internal LoadCombination ActiveCombination;
        internal int SolutionStep;
        internal double TimeStep = 0.0;
        private System.Collections.Generic.List<FiniteElement> SubElements;
        private System.Collections.Generic.List<NodeModels.StructuralNode> AnalysisNodes;
        private MatrixModels.StiffnessMatrix SparseStiffness;
        private MatrixModels.StiffnessMatrix SparseMass;
        private MatrixModels.StiffnessMatrix SparseDamping;
        private MatrixModels.StiffnessMatrix SparseFactor;
        private MatrixMath.Matrix ModalMatrix;
        private MatrixMath.Matrix ParticipationMatrix;
        private MatrixMath.Matrix DenseStiffness;
        private MatrixMath.Matrix DenseMass;
        private MatrixMath.Matrix DenseDamping;
        private Vectors.Vector[] LoadVectors;
        private Vectors.Vector InitialDisplacements;
        private Vectors.Vector[] DisplacementVectors;
        private Vectors.Vector[] ForceVectors;
        private Vectors.Vector[] ReactionVectors;
        private Vectors.Vector[] SpringReactionVectors;
        private Vectors.Vector MassVector;
        private System.Collections.Generic.List<int> FreeDofs;
        private int DofCount;
        private int FreeDofCount;
        private int RestrainedDofCount;
        private int[] DofNumbers;
        private System.Collections.Generic.List<NamedItems.NamedItem> LoadCaseNames;
        private int ModeCount = 0;
        private System.Collections.Generic.List<int> ReleasedDofs = null;
        private System.Collections.Generic.List<int> SpringDofs = null;
        private System.Collections.Generic.List<int> SlaveDofs = null;
        private System.Collections.Generic.List<int> MasterDofs = null;
        private int IterationCount = 0;
        internal double[] Weights;
        internal double[,] GlobalMatrix;
        internal double TimeIncrement;
        internal double Frequency;
        internal double DampingRatio;
        internal double[] Periods;
        internal double[] Amplitudes;
        internal double[] Phases;
        internal double Tolerance;
        internal double Threshold;
        internal double Accuracy;
        private System.Collections.Generic.List<SparseIndexing.SparseIndex> SparseIndices;
        public Model() {
            InputFiniteElements = new System.Collections.Generic.List<FiniteElement>();
            InputNodes = new System.Collections.Generic.List<SuperNode>();
        }
        
        static Model() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public void Solve() {
            // Order matters. PrepareNodes makes the case names and analysis nodes the later steps
            // use, and NumberDofs comes before assembly. ClearResults sizes the arrays that
            // AssembleLoads and the solves fill. AssembleStiffness also computes the fixed end
            // forces that AssembleLoads reads.
            PrepareNodes();
            PrepareElements();
            NumberDofs();
            ClearResults();
            AssembleStiffness();
            AssembleLoads();
            for (int i = 0; i < LoadCaseNames.Count; i++) {
                SolveLoadCase(i);
            }
            StoreResults();
        }
        /// <summary>
        /// Only FrameSuperElement entries take part in the solve.
        /// </summary>
        private System.Collections.Generic.IEnumerable<FrameSuperElement> Members {
            get {
                return InputFiniteElements.OfType<FrameSuperElement>();
            }
        }
        // The analysis nodes, and the load case names that the nodes and members use
        private void PrepareNodes() {
            LoadCaseNames = new System.Collections.Generic.List<NamedItems.NamedItem>();
            // Names are kept in order of first appearance, nodes before members, each once. Every
            // per-case array is indexed by this order.
            foreach (string name in InputNodes.SelectMany(n => n.LinearLoadCasesList.Select(c => c.name)).Concat(Members.SelectMany(e => e.LinearLoadCasesList.Select(c => c.name)))) {
                if (!LoadCaseNames.Contains(new NamedItems.NamedItem(name))) {
                    LoadCaseNames.Add(new NamedItems.NamedItem(name));
                }
            }
            AnalysisNodes = new System.Collections.Generic.List<NodeModels.StructuralNode>();
            for (int i = 0; i < InputNodes.Count; i++) {
                SuperNode node = InputNodes[i];
                // The position i in InputNodes, not NodeIndex, goes to the analysis node; DOFs 6·i
                // to 6·i+5 belong to it.
                node.AnalysisNode = new NodeModels.StructuralNode(i, node.x, node.y, node.z, LoadCaseNames.Count);
                node.AnalysisNode.RestrainX = node.dof1constraint;
                node.AnalysisNode.RestrainY = node.dof2constraint;
                node.AnalysisNode.RestrainZ = node.dof3constraint;
                node.AnalysisNode.RestrainRotX = node.dof4constraint;
                node.AnalysisNode.RestrainRotY = node.dof5constraint;
                node.AnalysisNode.RestrainRotZ = node.dof6constraint;
                node.LoadCaseNames = LoadCaseNames;
                AnalysisNodes.Add(node.AnalysisNode);
            }
        }
        private void PrepareElements() {
            foreach (FrameSuperElement member in Members) {
                // One analysis element per member. Both end nodes must be in InputNodes, or they
                // have no analysis node.
                ElementModels.FrameElementModel segment = new ElementModels.FrameElementModel(member.index, member.StartingNode.AnalysisNode, member.EndingNode.AnalysisNode, member.PointInPlaneXY, member.Material, member.Section, member.StartingNode_Releases, member.EndingNode_Releases, false, null, LoadCaseNames.Count, member.ConsiderShearEffect, member.ShearStiffnessY, member.ShearStiffnessZ);
                segment.RigidOffsetStart = member.RigidOffsetStartDx;
                segment.RigidOffsetEnd = member.RigidOffsetEndDx;
                member.AnalysisElements = new System.Collections.Generic.List<ElementModels.FrameElementModel> { segment };
                member.LoadCaseNames = LoadCaseNames;
                // Every solve starts with all members active.
                member.Ignored = false;
            }
        }
        // Free DOFs are numbered in order; restrained ones get -1 and their imposed displacement
        private void NumberDofs() {
            DofCount = 6 * AnalysisNodes.Count;
            DofNumbers = new int[DofCount];
            InitialDisplacements = new Vectors.Vector(new double[DofCount]);
            FreeDofCount = 0;
            RestrainedDofCount = 0;
            for (int n = 0; n < InputNodes.Count; n++) {
                SuperNode node = InputNodes[n];
                bool[] restrained = { node.dof1constraint, node.dof2constraint, node.dof3constraint, node.dof4constraint, node.dof5constraint, node.dof6constraint };
                double[] imposed = { node.init_tx, node.init_ty, node.init_tz, node.init_rx, node.init_ry, node.init_rz };
                for (int d = 0; d < 6; d++) {
                    if (restrained[d]) {
                        // Example: a node 0 restrained in ux and uz only gets -1, 0, -1, 1, 2, 3,
                        // and the next node continues at 4.
                        DofNumbers[6 * n + d] = -1;
                        InitialDisplacements.Values[6 * n + d] = imposed[d];
                        RestrainedDofCount++;
                    }
                    else {
                        DofNumbers[6 * n + d] = FreeDofCount++;
                    }
                }
            }
        }
        private int[] ElementDofs(FrameSuperElement member) {
            int[] dofs = new int[12];
            for (int d = 0; d < 6; d++) {
                // Global DOFs of the two ends, in the member's 0-11 order.
                dofs[d] = 6 * member.StartingNode.AnalysisNode.Index + d;
                dofs[d + 6] = 6 * member.EndingNode.AnalysisNode.Index + d;
            }
            return dofs;
        }
        private static Vectors.Vector Gather(Vectors.Vector values, int[] dofs) {
            return new Vectors.Vector(dofs.Select(d => values.Values[d]).ToArray());
        }
        private double[] NodeSprings(int n) {
            SuperNode node = InputNodes[n];
            return new double[] { node.Kdof1, node.Kdof2, node.Kdof3, node.Kdof4, node.Kdof5, node.Kdof6 };
        }
        private void BuildSparseIndex() {
        }
        // The skyline stiffness of the free DOFs, members and node springs; SparseFactor holds it factorized
        // without the DOFs whose stiffness is negligible (ReleasedDofs), FreeDofs maps a free DOF into it.
        private void AssembleStiffness() {
            SparseStiffness = new MatrixModels.StiffnessMatrix(FreeDofCount);
            foreach (FrameSuperElement member in Members) {
                // ComputeStiffness must come first, because ApplyLoads reads the local stiffness
                // for the fixed end forces. ApplyLoads reruns on each assembly, so those forces
                // follow the current Ignored state.
                member.ComputeStiffness(member.Ignored);
                member.ApplyLoads();
                int[] dofs = ElementDofs(member);
                MatrixMath.Matrix k = member.AnalysisElements[0].GlobalStiffness;
                for (int a = 0; a < 12; a++) {
                    for (int b = 0; b < 12; b++) {
                        int row = DofNumbers[dofs[a]], column = DofNumbers[dofs[b]];
                        // Only free rows and columns in the upper triangle are kept. A pair below
                        // the diagonal is left to its mirror entry, which needs k symmetric.
                        // Restrained columns reach the load side in AssembleLoads, and zero
                        // entries are skipped.
                        if (row >= 0 && row <= column && k.Data[a, b] != 0) {
                            SparseStiffness.SetValue(row, column, SparseStiffness.GetValue(row, column) + k.Data[a, b]);
                        }
                    }
                }
            }
            // Node springs add only on the diagonals of free DOFs; springs at restrained DOFs
            // enter the reactions instead.
            for (int g = 0; g < DofCount; g++) {
                int f = DofNumbers[g];
                if (f >= 0) {
                    SparseStiffness.SetValue(f, f, SparseStiffness.GetValue(f, f) + NodeSprings(g / 6)[g % 6]);
                }
            }
            SparseFactor = Computations.StaticCondenser.AssembleElementStiffness(SparseStiffness, FreeDofCount, out ReleasedDofs);
            SparseFactor.Factorize();
            FreeDofs = new System.Collections.Generic.List<int>();
            for (int f = 0; f < FreeDofCount; f++) {
                // ReleasedDofs holds 1-based numbers. f is dropped when f+1 is listed; otherwise
                // it moves down by the count of released DOFs before it. Example, released {2}:
                // 0→0, 1→-1, 2→1.
                FreeDofs.Add(ReleasedDofs.Contains(f + 1) ? -1 : f - ReleasedDofs.Count(r => r <= f));
            }
        }
        private void AssembleMass() {
        }
        private void AssembleDamping() {
        }
        // LoadVectors: the nodal loads of each case; ForceVectors: those less the members' fixed end forces
        // and what the imposed displacements cause
        private void AssembleLoads() {
            for (int i = 0; i < LoadCaseNames.Count; i++) {
                // Several entries of the same case on one node add up.
                double[] loads = new double[DofCount];
                for (int n = 0; n < InputNodes.Count; n++) {
                    foreach (LinearLoadCaseForSuperNode c in InputNodes[n].LinearLoadCasesList.Where(c => c.name == LoadCaseNames[i].Name)) {
                        double[] p = { c.Px, c.Py, c.Pz, c.Mx, c.My, c.Mz };
                        for (int d = 0; d < 6; d++) {
                            loads[6 * n + d] += p[d];
                        }
                    }
                }
                LoadVectors[i] = new Vectors.Vector(loads);
                double[] forces = (double[])loads.Clone();
                foreach (FrameSuperElement member in Members) {
                    int[] dofs = ElementDofs(member);
                    ElementModels.FrameElementModel segment = member.AnalysisElements[0];
                    // Fixed end forces as nodal loads, plus the forces the imposed displacements
                    // produce through the member's stiffness; both are taken off the applied
                    // loads.
                    Vectors.Vector equivalent = segment.EquivalentNodalLoads(segment.LoadCaseResults.Loads[i]) + segment.GlobalStiffness * Gather(InitialDisplacements, dofs);
                    for (int a = 0; a < 12; a++) {
                        forces[dofs[a]] -= equivalent.Values[a];
                    }
                }
                ForceVectors[i] = new Vectors.Vector(forces);
            }
        }
        private void ApplyBoundaryConditions() {
        }
        // Solves a load case; compression-only members found in tension are taken out (or put back when
        // they shorten) and the case solved again until that set no longer changes.
        private void SolveLoadCase(int loadCaseIndex) {
            SolutionStep = loadCaseIndex;
            // Members taken out by the previous case are put back and the system is rebuilt, so
            // each case starts from the full structure.
            if (Members.Any(e => e.Ignored)) {
                foreach (FrameSuperElement member in Members) {
                    member.Ignored = false;
                }
                AssembleStiffness();
                AssembleLoads();
            }
            bool changed = true;
            // At most 100 passes, in case members keep switching in and out.
            for (IterationCount = 0; changed && IterationCount < 100; IterationCount++) {
                // Only free DOFs that were kept get an equation; released ones are set to zero
                // below.
                double[] rhs = new double[SparseFactor.Size];
                for (int g = 0; g < DofCount; g++) {
                    if (DofNumbers[g] >= 0 && FreeDofs[DofNumbers[g]] >= 0) {
                        rhs[FreeDofs[DofNumbers[g]]] = ForceVectors[loadCaseIndex].Values[g];
                    }
                }
                Vectors.Vector solution = LinearSolvers.MatrixSolver.SolveSparse(SparseFactor, new Vectors.Vector(rhs));
                // Starting from the imposed displacements keeps them at the restrained DOFs.
                double[] u = (double[])InitialDisplacements.Values.Clone();
                for (int g = 0; g < DofCount; g++) {
                    if (DofNumbers[g] >= 0) {
                        u[g] = FreeDofs[DofNumbers[g]] >= 0 ? solution.Values[FreeDofs[DofNumbers[g]]] : 0;
                    }
                }
                DisplacementVectors[loadCaseIndex] = new Vectors.Vector(u);
                // Runs before the check, which reads the members' end forces for this case.
                ComputeReactions();
                changed = false;
                foreach (FrameSuperElement member in Members.Where(e => e.CompressionOnlyMember)) {
                    ElementModels.FrameElementModel segment = member.AnalysisElements[0];
                    Vectors.Vector local = segment.TransformMatrix * Gather(DisplacementVectors[loadCaseIndex], ElementDofs(member));
                    // An active member is in tension when its start axial force is negative. A
                    // member taken out stays out while its end moves further along the local axis
                    // than its start, i.e. while it lengthens.
                    bool tension = member.Ignored ? local.Values[6] > local.Values[0] : segment.LoadCaseResults.Forces[loadCaseIndex].Values[0] < 0;
                    if (tension != member.Ignored) {
                        member.Ignored = tension;
                        changed = true;
                    }
                }
                if (changed) {
                    AssembleStiffness();
                    AssembleLoads();
                }
            }
        }
        private void MapDof(int nodeIndex, int dofIndex, bool isRestrained, bool isSpring, out int freeNumber, out int restrainedNumber) {
            freeNumber = 0;
            restrainedNumber = 0;
        }
        private void GetDofNumber(int dofIndex, bool isRestrained, out int number) {
            number = 0;
        }
        private void ComputeModes() {
        }
        private void ComputeParticipation() {
        }
        // Members' end results for the case being solved, and the reactions at restrained DOFs: what the
        // members take from the node, less its loads and what its springs give
        private void ComputeReactions() {
            Vectors.Vector u = DisplacementVectors[SolutionStep];
            double[] reactions = new double[DofCount];
            foreach (FrameSuperElement member in Members) {
                int[] dofs = ElementDofs(member);
                Vectors.Vector forces = member.AnalysisElements[0].Recover(SolutionStep, Gather(u, dofs));
                for (int a = 0; a < 12; a++) {
                    reactions[dofs[a]] += forces.Values[a];
                }
            }
            for (int g = 0; g < DofCount; g++) {
                // Reactions exist only at restrained DOFs; free ones are zero. Example: members
                // taking 12 and a load of 2, with no spring, give 10.
                reactions[g] = DofNumbers[g] >= 0 ? 0 : reactions[g] - LoadVectors[SolutionStep].Values[g] + NodeSprings(g / 6)[g % 6] * u.Values[g];
            }
            ReactionVectors[SolutionStep] = new Vectors.Vector(reactions);
        }
        private void StoreResults() {
            for (int n = 0; n < AnalysisNodes.Count; n++) {
                int[] dofs = { 6 * n, 6 * n + 1, 6 * n + 2, 6 * n + 3, 6 * n + 4, 6 * n + 5 };
                for (int i = 0; i < LoadCaseNames.Count; i++) {
                    // Node n's results are its slice, 6n to 6n+5, of each case's vectors.
                    AnalysisNodes[n].ResultVectors[i] = Gather(DisplacementVectors[i], dofs);
                    AnalysisNodes[n].ReactionVectors[i] = Gather(ReactionVectors[i], dofs);
                }
            }
        }
        private void RunTimeHistory() {
        }
        private void ComputeStep(int step) {
        }
        private void UpdateStep(int step) {
        }
        private void CheckConvergence(int step) {
        }
        private void StoreStep(int step) {
        }
        private void ClearResults() {
            // Sized by the case count, so this must follow PrepareNodes.
            LoadVectors = new Vectors.Vector[LoadCaseNames.Count];
            ForceVectors = new Vectors.Vector[LoadCaseNames.Count];
            DisplacementVectors = new Vectors.Vector[LoadCaseNames.Count];
            ReactionVectors = new Vectors.Vector[LoadCaseNames.Count];
        }
    }
    public class Properties {
        /// <summary>
        /// Standard gravity, 9.80665 m/s², converts mass to weight.
        /// </summary>
        public static double WeightPerMass = 9.80665;
        public static double DistEpsilon = 1E-11;
        public static double LoadEpsilon = 0.0001;
        public static double MinAbsStiffness = 1E-08;
        public Properties() {}
        
        static Properties() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class ResponseSpectrumFunction {
        public string name;
        public double[] RS_T;
        public double[] RS_A;
        public ResponseSpectrumFunction(string _name) {
            name = _name;
        }
        
        static ResponseSpectrumFunction() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class SuperNode {
        internal int NodeIndex;
        public double x;
        public double y;
        public double z;
        public bool dof1constraint = false;
        public bool dof2constraint = false;
        public bool dof3constraint = false;
        public bool dof4constraint = false;
        public bool dof5constraint = false;
        public bool dof6constraint = false;
        public double init_tx = 0.0;
        public double init_ty = 0.0;
        public double init_tz = 0.0;
        public double init_rx = 0.0;
        public double init_ry = 0.0;
        public double init_rz = 0.0;
        public double Kdof1 = 0.0;
        public double Kdof2 = 0.0;
        public double Kdof3 = 0.0;
        public double Kdof4 = 0.0;
        public double Kdof5 = 0.0;
        public double Kdof6 = 0.0;
        internal double NodalMassX;
        internal double NodalMassY;
        internal double NodalMassZ;
        internal double NodalInertia;
        internal double NodalStiffness;
        internal double NodalDamping;
        public System.Collections.Generic.List<LinearLoadCaseForSuperNode> LinearLoadCasesList;
        internal NodeModels.StructuralNode AnalysisNode = null;
        internal System.Collections.Generic.List<NamedItems.NamedItem> LoadCaseNames = null;
        public SuperNode(int _index, double _x, double _y, double _z) {
            NodeIndex = _index;
            x = _x;
            y = _y;
            z = _z;
            LinearLoadCasesList = new System.Collections.Generic.List<LinearLoadCaseForSuperNode>();
        }
        
        static SuperNode() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        /// <summary>
        /// Nodes are equal by NodeIndex.
        /// </summary>
        public override bool Equals(object obj) {
            return obj is SuperNode && ((SuperNode)obj).NodeIndex == NodeIndex;
        }
        private int FindLoadCaseIndex(string name) {
            return LoadCaseNames == null ? -1 : LoadCaseNames.IndexOf(new NamedItems.NamedItem(name));
        }
        public double[] GetNodalDisplacementsForLoadCase(string LoadCaseName) {
            int i = FindLoadCaseIndex(LoadCaseName);
            // Unknown cases give six zeros. A copy is returned, so callers cannot change the
            // stored result.
            return i < 0 ? new double[6] : (double[])AnalysisNode.ResultVectors[i].Values.Clone();
        }
        public void GetNodalDisplacementsForLoadCombination(object comb, out double[] MinValues, out double[] MaxValues) {
            ((LoadCombination)comb).Evaluate(GetNodalDisplacementsForLoadCase, out MinValues, out MaxValues);
        }
        public double[] GetReactionsForLoadCase(string LoadCaseName) {
            int i = FindLoadCaseIndex(LoadCaseName);
            return i < 0 ? new double[6] : (double[])AnalysisNode.ReactionVectors[i].Values.Clone();
        }
        public void GetReactionsForLoadCombination(object comb, out double[] MinValues, out double[] MaxValues) {
            ((LoadCombination)comb).Evaluate(GetReactionsForLoadCase, out MinValues, out MaxValues);
        }
        public double[] GetSpringReactionsForLoadCase(string LoadCaseName) {
            double[] u = GetNodalDisplacementsForLoadCase(LoadCaseName);
            double[] k = { Kdof1, Kdof2, Kdof3, Kdof4, Kdof5, Kdof6 };
            // Spring force opposes displacement, per DOF: k 1000 and u 0.002 give -2.
            return u.Select((v, d) => -k[d] * v).ToArray();
        }
        public void GetSpringReactionsForLoadCombination(object comb, out double[] MinValues, out double[] MaxValues) {
            ((LoadCombination)comb).Evaluate(GetSpringReactionsForLoadCase, out MinValues, out MaxValues);
        }
    }
}
