/*
 * Static helpers for the installer window: message boxes, path handling, a regex check, colour
 * parsing, two small integer and character transforms, and typed reads and writes of values under
 * a subkey of HKEY_CURRENT_USER. The window-position methods build value names from a title plus
 * fixed suffixes and go through ReadRegInt and WriteRegInt, so a missing key or value reads as 0
 * and leads to the fallback position. Every registry reader returns 0, 0.0, false or an empty
 * string when the key or value is absent. On an exception a reader shows an error dialog and
 * returns the same default. Every writer creates the subkey if needed and reports success as a
 * bool.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text;
using System.Text.RegularExpressions;

namespace Install_WebInstaller
{
  class Basis
  {

    /// <summary>
    /// GetTempFileName creates an empty file on disk and returns its full path, so the caller owns
    /// a real file rather than just a name.
    /// </summary>
    public static string getTempFile()
    {
      return System.IO.Path.GetTempFileName();
    }


    /// <summary>
    /// Restores the saved size and position only if the stored values look usable; otherwise it
    /// moves the window to a fixed spot and keeps its XAML size.
    /// </summary>
    public static void setWindowPositionFromRegistry(Window dialog, string regadr, string title)
    {
      int top = Basis.ReadRegInt(regadr, title + "_Top1");
      int left = Basis.ReadRegInt(regadr, title + "_Left1");
      int width = Basis.ReadRegInt(regadr, title + "_Width1");
      int height = Basis.ReadRegInt(regadr, title + "_Height1");

      int screenLeft = (int)SystemParameters.VirtualScreenLeft;
      int virtualScreenWidth = (int)SystemParameters.VirtualScreenWidth;
      int virtualScreenHeight = (int)SystemParameters.VirtualScreenHeight;

      // Missing values read as 0, so a first run fails on top > 0 and takes the fallback. With top
      // 300 and height 400, top minus half the height (200) must not exceed the virtual screen
      // height, and left must lie within the virtual screen's horizontal span; a width of 50 or
      // less is rejected.
      if (top > 0 && top - (height >> 1) <= virtualScreenHeight && left >= screenLeft && left <= (screenLeft + virtualScreenWidth) && width > 50)
      {
        dialog.Top = top;
        dialog.Left = left;
        dialog.Width = width;
        dialog.Height = height;
      }
      else
      {
        dialog.Top = 100;
        dialog.Left = 20;
      }
    }

    /// <summary>
    /// Restores only width and height; when no usable width is stored it falls back to the same
    /// fixed top-left spot as setWindowPositionFromRegistry.
    /// </summary>
    public static void setWindowPositionFromRegistryWidthHeight(Window dialog, string regadr, string title)
    {
      int width = Basis.ReadRegInt(regadr, title + "_Width1");
      int height = Basis.ReadRegInt(regadr, title + "_Height1");

      if (width > 50)
      {
        dialog.Width = width;
        dialog.Height = height;
      }
      else
      {
        dialog.Top = 100;
        dialog.Left = 20;
      }
    }



    /// <summary>
    /// Casting to int truncates fractional device-independent values, so 100.7 is stored as 100.
    /// </summary>
    public static void writeWindowPosition2Registry(Window dialog, string regadr, string title)
    {
      Basis.WriteRegInt(regadr, title + "_Top1", (int)dialog.Top);
      Basis.WriteRegInt(regadr, title + "_Left1", (int)dialog.Left);
      Basis.WriteRegInt(regadr, title + "_Width1", (int)dialog.Width);
      Basis.WriteRegInt(regadr, title + "_Height1", (int)dialog.Height);
    }

    /// <summary>
    /// Derives the folder of the running executable from the first command-line argument, always
    /// with a trailing backslash. For example, a program at D:\Tools\setup.exe yields D:\Tools\.
    /// </summary>
    public static string getProgPath()
    {
      string[] arguments = Environment.GetCommandLineArgs();

      string arg0 = arguments[0];

      // With no backslash, pos is -1 and Substring(0, 0) returns an empty string, so the result
      // becomes a lone backslash.
      int pos = arg0.LastIndexOf("\\");
      string prog_path = arg0.Substring(0, pos + 1);
      if (!prog_path.EndsWith("\\"))
        prog_path += "\\";

      return prog_path;
    }


    public static MessageBoxResult readYesNoCancel(string message, string title)
    {
      return MessageBox.Show(message, title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
    }

    public static bool readYesNo(string message, string title)
    {
      return MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
    }

    /// <summary>
    /// The same Yes/No question as readYesNo, but No is the default button, so pressing Enter
    /// answers No.
    /// </summary>
    public static bool readNoYes(string message, string title)
    {
      return MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes;
    }

    public static void Message(string text, string title)
    {
      MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Information);
    }

    public static void ErrorMsg(string text, string title)
    {
      MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Error);
    }

    /// <summary>
    /// Any exception, such as an invalid path or missing rights, is swallowed and turned into
    /// false. CreateDirectory also succeeds when the folder already exists.
    /// </summary>
    public static bool createPath(string path)
    {
      try
      {
        Directory.CreateDirectory(path);
        return true;
      }
      catch { }
      return false;
    }
    /// <summary>
    /// Regex.IsMatch looks for a match anywhere in the item unless the pattern is anchored: "\d"
    /// accepts "a1". On a mismatch the error text is shown as an information box before returning
    /// false.
    /// </summary>
    public static bool CheckRegex(string item, string regexpr, string errormessage)
    {
      {
        bool isMatch = Regex.IsMatch(item, regexpr);
        if (isMatch == true)
        {
          return true;
        }
        Basis.Message(errormessage, "Hinweis");
      }
      return false;
    }

    /***************  handle registry  ***************/

    public static string ReadRegString(string root, string KeyName)
    {
      //since there is no "default" value in .NET Framework,
      //we have to add a value by ourselves
      string keyValueString = "";
      try
      {
        //check if "MyKeyName" exists
        using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          //error
          return "";
        }
        // Returns an empty string for a missing value, the same as for a missing key, so callers
        // cannot tell the two cases apart.
        if (myKey.GetValue(KeyName) == null)
          keyValueString = "";
        else
        {
          // ToString turns any stored kind into text; a DWord 5, for example, comes back as "5".
          keyValueString = myKey.GetValue(KeyName).ToString();
        }
        return keyValueString;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Writing registry " + KeyName.ToUpper());
        //error
        return "";
      }
    }

    public static long ReadRegLong(string root, string KeyName)
    {
      //since there is no "default" value in .NET Framework,
      //we have to add a value by ourselves
      long keyValueLong;

      try
      {
        //check if "MyKeyName" exists
        using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          //error
          return 0;
        }
        if (myKey.GetValue(KeyName) == null)
          keyValueLong = 0;
        else
        {
          string skey = myKey.GetValue(KeyName).ToString();
          // The text is parsed as unsigned 64-bit and then cast, so text such as "-1" throws, and
          // the catch returns 0.
          keyValueLong = (long)Convert.ToUInt64(skey);
        }

        return keyValueLong;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Reading registry long" + KeyName.ToUpper());
        //error
        return 0;
      }
    }

    public static int ReadRegInt(string root, string KeyName)
    {
      //since there is no "default" value in .NET Framework,
      //we have to add a value by ourselves
      int keyValueInt;

      try
      {
        //check if "MyKeyName" exists
        using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          //error
          return 0;
        }
        if (myKey.GetValue(KeyName) == null)
          keyValueInt = 0;
        else
        {
          string skey = myKey.GetValue(KeyName).ToString();
          // A DWord written by WriteRegInt comes back as decimal text and parses here. Non-numeric
          // text or a value outside the int range throws and yields 0 through the catch.
          keyValueInt = Convert.ToInt32(skey);
        }

        return keyValueInt;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Reading registry int" + KeyName.ToUpper());
        //error
        return 0;
      }
    }

    public static ulong ReadRegULong(string root, string KeyName)
    {
      //since there is no "default" value in .NET Framework,
      //we have to add a value by ourselves
      string skey;
      ulong keyValueULong = 0;

      try
      {
        //check if "MyKeyName" exists
        using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          //error
          return 0;
        }
        if (myKey.GetValue(KeyName) == null)
          keyValueULong = 0;
        else
        {
          skey = myKey.GetValue(KeyName).ToString();
          // Matches the QWord that WriteRegULong stores.
          keyValueULong = Convert.ToUInt64(skey);
        }

        return keyValueULong;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Reading registry double" + KeyName.ToUpper());
        //error
        return 0;
      }
    }

    public static double ReadRegDouble(string root, string KeyName)
    {
      //since there is no "default" value in .NET Framework,
      //we have to add a value by ourselves
      string skey;
      double keyValueDouble = 0.0;

      try
      {
        //check if "MyKeyName" exists
        using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          //error
          return 0.0;
        }
        if (myKey.GetValue(KeyName) == null)
          keyValueDouble = 0.0;
        else
        {
          skey = myKey.GetValue(KeyName).ToString();
          // Parsed with the current culture, the same culture WriteRegDouble used when formatting,
          // so the value round-trips only while that culture is unchanged.
          keyValueDouble = Convert.ToDouble(skey);
        }

        return keyValueDouble;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Reading registry double" + KeyName.ToUpper());
        //error
        return 0.0;
      }
    }

    public static bool ReadRegBool(string root, string KeyName)
    {
      //since there is no "default" value in .NET Framework,
      //we have to add a value by ourselves
      bool keyValueBool;

      try
      {
        //check if "MyKeyName" exists
        using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          //error
          return false;
        }
        if (myKey.GetValue(KeyName) == null)
          keyValueBool = false;
        else
        {
          // Unboxing requires a stored DWord, which WriteRegBool writes. Any other kind throws
          // InvalidCastException, and the catch returns false. Only exactly 1 counts as true.
          int v = (int)myKey.GetValue(KeyName);
          keyValueBool = (v == 1);
        }

        return keyValueBool;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Reading registry bool" + KeyName.ToUpper());
        //error
        return false;
      }
    }

    public static bool WriteRegString(string root, string KeyName, string Value)
    {
      try
      {
        //create new key
        using RegistryKey myKey = Registry.CurrentUser.CreateSubKey(root);
        if (myKey == null)
        {
          return false;
        }
        // Overwrites any earlier value of the same name, whatever its kind.
        myKey.SetValue(KeyName, Value, RegistryValueKind.String);
        return true;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Writing registry string" + KeyName.ToUpper());
        //error
        return false;
      }
    }

    public static bool WriteRegULong(string root, string KeyName, ulong Value)
    {
      try
      {
        //create new key
        using RegistryKey myKey = Registry.CurrentUser.CreateSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          return false;
        }
        // Stored as QWord so ReadRegULong and ReadRegLong get the full 64-bit value back.
        myKey.SetValue(KeyName, Value, RegistryValueKind.QWord);
        return true;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Writing registry long" + KeyName.ToUpper());
        //error
        return false;
      }
    }

    public static bool WriteRegInt(string root, string KeyName, int Value)
    {
      try
      {
        //create new key
        using RegistryKey myKey = Registry.CurrentUser.CreateSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          return false;
        }
        // The value is stored as a DWord, which ReadRegInt reads back as text and reparses.
        myKey.SetValue(KeyName, Value, RegistryValueKind.DWord);
        return true;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Writing registry int" + KeyName.ToUpper());
        //error
        return false;
      }
    }

    public static bool WriteRegDouble(string root, string KeyName, double Value)
    {
      try
      {
        //create new key
        using RegistryKey myKey = Registry.CurrentUser.CreateSubKey(root);

        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          return false;
        }
        // Stored as culture-formatted text because the registry has no floating-point value kind;
        // ReadRegDouble reparses it.
        myKey.SetValue(KeyName, Value.ToString(), RegistryValueKind.String);
        return true;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Writing registry double" + KeyName.ToUpper());
        //error
        return false;
      }
    }

    public static bool WriteRegBool(string root, string KeyName, bool Value)
    {
      try
      {
        //create new key
        using RegistryKey myKey = Registry.CurrentUser.CreateSubKey(root);
        if (myKey == null)  // Or Registry.LocalMachine.OpenSubKey
        {
          return false;
        }
        // Stored as DWord 1 or 0 so that ReadRegBool's int unboxing succeeds.
        if (Value)
          myKey.SetValue(KeyName, 1, RegistryValueKind.DWord);
        else
          myKey.SetValue(KeyName, 0, RegistryValueKind.DWord);
        return true;
      }
      catch (Exception e)
      {
        Basis.ErrorMsg(e.ToString(), "Writing registry bool" + KeyName.ToUpper());
        //error
        return false;
      }
    }

    /// <summary>
    /// Each character is XORed with 30 at even indices and with 31 at odd ones, so applying the
    /// method twice restores the input. For example, "AB" gives 'A' (65) ^ 30 = 95, which is '_',
    /// and 'B' (66) ^ 31 = 93, which is ']'.
    /// </summary>
    public static string ChangeXOR(string s)
    {
      char ch;
      int ch0;

      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < s.Length; i++)
      {
        ch = s[i];
        ch0 = (int)ch;
        if (i % 2 == 0)
          ch0 ^= 30;
        else
          ch0 ^= 31;
        sb.Append((char)ch0);
      }
      return sb.ToString();
    }



    public static string isScreenPrimary(int key1)
    {
      int key2;


      // The last decimal digit chooses one of four formulas, and the remaining digits feed it. For
      // example, 12341 gives lb 1 and key1 1234, so (1234>>4) + (1234>>6) + 12 = 77 + 19 + 12 =
      // 108.
      int lb = key1 % 10;
      key1 /= 10;
      switch (lb)
      {
        case 1: key2 = (key1 >> 4) + (key1 >> 6) + 12; break;
        case 2: key2 = (key1 >> 5) + (key1 & 4076) + 3; break;
        case 3: key2 = (key1 >> 8) + (key1 & 16330) + 2; break;
        case 4: key2 = (key1 >> 6) + (key1 >> 3) + 11; break;
        // A last digit of 0 or 5 to 9 returns "0". A negative input gives a negative remainder and
        // also lands here.
        default: key2 = 0; break;
      }

      return key2.ToString();

    }

    /// <summary>
    /// Returns the text after the last backslash, so a path ending in b.txt yields b.txt; input
    /// without a backslash is returned unchanged, and forward slashes are not treated as
    /// separators.
    /// </summary>
    public static string getFilename(string sPathFilename)
    {
      int pos = sPathFilename.LastIndexOf('\\');
      if (pos >= 0)
      {
        return sPathFilename.Substring(pos + 1);
      }
      else
        return sPathFilename;
    }

    // A colour name such as "LightBlue" or "#AARRGGBB"
    public static SolidColorBrush getColor(string color)
    {
      // An unrecognised colour string makes the conversion throw, and the exception is not caught
      // here.
      return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
    }





  }  // Ende der Class

}
