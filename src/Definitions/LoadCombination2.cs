/*
 * Holds the settings of one response spectrum load group: its name, direction, spectrum function,
 * mode combination rule, and the factors, damping and mode value used with them.
 */
using System;
using Frame3D;

namespace Definitions
{
    /// <summary>
    /// Response spectrum load group
    /// </summary>
    [Serializable]
    internal class LoadCombination2
    {        

        public string Name;
        public ResponseSpectrumDirection Direction;
        public ResponseSpectrumFunction SpectrumFunction;

        public ModeComboType ComboType;

        #region Private Fields

        internal double[] ApplicableFactors;
        internal double Damping;
        internal int magnitudeMode;
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public LoadCombination2(string _name, ResponseSpectrumDirection _direction, ModeComboType _Type)
        {
            // Only name, direction and combination type are set here; SpectrumFunction,
            // ApplicableFactors, Damping and magnitudeMode keep their defaults (null or zero).
            Name = _name;
            Direction = _direction;
            ComboType = _Type;
        }

        #endregion Constructor
    }
}
