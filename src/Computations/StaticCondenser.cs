/*
 * Reduces element and structure matrices by removing degrees of freedom. CondenseElementLoads
 * clones an element's skyline stiffness, writes the given factors onto its diagonal, and lets
 * AssembleElementStiffness drop each DOF whose diagonal is below
 * Frame3D.Properties.MinAbsStiffness. It then solves the reduced system and scatters the solution
 * back to twelve entries, scaled by the same factors. Condense and CondenseInertia eliminate a
 * block of DOFs from a dense matrix by the Schur complement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Frame3D;
using ElementModels;
using MatrixModels;
using MatrixMath;
using Vectors;
using LinearSolvers;

namespace Computations
{
    /// <summary>
    /// Represets some operations for combining combination 
    /// </summary>
    internal class StaticCondenser
    {
        internal static void CondenseStiffness(double UX0, double UY0, double UZ0, double RX0, bool UX, bool UY, bool UZ, bool RX, double CoefSc, ref double UX1, ref double UY1, ref double UZ1, ref double RX1)
        {
        }

        internal static void CalculateRotations(FrameSuperElement SEl, double x, ref double rx, ref double ry, ref double rz)
        {
        }

        internal static double ComputeFactor(FrameSuperElement SEl, double val, double P1, double P15)
        {
            return default(double);
        }

        internal static double ComputeStress(double P1, double P2, double P3, double P4, double P5, double P6, double P7, double P8)
        {
            return default(double);
        }

        internal static double ComputeStress(double P1, double P2, double P3, double P4, double P5, double P6, double P7, double P8, double P9)
        {
            return default(double);
        }

        internal static double ComputeDrift(double P1, double P2, double P3, double P4, double P5, double P6, double P7)
        {
            return default(double);
        }

        internal static double ComputeResultant(double P1, double P2, double P3, double P4, double P5, double P6, double P7, double P8)
        {
            return default(double);
        }

        /// <summary>
        /// Used in calculating response spectrum results
        /// </summary>
        internal static void CombineResponses(ComboType type, List<double> rs, out double rsComboPower, out double sign)
        {
            rsComboPower = default(double);
            sign = 1;
        }

        /// <summary>
        /// Combines modes
        /// </summary>
        internal static void CombineModal(ModeComboType type, List<double> rs, double[] omegaI, double EigenVal, out double val, out double sign)
        {
            val = 0;
            sign = 1;
        }

        /// <summary>
        /// Solves the element loads on the degrees of freedom that keep stiffness
        /// and scales the result by the given factors
        /// </summary>
        internal static Vector CondenseElementLoads(FrameElementModel element, double[] loads, double[] factors)
        {
            // Cloned because SetValue below overwrites diagonal entries; the clone gets its own
            // lists, so the element's matrix keeps its values.
            StiffnessMatrix k = (StiffnessMatrix)element.StiffnessMatrix.Clone();
            // Each of the twelve diagonals is replaced, not increased, by its factor, so factors
            // needs at least twelve entries; a factor whose magnitude is below MinAbsStiffness
            // makes that DOF drop out in AssembleElementStiffness.
            for (int i = 1; i <= 12; i++)
            {
                k.SetValue(i - 1, i - 1, factors[i - 1]);
            }

            List<int> removedDofs;
            StiffnessMatrix reduced = AssembleElementStiffness(k, 12, out removedDofs);

            double[] reducedLoads = new double[12 - removedDofs.Count];
            // shift counts the removed DOFs met so far, which packs the kept loads together; with
            // only DOF 3 removed, load 4 goes to reducedLoads[2] and load 12 to reducedLoads[10].
            int shift = 0;
            for (int i = 1; i <= 12; i++)
            {
                if (removedDofs.Contains(i))
                {
                    shift++;
                }
                else
                {
                    reducedLoads[i - shift - 1] = loads[i - 1];
                }
            }

            // Factorize overwrites reduced with its L D L^T factors in place before the solve.
            reduced.Factorize();
            Vector reducedResult = MatrixSolver.SolveSparse(reduced, new Vector(reducedLoads));

            Vector fullResult = new Vector(new double[12]);
            // The same packing in reverse: removed DOFs get zero and each kept DOF takes the next
            // solved value in order.
            shift = 0;
            for (int i = 1; i <= 12; i++)
            {
                if (removedDofs.Contains(i))
                {
                    fullResult.Values[i - 1] = 0;
                    shift++;
                }
                else
                {
                    fullResult.Values[i - 1] = reducedResult.Values[i - shift - 1];
                }
            }

            // Each entry is multiplied once more by its factor; with factor 2 and a solved value
            // of 0.5 the result is 1, and removed DOFs stay 0.
            double[] result = new double[12];
            for (int i = 1; i <= 12; i++)
            {
                result[i - 1] = fullResult.Values[i - 1] * factors[i - 1];
            }
            return new Vector(result);
        }

        /// <summary>
        /// Builds the stiffness of the degrees of freedom whose diagonal stiffness is not negligible.
        /// The removed degrees of freedom (1 based) are returned in removedDofs
        /// </summary>
        internal static StiffnessMatrix AssembleElementStiffness(StiffnessMatrix k, int dim, out List<int> removedDofs)
        {
            // removedDofs is 1-based. reduced starts with no values and no column starts, and it
            // gains one column for each kept DOF, in order.
            removedDofs = new List<int>();
            StiffnessMatrix reduced = new StiffnessMatrix(0);
            int previousLength = 0;
            for (int i = 1; i <= dim; i++)
            {
                // k.Values[k.ColumnIndices[i - 1]] is the diagonal of DOF i; a DOF whose diagonal
                // magnitude is below MinAbsStiffness is removed together with its entries.
                if (Math.Abs(k.Values[k.ColumnIndices[i - 1]]) >= Frame3D.Properties.MinAbsStiffness)
                {
                    int skipped = 0;
                    // Walks column i from its diagonal upward. Entry j lies in 0-based row i - j
                    // and is kept only if that row's diagonal is above the threshold, so entries
                    // tying to removed DOFs are skipped and the column closes up.
                    for (int j = 1; j <= k.GetRowLength(i - 1); j++)
                    {
                        if (Math.Abs(k.Values[k.ColumnIndices[i - j]]) >= Frame3D.Properties.MinAbsStiffness)
                        {
                            reduced.Values.Add(k.Values[k.ColumnIndices[i - 1] + j - 1]);
                        }
                        else
                        {
                            skipped++;
                        }
                    }

                    // The first kept column starts at 0, and each later one starts just after the
                    // previous kept column, whose length after skipping is held in previousLength;
                    // kept heights 1 and 2 make the first three kept columns start at 0, 1 and 3.
                    int lastIndex = 0;
                    if (reduced.ColumnIndices.Count > 0)
                    {
                        lastIndex = reduced.ColumnIndices[reduced.ColumnIndices.Count - 1];
                        reduced.ColumnIndices.Add(lastIndex + previousLength);
                    }
                    else
                    {
                        reduced.ColumnIndices.Add(0);
                    }
                    previousLength = k.GetRowLength(i - 1) - skipped;
                }
                else
                {
                    removedDofs.Add(i);
                }
            }
            // Size counts kept DOFs only; removing two of twelve gives 10.
            reduced.Size = dim - removedDofs.Count;
            return reduced;
        }

        internal static Matrix CondenseInertia(StiffnessMatrix k, List<int> dofs)
        {
            // The same Schur complement as Condense, taken on dense copies of the skyline matrix;
            // each ToDense call builds a new dense copy.
            Matrix kaa = k.ToDense().SubmatrixTopLeft(dofs);
            Matrix kab = k.ToDense().SubmatrixTopRight(dofs);
            Matrix kba = k.ToDense().SubmatrixBottomLeft(dofs);
            Matrix kbb = k.ToDense().SubmatrixBottomRight(dofs);
            return kbb - kba * (kaa.Inverse() * kab);
        }

        internal static Matrix Condense(Matrix k, List<int> dofs)
        {
            // kaa, kab, kba and kbb are the four blocks split by dofs. The result, kbb - kba *
            // inverse(kaa) * kab, is the matrix left on the b block once the a block is
            // eliminated, so kaa must be invertible.
            Matrix kaa = k.SubmatrixTopLeft(dofs);
            Matrix kab = k.SubmatrixTopRight(dofs);
            Matrix kba = k.SubmatrixBottomLeft(dofs);
            Matrix kbb = k.SubmatrixBottomRight(dofs);
            return kbb - kba * (kaa.Inverse() * kab);
        }
    }

   
}
