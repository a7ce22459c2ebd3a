/*
 * Drives a Phidgets InterfaceKit whose digital outputs act as relays: output true means closed,
 * false means open. The serial number comes from the resource description, and Start attaches to
 * that board and records its details in static fields shared by all instances. Open, Close and
 * IsOpen need a successful Start first because they use the attached kit.
 */
using DraviRix.Generic;
using System;
using System.Text.RegularExpressions;
using Phidgets;

namespace DraviRix.Measurements
{
    public class RelayPhidgets : IRelay
    {
        private bool Started = false;

        public static int version = -1;
        public static int outputControls = -1;
        private int serialNumber = -1;
        public static int actualSerialNo = -1;

        private Phidgets.InterfaceKit ikRelay;

        RelayPhidgets()
        {

        }

        public RelayPhidgets(string ResourceDescription)
        {

            Regex regex = new Regex("::");
            
            string[] tokens = regex.Split(ResourceDescription);

            // Expects "Phidgets::<serial>"; "Phidgets::12345" gives 12345, and a missing or
            // non-numeric second token throws.
            this.serialNumber = int.Parse(tokens[1]);
            
        }

        private bool Start()
        {
            if (!Started)
            {
                // open the device for connections
                ikRelay = new Phidgets.InterfaceKit();
                // Waits at most 3000 ms for attachment; if the board is not attached, Started
                // stays false and the next Start creates a fresh kit.
                ikRelay.open(this.serialNumber); // you can use specific serial number of a device

                // wait for the device to be attached
                ikRelay.waitForAttachment(3000);

                // display info about the attached InterfaceKit
                if (ikRelay.Attached)
                {
                    RelayPhidgets.version = ikRelay.Version;
                    RelayPhidgets.actualSerialNo = ikRelay.SerialNumber;
                    RelayPhidgets.outputControls = ikRelay.outputs.Count;

                    Started = true;
                }

            }

            return Started;
        }

        private bool Stop()
        {
            if (Started)
            {
                ikRelay.close();
                Started = false;
            }
            // Returns the flag itself, so a completed stop returns false.
            return Started;
        }

        bool IRelay.Start()
        {
            return Start();
        }

        bool IRelay.Stop()
        {
            return Stop();
        }

        bool IRelay.Open(int number, string message)
        {
            Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            // Numbers at or beyond the output count are refused without touching the kit.
            if (number >= ikRelay.outputs.Count)
                return false;

            ikRelay.outputs[number] = false;
            return true;
        }

        bool IRelay.IsOpen(int number)
        {
            // An out-of-range number reports open, so IsClosed reports false for it.
            if (number >= ikRelay.outputs.Count)
                return true;
            return !ikRelay.outputs[number];
        }

        bool IRelay.Close(int number, string message)
        {
            Logger.Instance.Log(Severity.LOG_INFO, ToString(), message);
            if (number >= ikRelay.outputs.Count)
                return false;

            ikRelay.outputs[number] = true;

            return true;
        }

        bool IRelay.IsClosed(int number)
        {
            return !((IRelay)this).IsOpen(number);
        }
    }
}
