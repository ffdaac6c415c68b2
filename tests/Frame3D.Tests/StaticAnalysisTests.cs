using System;
using MathLib;
using Xunit;

namespace Frame3D.Tests
{
    public class StaticAnalysisTests
    {
        [Fact]
        public void CantileverUnderEndLoadGivesBeamTheoryResults()
        {
            var model = new Model();
            var member = Build.Cantilever(model, 5);
            Build.NodeLoad(member.EndingNode, "P").Py = -10;
            Build.NodeLoad(member.EndingNode, "Q").Px = 20;
            model.Solve();

            double[] end = member.EndingNode.GetNodalDisplacementsForLoadCase("P");
            // EI = 128001. Tip deflection is PL³/3EI = 3.2552e-3 and rotation PL²/2EI = 9.7656e-4.
            // At 2.5 the deflection is Px²(3L - x)/6EI = 1.01725e-3.
            Build.Near(-0.0032552, end[1]);
            Build.Near(-0.00097656, end[5]);
            double[] reaction = member.StartingNode.GetReactionsForLoadCase("P");
            Assert.Equal(10, reaction[1], 6);
            Assert.Equal(50, reaction[5], 6);
            Assert.Equal(-50, member.GetInternalForcesForLoadCase(0, "P")[5], 6);
            Assert.Equal(-25, member.GetInternalForcesForLoadCase(2.5, "P")[5], 6);
            Assert.Equal(-10, member.GetInternalForcesForLoadCase(2.5, "P")[1], 6);
            Build.Near(-0.00101725, member.GetDisplacementsForLoadCase(2.5, "P")[1]);

            // Axial tip movement PL/EA.
            Assert.Equal(20 * 5 / (3e7 * 0.32), member.EndingNode.GetNodalDisplacementsForLoadCase("Q")[0], 12);
            Assert.Equal(20, member.GetInternalForcesForLoadCase(1, "Q")[0], 6);
            // An unknown case name gives six zeros.
            Assert.Equal(new double[6], member.EndingNode.GetNodalDisplacementsForLoadCase("none"));
            Assert.Equal(new double[6], member.GetInternalForcesForLoadCase(1, "none"));
        }

        [Fact]
        public void SkewCantileverDeflectsAlongItsLoad()
        {
            var model = new Model();
            var axis = new[] { 3.0, 4.0, 0.0 }; // length 5, in the global X-Y plane
            var start = Build.Node(model, 1, 2, 3, true);
            var end = Build.Node(model, 1 + axis[0], 2 + axis[1], 3 + axis[2], false);
            // local y along global Z
            var member = Build.Member(model, start, end, new Geometry.XYZ(1, 2, 4));
            Build.NodeLoad(end, "P").Pz = 10;
            model.Solve();

            double[] u = end.GetNodalDisplacementsForLoadCase("P");
            // Same length, load and EIz as the straight cantilever, so the same tip deflection.
            Build.Near(0.0032552, u[2]);
            // The load is at right angles to the axis, so there is no movement along it.
            Assert.Equal(0, u[0] * 3 + u[1] * 4, 12);
            double[] r = start.GetReactionsForLoadCase("P");
            Assert.Equal(-10, r[2], 6);
            // moments about the start node: reaction moment plus the load's moment (axis x (0,0,10))
            Assert.Equal(0, r[3] + 4 * 10, 6);
            Assert.Equal(0, r[4] - 3 * 10, 6);
            Assert.Equal(0, r[5], 6);
            Build.Near(0.0032552, member.GetDisplacementsForLoadCase(5, "P")[1]);
        }

        [Fact]
        public void DofWithoutStiffnessIsLeftOutOfTheSolve()
        {
            var model = new Model();
            var member = Build.Cantilever(model, 5);
            // Releasing rx at the end leaves the end node's X rotation without stiffness, so it is
            // solved around and reported as 0.
            member.EndingNode_Releases = new MemberReleases { rx = true };
            Build.NodeLoad(member.EndingNode, "P").Py = -10;
            model.Solve();

            double[] end = member.EndingNode.GetNodalDisplacementsForLoadCase("P");
            Build.Near(-0.0032552, end[1]);
            Assert.Equal(0, end[3]);
        }
    }
}
