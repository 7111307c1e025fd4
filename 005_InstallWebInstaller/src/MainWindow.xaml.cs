/*
 * A one-window updater for an installed program. On load it checks that the bundled 7-Zip exists,
 * reads the program path from the registry, then downloads a small version file and enables
 * Install only if the remote version is newer than the stored one. Install starts a
 * BackgroundWorker that downloads the archive, extracts it with 7z and copies the Modul1 files
 * into the program's folder, reporting step numbers 1 to 7. Those numbers reach
 * worker_ProgressChanged on the UI thread, which updates the labels. On step 7 it records the new
 * version and launches the program; on an error it shows the collected messages. The fields
 * indexProgressbar, abbruch and sbErrorStrings are written by the worker and read by the UI
 * handler, and canClose blocks closing while the worker runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Install_WebInstaller.Properties;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
using Label = System.Windows.Controls.Label;
using Process = System.Diagnostics.Process;

namespace Install_WebInstaller
{
  /// <summary>
  /// Interaktionslogik für MainWindow.xaml
  /// </summary>
  public partial class MainWindow : System.Windows.Window
  {
    /// <summary>
    /// Forms part of the registry value names under which the window position is stored.
    /// </summary>
    private string dbtable = "Install_WebInstaller";
    private BackgroundWorker worker = null;

    private string _sourcepath = "";
    private bool allesAus = false;
    /// <summary>
    /// Full path of the main program, read from the registry; its folder becomes the copy target.
    /// </summary>
    private string companystartProgramm = "";
    private string companystartProgrammdirectory = "";
    /// <summary>
    /// Set to false while an install runs so that Window_Closing cancels any close attempt.
    /// </summary>
    private bool canClose = true;

    /// <summary>
    /// Step counter advanced only on the worker thread and passed as the progress value; 7 marks
    /// completion.
    /// </summary>
    private int indexProgressbar = 0;

    /// <summary>
    /// Bit masks applied to the third byte of the version file; each set bit enables one module
    /// button and its update step.
    /// </summary>
    private const int WEB_BINARY_MODUL1 = 0x01;
    private const int WEB_BINARY_MODUL2 = 0x02;
    private const int WEB_BINARY_MODUL3 = 0x04;
    /// <summary>
    /// Kept from checkUpdate so that a successful install can store bytes 0 and 1 as the new
    /// version.
    /// </summary>
    private byte[] webbytes;

    private bool hasUpdateModul1 = false;
    private bool hasUpdateModul2 = false;
    private bool hasUpdateModul3 = false;




    /// <summary>
    /// Set by the worker on any failure; worker_ProgressChanged treats it as the end of the run.
    /// </summary>
    private bool abbruch = false;

    /// <summary>
    /// Collects error texts from the worker steps; it is cleared at each install and shown when a
    /// run is aborted.
    /// </summary>
    private StringBuilder sbErrorStrings = new StringBuilder();

    public MainWindow()
    {
      InitializeComponent();
    }


    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      Title = Basis.getProgPath();

      // Uses the same key and name as Window_Closing, so the position saved on close is restored
      // here.
      Basis.setWindowPositionFromRegistry(this, MyRegistry.C_REG_ADR + "\\position", "table" + dbtable);
      companystartProgramm = Basis.ReadRegString(MyRegistry.C_REG_ADR, "Programmdirectory");
      string zip7zpath = Basis.getProgPath() + "7z\\7z.exe";
      if (File.Exists(zip7zpath))
      {

        if (File.Exists(companystartProgramm))
        {
          // Runs synchronously on the UI thread, so the window waits for the version download.
          checkUpdate();
          FileInfo fi = new FileInfo(companystartProgramm);
          // Replaces the default program name with the file name actually found, which the
          // running-process check in bnInstall_Click uses.
          MyRegistry.C_MAINPROG = fi.Name;
          companystartProgrammdirectory = fi.DirectoryName;
          if (!companystartProgrammdirectory.EndsWith("\\"))
          {
            companystartProgrammdirectory += "\\";
          }
          labelProgrammpfad.Content = "Programm: " + companystartProgramm;

          // Becomes the base folder checked by bnInstall_Click.
          _sourcepath = Basis.getProgPath();   // premanenter speicher fuer allg. speichern
        }
        else
        {
          Basis.Message("Das Programm " + MyRegistry.C_MAINPROG + " ist nicht installiert", "Hinweis");
          bnInstall.IsEnabled = false;
        }
      }
      else
      {
        Basis.Message("Das Zip-Programm " + zip7zpath + "\r\nexistiert nicht", "Hinweis");
        bnInstall.IsEnabled = false;
      }
    }


    private void checkUpdate()
    {
      labelProgressbar.Content = "Laden der Updateversion";
      try
      {
        using (WebClient client = new WebClient())
        {

          // The first three bytes are read: major version, minor version and the module flag byte.
          // A shorter response throws and lands in the catch.
          webbytes = client.DownloadData(MyRegistry.url);

          int hv = webbytes[0];
          int nv = webbytes[1];

          hasUpdateModul1 = (webbytes[2] & WEB_BINARY_MODUL1) > 0;
          hasUpdateModul2 = (webbytes[2] & WEB_BINARY_MODUL2) > 0;
          hasUpdateModul3 = (webbytes[2] & WEB_BINARY_MODUL3) > 0;
          bnModul1.IsEnabled = hasUpdateModul1;
          bnModul2.IsEnabled = hasUpdateModul2;
          bnModul3.IsEnabled = hasUpdateModul3;

          int hvv = Basis.ReadRegInt(MyRegistry.C_REG_ADR, "Hauptversion");
          int nvv = Basis.ReadRegInt(MyRegistry.C_REG_ADR, "Nebenversion");

          // Versions are compared as major*1000 + minor. For example, remote 2.5 gives 2005 and
          // stored 2.4 gives 2004, so Install is enabled. Missing registry values count as 0.0.
          int vv = hv * 1000 + nv;
          int gv = hvv * 1000 + nvv;

          labelAktuelleVersion.Content = "Aktuelle Version: " + hvv + "." + nvv;
          labelNeueVersion.Content = "Neue Version: " + hv + "." + nv;

          if (gv < vv)
          {
            bnInstall.IsEnabled = true;
          }
          else
          {
            bnInstall.IsEnabled = false;
          }

        }
      }
      catch (Exception e)
      {
        bnInstall.IsEnabled = false;
        Basis.Message("Fehler beim Update-Laden aus dem Internet" + "\r\n" + e.ToString(), "Hinweis");
      }
      labelProgressbar.Content = "";
    }




    /// <summary>
    /// Keyboard.IsKeyDown reads the live key state; Return installs only when the button is
    /// enabled, so a disabled install cannot be started from the keyboard.
    /// </summary>
    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
      if (Keyboard.IsKeyDown(Key.Return))
      {
        e.Handled = true;
        if (bnInstall.IsEnabled)
        {
          bnInstall_Click(sender, e);
        }
      }
      if (Keyboard.IsKeyDown(Key.Escape))
      {
        e.Handled = true;
        bnEsc_Click(sender, e);
      }
    }
    private void bnInstall_Click(object sender, RoutedEventArgs e)
    {
      if (!Directory.Exists(_sourcepath))
      {
        Basis.ErrorMsg("Das Quell-Verzeichnis existiert nicht\r\n" + _sourcepath, "Fehler");
      }
      else
      {
        Process[] processes = null;
        try
        {
          // Programm prüfen
          processes = Process.GetProcesses();
          foreach (Process proc in processes)
          {
            // ProcessName has no extension, so the configured file name is stripped before
            // comparing.
            if (proc.ProcessName.Equals(Path.GetFileNameWithoutExtension(MyRegistry.C_MAINPROG)))
            {
              // Close only releases this Process object; the running program is left alone and the
              // user is asked to close it.
              proc.Close();
              Basis.Message("Das Programm " + MyRegistry.C_MAINPROG + " ist noch im Speicher." +
                "\r\nBitte erst das Programm " + MyRegistry.C_MAINPROG + " schließen", "Hinweis");
              return;
            }
          }
        }
        catch (Exception)
        {
          Basis.ErrorMsg("Das Programm " + MyRegistry.C_MAINPROG + " konnte nicht gelöscht werden", "Hinweis");
          return;
        }

        if (!_sourcepath.EndsWith("\\"))
        {
          _sourcepath += "\\";
        }

        sbErrorStrings.Clear();
        progressbar.Visibility = Visibility.Visible;

        // Seven steps: three in loadUpdate, one after extraction and one per module.
        progressbar.Maximum = 7;  // Dateianzahl + 1
        progressbar.Value = 0;
        indexProgressbar = 0;

        abbruch = false;

        labelProgressbar.Content = "Verbinden mit dem Web";

        bnInstall.IsEnabled = false;
        canClose = false;
        // A fresh worker is built for each run, so handlers never pile up on an old one.
        worker = new BackgroundWorker();
        worker.WorkerReportsProgress = true;
        worker.DoWork += updateAction;
        worker.ProgressChanged += worker_ProgressChanged;

        worker.RunWorkerAsync();   // runs updateAction as a new thread
      }
    }

    /// <summary>
    /// BackgroundWorker raises this on the UI thread, so it can touch controls that updateAction
    /// must not.
    /// </summary>
    void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      progressbar.Value = e.ProgressPercentage;
      Title = e.ProgressPercentage.ToString();
      switch (e.ProgressPercentage)
      {
        case 1:
          labelProgressbar.Content = "Verbinden mit dem Web";
          break;
        case 2:
          labelProgressbar.Content = "Download des Updates";
          break;
        case 3:
          labelProgressbar.Content = "Temporäres Speichern des Updates";
          break;
        case 4:
          labelProgressbar.Content = "Entzippen des Updates";
          break;
        case 5:
          labelProgressbar.Content = "Installieren des Plugins 'Modul1'";
          break;
        case 6:
          labelProgressbar.Content = "Installieren des Plugins 'Modul2'";
          break;
        case 7:
          labelProgressbar.Content = "Installieren des Plugins 'Modul3'";
          break;
      }
      // Ends the run either on the last step or on any report made after abbruch was set.
      if (e.ProgressPercentage == progressbar.Maximum || abbruch)
      {
        progressbar.Value = 0;
        progressbar.Visibility = Visibility.Hidden;
        progressbar.Value = 0;

        if (abbruch)
        {
          bnInstall.IsEnabled = true;
          canClose = true;
          if (sbErrorStrings.Length > 0)
          {
            Basis.ErrorMsg(sbErrorStrings.ToString(), "Fehler");
          }
        }
        else
        {
          Basis.Message("Das Update wurde erfolgreich installiert", "Hinweis");
          // The version stored is the one from the file read in checkUpdate, not anything inside
          // the archive.
          Basis.WriteRegInt(MyRegistry.C_REG_ADR, "Hauptversion", webbytes[0]);
          Basis.WriteRegInt(MyRegistry.C_REG_ADR, "Nebenversion", webbytes[1]);
          Basis.WriteRegBool(MyRegistry.C_REG_ADR, "setVersion2023", true);
          Basis.WriteRegInt(MyRegistry.C_REG_ADR, "Day", DateTime.Now.Day);
          Basis.WriteRegInt(MyRegistry.C_REG_ADR, "Month", DateTime.Now.Month);
          Basis.WriteRegInt(MyRegistry.C_REG_ADR, "Year", DateTime.Now.Year);

          if (File.Exists(companystartProgramm))
          {
            Process proc1 = new Process();
            proc1.StartInfo.Arguments = "";
            proc1.StartInfo.FileName = companystartProgramm;
            proc1.Start();
            proc1.Close();
          }
          // canClose must be true before Close, otherwise Window_Closing would cancel it.
          canClose = true;
          Close();
        }
      }
    }


    /// <summary>
    /// Runs on the worker thread: download, extract, then the module steps. Each failure sets
    /// abbruch before reporting so that the UI handler sees it with that report.
    /// </summary>
    private void updateAction(object sender, DoWorkEventArgs e)
    {
      if (!loadUpdate())
      {
        abbruch = true;
        // Reports the current step without advancing, which is enough to trigger the abort path.
        worker.ReportProgress(indexProgressbar);
      }
      else
      if (!entzippen())
      {
        abbruch = true;
        worker.ReportProgress(indexProgressbar);
      }
      else
      {
        worker.ReportProgress(++indexProgressbar);
        Thread.Sleep(1000);
        if (hasUpdateModul1)
        {
          // Both paths end in a backslash, which copyFiles relies on when joining names.
          if (!copyFiles(Basis.getProgPath() + "Modul1\\", companystartProgrammdirectory))
          {
            sbErrorStrings.AppendLine("Das Programm konnte nicht kopiert werden");
            // error handling
            abbruch = true;
            // The copy failure advances the step once and stops, so the UI aborts at step 5.
            worker.ReportProgress(++indexProgressbar);
            Thread.Sleep(1000);
            return;
          }
        }
        worker.ReportProgress(++indexProgressbar);
        Thread.Sleep(1000);
        if (hasUpdateModul2)
        {
          //  NIX
        }
        worker.ReportProgress(++indexProgressbar);
        Thread.Sleep(1000);
        if (hasUpdateModul3)
        {
          //  NIX
        }
        worker.ReportProgress(++indexProgressbar);
        Thread.Sleep(1000);
      }
    }

    /// <summary>
    /// Reports steps 1 to 3 around the connection, the download and the save. The archive is
    /// written next to the executable under the configured name, replacing any earlier copy.
    /// </summary>
    private bool loadUpdate()
    {
      try
      {
        using (WebClient client = new WebClient())
        {
          worker.ReportProgress(++indexProgressbar);
          Thread.Sleep(10);

          // The whole archive is held in memory before it is written.
          byte[] bytes = client.DownloadData(MyRegistry.updateUrl);

          worker.ReportProgress(++indexProgressbar);
          Thread.Sleep(1000);


          using FileStream fsMyox = new FileStream(Basis.getProgPath() + MyRegistry.updateFile7z, System.IO.FileMode.Create);
          using BinaryWriter writer = new BinaryWriter(fsMyox);
          writer.Write(bytes);
          writer.Close();
          fsMyox.Close();

          worker.ReportProgress(++indexProgressbar);
          Thread.Sleep(1000);
        }
      }
      catch (Exception e)
      {
        sbErrorStrings.AppendLine("Fehler beim Laden des Updates aus dem Internet" + "\r\n" + e.ToString());
        return false;
      }
      return true;
    }
    /// <summary>
    /// Deletes the old Modul folders first so files from an earlier extraction cannot survive, then
    /// extracts with 7z, waiting for it and treating any non-zero exit code as a failure.
    /// </summary>
    private bool entzippen()
    {
      string[] modulArray = { "Modul1", "Modul2", "Modul3" };
      try
      {
        foreach (string modulx in modulArray)
        {
          string modulDir = Basis.getProgPath() + modulx;
          if (Directory.Exists(modulDir))
          {
            Directory.Delete(modulDir, true);
          }
        }

        Process proc2 = new Process();
        proc2.StartInfo.FileName = Basis.getProgPath() + "7z\\7z.exe";
        // The trailing backslash is trimmed because a backslash right before the closing quote
        // would escape it in Windows argument parsing. The -y flag answers prompts with yes, and
        // -o sets the output folder.
        proc2.StartInfo.Arguments = "x \"" + Basis.getProgPath() + MyRegistry.updateFile7z + "\" -y -o\"" + Basis.getProgPath().TrimEnd('\\') + "\"";
        proc2.Start(); proc2.WaitForExit();
        int exitCode = proc2.ExitCode;
        proc2.Close();
        if (exitCode != 0)
        {
          sbErrorStrings.AppendLine("Fehler beim Entzippen des Updates aus dem Internet" + "\r\n" + "7z: " + exitCode);
          return false;
        }
      }
      catch (Exception e)
      {
        sbErrorStrings.AppendLine("Fehler beim Entzippen des Updates aus dem Internet" + "\r\n" + e.ToString());
        return false;
      }
      return true;
    }

    /// <summary>
    /// Copies only the top-level files of sourceDir and overwrites existing ones. A missing
    /// sourceDir returns false without adding an error text, so the caller adds its own.
    /// </summary>
    private bool copyFiles(string sourceDir, string destDir)
    {
      try
      {
        if (Directory.Exists(sourceDir))
        {
          string[] files = Directory.GetFiles(sourceDir);
          // Copy the files and overwrite if exists
          foreach (string fileNameFull in files)
          {
            string fileName = Basis.getFilename(fileNameFull);
            // destDir must already end with a backslash, since the name is appended directly.
            string destFile = destDir + fileName;
            System.IO.File.Copy(fileNameFull, destFile, true);
          }
        }
        else
          return false;
      }
      catch (Exception e)
      {
        sbErrorStrings.AppendLine("Fehlerhafte Dateioperation" + "\r\n" + e.ToString());
        return false;
      }
      return true;
    }


    private void bnEsc_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }



    /// <summary>
    /// The position is saved even when the close is cancelled during an install.
    /// </summary>
    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (canClose)
      {
        e.Cancel = false;
      }
      else
      {
        e.Cancel = true;
      }

      Basis.writeWindowPosition2Registry(this, MyRegistry.C_REG_ADR + "\\position", "table" + dbtable);
    }








  }
}
