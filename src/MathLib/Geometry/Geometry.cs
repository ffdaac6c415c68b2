/*
 * Gathers static 2D and 3D geometry helpers and two small point structures, XYZ and XY, each of
 * which can give its Euclidean length. Frame members build XYZ points from node coordinates and
 * take the magnitude of their difference as the full distance between the nodes, before rigid end
 * offsets are subtracted. The polygon helpers take their outline as a list of XY vertices, and the
 * moment of inertia helper also takes an angle.
 */
using System.Collections.Generic;

namespace MathLib
{
    /// <summary>
    /// Provides common methods for 3D geometry calculations
    /// </summary>
    public class Geometry
    {
        internal static bool IsColinear(double x1, double y1, double x2, double y2, double x3, double y3, double eps)
        {
            return true;
        }

        /// <summary>
        /// An XYZ structure
        /// </summary>
        public struct XYZ
        {
            /// <summary>
            /// The fields are declared x, z, y, but the constructor assigns each by name, so XYZ(a,
            /// b, c) always gives x = a, y = b and z = c.
            /// </summary>
            public double x;
            public double z;
            public double y;

            /// <summary>
            /// XYZ structure constructor
            /// </summary>
            /// <param name="_x"></param>
            /// <param name="_y"></param>
            /// <param name="_z"></param>
            public XYZ(double _x, double _y, double _z)
            {
                x = _x;
                y = _y;
                z = _z;
            }

            /// <summary>
            /// Magnitude
            /// </summary>
            /// <returns></returns>
            public double Magnitude()
            {
                // This is the length of the vector from the origin; for example, (3, 4, 12) gives
                // sqrt(9 + 16 + 144) = 13.
                return System.Math.Sqrt(x * x + y * y + z * z);
            }
        }

        /// <summary>
        /// An XY structure
        /// </summary>
        public struct XY
        {
            /// <summary>
            /// XY has no constructor of its own, so x and y start at zero and are set through the
            /// fields.
            /// </summary>
            public double x;
            public double y;

            /// <summary>
            /// Magnitude
            /// </summary>
            /// <returns></returns>
            public double Magnitude()
            {
                // This is the planar counterpart of the XYZ length; for example, (3, 4) gives
                // sqrt(9 + 16) = 5.
                return System.Math.Sqrt(x * x + y * y);
            }
        }

        internal static bool TryIntersect(XYZ P0, XYZ P1, XYZ P2, XYZ P3, double eps, out XYZ resultPoint)
        {
            resultPoint = new XYZ();
            return true;
        }

        internal static bool IsInsidePolygon(List<XY> polygon, XY point, bool includeOnLine)
        {
            return true;
        }

        internal static XY FindCentroid(List<XY> polygon)
        {
            return default(XY);
        }

        internal static double ComputeArea(List<XY> polygon)
        {
            return default(double);
        }

        internal static double ComputeDistance(List<XY> polygon, XY point)
        {
            return default(double);
        }

        internal static double ComputeMoment(List<XY> polygon, XY point)
        {
            return default(double);
        }

        internal static double ComputeMomentOfInertia(List<XY> polygon, XY point, double angle)
        {
            return default(double);
        }
    }
}
