namespace LoadCases {
    internal class LoadCaseEntry {
        public string Name;
        public Frame3D.LoadCaseType Type;
        public double Magnitude;
        public double Duration;
        public double StartTime;
        internal double EndTime;
        public LoadCaseEntry(string _name, Frame3D.LoadCaseType _type) {}
        
        static LoadCaseEntry() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        public override bool Equals(object obj) {
            return true;
        }
    }
}
