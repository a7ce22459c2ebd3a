/*
 * Plain data holders for connection choices. A Protocol pairs a display name with a
 * CommLayerInterface.CommType and a port label. A ConnectionInterface groups a list of Port
 * entries under a name, and each Port pairs a name with a numeric id. Each type overrides ToString
 * to return only its name, so anything that shows an instance as text, such as a WPF list without
 * a template, shows that name.
 */
using Languages;
using MultiOneWorkflowCore;
using System.Collections.Generic;
using Utility;
using WorkflowActivities.Storage;
using WpfUtility.Commands;

namespace MultiOneWorkflowGUI.ViewModels
{
    public class Protocol
    {
        public Protocol(string protocolName, CommLayerInterface.CommType protocolCommType, string portLabelValue)
        {
            this.ProtocolName = protocolName;
            this.PortLabelValue = portLabelValue;
            this.ProtocolCommType = protocolCommType;
        }

        public string ProtocolName { get; set; }

        public string PortLabelValue { get; set; }

        public CommLayerInterface.CommType ProtocolCommType { get; set; }

        public override string ToString()
        {
            return this.ProtocolName;
        }
    }

    public class ConnectionInterface
    {
        public ConnectionInterface(string interfaceName, List<Port> ports)
        {
            this.InterfaceName = interfaceName;
            // The list reference is stored as passed, so later changes the caller makes to that
            // list show through Ports.
            this.Ports = ports;
        }

        public string InterfaceName { get; set; }
        public List<Port> Ports { get; set; }

        public override string ToString()
        {
            return this.InterfaceName;
        }
    }

    public class Port
    {
        public Port(string portName, int portId)
        {
            this.PortName = portName;
            this.PortId = portId;
        }

        public string PortName { get; set; }
        public int PortId { get; set; }

        public override string ToString()
        {
            return this.PortName;
        }
    }
}
