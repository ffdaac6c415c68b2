namespace Elements {
    internal class ElementWorkspace {
        public MatrixModels.StiffnessMatrix StartTransform;
        public MatrixModels.StiffnessMatrix EndTransform;
        private int FixedCount;
        public Vectors.Vector Load;
        public MatrixMath.Matrix Coupling;
        public double[] Solution;
        private int ReleasedCount;
        public System.Collections.Generic.List<int> RowIndices;
        public System.Collections.Generic.List<int> ColumnIndices;
        public System.Collections.Generic.List<int> Pivots;
        public double[] Prescribed;
        public double[] Residual;
        public double[] Mass;
        public double[,] Jacobian;
        public ElementWorkspace() {
        }
        
        static ElementWorkspace() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public void Initialize(int size) {
        }
        private void SplitSystem(MatrixMath.Matrix matrix, MatrixMath.Matrix load, out MatrixMath.Matrix reduced, out Vectors.Vector result) {
            reduced = null;
            result = null;
        }
    }
}
