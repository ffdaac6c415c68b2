namespace LoadCases {
    internal class LoadCaseEntry {
        public string Name;
        public Frame3D.LoadCaseType Type;
        public double Magnitude;
        public double Duration;
        public double StartTime;
        internal double EndTime;
        public LoadCaseEntry(string _name, Frame3D.LoadCaseType _type) {
            Name = _name;
            Type = _type;
        }
        
        static LoadCaseEntry() {
            ResourceInstaller.InstallNativeLibrary();
            NativeLoader.LoadNativeLibrary();
        }
        /// <summary>
        /// Equality and hashing use only Name, so entries that share a name but differ in Type or
        /// times count as equal in sets and dictionaries.
        /// </summary>
        public override bool Equals(object obj) {
            return obj is LoadCaseEntry && ((LoadCaseEntry)obj).Name == Name;
        }
        /// <summary>
        /// A null Name hashes to 0, which matches Equals treating two null names as equal.
        /// </summary>
        public override int GetHashCode() {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
