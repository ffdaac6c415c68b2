/*
 * Builds one load vector per mode for a response spectrum analysis in the chosen direction.
 * ComputeSpectrumResponse takes each mode shape from a column of Transformation and multiplies
 * Mass by that shape. It scales the product by the mode's factor from ShapeFactors and by
 * GetMultFactor of the mode's SpectrumSa value, and keeps the result only on the DOFs listed for
 * the direction.
 */
using System.Collections.Generic;
using Frame3D;
using MatrixModels;
using MatrixMath;
using Vectors;

namespace SpectrumAnalysis
{
    /// <summary>
    /// A class for performing response spectrum analysis.
    /// </summary>
    internal class SpectrumResponse
    {
        public StiffnessMatrix Stiffness;
        public StiffnessMatrix Mass;
        public Vector SpectrumSa;
        public Matrix Transformation;
        public int n;
        public double DampingRatio;
        public Vector ModalWeights;
        public Vector ModalResponses;

        public ResponseSpectrumDirection Direction;

        /// <summary>
        /// 1-based DOF numbers for each direction, each within Stiffness.Size.
        /// </summary>
        public List<int> XDofs;
        public List<int> YDofs;
        public List<int> ZDofs;

        private int m;

        /// <summary>
        /// Rows 0, 1 and 2 hold each mode's factor for UX, UY and the third direction; column i - 1
        /// belongs to mode i.
        /// </summary>
        public double[,] ShapeFactors;

        public SpectrumResponse(ResponseSpectrumDirection _direction)
        {
            Direction = _direction;
            XDofs = new List<int>();
            YDofs = new List<int>();
            ZDofs = new List<int>();
        }

        /// <summary>
        /// Acceleration Mode, response, that makes 
        /// the structure move in certain directions
        /// such as UX, UY, UZ
        /// </summary>
        /// <returns></returns>
        public Vector[] ComputeSpectrumResponse()
        {
            // One vector is made for each column of Transformation, so SpectrumSa and ShapeFactors
            // need at least that many entries.
            m = Transformation.ColumnCount();

            Vector[] res = new Vector[m];

            for (int i = 1; i <= m; i++)
            {
                Vector ModeNappedUpon = Transformation.GetColumn(i - 1);

                // EM is 1, so pr is the shape factor itself.
                double EM = 1;
                double pr;
                // UX and UY pick rows 0 and 1; any other direction uses row 2 here and ZDofs
                // below.
                if (Direction == ResponseSpectrumDirection.UX)
                {
                    pr = ShapeFactors[0, i - 1] / EM;
                }
                else if (Direction == ResponseSpectrumDirection.UY)
                {
                    pr = ShapeFactors[1, i - 1] / EM;
                }
                else
                {
                    pr = ShapeFactors[2, i - 1] / EM;
                }

                // pr * Mass goes through StiffnessMatrix's scalar operator, so pr = 0 gives a zero
                // diagonal matrix before the product with the mode.
                Vector reVectorIThMode = pr * Mass * ModeNappedUpon;
                // Entries of DOFs outside the direction's list stay zero.
                Vector MDisp = new Vector(new double[Stiffness.Size]);

                double MultFact = GetMultFactor(SpectrumSa.Values[i - 1]);
                if (Direction == ResponseSpectrumDirection.UX)
                {
                    foreach (int j in XDofs)
                    {
                        MDisp.Values[j - 1] = reVectorIThMode.Values[j - 1] * MultFact;
                    }
                }
                else if (Direction == ResponseSpectrumDirection.UY)
                {
                    foreach (int j in YDofs)
                    {
                        MDisp.Values[j - 1] = reVectorIThMode.Values[j - 1] * MultFact;
                    }
                }
                else
                {
                    foreach (int j in ZDofs)
                    {
                        MDisp.Values[j - 1] = reVectorIThMode.Values[j - 1] * MultFact;
                    }
                }

                res[i - 1] = MDisp;
            }

            return res;
        }

        private double GetMultFactor(double Sa)
        {
            return 0;
        }
    }
}
