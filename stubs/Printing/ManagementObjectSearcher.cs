// Stands in for System.Management's WMI queries (Mono's throws NotImplementedException): answers
// "SELECT * from Win32_Printer" with the CUPS printers, giving Name, Default and DriverName (the
// driver's model name, CUPS printer-make-and-model).
using System;
using System.Collections.Generic;
using Stubs.Printing;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public object GetPropertyValue(string propertyName)
        {
            // An unknown property name throws KeyNotFoundException here, where System.Management
            // throws ManagementException.
            return _properties[propertyName];
        }
    }

    public class ManagementObjectCollection : List<ManagementBaseObject>
    {
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _queryString;

        public ManagementObjectSearcher(string queryString)
        {
            _queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Only queries ending in "from Win32_Printer" are answered; real WMI runs any other
            // valid query instead of throwing NotSupportedException.
            if (!_queryString.Trim().EndsWith("from Win32_Printer", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only Win32_Printer is answered here: " + _queryString);

            var result = new ManagementObjectCollection();
            foreach (var printer in Cups.Printers())
            {
                string driverName;
                printer.Attributes.TryGetValue("printer-make-and-model", out driverName);
                result.Add(new ManagementBaseObject(new Dictionary<string, object>
                {
                    { "Name", printer.Name },
                    { "Default", printer.IsDefault },
                    { "DriverName", driverName }
                }));
            }
            return result;
        }

        public void Dispose()
        {
        }
    }
}
