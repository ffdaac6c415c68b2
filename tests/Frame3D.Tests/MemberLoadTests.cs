using Xunit;

namespace Frame3D.Tests
{
    public class MemberLoadTests
    {
        // L = 5 along global X; start restrains UX UY UZ RX, end UY UZ
        private static FrameSuperElement SimplySupported(Model model)
        {
            var member = Build.Cantilever(model, 5);
            member.StartingNode.dof5constraint = member.StartingNode.dof6constraint = false;
            member.EndingNode.dof2constraint = member.EndingNode.dof3constraint = true;
            return member;
        }

        [Fact]
        public void SpanLoadsShowInReactionsAndAlongTheMember()
        {
            var model = new Model();
            var member = SimplySupported(model);
            var rel = LoadDefinitionFromStartingNode.Relatively;
            // Full span, w = 10 over L = 5: total 50, 25 at each end, midspan moment wL²/8 =
            // 31.25.
            Build.MemberLoad(member, "U").UniformLoad.VerticalUniformLoadsY.Add(new SuperUniformLoad(0, 1, -10, -10, rel));
            // Absolute 3.5 and relative 0.7 of 5 are the same point, so P and R must agree.
            Build.MemberLoad(member, "P").PointLoad.VerticalPointLoadsY.Add(new SuperPointLoad(3.5, -50, LoadDefinitionFromStartingNode.Absolutely));
            Build.MemberLoad(member, "R").PointLoad.VerticalPointLoadsY.Add(new SuperPointLoad(0.7, -50, rel));
            // From 1 m to 4 m, 4 rising to 10: total 21, resultant at about 2.714 m, giving 9.6
            // and 11.4. Left of 2.5 the load is 8.25, so shear is 9.6 - 8.25 = 1.35 and moment is
            // 24 - 5.625 = 18.375.
            Build.MemberLoad(member, "Z").UniformLoad.VerticalUniformLoadsZ.Add(new SuperUniformLoad(0.2, 0.8, -4, -10, rel));
            model.Solve();

            Assert.Equal(25, member.StartingNode.GetReactionsForLoadCase("U")[1], 6);
            Assert.Equal(25, member.EndingNode.GetReactionsForLoadCase("U")[1], 6);
            Assert.Equal(31.25, member.GetInternalForcesForLoadCase(2.5, "U")[5], 6);
            Assert.Equal(-25, member.GetInternalForcesForLoadCase(0, "U")[1], 6);
            // EI = 128001. Midspan deflection is 5wL⁴/384EI = 6.3578e-4, and end rotation is
            // wL³/24EI = 4.069e-4.
            Build.Near(-0.00063578, member.GetDisplacementsForLoadCase(2.5, "U")[1]);
            Build.Near(-0.00040690, member.GetDisplacementsForLoadCase(0, "U")[5]);

            foreach (var name in new[] { "P", "R" })
            {
                // With a = 3.5 and b = 1.5: 50 * 1.5 / 5 = 15, 50 * 3.5 / 5 = 35, and moment 15 *
                // 3.5 = 52.5.
                Assert.Equal(15, member.StartingNode.GetReactionsForLoadCase(name)[1], 6);
                Assert.Equal(35, member.EndingNode.GetReactionsForLoadCase(name)[1], 6);
                Assert.Equal(52.5, member.GetInternalForcesForLoadCase(3.5, name)[5], 6);
            }

            Assert.Equal(9.6, member.StartingNode.GetReactionsForLoadCase("Z")[2], 6);
            Assert.Equal(11.4, member.EndingNode.GetReactionsForLoadCase("Z")[2], 6);
            double[] f = member.GetInternalForcesForLoadCase(2.5, "Z");
            Assert.Equal(-18.375, f[4], 6);
            Assert.Equal(-1.35, f[2], 6);
        }

        [Fact]
        public void AxialTorsionalAndThermalLoads()
        {
            var model = new Model();
            var fixedBoth = Build.Cantilever(model, 5, endFixed: true);
            var free = Build.Cantilever(model, 5);
            // Both ends are fixed, so a torque of 8 at midspan splits into 4 at each end.
            Build.MemberLoad(fixedBoth, "M").PointLoad.PointMomentsAboutX.Add(new SuperPointLoad(2.5, 8, LoadDefinitionFromStartingNode.Absolutely));
            // 2 per metre over 5 m: 10 at the support, 5 at midspan, and tip movement qL²/2EA =
            // 2.6042e-6.
            Build.MemberLoad(free, "X").UniformLoad.UniformLoadX = 2;
            foreach (var member in new[] { fixedBoth, free })
            {
                Build.MemberLoad(member, "T").UniformLoad.TemperatureChange = 20;
                Build.MemberLoad(member, "G").UniformLoad.TemperatureGradient = 10;
            }
            model.Solve();

            Assert.Equal(-4, fixedBoth.StartingNode.GetReactionsForLoadCase("M")[3], 6);
            Assert.Equal(-4, fixedBoth.EndingNode.GetReactionsForLoadCase("M")[3], 6);
            Assert.Equal(4, fixedBoth.GetInternalForcesForLoadCase(1, "M")[3], 6);
            Assert.Equal(-4, fixedBoth.GetInternalForcesForLoadCase(4, "M")[3], 6);

            Assert.Equal(-10, free.StartingNode.GetReactionsForLoadCase("X")[0], 6);
            Assert.Equal(10, free.GetInternalForcesForLoadCase(0, "X")[0], 6);
            Assert.Equal(5, free.GetInternalForcesForLoadCase(2.5, "X")[0], 6);
            Build.Near(2.6042e-6, free.GetDisplacementsForLoadCase(5, "X")[0]);

            // Strain is 1e-5 * 20 = 2e-4. Held at both ends this gives 2e-4 * EA = 1920 in
            // compression. Free, the member grows 2e-4 * 5 = 0.001 with no force.
            Assert.Equal(-1920, fixedBoth.GetInternalForcesForLoadCase(2, "T")[0], 6);
            Assert.Equal(0, fixedBoth.GetDisplacementsForLoadCase(2, "T")[0], 12);
            Build.Near(0.001, free.EndingNode.GetNodalDisplacementsForLoadCase("T")[0]);
            Assert.Equal(0, free.GetInternalForcesForLoadCase(2, "T")[0], 6);

            // Curvature is 1e-5 * 10 / 0.4 = 2.5e-4. Held at both ends the moment is EI * 2.5e-4 =
            // 32 all along. Free, the tip moves 2.5e-4 * 25 / 2 = 0.003125.
            Build.Near(32, fixedBoth.GetInternalForcesForLoadCase(0, "G")[5]);
            Build.Near(32, fixedBoth.GetInternalForcesForLoadCase(3, "G")[5]);
            Assert.Equal(0, fixedBoth.GetDisplacementsForLoadCase(2, "G")[1], 12);
            Build.Near(-0.003125, free.GetDisplacementsForLoadCase(5, "G")[1]);
        }

        // Both ends fixed, L = 5, EIz = 3e7 * 0.0042667: closed forms of fixed end beams
        [Fact]
        public void FixedEndForcesOfPartialVaryingAndPointLoads()
        {
            var model = new Model();
            var member = Build.Cantilever(model, 5, endFixed: true);
            var abs = LoadDefinitionFromStartingNode.Absolutely;
            Build.MemberLoad(member, "H").UniformLoad.VerticalUniformLoadsY.Add(new SuperUniformLoad(0, 2.5, -10, -10, abs));
            Build.MemberLoad(member, "T").UniformLoad.VerticalUniformLoadsY.Add(new SuperUniformLoad(0, 1, 0, -10, LoadDefinitionFromStartingNode.Relatively));
            Build.MemberLoad(member, "P").PointLoad.VerticalPointLoadsY.Add(new SuperPointLoad(2, -50, abs));
            model.Solve();

            // wL² = 250. For P, a = 2 and b = 3, so MzA = Pab²/L² = 50 * 2 * 9 / 25 = 36.
            var expected = new[] {
                new { Name = "H", FyA = 20.3125, FyB = 4.6875, MzA = 11 * 250 / 192.0, MzB = -5 * 250 / 192.0 },
                new { Name = "T", FyA = 7.5, FyB = 17.5, MzA = 250 / 30.0, MzB = -12.5 },
                new { Name = "P", FyA = 32.4, FyB = 17.6, MzA = 36.0, MzB = -24.0 } };
            foreach (var e in expected)
            {
                double[] a = member.StartingNode.GetReactionsForLoadCase(e.Name);
                double[] b = member.EndingNode.GetReactionsForLoadCase(e.Name);
                Build.Near(e.FyA, a[1]);
                Build.Near(e.FyB, b[1]);
                Build.Near(e.MzA, a[5]);
                Build.Near(e.MzB, b[5]);
                Build.Near(-e.MzA, member.GetInternalForcesForLoadCase(0, e.Name)[5]);
            }
            double ei = 3e7 * 0.0042667;
            // Deflection under the point load is Pa³b³/(3EIL³), with a = 2 and b = 3.
            Build.Near(-50 * 8 * 27 / (3 * ei * 125), member.GetDisplacementsForLoadCase(2, "P")[1]);
            Build.Near(-50 * 9 * 21 / (6 * ei * 125), member.GetDisplacementsForLoadCase(1, "P")[1]);
        }
    }
}
