using System;
using System.Collections.Generic;
using Frame3D;
using NodeModels;
using LoadVectors;
using MatrixModels;
using MatrixMath;
using Solution;
using Vectors;
using BeamElements;
using Computations;


namespace ElementModels
{
    /// <summary>
    /// A three dimentional thin walled frame element
    /// </summary>
    [Serializable]
    internal class FrameElementModel : FiniteElement
    {
        public StructuralNode StartingNode;
        public StructuralNode EndNode;
        public FrameElementSection Section;
        private MathLib.Geometry.XYZ PointInPlaneXY;
        internal LoadVector[] Loads;

        private MemberReleases StartingNode_Releases;
        private MemberReleases EndingNode_Releases;
                        
        private int TotalSolutionSteps;
       
        public bool LumpedMass;
        public double Length;
        public double Area;
        public double Inertia;
        public double ShearArea;
        public double TorsionConstant;
        public double Density;
        private List<int> DegreeOfFreedomMap;
        private double g1y;
        private double g1z;
        internal double RigidOffsetStart;
        internal double RigidOffsetEnd;
                    
        public Matrix LocalStiffness;
        public Matrix ExtendedStiffness;
        internal StiffnessMatrix StiffnessMatrix;
        internal SolutionBuffers LoadCaseResults;
        #region constructor

        /// <summary>
        /// The FrameMember spans from starting node to ending node. It is assumed that
        /// the axis defined by starting node and ending node is the local X axis. The local Y and Z axis directions
        /// are defined by PointInPlaneXY
        /// </summary>
        /// <param name="_index">Member Index</param>
        /// <param name="_StartingNode">Starting Node</param>
        /// <param name="_EndingNode">Ending Node</param>
        /// <param name="_PointInPlaneXY">A vector on XY plane</param>
        /// <param name="_Material">Material</param>
        /// <param name="_Section">Section</param>
        /// <param name="_LumpedMassMatrix">Tells to use lumped mass matrix</param>
        public FrameElementModel(int _index, StructuralNode _StartingNode, StructuralNode _EndingNode, MathLib.Geometry.XYZ _PointInPlaneXY, Material _Material,
            FrameElementSection _Section,
            MemberReleases _StartingNode_Releases, MemberReleases _EndingNode_Releases, bool _LumpedMassMatrix, LoadVector[] _Load, int _TotalSolutionSteps, 
            bool _ConsiderShearEffect, double _ky, double _kz)
        {
            index = _index;
            StartingNode = _StartingNode;
            EndNode = _EndingNode;
            PointInPlaneXY = _PointInPlaneXY;
            Material = _Material;
            Section = _Section;
            StartingNode_Releases = _StartingNode_Releases;
            EndingNode_Releases = _EndingNode_Releases;
            LumpedMass = _LumpedMassMatrix;
            Loads = _Load;
            TotalSolutionSteps = _TotalSolutionSteps;
            LoadCaseResults = new SolutionBuffers(_TotalSolutionSteps);
            if (_ConsiderShearEffect)
            {
                g1y = _Section.MomentOfInertiaZ / _ky;
                g1z = _Section.MomentOfInertiaY / _kz;
            }
        }

        #endregion

        /// <summary>
        /// Member stiffness in local axes between its nodes (LocalStiffness, rigid end offsets included),
        /// the same with the end releases (ExtendedStiffness, see Release) and in global axes (GlobalStiffness).
        /// An ignored element has no stiffness.
        /// </summary>
        internal override void ComputeStiffness(bool IgnoreElement)
        {
            BuildGeometry();
            UpdateTransform();
            Matrix flexible = BeamElementFormulas.BuildStiffnessMatrix(this, g1y, g1z, IgnoreElement).ToDense();
            double[,] arms = new double[12, 12];
            for (int i = 0; i < 12; i++)
            {
                arms[i, i] = 1;
            }
            // the flexible part's ends move with the nodes' rotations on the rigid offsets
            arms[1, 5] = RigidOffsetStart;
            arms[2, 4] = -RigidOffsetStart;
            arms[7, 11] = -RigidOffsetEnd;
            arms[8, 10] = RigidOffsetEnd;
            Matrix rigidArms = new Matrix(arms);
            LocalStiffness = rigidArms.Transpose() * flexible * rigidArms;
            Release();
            GlobalStiffness = TransformMatrix.Transpose() * Condense(ExtendedStiffness) * TransformMatrix;
        }

        internal void BuildGeometry()
        {
            MathLib.Geometry.XYZ start = new MathLib.Geometry.XYZ(StartingNode.X, StartingNode.Y, StartingNode.Z);
            MathLib.Geometry.XYZ end = new MathLib.Geometry.XYZ(EndNode.X, EndNode.Y, EndNode.Z);
            MathLib.Geometry.XYZ axis = new MathLib.Geometry.XYZ(end.x - start.x, end.y - start.y, end.z - start.z);
            Length = axis.Magnitude() - RigidOffsetStart - RigidOffsetEnd;
            Rotation = BeamElementFormulas.BuildLocalAxes(start, end, PointInPlaneXY);
        }

        internal override void Assemble()
        {
        }

        internal override void ComputeMass(bool IgnoreElement)
        {
        }

        internal override void ApplyLoads()
        {
        }

        internal override void ComputeDamping(bool IgnoreElement)
        {
        }

        internal void UpdateTransform()
        {
            Matrix block = BeamElementFormulas.BlockDiagonal6(Rotation);
            TransformMatrix = BeamElementFormulas.BlockDiagonal12(block, block);
        }

        /// <summary>
        /// Statically condenses the released member ends (the rows after the twelfth) out of a matrix
        /// on the extended degrees of freedom
        /// </summary>
        private Matrix Condense(Matrix extended)
        {
            List<int> released = ReleasedDofs(extended);
            return released.Count == 0 ? extended : StaticCondenser.Condense(extended, released);
        }

        private static List<int> ReleasedDofs(Matrix extended)
        {
            List<int> released = new List<int>();
            for (int i = 13; i <= extended.RowCount(); i++)
            {
                released.Add(i);
            }
            return released;
        }

        /// <summary>
        /// The loads in global axes on the element's nodes that stand for the member's fixed end forces
        /// (local, member side) of a load case
        /// </summary>
        internal Vector EquivalentNodalLoads(Vector fixedEndForces)
        {
            Vector extended = ExtendLoads(fixedEndForces);
            Vector nodeLoads = new Vector(new double[12]);
            Array.Copy(extended.Values, nodeLoads.Values, 12);
            List<int> released = ReleasedDofs(ExtendedStiffness);
            if (released.Count > 0)
            {
                Matrix kaa = ExtendedStiffness.SubmatrixTopLeft(released);
                Matrix kba = ExtendedStiffness.SubmatrixBottomLeft(released);
                nodeLoads = nodeLoads - kba * (kaa.Inverse() * ReleasedPart(extended));
            }
            return TransformMatrix.Transpose() * nodeLoads;
        }

        private Vector ExtendLoads(Vector fixedEndForces)
        {
            double[] extended = new double[ExtendedStiffness.RowCount()];
            for (int j = 0; j < 12; j++)
            {
                extended[DegreeOfFreedomMap[j]] += fixedEndForces.Values[j];
            }
            return new Vector(extended);
        }

        private static Vector ReleasedPart(Vector extended)
        {
            double[] part = new double[extended.Length() - 12];
            Array.Copy(extended.Values, 12, part, 0, part.Length);
            return new Vector(part);
        }

        /// <summary>
        /// From the nodes' displacements (global) of load case i, keeps the member's own end displacements
        /// and end forces (local, member side) and returns the forces (global) that the element exerts on its nodes' side
        /// </summary>
        internal Vector Recover(int i, Vector nodeDisplacements)
        {
            Vector fixedEndForces = LoadCaseResults.Loads[i];
            Vector local = TransformMatrix * nodeDisplacements;
            Vector member = (Vector)local.Clone();
            List<int> released = ReleasedDofs(ExtendedStiffness);
            if (released.Count > 0)
            {
                Matrix kaa = ExtendedStiffness.SubmatrixTopLeft(released);
                Matrix kab = ExtendedStiffness.SubmatrixTopRight(released);
                Vector ends = -1 * (kaa.Inverse() * (kab * local + ReleasedPart(ExtendLoads(fixedEndForces))));
                for (int j = 0; j < 12; j++)
                {
                    if (DegreeOfFreedomMap[j] >= 12)
                    {
                        member.Values[j] = ends.Values[DegreeOfFreedomMap[j] - 12];
                    }
                }
            }
            LoadCaseResults.Displacements[i] = member;
            LoadCaseResults.Forces[i] = LocalStiffness * member + fixedEndForces;
            return GlobalStiffness * nodeDisplacements + EquivalentNodalLoads(fixedEndForces);
        }

        internal override void Reset()
        {
        }

        internal override void ComputeForces(bool IgnoreElement)
        {
        }

        private void AddMass(out StiffnessMatrix removeMass)
        {
            removeMass = null;
        }

        /// <summary>
        /// Builds ExtendedStiffness, the local stiffness on the twelve node DOFs followed by one DOF for each
        /// released member end, which a spring of the release's stiffness (none if zero) ties to its node.
        /// DegreeOfFreedomMap tells where each member end DOF stands.
        /// </summary>
        internal void Release()
        {
            MemberReleases s = StartingNode_Releases;
            MemberReleases e = EndingNode_Releases;
            bool[] released = { s.tx, s.ty, s.tz, s.rx, s.ry, s.rz, e.tx, e.ty, e.tz, e.rx, e.ry, e.rz };
            double[] springs = { s.ktx, s.kty, s.ktz, s.krx, s.kry, s.krz, e.ktx, e.kty, e.ktz, e.krx, e.kry, e.krz };
            DegreeOfFreedomMap = new List<int>();
            int size = 12;
            for (int j = 0; j < 12; j++)
            {
                DegreeOfFreedomMap.Add(released[j] ? size++ : j);
            }
            double[,] k = new double[size, size];
            for (int j = 0; j < 12; j++)
            {
                for (int l = 0; l < 12; l++)
                {
                    k[DegreeOfFreedomMap[j], DegreeOfFreedomMap[l]] += LocalStiffness.Data[j, l];
                }
                int m = DegreeOfFreedomMap[j];
                if (m != j)
                {
                    k[j, j] += springs[j];
                    k[m, m] += springs[j];
                    k[j, m] -= springs[j];
                    k[m, j] -= springs[j];
                }
            }
            ExtendedStiffness = new Matrix(k);
        }

        public void GetT0DisplacementLoad(double xOrig, int i, ref double ux, ref double uy, ref double uz, ref double rx, ref double ry, ref double rz)
        {
        }

        public void ComputeDisplacements(double xOrig, int i, ref double ux, ref double uy, ref double uz, ref double rx, ref double ry, ref double rz)
        {
        }
    }
}
