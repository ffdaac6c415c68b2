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
        internal System.Collections.Generic.List<ElementModels.FrameElementModel> PointLoads = null;
        internal System.Collections.Generic.List<NamedItems.NamedItem> SegmentNames = null;
        public FrameSuperElement(int _index, SuperNode _StartingNode, SuperNode _EndingNode, XYZ _PointInPlaneXY, Material _Material, FrameElementSection _Section, MemberReleases _StartingNode_Releases, MemberReleases _EndingNode_Releases, bool _ConsiderShearEffect, double _ky, double _kz) {}
        
        static FrameSuperElement() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public double Length() {
            return ResourceInstaller.DefaultValue;
        }
        private int FindSegmentIndex(double location, ref double localLocation) {
            int result;
            result = 0;
            return result;
        }
        private int FindLoadCombinationIndex(string name) {
            int result;
            result = 0;
            return result;
        }
        public double[] GetDisplacementsForLoadCase(double Loc, string LoadCaseName) {
            double[] result = default(double[]);
            return result;
        }
        public void GetDisplacementsForLoadCombination(double Loc, object comb, out double[] MinValues, out double[] MaxValues) {
            MinValues = default(double[]);
            MaxValues = default(double[]);
        }
        public double[] GetInternalForcesForLoadCase(double Loc, string LoadCaseName) {
            double[] result = default(double[]);
            return result;
        }
        public void GetInternalForcesForLoadCombination(double Loc, object comb, out double[] MinValues, out double[] MaxValues) {
            MinValues = default(double[]);
            MaxValues = default(double[]);
        }
        internal override void ComputeStiffness(bool IgnoreElement) {
        }
        internal override void Assemble() {
        }
        internal override void ComputeMass(bool IgnoreElement) {
        }
        internal override void ApplyLoads() {
        }
        internal override void ComputeDamping(bool IgnoreElement) {
        }
        internal override void Reset() {
        }
        internal override void ComputeForces(bool IgnoreElement) {
        }
    }
    public class FrameSuperElementPointLoad {
        public System.Collections.Generic.List<SuperPointLoad> VerticalPointLoadsY;
        public System.Collections.Generic.List<SuperPointLoad> VerticalPointLoadsZ;
        public System.Collections.Generic.List<SuperPointLoad> PointMomentsAboutX;
        public System.Collections.Generic.List<SuperPointLoad> PointMomentsAboutZ;
        public System.Collections.Generic.List<SuperPointLoad> PointMomentsAboutY;
        public FrameSuperElementPointLoad() {
        }
        
        static FrameSuperElementPointLoad() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class FrameSuperElementUniformLoad {
        public System.Collections.Generic.List<SuperUniformLoad> VerticalUniformLoadsY;
        public System.Collections.Generic.List<SuperUniformLoad> VerticalUniformLoadsZ;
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
        public LinearLoadCaseForSuperFrameElement(string _name, LoadCaseType _type) {}
        
        static LinearLoadCaseForSuperFrameElement() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public override bool Equals(object obj) {
            return true;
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
        public LinearLoadCaseForSuperNode(string _name, LoadCaseType _type) {}
        
        static LinearLoadCaseForSuperNode() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public override bool Equals(object obj) {
            return true;
        }
    }
    public class LoadCaseWithFactor {
        public string LoadCaseName;
        public double Factor;
        public LoadCaseWithFactor(string _LoadCaseName, double _Factor) {}
        
        static LoadCaseWithFactor() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
    public class LoadCombination {
        public string name;
        public ComboType Type;
        public System.Collections.ArrayList InputLoadCasesOrCombos;
        public LoadCombination(string _name, ComboType _type) {}
        
        public System.Collections.Generic.List<LoadCaseWithFactor> LoadCases {
            get {
                return null;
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
        }
        
        static Model() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public void Solve() {
        }
        private void PrepareNodes() {
        }
        private void PrepareElements() {
        }
        private void NumberDofs() {
        }
        private void BuildSparseIndex() {
        }
        private void AssembleStiffness() {
        }
        private void AssembleMass() {
        }
        private void AssembleDamping() {
        }
        private void AssembleLoads() {
        }
        private void ApplyBoundaryConditions() {
        }
        private void SolveLoadCase(int loadCaseIndex) {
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
        private void ComputeReactions() {
        }
        private void StoreResults() {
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
        }
    }
    public class Properties {
        public static double WeightPerMass = 9.80665;
        public static double DistEpsilon = 1E-11;
        public static double LoadEpsilon = 0.0001;
        public static double MinAbsStiffness = 1E-08;
        public Properties() {}
        
        static Properties() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
            WeightPerMass = 9.80665;
            DistEpsilon = 1E-11;
            LoadEpsilon = 0.0001;
            MinAbsStiffness = 1E-08;
        }
    }
    public class ResponseSpectrumFunction {
        public string name;
        public double[] RS_T;
        public double[] RS_A;
        public ResponseSpectrumFunction(string _name) {}
        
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
        internal NodeModels.StructuralNode Constraint = null;
        internal System.Collections.Generic.List<NamedItems.NamedItem> ConnectedSegments = null;
        public SuperNode(int _index, double _x, double _y, double _z) {}
        
        static SuperNode() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public override bool Equals(object obj) {
            return true;
        }
        private int FindLoadCaseIndex(string name) {
            int result;
            result = 0;
            return result;
        }
        public double[] GetNodalDisplacementsForLoadCase(string LoadCaseName) {
            double[] result = default(double[]);
            return result;
        }
        public void GetNodalDisplacementsForLoadCombination(object comb, out double[] MinValues, out double[] MaxValues) {
            MinValues = default(double[]);
            MaxValues = default(double[]);
        }
        public double[] GetReactionsForLoadCase(string LoadCaseName) {
            double[] result = default(double[]);
            return result;
        }
        public void GetReactionsForLoadCombination(object comb, out double[] MinValues, out double[] MaxValues) {
            MinValues = default(double[]);
            MaxValues = default(double[]);
        }
        public double[] GetSpringReactionsForLoadCase(string LoadCaseName) {
            double[] result = default(double[]);
            return result;
        }
        public void GetSpringReactionsForLoadCombination(object comb, out double[] MinValues, out double[] MaxValues) {
            MinValues = default(double[]);
            MaxValues = default(double[]);
        }
    }
}
