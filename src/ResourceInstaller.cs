internal class ResourceInstaller {
    internal static MathLib.Geometry.XY DefaultPoint;
    internal static double DefaultValue;
    internal const string NativeLibraryName = "Frame3D_nat.dll";
    private static bool installed = false;
    public ResourceInstaller() {
    }
    internal static byte[] ReadAllBytes(string path) {
        byte[] h = new byte[0];
        if (System.IO.File.Exists(path)) {
            System.IO.FileStream stream;
            stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] keys;
            keys = new byte[stream.Length];
            stream.Read(keys, 0, keys.Length);
            stream.Close();
            h = keys;
        }
        return h;
    }
    internal static void InstallNativeLibrary() {
        if ((installed == false)) {
            installed = true;
            try {
                System.IO.Stream resourceStream = System.Reflection.Assembly.GetAssembly(typeof(ResourceInstaller)).GetManifestResourceStream("NRXTR00003XHF");
                resourceStream.Position = 0L;
                byte[] resourceBytes = new byte[(int)resourceStream.Length];
                resourceStream.Read(resourceBytes, 0, ((int)(resourceStream.Length)));
                System.Security.Cryptography.HashAlgorithm hash = new System.Security.Cryptography.MD5CryptoServiceProvider();
                string resourceHash = System.Convert.ToBase64String(hash.ComputeHash(resourceBytes, 0, resourceBytes.Length));
                try {
                    byte[] systemBytes;
                    systemBytes = ReadAllBytes((System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + ("\\" + NativeLibraryName)));
                    if ((resourceHash != System.Convert.ToBase64String(hash.ComputeHash(systemBytes, 0, systemBytes.Length)))) {
                        System.IO.FileStream systemStream;
                        systemStream = new System.IO.FileStream((System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + ("\\" + NativeLibraryName)), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        System.IO.BinaryWriter systemWriter;
                        systemWriter = new System.IO.BinaryWriter(systemStream);
                        systemWriter.Write(resourceBytes);
                        systemWriter.Close();
                        systemWriter = null;
                        systemStream = null;
                    }
                }
                catch {}
                try {
                    byte[] localBytes;
                    localBytes = ReadAllBytes((System.IO.Path.GetDirectoryName(typeof(ResourceInstaller).Assembly.Location) + ("\\" + NativeLibraryName)));
                    if ((resourceHash != System.Convert.ToBase64String(hash.ComputeHash(localBytes, 0, localBytes.Length)))) {
                        System.IO.FileStream localStream;
                        localStream = new System.IO.FileStream((System.IO.Path.GetDirectoryName(typeof(ResourceInstaller).Assembly.Location) + ("\\" + NativeLibraryName)), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        System.IO.BinaryWriter localWriter;
                        localWriter = new System.IO.BinaryWriter(localStream);
                        localWriter.Write(resourceBytes);
                        localWriter.Close();
                        localWriter = null;
                        localStream = null;
                    }
                }
                catch {}
            }
            catch {}
        }
    }
}
