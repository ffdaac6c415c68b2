using MatrixModels;
using Vectors;

namespace LinearSolvers
{
    /// <summary>
    /// Solves a skyline matrix factorized by StiffnessMatrix.Factorize (L D L^T) for a load vector
    /// </summary>
    internal class MatrixSolver
    {
        /// <summary>
        /// Factorize must already have run on the matrix. The load must hold at least Size values,
        /// and it stays unchanged because x is a copy.
        /// </summary>
        internal static Vector SolveSparse(StiffnessMatrix factorized, Vector load)
        {
            int n = factorized.Size;
            double[] x = (double[])load.Values.Clone();
            // The forward pass uses the unit lower factor: the stored entry at offset j - i of
            // column j is L(j,i).
            for (int j = 0; j < n; j++)
            {
                int c = factorized.ColumnIndices[j];
                for (int i = j - factorized.GetRowLength(j) + 1; i < j; i++)
                {
                    x[j] -= factorized.Values[c + j - i] * x[i];
                }
            }
            // Divides by D, the diagonal left by Factorize.
            for (int j = 0; j < n; j++)
            {
                x[j] /= factorized.Values[factorized.ColumnIndices[j]];
            }
            // The back pass uses L^T, column by column from the last row up.
            for (int j = n - 1; j >= 0; j--)
            {
                int c = factorized.ColumnIndices[j];
                for (int i = j - factorized.GetRowLength(j) + 1; i < j; i++)
                {
                    x[i] -= factorized.Values[c + j - i] * x[j];
                }
            }
            return new Vector(x);
        }
    }
}
