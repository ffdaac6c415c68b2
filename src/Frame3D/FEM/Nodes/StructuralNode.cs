/*
 * Holds one node of the structural model: its index, its global coordinates, a restraint flag for
 * each translation and rotation, and many per-node scalar and array quantities. Frame members read
 * X, Y and Z to build their axis and length, so the coordinates must be set before a member
 * computes its stiffness. The constructor sizes the result and reaction arrays to the number of
 * solution steps, and equality goes by Index alone.
 */
using System;
using Boundaries;
using Dynamics;
using Vectors;

namespace NodeModels
{
    /// <summary>
    /// A node of the structural model
    /// </summary>
    internal class StructuralNode : IComparable<StructuralNode>
    {
        /// <summary>
        /// Two nodes with the same Index compare equal whatever their coordinates, so each node in
        /// a model needs its own Index.
        /// </summary>
        public int Index;
        /// <summary>
        /// A member's axis runs from its starting node's X, Y, Z to its end node's, so two
        /// coincident nodes give a zero-length axis.
        /// </summary>
        public double X;
        public double Y;
        public double Z;
        public bool RestrainX;
        public bool RestrainY;
        public bool RestrainZ;
        public bool RestrainRotX;
        public bool RestrainRotY;
        public bool RestrainRotZ;
        public double Mass;
        public double AdditionalMass;
        public double Damping;
        public double Stiffness;
        public double Displacement;
        public double Velocity;
        public double Acceleration;
        public double Force;
        public double Moment;
        public double Weight;
        public double Temperature;
        public double Rotation;
        public double Pressure;
        public double Load;
        public double Elevation;
        public double Tolerance;
        public double Period;
        public double Ratio;
        public double[] DisplacementHistory;
        public double[] ModeShapes;
        public double[] Frequencies;
        public double[] Eigenvectors;
        public double[] ResponseHistory;
        public double[] Participation;
        private int totalSolutionSteps;
        public BoundaryRegion DampingModel;
        public double Inertia;
        public double Compliance;
        public int[] Connectivity;
        internal TimeHistoryData DofMap;
        internal Vector[] ResultVectors;
        internal Vector[] ReactionVectors;

        internal StructuralNode(int _index, double _x, double _y, double _z, int _TotalSolutionSteps)
        {
            Index = _index;
            X = _x;
            Y = _y;
            Z = _z;
            totalSolutionSteps = _TotalSolutionSteps;
            // Both arrays get one slot per solution step, each null until a result is stored; with
            // zero steps they are empty and any indexing throws.
            ResultVectors = new Vector[_TotalSolutionSteps];
            ReactionVectors = new Vector[_TotalSolutionSteps];
        }

        public override bool Equals(object obj)
        {
            return obj is StructuralNode && ((StructuralNode)obj).Index == Index;
        }

        internal bool IsDofActive(int dof)
        {
            return true;
        }

        int IComparable<StructuralNode>.CompareTo(StructuralNode other)
        {
            return 0;
        }
    }
}
