using System;
using MathLib;
using Xunit;

namespace Frame3D.Tests
{
    // Builds the small models the tests share: E = 3e7, G = E/2.6, A = 0.32, Iz = 0.0042667, Iy = 0.0170667, J = 0.0117
    internal static class Build
    {
        // expected to the five significant digits the checks give
        internal static void Near(double expected, double actual)
        {
            // The 1e-9 absolute term lets an expected 0 pass. For example, 0.0032552 accepts a gap
            // up to about 3.27e-7.
            Assert.True(Math.Abs(expected - actual) <= 1e-4 * Math.Abs(expected) + 1e-9, $"expected {expected}, got {actual}");
        }

        internal static Material Material()
        {
            return new Material { ElasticModulus = 3e7, ShearModulus = 3e7 / 2.6, ThermalExpansion = 1e-5 };
        }

        internal static FrameElementSection Section()
        {
            return new FrameElementSection { Area = 0.32, MomentOfInertiaZ = 0.0042667, MomentOfInertiaY = 0.0170667, TorsionalConstant = 0.0117, Height = 0.4 };
        }

        internal static SuperNode Node(Model model, double x, double y, double z, bool fixedNode)
        {
            // The node id is the current count, so ids follow insertion order from 0. All six dofs
            // are either fixed or free together.
            var node = new SuperNode(model.InputNodes.Count, x, y, z)
            {
                dof1constraint = fixedNode, dof2constraint = fixedNode, dof3constraint = fixedNode,
                dof4constraint = fixedNode, dof5constraint = fixedNode, dof6constraint = fixedNode
            };
            model.InputNodes.Add(node);
            return node;
        }

        internal static FrameSuperElement Member(Model model, SuperNode start, SuperNode end, Geometry.XYZ pointInPlaneXY,
            MemberReleases startReleases = null, MemberReleases endReleases = null)
        {
            // Ids follow insertion order. Each member gets its own material and section, and
            // missing releases become default MemberReleases. Shear deformation is off with zero
            // factors.
            var member = new FrameSuperElement(model.InputFiniteElements.Count, start, end, pointInPlaneXY, Material(), Section(),
                startReleases ?? new MemberReleases(), endReleases ?? new MemberReleases(), false, 0, 0);
            model.InputFiniteElements.Add(member);
            return member;
        }

        // A member along global X from 0 to length, local y along global Y, start node fully fixed
        internal static FrameSuperElement Cantilever(Model model, double length, bool endFixed = false)
        {
            return Member(model, Node(model, 0, 0, 0, true), Node(model, length, 0, 0, endFixed), new Geometry.XYZ(0, 1, 0));
        }

        internal static LinearLoadCaseForSuperNode NodeLoad(SuperNode node, string name)
        {
            // Every call adds a new entry, even for a name the node already has.
            var load = new LinearLoadCaseForSuperNode(name, LoadCaseType.OTHER);
            node.LinearLoadCasesList.Add(load);
            return load;
        }

        internal static LinearLoadCaseForSuperFrameElement MemberLoad(FrameSuperElement member, string name)
        {
            var load = new LinearLoadCaseForSuperFrameElement(name, LoadCaseType.OTHER);
            member.LinearLoadCasesList.Add(load);
            return load;
        }
    }
}
