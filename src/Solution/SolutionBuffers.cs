namespace Solution {
    internal class SolutionBuffers {
        public Vectors.Vector[] Displacements;
        public Vectors.Vector[] Forces;
        public Vectors.Vector[] Velocities;
        public Vectors.Vector[] Accelerations;
        public Vectors.Vector[] Loads;
        public Vectors.Vector[] Residuals;
        /// <summary>
        /// Each array has one slot per solution step, and each slot stays null until filled.
        /// Velocities, Accelerations and Residuals are left unallocated here.
        /// </summary>
        public SolutionBuffers(int SolutionSteps) {
            Displacements = new Vectors.Vector[SolutionSteps];
            Forces = new Vectors.Vector[SolutionSteps];
            Loads = new Vectors.Vector[SolutionSteps];
        }
        
        static SolutionBuffers() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
}
