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
            StartPosition = _xA;
            EndPosition = _xB;
            StartMagnitude = _pA;
            EndMagnitude = _pB;
            LoadDefinition = _loadDef;
        }

        /// <summary>
        /// The load's intensity at x (in the units of its positions), zero outside it
        /// </summary>
        internal double EvaluateAt(double x)
        {
            if (x < StartPosition || x > EndPosition)
            {
                return 0;
            }
            return StartMagnitude + (EndMagnitude - StartMagnitude) * (x - StartPosition) / (EndPosition - StartPosition);
        }

        internal double Integrate(double x)
        {
            return default(double);
        }
    }
}
