namespace Vectors {
    /// <summary>
    /// The array constructor keeps the caller's array, so later writes through either reference
    /// show in both. The list constructor and Clone copy the values.
    /// </summary>
    internal class Vector : System.ICloneable {
        public double[] Values;
        public Vector(double[] values) {
            Values = values;
        }
        
        public Vector(System.Collections.Generic.List<double> values) {
            Values = values.ToArray();
        }
        /// <summary>
        /// Runs once per process: the native library is installed before it is loaded.
        /// </summary>
        static Vector() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public int Length() {
            return Values.Length;
        }
        public int ColumnCount() {
            return 0;
        }
        public bool ContainsValue(double value) {
            return true;
        }
        /// <summary>
        /// The length comes from left, so right needs at least as many entries. Skipping a zero
        /// term gives the same value as the plain sum.
        /// </summary>
        public static Vector operator +(Vector left, Vector right) {
            int count = left.Length();
            double[] result = new double[count];
            for (int k = 0; k < count; k++) {
                if (left.Values[k] == 0) {
                    result[k] = right.Values[k];
                }
                else {
                    if (right.Values[k] == 0) {
                        result[k] = left.Values[k];
                    }
                    else {
                        result[k] = left.Values[k] + right.Values[k];
                    }
                }
            }
            return new Vector(result);
        }
        /// <summary>
        /// The length comes from left. A zero on the left still flips the sign of the right entry,
        /// so each result is left minus right.
        /// </summary>
        public static Vector operator -(Vector left, Vector right) {
            int count = left.Length();
            double[] result = new double[count];
            for (int k = 0; k < count; k++) {
                if (left.Values[k] == 0) {
                    result[k] = -right.Values[k];
                }
                else {
                    if (right.Values[k] == 0) {
                        result[k] = left.Values[k];
                    }
                    else {
                        result[k] = left.Values[k] - right.Values[k];
                    }
                }
            }
            return new Vector(result);
        }
        /// <summary>
        /// Dot product over left's length; right must be at least as long.
        /// </summary>
        public static double operator *(Vector left, Vector right) {
            double result = 0;
            for (int k = 0; k < left.Length(); k++) {
                result += left.Values[k] * right.Values[k];
            }
            return result;
        }
        /// <summary>
        /// Zero entries stay at the new array's default 0, so an infinite or NaN factor does not
        /// turn them into NaN.
        /// </summary>
        public static Vector operator *(double factor, Vector vector) {
            int count = vector.Length();
            double[] result = new double[count];
            for (int k = 0; k < count; k++) {
                if (vector.Values[k] != 0) {
                    result[k] = factor * vector.Values[k];
                }
            }
            return new Vector(result);
        }
        public static Vector operator *(Vector vector, double factor) {
            int count = vector.Length();
            double[] result = new double[count];
            for (int k = 0; k < count; k++) {
                if (vector.Values[k] != 0) {
                    result[k] = factor * vector.Values[k];
                }
            }
            return new Vector(result);
        }
        /// <summary>
        /// Outer product: rows come from left, columns from right, e.g. (1, 2) ^ (3, 4, 5) is 2 by
        /// 3 with first row 3, 4, 5.
        /// </summary>
        public static MatrixMath.Matrix operator ^(Vector left, Vector right) {
            int rows = left.Length();
            int columns = right.Length();
            double[,] result = new double[rows, columns];
            for (int row = 0; row < rows; row++) {
                for (int column = 0; column < columns; column++) {
                    if (left.Values[row] != 0) {
                        if (right.Values[column] != 0) {
                            result[row, column] = left.Values[row] * right.Values[column];
                        }
                    }
                }
            }
            return new MatrixMath.Matrix(result);
        }
        /// <summary>
        /// Symmetric skyline product. Each column is stored from its diagonal upward, and
        /// ColumnIndices gives where each diagonal sits in Values. The stored upper part is used as
        /// it is and mirrored for the lower part.
        /// </summary>
        public static Vector operator *(MatrixModels.StiffnessMatrix matrix, Vector vector) {
            int size = matrix.Size;
            double[] values = vector.Values;
            double[] result = new double[size];
            // If the last column starts at position size - 1, every column holds only its
            // diagonal, so the product is entry by entry.
            if (matrix.ColumnIndices[matrix.ColumnIndices.Count - 1] == size - 1) {
                for (int diagonal = 1; diagonal <= size; diagonal++) {
                    result[diagonal - 1] = matrix.Values[diagonal - 1] * values[diagonal - 1];
                }
            }
            else {
                // Upper part: column j adds K[i, j] * x[j] to each row i it reaches, walking up
                // from the diagonal.
                for (int column = 1; column <= size; column++) {
                    int first = matrix.ColumnIndices[column - 1];
                    int last;
                    if (column < size) {
                        last = matrix.ColumnIndices[column] - 1;
                    }
                    else {
                        // No next column bounds the last one, so its length comes from
                        // GetRowLength.
                        last = first + matrix.GetRowLength(size - 1) - 1;
                    }
                    // Starts one past the column, so the first decrement lands on the diagonal
                    // row.
                    int rowIndex = column + 1;
                    double factor = values[column - 1];
                    for (int position = first; position <= last; position++) {
                        rowIndex--;
                        result[rowIndex - 1] += matrix.Values[position] * factor;
                    }
                }
                // Lower part by symmetry: row i gathers K[j, i] * x[j] for the rows j stored above
                // its diagonal.
                if (size > 1) {
                    for (int row = 2; row <= size; row++) {
                        // The +1 skips the diagonal, which the first pass already added.
                        int first = matrix.ColumnIndices[row - 1] + 1;
                        int last;
                        if (row < size) {
                            last = matrix.ColumnIndices[row] - 1;
                        }
                        else {
                            last = first - 1 + matrix.GetRowLength(size - 1) - 1;
                        }
                        // A column holding only its diagonal has nothing to mirror.
                        if (last - first >= 0) {
                            int index = row;
                            double sum = 0;
                            for (int position = first; position <= last; position++) {
                                index--;
                                sum += matrix.Values[position] * values[index - 1];
                            }
                            result[row - 1] += sum;
                        }
                    }
                }
            }
            return new Vector(result);
        }
        /// <summary>
        /// Gives the same result as matrix * vector, which holds for the symmetric matrix this
        /// product assumes.
        /// </summary>
        public static Vector operator *(Vector vector, MatrixModels.StiffnessMatrix matrix) {
            return matrix * vector;
        }
        /// <summary>
        /// Copies the array, so the clone and the original no longer share values.
        /// </summary>
        public object Clone() {
            return new Vector((double[])Values.Clone());
        }
    }
}
