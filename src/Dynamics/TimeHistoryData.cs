namespace Dynamics {
    internal class TimeHistoryData {
        internal double[] Time;
        internal double[] Displacement;
        internal double[] Velocity;
        internal double[] Acceleration;
        internal double[] Stress;
        internal double[] Strain;
        internal double[] Energy;
        internal double[] Damping;
        internal double[] Work;
        internal double[] Momentum;
        internal double[] Pressure;
        internal double[] Temperature;
        internal double[] Stiffness;
        internal double[] Load;
        internal double[] Reaction;
        internal double[] Residual;
        internal double[] Increment;
        internal double[] Ratio;
        internal double[] Norm;
        internal double[] Error;
        internal double[] Tolerance;
        internal double[] Scale;
        internal double[] Weights;
        internal double[] Factors;
        internal TimeHistoryData(int TimeSteps) {}
        
        static TimeHistoryData() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
}
