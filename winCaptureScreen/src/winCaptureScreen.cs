/*
 * Copies a rectangle of the screen into a PNG file: Main parses the region from the first
 * argument, then an STA worker thread draws those pixels into a bitmap and saves it to the second
 * argument's path.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

public class winCaptureScreen
{
    [DllImport("user32.dll")]
    private static extern bool SetProcessDPIAware();

    public static void Main(string[] args)
    {
        // Called before capturing, so region coordinates are physical pixels rather than
        // DPI-scaled ones.
        SetProcessDPIAware();

        // c "-c10,10,700,500" "out.png"
        string[] c = args[0].Substring(2).Split(',');

        int left      = Int32.Parse(c[0]);
        int top       = Int32.Parse(c[1]);
        int width     = Int32.Parse(c[2]);
        int height    = Int32.Parse(c[3]);
        string path   = args[1];

        Thread t = new Thread(new ThreadStart(delegate{
            Bitmap bmp = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bmp);
            g.CopyFromScreen(left, top, 0, 0, bmp.Size);
            bmp.Save(path, ImageFormat.Png);
        }));

        // The apartment state must be set before Start.
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
    }
}
