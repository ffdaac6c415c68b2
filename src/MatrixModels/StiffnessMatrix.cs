/*
 * Stores a symmetric matrix in skyline form and works on it in place. Values holds, column by
 * column, the diagonal followed by the stored entries above it going upward, and ColumnIndices
 * marks where each column's diagonal sits, so entry (row, column) with row <= column lives at
 * ColumnIndices[column] + column - row. GetValue and SetValue map either index order onto that
 * upper part, and SetValue grows a column when needed. Factorize replaces the values with L D L^T
 * factors, while ToDense and the subtraction operator produce dense Matrix copies.
 */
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

        /// <summary>
        /// Number of rows and columns; ToDense, Factorize and the operators loop over it rather
        /// than over ColumnIndices.Count.
        /// </summary>
        public int Size;
        public StiffnessMatrix(int InitialDim)
        {
            // Each of the InitialDim columns holds only its zero diagonal, so column i starts at
            // i; InitialDim 0 gives an empty matrix that is filled by appending.
            Size = InitialDim;
            Values = new List<double>(new double[InitialDim]);
            ColumnIndices = new List<int>();
            for (int i = 0; i < InitialDim; i++)
            {
                ColumnIndices.Add(i);
            }
        }

        /// <summary>
        /// The height of a column: its diagonal and the entries above it that are stored
        /// </summary>
        public int GetRowLength(int row)
        {
            // The last column has no next start, so its height runs to the end of Values; with
            // starts 0, 1, 3 and five values, the heights are 1, 2 and 2.
            int next = row + 1 < ColumnIndices.Count ? ColumnIndices[row + 1] : Values.Count;
            return next - ColumnIndices[row];
        }

        public void SetValue(int p, int q, double val)
        {
            int row = Math.Min(p, q);
            int column = Math.Max(p, q);
            int height = GetRowLength(column);
            // An entry above the column's top is not stored. A zero needs nothing; otherwise the
            // column is extended upward with zeros up to that row, and every later column start
            // moves by the same count. Setting (1, 3) in a column of height 1 adds 2 slots.
            if (column - row >= height)
            {
                if (val == 0)
                {
                    return;
                }
                int added = column - row - height + 1;
                Values.InsertRange(ColumnIndices[column] + height, new double[added]);
                for (int c = column + 1; c < ColumnIndices.Count; c++)
                {
                    ColumnIndices[c] += added;
                }
            }
            Values[ColumnIndices[column] + column - row] = val;
        }

        public double GetValue(int _iRow, int _iColumn)
        {
            int row = Math.Min(_iRow, _iColumn);
            int column = Math.Max(_iRow, _iColumn);
            // Entries outside a column's stored height are zero.
            if (column - row >= GetRowLength(column))
            {
                return 0;
            }
            return Values[ColumnIndices[column] + column - row];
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

        /// <summary>
        /// Factorizes the matrix in place into L D L^T: D on the diagonal, L^T above it
        /// </summary>
        public void Factorize()
        {
            // Column by column: the first loop turns column j's entries above the diagonal into g
            // values by subtracting their products with earlier, already factored columns over the
            // rows both store. The second loop divides each g by the pivot d_i to store L^T and
            // subtracts l * g from the diagonal. Every pivot must be non-zero, since a zero d_i
            // makes the division give infinity or NaN.
            for (int j = 0; j < Size; j++)
            {
                int cj = ColumnIndices[j];
                // top is the first row stored in column j.
                int top = j - GetRowLength(j) + 1;
                for (int i = top + 1; i < j; i++)
                {
                    int ci = ColumnIndices[i];
                    double sum = 0;
                    for (int r = Math.Max(top, i - GetRowLength(i) + 1); r < i; r++)
                    {
                        sum += Values[ci + i - r] * Values[cj + j - r];
                    }
                    Values[cj + j - i] -= sum;
                }
                double diagonal = Values[cj];
                for (int i = top; i < j; i++)
                {
                    double g = Values[cj + j - i];
                    double l = g / Values[ColumnIndices[i]];
                    diagonal -= l * g;
                    Values[cj + j - i] = l;
                }
                Values[cj] = diagonal;
            }
        }

        public object Clone()
        {
            // New lists are made so the clone's values and column starts can change without
            // touching this matrix.
            StiffnessMatrix clone = new StiffnessMatrix(0);
            clone.Size = Size;
            clone.Values = new List<double>(Values);
            clone.ColumnIndices = new List<int>(ColumnIndices);
            return clone;
        }

        public static StiffnessMatrix operator *(StiffnessMatrix Mtrx1, double Scalar)
        {
            // A zero scalar gives a fresh, diagonal-only zero matrix of the same Size rather than
            // a scaled copy of the profile.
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

        /// <summary>
        /// Subtracts entry by entry into a dense array of Mtrx1.Size rows and Mtrx2.Size columns;
        /// the zero checks only skip a subtraction and give the same numbers.
        /// </summary>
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
