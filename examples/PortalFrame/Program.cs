using System;
using Frame3D;
using MathLib;

// A 3D portal frame: four fixed columns 4 high, beams 6 along X and 5 along Y at the top,
// one load case "L" with a lateral and a vertical load at a top corner.
class Program
{
    static void Main()
    {
        var material = new Material { ElasticModulus = 3e7, ShearModulus = 3e7 / 2.6 };
        var section = new FrameElementSection { Area = 0.32, MomentOfInertiaZ = 0.0042667, MomentOfInertiaY = 0.0170667, TorsionalConstant = 0.0117 };
        var model = new Model();
        double[,] corners = { { 0, 0 }, { 6, 0 }, { 6, 5 }, { 0, 5 } };
        var bases = new SuperNode[4];
        var tops = new SuperNode[4];
        for (int i = 0; i < 4; i++)
        {
            bases[i] = new SuperNode(i, corners[i, 0], corners[i, 1], 0)
            {
                dof1constraint = true, dof2constraint = true, dof3constraint = true,
                dof4constraint = true, dof5constraint = true, dof6constraint = true
            };
            tops[i] = new SuperNode(4 + i, corners[i, 0], corners[i, 1], 4);
            model.InputNodes.Add(bases[i]);
            model.InputNodes.Add(tops[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            // columns: local y along global X; beams: local y along global Z
            var b = bases[i];
            var t = tops[i];
            var n = tops[(i + 1) % 4];
            model.InputFiniteElements.Add(new FrameSuperElement(i, b, t, new Geometry.XYZ(b.x + 1, b.y, b.z), material, section,
                new MemberReleases(), new MemberReleases(), false, 0, 0));
            model.InputFiniteElements.Add(new FrameSuperElement(4 + i, t, n, new Geometry.XYZ(t.x, t.y, t.z + 1), material, section,
                new MemberReleases(), new MemberReleases(), false, 0, 0));
        }
        var load = new LinearLoadCaseForSuperNode("L", LoadCaseType.OTHER) { Px = 10, Pz = -50 };
        tops[2].LinearLoadCasesList.Add(load);

        model.Solve();

        Console.WriteLine("Loaded node (6, 5, 4) displacements UX UY UZ RX RY RZ:");
        Console.WriteLine("  " + Format(tops[2].GetNodalDisplacementsForLoadCase("L")));
        Console.WriteLine("Base reactions FX FY FZ MX MY MZ:");
        var sum = new double[3];
        foreach (var b in bases)
        {
            var r = b.GetReactionsForLoadCase("L");
            Console.WriteLine($"  ({b.x}, {b.y}, {b.z}): " + Format(r));
            for (int k = 0; k < 3; k++) sum[k] += r[k];
        }
        Console.WriteLine($"  sum of forces: {sum[0]:0.###} {sum[1]:0.###} {sum[2]:0.###} (loads: 10 0 -50)");
        var column = (FrameSuperElement)model.InputFiniteElements[4];
        Console.WriteLine("Column under the loaded node, N Vy Vz T My Mz at its base and top:");
        Console.WriteLine("  " + Format(column.GetInternalForcesForLoadCase(0, "L")));
        Console.WriteLine("  " + Format(column.GetInternalForcesForLoadCase(column.Length(), "L")));
    }

    static string Format(double[] values)
    {
        return string.Join(" ", Array.ConvertAll(values, v => v.ToString("0.######e+0")));
    }
}
