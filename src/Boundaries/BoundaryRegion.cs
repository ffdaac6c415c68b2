using System;
namespace Boundaries {
    internal class BoundaryRegion {
        public int Index;
        public System.Collections.Generic.List<MathLib.Geometry.XY> BoundaryPoints;
        public double Z;
        internal double SecondMoment;
        internal double Area;
        internal double Perimeter;
        public System.Collections.Generic.List<LoadCases.LoadCaseEntry> LoadCases;
        internal double[] Weights;
        internal double[] Offsets;
        internal double[] Factors;
        internal System.Collections.Generic.List<NamedItems.NamedItem> Edges;
        internal MathLib.Geometry.XY Centroid;
        internal Results.StepResult Data;
        public BoundaryRegion(int _index, System.Collections.Generic.List<MathLib.Geometry.XY> _BoundaryPoints, double _z) {}
        
        /// <summary>
        /// Runs once, before the type is first used. The native library is installed before it is
        /// loaded, so the loader finds it in place.
        /// </summary>
        static BoundaryRegion() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        private int FindLoadCombinationIndex(string name) {
            return 0;
        }
        public double[] GetValues(string name) {
            return null;
        }
        public void Evaluate(object combination, out double[] minValues, out double[] maxValues) {
            minValues = default(double[]);
            maxValues = default(double[]);
        }
    }
}
