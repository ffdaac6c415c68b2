using System;
using System.Collections.Generic;
using MatrixMath;

namespace MatrixModels
{
    /// <summary>
    /// A linear equation repository
    /// </summary>
    [Serializable]
    internal class StiffnessMatrix
    {
        public List<double> Values;
        /// <summary>
        /// Each members' Diaginal index.
        /// </summary>
        public List<int> ColumnIndices;

        public int Size;
        public StiffnessMatrix(int InitialDim)
        {
        }

        public int GetRowLength(int row)
        {
            return 0;
        }

        public void SetValue(int p, int q, double val)
        {
        }

        public double GetValue(int _iRow, int _iColumn)
        {
            return default(double);
        }

        public Matrix ToDense()
        {
            double[,] dense = new double[Size, Size];
            for (int r = 1; r <= Size; r++)
            {
                for (int c = 1; c <= Size; c++)
                {
                    dense[r - 1, c - 1] = GetValue(r - 1, c - 1);
                }
            }
            return new Matrix(dense);
        }

        public void Factorize()
        {
        }

        public object Clone()
        {
            return null;
        }

        public static StiffnessMatrix operator *(StiffnessMatrix Mtrx1, double Scalar)
        {
            if (Scalar == 0)
            {
                return new StiffnessMatrix(Mtrx1.Size);
            }
            StiffnessMatrix Mtrx1Clone = (StiffnessMatrix)Mtrx1.Clone();
            for (int i = 1; i <= Mtrx1Clone.Values.Count; i++)
            {
                Mtrx1Clone.Values[i - 1] *= Scalar;
            }
            return Mtrx1Clone;
        }

        public static StiffnessMatrix operator *(double Scalar, StiffnessMatrix Mtrx1)
        {
            if (Scalar == 0)
            {
                return new StiffnessMatrix(Mtrx1.Size);
            }
            StiffnessMatrix Mtrx1Clone = (StiffnessMatrix)Mtrx1.Clone();

            for (int i = 1; i <= Mtrx1Clone.Values.Count; i++)
            {
                Mtrx1Clone.Values[i - 1] *= Scalar;
            }
            return Mtrx1Clone;
        }

        public static Matrix operator -(StiffnessMatrix Mtrx1, StiffnessMatrix Mtrx2)
        {
            int r1 = Mtrx1.Size;
            int r2 = Mtrx2.Size;
            double[,] m3 = new double[r1, r2];

            for (int r = 0; r < r1; r++)
            {
                for (int c = 0; c < r2; c++)
                {
                    if (Mtrx1.GetValue(r, c) == 0)
                    {
                        m3[r, c] = -Mtrx2.GetValue(r, c);
                    }
                    else if (Mtrx2.GetValue(r, c) == 0)
                    {
                        m3[r, c] = Mtrx1.GetValue(r, c);
                    }
                    else
                    {
                        m3[r, c] = Mtrx1.GetValue(r, c) - Mtrx2.GetValue(r, c);
                    }
                }
            }

            return new Matrix(m3);

        }
    }
}
