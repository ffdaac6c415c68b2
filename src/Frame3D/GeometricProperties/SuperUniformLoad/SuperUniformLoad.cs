using System;
using Frame3D;

namespace Frame3D
{
    /// <summary>
    /// Trapezoidal loading defined (possibly partially) over a frame element
    /// </summary>
    [Serializable]
    public class SuperUniformLoad
    {
        public double StartMagnitude;
        public double EndMagnitude;
        public double StartPosition;
        public double EndPosition;
        internal LoadDefinitionFromStartingNode LoadDefinition;

        public SuperUniformLoad(double _xA, double _xB, double _pA, double _pB, LoadDefinitionFromStartingNode _loadDef)
        {
        }

        internal double EvaluateAt(double x)
        {
            return default(double);
        }

        internal double Integrate(double x)
        {
            return default(double);
        }
    }
}
