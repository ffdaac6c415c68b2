/*
 * Carries one concentrated load for super-elements: its magnitude, its position along the member
 * and how that position is measured.
 */
using System;
using Frame3D;


namespace Frame3D
{
    /// <summary>
    /// A point load for super-elements.
    /// </summary>
    [Serializable]
    public class SuperPointLoad
    {
        public double Magnitude;
        public double Position;
        internal LoadDefinitionFromStartingNode LoadDefinition;

        public SuperPointLoad(double _x, double _P, LoadDefinitionFromStartingNode _loadDef)
        {
            // The constructor takes position first and magnitude second.
            Position = _x;
            Magnitude = _P;
            LoadDefinition = _loadDef;
        }

        internal double EvaluateAt(double x)
        {
            return default(double);
        }
    }
}
