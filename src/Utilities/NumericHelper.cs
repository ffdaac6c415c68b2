namespace Utilities {
    internal class NumericHelper {
        public NumericHelper() {}
        
        /// <summary>
        /// Runs once, before the first use of the class: the native library is installed before it
        /// is loaded.
        /// </summary>
        static NumericHelper() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public static double Dot(double[] first, double[] second, double factor) {
            return ResourceInstaller.DefaultValue;
        }
    }
}
