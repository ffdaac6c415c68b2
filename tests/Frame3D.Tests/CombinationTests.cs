using System;
using System.Collections.Generic;
using System.Linq;
using LoadCases;
using Xunit;

namespace Frame3D.Tests
{
    public class CombinationTests
    {
        private static void Same(double[] expected, double[] actual)
        {
            // Checks only the first six entries, to 9 decimal places.
            for (int k = 0; k < 6; k++) Assert.Equal(expected[k], actual[k], 9);
        }

        private static double[] Add(double a, double[] p, double b, double[] q)
        {
            // Entrywise a * p + b * q, over p's length.
            return p.Select((v, k) => a * v + b * q[k]).ToArray();
        }

        [Fact]
        public void AddEnvelopeAndNestedCombinations()
        {
            var model = new Model();
            var member = Build.Cantilever(model, 5);
            // Z is restrained and a spring added in dof 2, so the spring reactions below are not
            // all zero.
            member.EndingNode.dof3constraint = true;
            member.EndingNode.Kdof2 = 5000;
            Build.NodeLoad(member.EndingNode, "P").Py = -10;
            Build.NodeLoad(member.EndingNode, "Q").Pz = 5;
            // Q is both a node load and a member load under one name, so its results hold both.
            Build.MemberLoad(member, "Q").UniformLoad.VerticalUniformLoadsY.Add(new SuperUniformLoad(0, 5, 3, 3, LoadDefinitionFromStartingNode.Absolutely));
            model.Solve();

            var add = new LoadCombination("C1", ComboType.ADD);
            add.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("P", 2));
            add.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("Q", -0.5));
            // "missing" has no results. It still counts in LoadCases (3), yet the expected 2P -
            // 0.5Q shows it adds nothing.
            add.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("missing", 7));
            Assert.Equal(3, add.LoadCases.Count);
            var envelope = new LoadCombination("E", ComboType.ENVELOPE);
            envelope.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("P", 1));
            envelope.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("Q", 1));
            var scaled = new LoadCombination("A", ComboType.ADD);
            scaled.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("P", 1.35));
            var sum = new LoadCombination("B", ComboType.ADD);
            sum.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("P", 1));
            sum.InputLoadCasesOrCombos.Add(new LoadCaseWithFactor("Q", 1));
            var nested = new LoadCombination("N", ComboType.ENVELOPE);
            nested.InputLoadCasesOrCombos.Add(scaled);
            nested.InputLoadCasesOrCombos.Add(sum);
            // Holds combinations only, so no load cases are listed directly.
            Assert.Empty(nested.LoadCases);

            // Entry r here and entry r in combined read the same quantity, for a case and for a
            // combination.
            var results = new Func<string, double[]>[] {
                member.EndingNode.GetNodalDisplacementsForLoadCase,
                member.StartingNode.GetReactionsForLoadCase,
                member.EndingNode.GetSpringReactionsForLoadCase,
                name => member.GetInternalForcesForLoadCase(0, name),
                name => member.GetInternalForcesForLoadCase(2.5, name),
                name => member.GetDisplacementsForLoadCase(2.5, name) };
            var combined = new Action<LoadCombination, Action<double[], double[]>>[] {
                (c, check) => { member.EndingNode.GetNodalDisplacementsForLoadCombination(c, out var min, out var max); check(min, max); },
                (c, check) => { member.StartingNode.GetReactionsForLoadCombination(c, out var min, out var max); check(min, max); },
                (c, check) => { member.EndingNode.GetSpringReactionsForLoadCombination(c, out var min, out var max); check(min, max); },
                (c, check) => { member.GetInternalForcesForLoadCombination(0, c, out var min, out var max); check(min, max); },
                (c, check) => { member.GetInternalForcesForLoadCombination(2.5, c, out var min, out var max); check(min, max); },
                (c, check) => { member.GetDisplacementsForLoadCombination(2.5, c, out var min, out var max); check(min, max); } };

            for (int r = 0; r < results.Length; r++)
            {
                double[] p = results[r]("P"), q = results[r]("Q");
                // If both cases were all zero, every min and max check below would pass trivially.
                Assert.NotEqual(0, p.Concat(q).Sum(Math.Abs));
                double[] a = p.Select(v => 1.35 * v).ToArray(), b = Add(1, p, 1, q);
                // An ADD combination gives one value, so min and max must match.
                combined[r](add, (min, max) => { Same(Add(2, p, -0.5, q), min); Same(min, max); });
                // The envelope takes the entrywise min and max over P and Q.
                combined[r](envelope, (min, max) => { Same(p.Zip(q, Math.Min).ToArray(), min); Same(p.Zip(q, Math.Max).ToArray(), max); });
                // The nested envelope works on the combination results: A = 1.35P and B = P + Q.
                combined[r](nested, (min, max) => { Same(a.Zip(b, Math.Min).ToArray(), min); Same(a.Zip(b, Math.Max).ToArray(), max); });
            }
        }

        [Fact]
        public void LoadCaseEntriesAreTheSameByName()
        {
            var dead = new LoadCaseEntry("D", LoadCaseType.DEAD);
            Assert.True(dead.Equals(new LoadCaseEntry("D", LoadCaseType.DEAD)));
            Assert.False(dead.Equals(new LoadCaseEntry("L", LoadCaseType.LIVE)));
            Assert.False(dead.Equals("D"));
            // Equal entries must hash alike, so the two D entries collapse into one.
            Assert.Equal(2, new HashSet<LoadCaseEntry> { dead, new LoadCaseEntry("D", LoadCaseType.DEAD), new LoadCaseEntry("L", LoadCaseType.LIVE) }.Count);
        }
    }
}
