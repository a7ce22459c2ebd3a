// Stands in for a LeCroy WaveRunner oscilloscope on the network, as the
// ElectricalMeterLeCroyWaveRunner reaches it: its remote control, which the ActiveDSO stand-in
// connects to by the scope's address and which keeps what the commands set, and its web server, a
// loopback HTTP server on 127.0.0.1 and a free port. While remote HTTP screen capture is on
// (app.Utility.Remote.HTTPScreenCapture = true), /instrumentscreen.html draws the screen (grid and
// settings) into /images/InstrumentScreenShot.png; otherwise both are refused.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.LeCroy
{
    public sealed class LeCroyScope : IDisposable
    {
        private static readonly Dictionary<string, LeCroyScope> scopes = new Dictionary<string, LeCroyScope>();

        private readonly HttpListener listener = new HttpListener();
        private byte[] screenShot;

        /// <summary>What the commands set, by name (app.X or a command header).</summary>
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        /// <summary>Files copied to the scope, by disk and name.</summary>
        internal readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        /// <summary>Host and port the scope answers at.</summary>
        public string Address { get; private set; }

        public LeCroyScope()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://" + Address + "/");
            listener.Start();
            lock (scopes)
                scopes[Address] = this;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The scope at the address, or null when none answers there.</summary>
        internal static LeCroyScope At(string address)
        {
            LeCroyScope scope;
            lock (scopes)
                return scopes.TryGetValue(address, out scope) ? scope : null;
        }

        public void Dispose()
        {
            lock (scopes)
                scopes.Remove(Address);
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                byte[] body = null;
                string type = "text/html";
                lock (Values)
                {
                    string capture;
                    bool on = Values.TryGetValue("app.Utility.Remote.HTTPScreenCapture", out capture) && capture.Trim().ToLower() == "true";
                    if (on && context.Request.Url.AbsolutePath == "/instrumentscreen.html")
                    {
                        screenShot = DrawScreen();
                        body = Encoding.ASCII.GetBytes("<html><body><img src=\"images/InstrumentScreenShot.png\"></body></html>");
                    }
                    else if (on && context.Request.Url.AbsolutePath == "/images/InstrumentScreenShot.png" && screenShot != null)
                    {
                        body = screenShot;
                        type = "image/png";
                    }
                }
                context.Response.StatusCode = body == null ? 404 : 200;
                context.Response.ContentType = type;
                if (body != null)
                    context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private byte[] DrawScreen()
        {
            using (var screen = new Bitmap(800, 480))
            using (Graphics graphics = Graphics.FromImage(screen))
            using (var font = new Font(FontFamily.GenericMonospace, 9))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.Black);
                for (int x = 0; x <= 10; x++)
                    graphics.DrawLine(Pens.DimGray, x * 80, 0, x * 80, 400);
                for (int y = 0; y <= 8; y++)
                    graphics.DrawLine(Pens.DimGray, 0, y * 50, 800, y * 50);
                graphics.DrawString(string.Join("   ", Values.OrderBy(v => v.Key).Select(v => v.Key + " " + v.Value)), font, Brushes.Yellow, new RectangleF(0, 402, 800, 78));
                screen.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
