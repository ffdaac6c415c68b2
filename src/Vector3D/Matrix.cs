/*
 * Dense double matrix used by the frame code. It offers sums, scalar and matrix products, products
 * with vectors and with StiffnessMatrix, transpose, inverse, Jacobi eigenvectors and partitioning
 * by index. The constructor keeps the caller's array, while the operators, Transpose, Inverse,
 * Clone and the Submatrix methods each return a new Matrix over a fresh array. The Submatrix
 * methods reorder rows and columns through a permutation product and then cut one of four blocks,
 * which lets a caller split a matrix by a list of 1-based indices. Many loops skip zero entries,
 * which leaves their results unchanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Vectors;
using MatrixModels;


namespace MatrixMath
{


    //행렬
    class Matrix : ICloneable
    {
        //[][]와는 다른 공간에 저장됨
        public double[,] Data;

        //생성자
        public Matrix(double[,] m)
        {
            // Keeps the given array itself, so writes through Data and through the caller's array
            // affect each other; Clone gives an independent copy.
            Data = m;
        }

        public int RowCount()
        {
            return Data.GetLength(0);
        }

        public int ColumnCount()
        {
            return Data.GetLength(1);
        }

        public void SetLabel(string a)
        {
            return;
        }

        public bool IsValid()
        {
            return true;
        }

        public bool CanScale(double a)
        {
            return true;
        }

        public void SetRowVector(int a, Vector f)
        {
            return;
        }

        public void SetColumnVector(int a, Vector f)
        {
            return;
        }
        
        //+연산자 오버로딩
        public static Matrix operator + (Matrix a, Matrix f)
        {
            // Result size comes from a's rows and f's columns, so both operands need the same
            // shape. The zero branches only skip arithmetic, and each gives the ordinary sum.
            int r = a.RowCount();
            int c = f.ColumnCount();

            double[,] res = new double[r, c];

            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    if (a.Data[i, j] == 0 && f.Data[i, j] == 0)
                    {
                        res[i, j] = 0;
                    }
                    else if (a.Data[i, j] == 0)
                    {
                        res[i, j] = f.Data[i, j];
                    }
                    else if (f.Data[i, j] == 0)
                    {
                        res[i, j] =          a.Data[i, j];
                    }
                    else
                    {
                        res[i, j] = a.Data[i, j] + f.Data[i, j];
                    }
                }
            }

            return new Matrix(res);
        }

        //-연산자 오버로딩
        public static Matrix operator - (Matrix a, Matrix f)
        {
            // As in +, every branch yields a − f; when a's entry is zero the result is −f.
            int r = a.RowCount();
            int c = f.ColumnCount();

            double[,] res = new double[r, c];

            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    if(a.Data[i, j] == 0 && f.Data[i, j] == 0)
                    {
                        res[i, j] = 0;
                    }
                    else if (a.Data[i, j] == 0)
                    {
                        res[i, j] = -f.Data[i, j];
                    }
                    else if (f.Data[i, j] == 0)
                    {
                        res[i, j] = a.Data[i, j];
                    }
                    else
                    {
                        res[i, j] = a.Data[i, j] - f.Data[i, j];
                    }
                }
            }

            return new Matrix(res);
        }

        //스칼라-행렬 곱하기
        public static Matrix operator * (Matrix a, double f)
        {
            int r   = a.RowCount();
            int c   = a.ColumnCount();

            // A fresh array starts at zero, so zero entries of a need no write.
            double[,] res = new double[r, c];

            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    if (a.Data[i, j] != 0)
                    {
                        res[i, j] = a.Data[i, j] * f;
                    }
                }
            }
            return new Matrix(res);
        }

        public static Matrix operator *(double a, Matrix f)
        {
            int r = f.RowCount();
            int c = f.ColumnCount();

            double[,] res = new double[r, c];

            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    if (f.Data[i, j] != 0)
                    {
                        res[i, j] = f.Data[i, j] * a;
                    }
                }
            }
            return new Matrix(res);
        }


        //일반 행렬곱
        public static Matrix operator * (Matrix a, Matrix f)
        {
            // a's column count must equal f's row count. Terms where either factor is zero are
            // left out of the sum, which does not change it.
            int r = a.RowCount();
            int c = f.ColumnCount();

            double[,] res = new double[r, c];

            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    double sum = 0;

                    for (int x = 0; x < a.ColumnCount(); x++)
                    {
                        double xsum = 0;

                        if (    (a.Data[i, x] != 0) 
                           && (f.Data[x, j] != 0)
                           )
                        {
                            xsum = a.Data[i, x] * f.Data[x, j];
                            sum += xsum;
                        }
                        
                    }
                    res[i, j] = sum;
                }
            }

            return new Matrix(res);
        }

        public static Matrix operator *(StiffnessMatrix a, Matrix f)
        {
            // Applies a to f one column at a time through the StiffnessMatrix-by-Vector product
            // and writes each result into the matching column, so the result has a.Size rows. The
            // loop counters are 1-based and are shifted down when indexing.
            Matrix res = new Matrix(new double[a.Size, f.ColumnCount()]);
            
            for (int j = 1; j <= f.ColumnCount(); j++)
            {
                double[] resj = (a * f.GetColumn(j - 1)).Values;

                for (int i = 1; i <= a.Size; i++)
                {
                    res.Data[i - 1, j - 1] = resj[i - 1];
                }
            }
            return res;
        }
        



        //벡터의 곱
        public static Vector operator * (Matrix a, Vector f)
        {
            // res[i] is row i of a dotted with f, so f needs at least ColumnCount values.
            int r = a.RowCount();
            double[] res = new double[r];


            for (int i = 0; i < r; i++)
            {
                double sum = 0;

                for (int x = 0; x < a.ColumnCount(); x++)
                {
                    double xsum = 0;

                    if ( (a.Data[i, x] != 0) &&
                         (f.Values[x]     != 0))
                    {
                        xsum = a.Data[i, x] * f.Values[x];
                        sum += xsum;
                    }
                }
                res[i] = sum;
            }
            return new Vector(res);
        }


        //벡터의 곱
        public static Vector operator * (Vector a, Matrix f)
        {
            // Row vector times matrix: res[i] is a dotted with column i of f, so a needs at least
            // RowCount values.
            int r = f.RowCount();
            int c = f.ColumnCount();
            double[] res = new double[c];

            for (int i = 0; i < c; i++)
            {
                double sum = 0;

                for (int x = 0; x < r; x++)
                {
                    double xsum = 0;

                    if ( (f.Data[x, i] != 0) &&
                         (a.Values[x]     != 0))
                    {
                        xsum = f.Data[x, i] * a.Values[x];
                        sum += xsum;
                    }
                }
                res[i] = sum;
            }
            return new Vector(res);
        }


        public static bool operator == (Matrix a, Matrix f)
        {
            // The same object, or two nulls, count as equal, while one null counts as unequal.
            // Otherwise the shapes must match and every entry must compare exactly equal;
            // Cast<double> walks both arrays in row-major order, so positions line up once the
            // shapes agree.
            if (ReferenceEquals(a, f)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(f, null)) return false;
            return a.RowCount() == f.RowCount() && a.ColumnCount() == f.ColumnCount()
                && a.Data.Cast<double>().SequenceEqual(f.Data.Cast<double>());
        }

        public static bool operator != (Matrix a, Matrix f)
        {
            return !(a == f);
        }




        //메소드 

        public Vector GetColumn(int a)
        {

            // Copies column a (0-based) into a new Vector of length RowCount.
            Matrix m = this;

            int r = m.RowCount();

            double[] _v = new double[r];

            for (int i = 0; i < r; i++)
            {
                if (m.Data[i, a] != 0d)
                {
                    _v[i] = m.Data[i, a];

                }
            }

            return new Vector(_v);
        }

        public Vector GetRow(int a)
        {
            // Copies row a (0-based) into a new Vector of length ColumnCount.
            Matrix m = this;

            int c = m.ColumnCount();

            double[] _v = new double[c];

            for (int i = 0; i < c; i++)
            {
                if (m.Data[a, i] != 0d)
                {
                    _v[i] = m.Data[a, i];
                }
            }

            return new Vector(_v);
        }


        public Matrix SubmatrixTopLeft(List<int> cond)
        {

            // cond holds 1-based indices. V lists them first, in the given order, and then every
            // other index in ascending order. Example for a 4×4 matrix with cond = {3, 1}: V = {3,
            // 1, 2, 4}.
            List<int> V = new List<int>();

            foreach(int i in cond)
            {
                V.Add(i);
            }

            for(int i=1; i<=  RowCount(); i++)
            {
                    if (!V.Contains(i))
                {
                    V.Add(i);
                }
            }

            double[,] t = new double[RowCount(), RowCount()];



            // t is the permutation matrix with a 1 at (i, V[i]−1), so K = t·A·tᵀ has K[i, j] =
            // A[V[i]−1, V[j]−1]. This assumes a square matrix. An index outside 1..RowCount makes
            // this line throw. A repeated index in cond pushes one original index past the first
            // RowCount slots, so it is never placed.
            for (int i=     0;i<RowCount();i++            )
            {


                int k = V[i];

                t[i, k-1] = 1;

            }


            Matrix K;


            

            K = new Matrix(t) * this * new Matrix(t).Transpose();




            // Top-left block: rows and columns both come from cond, in cond's order. For the
            // example it is [[A33, A31], [A13, A11]] in 1-based terms.
            double[,] res = new double[cond.Count, cond.Count];

            for (int i = 0; i < cond.Count; i++)
            {
                for (int j = 0; j < cond.Count; j++)
                {
                    res[i, j] = K.Data[i, j];
                }
            }
            
            return new Matrix(res);
        }


        public Matrix SubmatrixTopRight(List<int> cond)
        {

            List<int> V = new List<int>();

            foreach (int i in cond)
            {
                V.Add(i);
            }

            for (int i = 1; i <= RowCount(); i++)
            {
                if (!V.Contains(i))
                {
                    V.Add(i);
                }
            }

            double[,] t = new double[RowCount(), RowCount()];



            for (int i = 0; i < RowCount(); i++)
            {


                int k = V[i];

                t[i, k - 1] = 1;

            }


            Matrix K;




            K = new Matrix(t) * this * new Matrix(t).Transpose();




            // Rows come from cond and columns from the remaining indices.
            double[,] res = new double[cond.Count, RowCount() - cond.Count];

            for (int i = 0; i < cond.Count; i++)
            {
                for (int j = cond.Count; j < RowCount(); j++)
                {
                    res[i, j - cond.Count] = K.Data[i, j];
                }
            }

            return new Matrix(res);
        }


        public Matrix SubmatrixBottomLeft(List<int> cond)
        {

            List<int> V = new List<int>();

            foreach (int i in cond)
            {
                V.Add(i);
            }

            for (int i = 1; i <= RowCount(); i++)
            {
                if (!V.Contains(i))
                {
                    V.Add(i);
                }
            }

            double[,] t = new double[RowCount(), RowCount()];



            for (int i = 0; i < RowCount(); i++)
            {


                int k = V[i];

                t[i, k - 1] = 1;

            }


            Matrix K;




            K = new Matrix(t) * this * new Matrix(t).Transpose();




            // Rows come from the remaining indices and columns from cond; here i runs over cond
            // positions and j over the rest.
            double[,] res = new double[RowCount() - cond.Count , cond.Count];

            for (int i = 0; i < cond.Count; i++)
            {
                for (int j = cond.Count; j < RowCount(); j++)
                {
                    res[j - cond.Count, i] = K.Data[j, i];
                }
            }

            return new Matrix(res);
        }

        public Matrix SubmatrixBottomRight(List<int> cond)
        {

            List<int> V = new List<int>();

            foreach (int i in cond)
            {
                V.Add(i);
            }

            for (int i = 1; i <= RowCount(); i++)
            {
                if (!V.Contains(i))
                {
                    V.Add(i);
                }
            }

            double[,] t = new double[RowCount(), RowCount()];



            for (int i = 0; i < RowCount(); i++)
            {


                int k = V[i];

                t[i, k - 1] = 1;

            }


            Matrix K;




            K = new Matrix(t) * this * new Matrix(t).Transpose();




            // Remaining indices on both sides; for the example it holds rows and columns 2 and 4.
            double[,] res = new double[RowCount() - cond.Count, RowCount() - cond.Count];

            for (int i = cond.Count; i < RowCount(); i++)
            {
                for (int j = cond.Count; j < RowCount(); j++)
                {
                    res[i - cond.Count, j - cond.Count] = K.Data[i, j];
                }
            }

            return new Matrix(res);
        }

       public Matrix InsertZeroRowColumn(int dof)
        {
            Matrix m           = this;

            // Grows the matrix by one row and one column and leaves row and column dof (0-based)
            // zero, copying the four surrounding blocks with a shift of one past dof. Example: a
            // 2×2 with dof = 1 becomes 3×3, with its old entries at the corners and zeros in the
            // middle row and column. dof serves for both rows and columns, so it suits square
            // matrices and must lie in 0..RowCount.
            double[,] temp = new double[m.RowCount() + 1, m.ColumnCount() + 1];

            for (int i = 0; i < dof; i++)
            {
                for (int j = 0; j < dof; j++)
                {
                    temp[i, j] = Data[i, j];
                }
            }

            for (int i = dof + 1; i < RowCount()     + 1; i++)
            {
                for (int j = dof + 1; j < ColumnCount() + 1; j++)
                {
                    temp[i, j] = Data[i - 1, j - 1];
                }
            }

            for (int i = 0; i < dof; i++)
            {
                for (int j = dof + 1; j < ColumnCount() + 1; j++)
                {
                    temp[i, j] = Data[i, j - 1];
                }
            }

            for (int i = dof + 1; i < RowCount() + 1; i++)
            {
                for (int j = 0; j < dof; j++)
                {
                    temp[i, j] = Data[i - 1, j];
                }
            }


            return new Matrix(temp);
        }


        public Matrix Transpose()
        {
            // Returns a c×r matrix; zero entries stay at the array default.
            Matrix m = this;

            int r = m.RowCount();
            int c = m.ColumnCount();

            double[,] res = new double[c, r];

            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    if (m.Data[i, j] != 0)
                    {
                        res[j, i] = m.Data[i, j];
                    }
                }
            }

            return new Matrix(res);
        }


        public double GetDefaultValue()
        {
            return 0;
        }

        public double GetFallbackValue()
        {
            return 0;
        }

        public Matrix Inverse() //역행렬 구하기
        {
            double[,] m = Data;


            // Returns null for a non-square matrix. Otherwise it solves A·x = e_k for each column
            // k by Gaussian elimination with no row swaps, so every pivot met during elimination
            // must be nonzero or the result fills with Infinity or NaN.
            if (m.GetLength(0) != m.GetLength(1)) //정방형 여부 체크
            {
                return null;
            }

            int n = m.GetLength(0);
            int dim1 = n+1;
            int dim2 = n-1;

            double[,] res = new double[n, n];
            // temp is the augmented n×(n+1) system, with −e_k in its last column. It is reloaded
            // from Data for every k because elimination overwrites it.
            double[,] temp = new double[n, n+1];

            for (int k = 1; k <= n; k++)
            {
                for(int i = 1; i <= n; i++)
                {
                    for(int j = 1; j<= n; j++)
                    {
                        temp[i-1, j-1] = m[i - 1, j-1];
                    }
                }
                for(int i = 1; i <= n; i++)
                {
                    temp[i-1, dim1-1] = 0d;
                }
                temp[k - 1, dim1 - 1] = -1d;

                // Forward elimination: for pivot i, each later row j loses temp[j,i]/temp[i,i]
                // times row i. d runs from the last column down to i so that temp[j,i], the
                // multiplier's numerator, is overwritten last.
                for(int i = 1; i <= dim2; i++)
                {
                    int p = i + 1;

                    for(int j = p; j<= n; j++)
                    {
                        for(int t = i; t <= dim1; t++)
                        {
                            int d = dim1 - t + i;
                            temp[j - 1, d - 1] -= temp[i - 1, d - 1] * temp[j - 1, i - 1] / temp[i - 1, i - 1];
                        }
                    }
                }
                // Back substitution with the right side stored negated: x_n = −c_n/u_nn, and each
                // earlier x_l = −(c_l + Σ u_lj·x_j)/u_ll.
                res[n - 1, k - 1] = -   (temp[n - 1, n]) / temp[n - 1, n - 1];

                // Example: A = [[2,1],[1,3]], k = 1 turns the second temp row into [0, 2.5, 0.5].
                // That gives x2 = −0.2 and x1 = −(−1 − 0.2)/2 = 0.6, the first column of the
                // inverse.
                for(int i = 1; i <= dim2; i++)
                {
                    int l = n - i;
                    double sum = temp[l-1, dim1 - 1];

                    int m2 = n - i + 1;
                    for(int j = m2; j<= n; j++)
                    {
                        sum += temp[l-1, j - 1] * res[j - 1, k - 1];
                    }
                    res[l-1, k-1] = -sum / temp[l-1, l-1];
                }
            }

            return new Matrix(res);

        }

        public void Decompose(out Matrix L, out Matrix D)
        {
            L = null;
            D = null;
        }


        public Matrix Eigenvectors()
        {

            // Cyclic Jacobi rotations on a copy of Data. After each rotation, columns are copied
            // into rows, so the input should be square and symmetric. Eig starts as the identity
            // and collects every rotation, so its columns end as eigenvectors, in the same order
            // as the diagonal of the rotated copy.
            double eps = 0.00000001d;
            double[] res = new double[RowCount()];

            double[,] A = (double[,])Data.Clone();

            double maxOfEig = 0;

            int dim = RowCount();

            int rest = dim;

            double[,] Eig = new double[dim, dim];

            for (int i = 1; i <= dim; i++)
            {
                for(int j = 1; j<= dim; j++)
                {
                    if(rest > 0)
                    {
                        Eig[i - 1, j - 1] = 0d;
                    }

                    maxOfEig += Math.Abs(A[i - 1, j - 1]);
                }

                if (rest > 0)
                {
                    Eig[i - 1, i - 1] = 1d;
                }
            }

            // A 1×1 or all-zero matrix is already diagonal, so the identity is returned.
            if (dim == 1 || maxOfEig <= 0)
            {
                return new Matrix(Eig);
            }

            // maxOfEig becomes the mean absolute entry and scales the stopping test. Sweeps repeat
            // until the sum of absolute above-diagonal entries seen in one sweep is at most 1e-8
            // times this mean.
            maxOfEig /= (dim * dim);

            double maximum = double.MaxValue;

            while (Math.Abs(maximum) / maxOfEig > eps)
            {

                maximum = 0;

                double maxel = 0d;

                for (int col = 2; col <= dim; col++)
                {
                    for (int row = col - 1, j = 1; j <= row; j++)
                    {
                        double v = Math.Abs(A[j - 1, col - 1]);

                        if (v > maxel)
                        {
                            maxel = v;
                        }

                        maximum = maximum + v;

                        // Rotates only entries at least a tenth of the largest seen so far in this
                        // sweep; smaller ones wait for later sweeps.
                        if(v >= 0.1 * maxel)
                        {
                            // The angle ½·atan2(2·A[j,col], A[j,j] − A[col,col]) is the rotation
                            // that zeroes A[j,col].
                            v = Math.Atan2(2 * A[j - 1, col - 1], A[j - 1, j - 1] - A[col - 1, col - 1]) / 2;
                            double sn = Math.Sin(v);
                            double cs = Math.Cos(v);

                            // Rotates columns j and col of both A and Eig.
                            for(int i = 1; i <= dim; i++)
                            {
                                double swa = A[i - 1, j - 1];
                                A[i - 1, j - 1] = cs * swa + sn * A[i - 1, col - 1];
                                A[i - 1, col - 1] = -sn * swa + cs * A[i - 1, col - 1];

                                swa = Eig[i - 1, j - 1];
                                Eig[i - 1, j - 1] = cs * swa + sn * Eig[i - 1, col - 1];
                                Eig[i - 1, col - 1] = -sn * swa + cs * Eig[i - 1, col - 1];
                            }

                            // Applies the same rotation to rows j and col for the two diagonal
                            // entries, sets the zeroed pair, and then copies the rotated columns
                            // into rows to restore symmetry.
                            A[j - 1, j - 1] = cs * A[j - 1, j - 1] + sn * A[col - 1, j - 1];
                            A[col - 1, col - 1] = -sn * A[j - 1, col - 1] + cs * A[col - 1, col - 1];
                            A[j - 1, col - 1] = 0d;
                            for(int i = 1; i <= dim; i++)
                            {
                                A[j - 1, i - 1] = A[i - 1, j - 1];
                                A[col - 1, i - 1] = A[i - 1, col - 1];
                            }
                        }
                    }
                }
            }

            for(int i = 1; i <= dim; i++)
            {
                res[i - 1] = A[i - 1, i - 1];
            }

            return new Matrix(Eig);
        }

        public object Clone()
        {
            // Array.Clone copies the doubles, so the clone shares no storage with this matrix.
            return new Matrix((double[,])Data.Clone());
        }
    }

}
