internal class Bootstrapper {
    static Bootstrapper() {
        ResourceInstaller.InstallNativeLibrary();
        NativeLoader.LoadNativeLibrary();
    }
}
