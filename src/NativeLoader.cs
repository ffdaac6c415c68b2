using System;
internal class NativeLoader {
    private static bool initialized;
    [System.Runtime.InteropServices.DllImport(ResourceInstaller.NativeLibraryName, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    internal extern static bool s([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string p0, int p1);
    [System.Runtime.InteropServices.DllImport(ResourceInstaller.NativeLibraryName, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    internal extern static bool t([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string p0, int p1);
    [System.Runtime.InteropServices.DllImport(ResourceInstaller.NativeLibraryName, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    internal extern static void u([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string p0);
    private static bool debugMode = false;
    private static bool statusRead = false;
    private static bool loaded = false;
    internal static void SetDebugMode(bool enabled) {
    }
    internal static string InvertChars(string text) {
        string result = "";
        int index;
        for (index = 0; (index < text.Length); index = (index + 1)) {
            result = (result + ((char)(255 - ((byte)(text[index])))));
        };
        return result;
    }
    internal static string DecodeBase64Unicode(string text) {
        byte[] bytes = System.Convert.FromBase64String(text);
        string decoded = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        return decoded;
    }
    internal static int GetStatus() {
        return 0;
    }
    internal static object GetHandle() {
        return null;
    }
    internal static void ClearState() {
    }
    internal static void LoadNativeLibrary() {
        if ((loaded == false)) {
            loaded = true;
            string MB5STRING = typeof(NativeLoader).Assembly.Location.ToString();
            int FBITASM = 0;
            System.Diagnostics.Process MYPROC = System.Diagnostics.Process.GetCurrentProcess();
            int m = 0;
            for (m = 0; (m < MYPROC.Modules.Count); m = (m + 1)) {
                try {
                    if ((MYPROC.Modules[m].FileName.ToString() == MB5STRING.ToString())) {
                        FBITASM = MYPROC.Modules[m].BaseAddress.ToInt32();
                        bool toest;
                        bool togest;
                        try {
                            toest = t(MB5STRING, FBITASM);
                        }
                        catch (System.DllNotFoundException) {
                            try {
                                togest = s(MB5STRING, FBITASM);
                            }
                            catch (System.DllNotFoundException) {
                                try {
                                    System.Windows.Forms.MessageBox.Show("Can\'t find native library!  Please install the  native library to your local directory or to your system(32) directory.", "\'Frame3D_nat.dll\' not found!");
                                    System.Windows.Forms.Application.Exit();
                                    System.Windows.Forms.Application.DoEvents();
                                }
                                catch {}
                            }
                        }
                        break;
                    }
                }
                catch (System.DllNotFoundException) {}
            }
        }
    }
}
