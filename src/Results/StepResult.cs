namespace Results {
    internal class StepResult {
        public double[] Minimums;
        public double[] Maximums;
        public double[] Averages;
        public StepResult(int SolutionSteps) {}
        static StepResult() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
    }
}
