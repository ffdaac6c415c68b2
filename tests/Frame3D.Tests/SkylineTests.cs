using System.Collections.Generic;
using MatrixModels;
using Vectors;
using LinearSolvers;
using BeamElements;
using MathLib;
using MatrixMath;
using SpectrumAnalysis;
using Xunit;

namespace Frame3D.Tests
{
    public class SkylineTests
    {
        [Fact]
        public void FactorizedSkylineSolvesAndMultiplies()
        {
            double[,] a = { { 4, 1, 0, 0 }, { 1, 5, 2, 0 }, { 0, 2, 6, 1 }, { 0, 0, 1, 3 } };
            // Only the upper part is set; the lower part is read by symmetry.
            var k = new StiffnessMatrix(4);
            for (int r = 0; r < 4; r++)
                for (int c = r; c < 4; c++)
                    k.SetValue(r, c, a[r, c]);
            var x = new Vector(new double[] { 1, -2, 3, 0.5 });
            var b = k * x;
            Assert.Equal(4 * 1 - 2, b.Values[0], 12);
            // Factorizes a clone, so k keeps its values for the multiply and the GetValue check.
            var f = (StiffnessMatrix)k.Clone();
            f.Factorize();
            var solved = MatrixSolver.SolveSparse(f, b);
            for (int i = 0; i < 4; i++) Assert.Equal(x.Values[i], solved.Values[i], 10);
            // (2, 1) was never set, so this reads the mirrored upper entry.
            Assert.Equal(2, k.GetValue(2, 1));
        }

        [Fact]
        public void LocalAxesFollowTheMemberAndItsPointInPlaneXY()
        {
            // a column along global Z with its point toward +X: local y along X, local z along Y
            var axes = BeamElementFormulas.BuildLocalAxes(new Geometry.XYZ(1, 1, 0), new Geometry.XYZ(1, 1, 4), new Geometry.XYZ(3, 1, 2));
            // Rows are local x, y and z written in global components.
            double[,] expected = { { 0, 0, 1 }, { 1, 0, 0 }, { 0, 1, 0 } };
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    Assert.Equal(expected[r, c], axes.Data[r, c], 12);
        }

        [Fact]
        public void DenseRowProductSubmatricesZeroRowColumnAndEquality()
        {
            var m = new Matrix(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } });
            // Row vector times matrix: row 0 minus row 1 gives -3 in each column.
            Assert.Equal(new double[] { -3, -3, -3 }, (new Vector(new double[] { 1, -1 }) * m).Values);
            var k = new Matrix(new double[,] { { 1, 2 }, { 3, 4 } }).InsertZeroRowColumn(1);
            var expected = new Matrix(new double[,] { { 1, 0, 2 }, { 0, 0, 0 }, { 3, 0, 4 } });
            Assert.True(k == expected);
            Assert.False(k != expected);
            Assert.True(k != m);
            // Same size, different values, so they are not equal.
            Assert.True(k != new Matrix(new double[3, 3]));
            var a = new Matrix(new double[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } });
            Assert.True(a.SubmatrixBottomLeft(new List<int> { 2 }) == new Matrix(new double[,] { { 2 }, { 8 } }));
            Assert.True(a.SubmatrixBottomRight(new List<int> { 2 }) == new Matrix(new double[,] { { 1, 3 }, { 7, 9 } }));
        }

        [Fact]
        public void SpectrumResponseRunsForTheDirectionItIsGiven()
        {
            var mass = new StiffnessMatrix(2);
            mass.SetValue(0, 0, 1);
            mass.SetValue(1, 1, 1);
            // Transformation has one column, so one response comes back. With zero stiffness its
            // values are expected to be zero.
            var response = new SpectrumResponse(ResponseSpectrumDirection.UY)
            {
                Stiffness = new StiffnessMatrix(2), Mass = mass, Transformation = new Matrix(new double[,] { { 1 }, { 0 } }),
                ShapeFactors = new double[,] { { 0 }, { 1 }, { 0 } }, SpectrumSa = new Vector(new double[] { 1 })
            };
            response.YDofs.Add(1);
            Assert.Equal(new double[2], Assert.Single(response.ComputeSpectrumResponse()).Values);
        }
    }
}
