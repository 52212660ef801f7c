using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace LCARS_Terminal
{
  public abstract class ResourceExtractor
  {
    // Loads a DLL into the current process
    [DllImport("kernel32.dll", CharSet= CharSet.Ansi, SetLastError=true)]
    extern static IntPtr LoadLibrary(string lpLibFileName);

    // Frees a loaded DLL from the current process
    [DllImport("kernel32.dll", CharSet= CharSet.Ansi, SetLastError=true)]
    extern static int FreeLibrary(IntPtr hLibModule);

    // Gets a string identified by id from the module pointed by hInstance
    [DllImport("User32.dll", CharSet=CharSet.Ansi, SetLastError=true)]
    extern static int LoadString(IntPtr hInstance, int uID, StringBuilder lpBuffer, int nBufferMax);

    /// <summary>
    /// Takes a resource reference of the form path,#id or path,-id; both outputs stay null if
    /// parsing, loading or lookup fails, because all errors are swallowed.
    /// </summary>
    public static void GetResourceString(string strRegistryResourcePath, out string strLocalized, out string dllPath)
    {
      //open the localized display name DLL and retrieve the localized name
      IntPtr hInstance = IntPtr.Zero; 
      strLocalized = null;
      dllPath = null;

      try
      {
        string strDLLPath = Path.GetFullPath(Environment.SystemDirectory + EncodedTextLoader9.DecodeString(948969868, 1493832912, 179067265));

        // Splitting on comma and hash means "file,-123" yields "-123", which is negated to the
        // positive id 123, and "file,#123" yields an empty part and then "123", taken as it is.
        string[] strArrResourcePath = strRegistryResourcePath.Split(new char[] {',', '#'});
        dllPath = strArrResourcePath[0].Replace(EncodedTextLoader9.DecodeString(235360265, 1493832906, 179067293), strDLLPath);
        int iResId = strArrResourcePath.Length > 2 ? Convert.ToInt32(strArrResourcePath[2]) : -Convert.ToInt32(strArrResourcePath[1]);

        hInstance = LoadLibrary(dllPath);

        if (hInstance != IntPtr.Zero)
        {
          strLocalized = getStringResource(hInstance, iResId);
        }

      }
      catch (Exception) { }
      finally
      {
        // Freed in finally so the module is released even when the string lookup throws.
        if (hInstance != IntPtr.Zero)
          FreeLibrary(hInstance);
      }
    }

    private static string getStringResource(IntPtr hInstance, int iStringId)
    {
      // Strings longer than about 255 characters are cut off by LoadString at the buffer size.
      StringBuilder sb = new StringBuilder(255);
      LoadString(hInstance, iStringId, sb, sb.Capacity + 1);

      return sb.ToString();
    }
  }
}
