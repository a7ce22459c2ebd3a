// Stands in for the serial cable between a COM port of this PC and a device: a pseudo-terminal
// pair. Its terminal end is linked under the COM port's name (say COM5) in the working directory,
// so that Mono's SerialPort opens it by the name the code uses; the device's stand-in reads and
// writes the other end, on a thread of its own, until the line is closed. Mono opens a
// pseudo-terminal only with libSerialLine.so preloaded (SerialLine.c).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Stubs.SerialLine
{
    public sealed class SerialLine : IDisposable
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        private const short POLLIN = 1;
        private readonly int master, terminal;
        private readonly string port, link;
        private readonly Thread thread;
        private volatile bool closed;

        /// <summary>
        /// Lays the line to the port and starts the device on it; the device ends when Read finds
        /// the line closed.
        /// </summary>
        public SerialLine(string port, Action<SerialLine> device)
        {
            // Not blocking: what the code does not read while the line is full is lost, as on a cable.
            master = posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("No pseudo-terminal for " + port);
            string name = Marshal.PtrToStringAnsi(ptsname(master));
            // Held open, so that the device's end stays up while the code closes and opens the port.
            terminal = open(name, O_RDWR | O_NOCTTY);
            var attributes = new byte[256];
            tcgetattr(terminal, attributes);
            cfmakeraw(attributes);
            tcsetattr(terminal, 0, attributes);
            this.port = port;
            link = Path.Combine(Environment.CurrentDirectory, port);
            unlink(link);
            if (symlink(name, link) != 0)
                throw new IOException("Cannot link " + link);
            thread = new Thread(() => { try { device(this); } catch (EndOfStreamException) { } }) { IsBackground = true, Name = port };
            thread.Start();
        }

        /// <summary>Waits for the next byte the code sends.</summary>
        public byte ReadByte()
        {
            return Read(1)[0];
        }

        /// <summary>Waits for the next count bytes the code sends.</summary>
        public byte[] Read(int count)
        {
            var data = new byte[count];
            int got = 0;
            while (got < count)
            {
                var poll = new PollFd { fd = master, events = POLLIN };
                if (closed)
                    throw new EndOfStreamException();
                if (Poll(ref poll, 1, 100) <= 0)
                    continue;
                var chunk = new byte[count - got];
                int n = read(master, chunk, (IntPtr)chunk.Length);
                if (n > 0)
                    Array.Copy(chunk, 0, data, got, n);
                got += Math.Max(n, 0);
            }
            return data;
        }

        /// <summary>Sends the bytes to the code.</summary>
        public void Write(params byte[] data)
        {
            write(master, data, (IntPtr)data.Length);
            DataReceived.Sent(port);
        }

        /// <summary>Sends the text to the code, one byte per character.</summary>
        public void Write(string text)
        {
            Write(Encoding.ASCII.GetBytes(text));
        }

        public void Dispose()
        {
            closed = true;
            thread.Join();
            unlink(link);
            close(terminal);
            close(master);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events, revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern int read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] private static extern int write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", EntryPoint = "poll")] private static extern int Poll(ref PollFd fds, uint count, int timeout);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] attributes);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] attributes);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int when, byte[] attributes);
        [DllImport("libc")] private static extern int symlink(string target, string link);
        [DllImport("libc")] private static extern int unlink(string path);
    }
}
