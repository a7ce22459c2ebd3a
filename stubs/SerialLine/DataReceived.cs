// Stands in for the DataReceived event of the framework's SerialPort, which Mono 6.8 declares but
// never raises (its SerialPort has nothing that watches the line). As the framework does, it
// raises the event on another thread when bytes have come in: whenever the device on a serial line
// (SerialLine) sends, on the ports it watches that are open under that line's name. Code that
// waits for the event works without it only by waiting out its timeouts, and code that reads only
// in the event's handler reads nothing.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Stubs.SerialLine
{
    public static class DataReceived
    {
        private static readonly List<SerialPort> watched = new List<SerialPort>();

        /// <summary>
        /// Raises DataReceived from now on, for as long as the process runs, on each serial port
        /// the object holds in a field (its own or its base classes').
        /// </summary>
        public static void Raise(object owner)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .Where(f => f.FieldType == typeof(SerialPort)))
                    lock (watched)
                        if (!watched.Contains(field.GetValue(owner)))
                            watched.Add((SerialPort)field.GetValue(owner));
        }

        /// <summary>The device on the line of this name has sent bytes.</summary>
        internal static void Sent(string portName)
        {
            SerialPort[] ports;
            lock (watched)
                ports = watched.Where(p => p.PortName == portName).ToArray();
            foreach (SerialPort port in ports)
                ThreadPool.QueueUserWorkItem(_ => Notify(port));
        }

        /// <summary>Raises the event once the bytes can be read, one handler at a time.</summary>
        private static void Notify(SerialPort port)
        {
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            var chars = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            for (int wait = 0; wait < 100; wait++, Thread.Sleep(1))
                lock (port)
                {
                    try
                    {
                        if (!port.IsOpen)
                            return;
                        if (port.BytesToRead == 0)
                            continue;
                    }
                    catch (InvalidOperationException) { return; }
                    raise.Invoke(port, new object[] { chars });
                    return;
                }
        }
    }
}
