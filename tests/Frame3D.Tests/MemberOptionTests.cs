using MathLib;
using Xunit;

namespace Frame3D.Tests
{
    public class MemberOptionTests
    {
        [Fact]
        public void EndReleasesFullAndPartial()
        {
            // krz 0 is a full moment release; 10000 is a rotational spring at both ends.
            foreach (double krz in new[] { 0.0, 10000 })
            {
                var model = new Model();
                var start = Build.Node(model, 0, 0, 0, true);
                var end = Build.Node(model, 5, 0, 0, true);
                var member = Build.Member(model, start, end, new Geometry.XYZ(0, 1, 0),
                    new MemberReleases { rz = true, krz = krz }, new MemberReleases { rz = true, krz = krz });
                Build.MemberLoad(member, "U").UniformLoad.VerticalUniformLoadsY.Add(new SuperUniformLoad(0, 1, -10, -10, LoadDefinitionFromStartingNode.Relatively));
                model.Solve();

                // With a spring, M = krz·θ and θ = wL³/24EI - M·L/2EI. That gives θ ≈ 3.404e-4 and
                // M ≈ 3.4041, so midspan drops to 31.25 - 3.4041.
                double endMoment = krz == 0 ? 0 : -3.4041;
                Build.Near(endMoment, member.GetInternalForcesForLoadCase(0, "U")[5]);
                Build.Near(endMoment, member.GetInternalForcesForLoadCase(5, "U")[5]);
                Build.Near(krz == 0 ? 31.25 : 27.846, member.GetInternalForcesForLoadCase(2.5, "U")[5]);
                Build.Near(25, start.GetReactionsForLoadCase("U")[1]);
                Build.Near(-endMoment, start.GetReactionsForLoadCase("U")[5]);
                // the member's own end rotation: the simply supported one when fully released
                Build.Near(krz == 0 ? -0.00040690 : -3.4041 / krz, member.GetDisplacementsForLoadCase(0, "U")[5]);
            }
        }

        [Fact]
        public void RigidStartOffsetShortensTheFlexibleLength()
        {
            var model = new Model();
            var member = Build.Cantilever(model, 5);
            // Only the 4 m from x = 1 to 5 bends. Tip deflection is PL³/3EI = 1.6667e-3 and
            // rotation PL²/2EI = 6.25e-4. The reaction still takes the full 5 m lever, 10 * 5 =
            // 50.
            member.RigidOffsetStartDx = 1;
            Build.NodeLoad(member.EndingNode, "P").Py = -10;
            model.Solve();

            double[] u = member.EndingNode.GetNodalDisplacementsForLoadCase("P");
            Build.Near(-0.0016667, u[1]);
            Build.Near(-0.000625, u[5]);
            double[] r = member.StartingNode.GetReactionsForLoadCase("P");
            Build.Near(10, r[1]);
            Build.Near(50, r[5]);
            // Inside the rigid offset the member does not move.
            Assert.Equal(0, member.GetDisplacementsForLoadCase(1, "P")[1], 12);
            Build.Near(-45, member.GetInternalForcesForLoadCase(0.5, "P")[5]);
        }

        [Fact]
        public void ShearDeformationAddsToBending()
        {
            // On 1 m, bending gives PL³/3EI = 2.6042e-5 and shear adds PL/(kGA) = 10 / (5/6 * G *
            // 0.32) = 3.25e-6. Z bending scales the bending part by Iz/Iy.
            foreach (bool shear in new[] { true, false })
            {
                var model = new Model();
                var start = Build.Node(model, 0, 0, 0, true);
                var end = Build.Node(model, 1, 0, 0, false);
                var member = new FrameSuperElement(0, start, end, new Geometry.XYZ(0, 1, 0), Build.Material(), Build.Section(),
                    new MemberReleases(), new MemberReleases(), shear, 5.0 / 6, 5.0 / 6);
                model.InputFiniteElements.Add(member);
                Build.NodeLoad(end, "Y").Py = -10;
                Build.NodeLoad(end, "Z").Pz = -10;
                model.Solve();

                double shearPart = shear ? -3.25e-6 : 0;
                Build.Near(-2.6042e-5 + shearPart, end.GetNodalDisplacementsForLoadCase("Y")[1]);
                Build.Near(-2.6042e-5 * 0.0042667 / 0.0170667 + shearPart, end.GetNodalDisplacementsForLoadCase("Z")[2]);
                Build.Near(-2.6042e-5 + shearPart, member.GetDisplacementsForLoadCase(1, "Y")[1]);
            }
        }

        [Fact]
        public void CompressionOnlyMembersInTensionAreTakenOut()
        {
            // The middle node moves only in X, and both 3 m members share the load equally when
            // both act. Under +10 the left member is in tension and drops out, so the right one
            // takes 10 and the node moves 10 * 3 / EA = 3.125e-6.
            foreach (bool compressionOnly in new[] { true, false })
            {
                var model = new Model();
                var left = Build.Node(model, -3, 0, 0, true);
                var middle = Build.Node(model, 0, 0, 0, true);
                var right = Build.Node(model, 3, 0, 0, true);
                middle.dof1constraint = false;
                var a = Build.Member(model, left, middle, new Geometry.XYZ(0, 1, 0));
                var b = Build.Member(model, middle, right, new Geometry.XYZ(0, 1, 0));
                a.CompressionOnlyMember = b.CompressionOnlyMember = compressionOnly;
                Build.NodeLoad(middle, "P").Px = 10;
                Build.NodeLoad(middle, "N").Px = -10;
                model.Solve();

                Build.Near(compressionOnly ? 0 : 5, a.GetInternalForcesForLoadCase(1, "P")[0]);
                Build.Near(compressionOnly ? -10 : -5, b.GetInternalForcesForLoadCase(1, "P")[0]);
                Build.Near(compressionOnly ? 3.125e-6 : 1.5625e-6, middle.GetNodalDisplacementsForLoadCase("P")[0]);
                Build.Near(compressionOnly ? 0 : -5, left.GetReactionsForLoadCase("P")[0]);
                Build.Near(compressionOnly ? -10 : -5, right.GetReactionsForLoadCase("P")[0]);
                // the other way round in the next case: the sets taken out are the case's own
                Build.Near(compressionOnly ? -10 : -5, a.GetInternalForcesForLoadCase(1, "N")[0]);
                Build.Near(compressionOnly ? 0 : 5, b.GetInternalForcesForLoadCase(1, "N")[0]);
            }
        }
    }
}
