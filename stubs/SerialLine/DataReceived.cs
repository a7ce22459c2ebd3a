// Stands in for the DataReceived event of the framework's SerialPort, which Mono 6.8 declares but
// never raises (its SerialPort has nothing that watches the line). As the framework does, it
// raises the event on a thread of its own whenever bytes have come in that the port has not yet
// read. Code that waits for the event works without it only by waiting out its timeouts, and code
// that reads only in the event's handler reads nothing.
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
        private static readonly HashSet<SerialPort> watched = new HashSet<SerialPort>();

        /// <summary>
        /// Raises DataReceived from now on, for as long as the process runs, on each serial port
        /// the object holds in a field (its own or its base classes').
        /// </summary>
        public static void Raise(object owner)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .Where(f => f.FieldType == typeof(SerialPort)))
                {
                    var port = (SerialPort)field.GetValue(owner);
                    lock (watched)
                        if (!watched.Add(port))
                            continue;
                    new Thread(() => Watch(port)) { IsBackground = true }.Start();
                }
        }

        private static void Watch(SerialPort port)
        {
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            var chars = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            int seen = 0;
            while (true)
            {
                Thread.Sleep(2);
                int waiting;
                try { waiting = port.IsOpen ? port.BytesToRead : 0; }
                catch (InvalidOperationException) { waiting = 0; }
                if (waiting > seen)
                    raise.Invoke(port, new object[] { chars });
                seen = waiting;
            }
        }
    }
}
