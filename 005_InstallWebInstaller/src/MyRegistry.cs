/*
 * Shared settings read by MainWindow: the HKCU subkey, the main program name, which is replaced at
 * load, and the download locations.
 */
namespace Install_WebInstaller {
  class MyRegistry {
    public static string C_REG_ADR = "SOFTWARE\\COMPANY\\WPF-Web-Install";
    public static string C_MAINPROG = "Install_Main.exe";
    public static string url = "https://updates.example/version-company-2023.bin";
    public static string updateFile7z = "2023-Company-Update.7z";
    public static string updateUrl = "https://updates.example/" + updateFile7z;

  }
}
