using System;
using System.Collections.Generic;
using Frame3D;
using NodeModels;
using LoadVectors;
using MatrixModels;
using MatrixMath;
using Solution;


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
                    
        public Matrix LocalStiffness;
        public Matrix GlobalStiffness2;
        internal StiffnessMatrix StiffnessMatrix;
        internal SolutionBuffers LoadTransform;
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
        }

        #endregion

        internal override void ComputeStiffness(bool doParallel)
        {
        }

        internal void BuildGeometry()
        {
        }

        internal override void Assemble()
        {
        }

        internal override void ComputeMass(bool doParallel)
        {
        }

        internal override void ApplyLoads()
        {
        }

        internal override void ComputeDamping(bool doParallel)
        {
        }

        internal void UpdateTransform()
        {
        }

        internal override void Reset()
        {
        }

        internal override void ComputeForces(bool doParallel)
        {
        }

        private void AddMass(out StiffnessMatrix removeMass)
        {
            removeMass = null;
        }

        internal void Release()
        {
        }

        public void GetT0DisplacementLoad(double xOrig, int i, ref double ux, ref double uy, ref double uz, ref double rx, ref double ry, ref double rz)
        {
        }

        public void ComputeDisplacements(double xOrig, int i, ref double ux, ref double uy, ref double uz, ref double rx, ref double ry, ref double rz)
        {
        }
    }
}
