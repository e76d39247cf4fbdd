/*
 * Prevents a second running copy, then opens the main window with the first command-line argument
 * as its file path, or null when none is given.
 */
using System.Windows;
namespace dcb_extractor_wda
{
  public partial class App : Application
  {
    public App()
    {
      System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
      // The list includes this process itself, so a length above one means another copy is already
      // running.
      if (processes.Length > 1)
        Shutdown();
    }

    private void App_Startup(object sender, System.Windows.StartupEventArgs args)
    {
      string filePath = (string) null;
      if (args.Args.Length > 0)
        filePath = args.Args[0];
      new dcb_extractor_wda.view.Window_Main(filePath).Show();
    }
  }
}
