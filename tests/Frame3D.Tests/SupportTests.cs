using Xunit;

namespace Frame3D.Tests
{
    public class SupportTests
    {
        [Fact]
        public void SpringsAndImposedDisplacements()
        {
            var model = new Model();
            var translational = Build.Cantilever(model, 5, endFixed: true);
            translational.EndingNode.dof2constraint = false;
            translational.EndingNode.Kdof2 = 5000;
            Build.NodeLoad(translational.EndingNode, "P").Py = -10;

            var model2 = new Model();
            var rotational = Build.Cantilever(model2, 5, endFixed: true);
            rotational.EndingNode.dof6constraint = false;
            rotational.EndingNode.Kdof6 = 30000;
            Build.NodeLoad(rotational.EndingNode, "M").Mz = 10;

            var model3 = new Model();
            var settled = Build.Cantilever(model3, 5, endFixed: true);
            settled.EndingNode.init_ty = -0.01;
            Build.MemberLoad(settled, "S");
            model.Solve();
            model2.Solve();
            model3.Solve();

            // Spring force is 5000 × 0.00057844 = 2.8922 and the fixed start takes the rest, 10 −
            // 2.8922 = 7.1078; index 1 is the y translation released by dof2.
            Build.Near(-0.00057844, translational.EndingNode.GetNodalDisplacementsForLoadCase("P")[1]);
            Build.Near(2.8922, translational.EndingNode.GetSpringReactionsForLoadCase("P")[1]);
            Build.Near(7.1078, translational.StartingNode.GetReactionsForLoadCase("P")[1]);
            // Spring force is reported only through GetSpringReactionsForLoadCase, never as a
            // support reaction.
            Assert.Equal(0, translational.EndingNode.GetReactionsForLoadCase("P")[1]);
            Assert.Equal(0, translational.StartingNode.GetSpringReactionsForLoadCase("P")[1]);

            Build.Near(7.5529e-5, rotational.EndingNode.GetNodalDisplacementsForLoadCase("M")[5]);
            Build.Near(-2.2659, rotational.EndingNode.GetSpringReactionsForLoadCase("M")[5]);

            Assert.Equal(-0.01, settled.EndingNode.GetNodalDisplacementsForLoadCase("S")[1], 12);
            double[] end = settled.EndingNode.GetReactionsForLoadCase("S");
            double[] start = settled.StartingNode.GetReactionsForLoadCase("S");
            // 307.2 / 122.88 = 2.5 = L/2, the end moment to shear ratio of a fixed-fixed beam with
            // one end settled; only moment magnitudes are checked.
            Build.Near(-122.88, end[1]);
            Build.Near(122.88, start[1]);
            Build.Near(307.2, System.Math.Abs(end[5]));
            Build.Near(307.2, System.Math.Abs(start[5]));
            // With no span load the shear is constant along the member.
            Build.Near(-122.88, settled.GetInternalForcesForLoadCase(2, "S")[1]);
            Build.Near(-start[5], settled.GetInternalForcesForLoadCase(0, "S")[5]);
            Build.Near(end[5], settled.GetInternalForcesForLoadCase(5, "S")[5]);
        }

        [Fact]
        public void ImposedDisplacementOnAFreeDofDoesNothing()
        {
            var model = new Model();
            var member = Build.Cantilever(model, 5);
            member.EndingNode.init_ty = -0.01;
            Build.NodeLoad(member.EndingNode, "S");
            model.Solve();

            // An imposed displacement on an unconstrained dof is ignored, so everything stays
            // zero.
            Assert.Equal(new double[6], member.EndingNode.GetNodalDisplacementsForLoadCase("S"));
            Assert.Equal(new double[6], member.StartingNode.GetReactionsForLoadCase("S"));
        }
    }
}
