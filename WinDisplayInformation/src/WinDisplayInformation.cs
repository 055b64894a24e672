/*
 * Prints a JSON array describing each screen: its name, origin, pixel size, primary flag, an
 * integer scale factor, and its size divided by that factor. Main makes the process DPI aware and
 * then reads monitor names from WMI. If any step of that query throws, it uses numbered names
 * instead. Names are matched to screens by position, and GetScaleFactor asks Shcore for each
 * screen's effective DPI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Runtime.InteropServices;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Linq;
using System.Text;

public class WinDisplayInformation
{
    [DllImport("user32.dll")]
    private static extern bool SetProcessDPIAware();

    [DllImport("user32.dll")]
    private static extern IntPtr MonitorFromPoint([In] Point pt, [In] uint dwFlags);

    [DllImport("Shcore.dll")]
    private static extern IntPtr GetDpiForMonitor([In] IntPtr hmonitor, [In] DpiType dpiType, out uint dpiX, out uint dpiY);

    public enum DpiType
    {
        Effective = 0,
        Angular = 1,
        Raw = 2
    }

    public static double GetScaleFactor(Screen screen)
    {
        // A point one pixel inside the top-left corner lies within this screen's bounds, so
        // MonitorFromPoint finds this screen's monitor.
        Point pt = new Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1);
        IntPtr hmon = MonitorFromPoint(pt, 2);
        uint dpiX, dpiY;
        GetDpiForMonitor(hmon, DpiType.Effective, out dpiX, out dpiY);
        // Math.Round rounds halves to even, so 144 dpi gives 1.5 and then 2, and 240 dpi gives 2.5
        // and then 2.
        return Math.Round(dpiX / 96.0);
    }

    public static void Main()
    {
        // This runs before any Screen bounds are read, so the bounds come back in physical pixels
        // rather than scaled values.
        SetProcessDPIAware();
        Screen[] screens = Screen.AllScreens;
        object[] jsonData = new object[screens.Length];
        List<string> displayNames = new List<string>();

        try
        {
            var scope = new ManagementScope(@"\\.\ROOT\WMI");
            var query = new ObjectQuery("SELECT * FROM WmiMonitorID");
            var searcher = new ManagementObjectSearcher(scope, query);
            var monitors = searcher.Get();

            foreach (ManagementObject monitor in monitors)
            {
                ushort[] nameArray = (ushort[])monitor["UserFriendlyName"];
                // Each ushort holds one character code, and Convert.ToByte throws on any value
                // above 255. That sends control to the catch, which replaces every collected name.
                byte[] bytes = nameArray.Select(Convert.ToByte).ToArray();
                string originalString = Encoding.UTF8.GetString(bytes);
                // Removes the NUL entries that pad the fixed-size name array after the name ends.
                string cleanString = originalString.Replace("\0", "");
                displayNames.Add(cleanString);
            }
        }
        catch
        {
            // Fallback if WMI interaction fails
            displayNames.Clear();
            int count = 1;
            foreach (Screen screen in screens)
            {
                displayNames.Add("Display " + count.ToString());
                count++;
            }
        }

        string[] names = displayNames.ToArray();

        // Gather data
        int currDisp = 0;
        foreach (Screen screen in screens)
        {
            int xPos = screen.Bounds.X;
            int yPos = screen.Bounds.Y;
            int[] origin = { xPos, yPos };

            int width = screen.Bounds.Width;
            int height = screen.Bounds.Height;
            int[] physRes = { width, height };

            // Truncating to int before dividing means both resolution values use the rounded
            // factor; a scale of 1.25 becomes 1, so logical equals physical.
            int scaling = (int)GetScaleFactor(screen);
            int w = width / scaling;
            int h = height / scaling;
            int[] virtRes = { w, h };

            // If WMI returned fewer names than there are screens, the rest are numbered by
            // position, so with two names the third screen is "Display 3".
            string displayName = currDisp < names.Length ? names[currDisp] : "Display " + (currDisp + 1).ToString();

            var dispInfo = new Dictionary<string, Object>();
            dispInfo.Add("displayName", displayName);
            dispInfo.Add("origin", origin);
            dispInfo.Add("physicalResolution", physRes);
            dispInfo.Add("primaryDisplay", screen.Primary);
            dispInfo.Add("scaleFactor", scaling);
            dispInfo.Add("virtualResolution", virtRes);
            jsonData[currDisp] = dispInfo;
            currDisp++;
        }

        // Serialize and print
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        // Each dictionary becomes a JSON object with these keys, and each int array becomes a
        // two-element JSON array.
        string jsonResults = serializer.Serialize(jsonData);
        Console.WriteLine(jsonResults);
    }
}
