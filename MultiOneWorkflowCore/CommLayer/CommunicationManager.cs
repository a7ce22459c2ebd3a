using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CommLayerInterface;
using DaliCommunicationModule;
using NfcCommunication;

namespace CommLayer
{
    /// <summary>
    /// Keeps one handler per kind of interface (DALI, NFC) for the whole run and knows which kind
    /// is in use.
    /// </summary>
    public class CommunicationManager
    {
        private static readonly CommType[] SupportedTypes = { CommType.Dali, CommType.Nfc };
        private readonly Dictionary<CommType, ICommHandler> _handlers = new Dictionary<CommType, ICommHandler>();
        private CommType _currentCommType;

        public event EventHandler CommunicationTypeChanged;

        /// <summary>
        /// Setting another type raises CommunicationTypeChanged.
        /// </summary>
        public CommType CurrentCommType
        {
            get
            {
                return _currentCommType;
            }

            set
            {
                if (_currentCommType != value)
                {
                    _currentCommType = value;
                    CommunicationTypeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The handler of that kind, made on first use: a DaliCommHandler or an NfcCommHandler.
        /// </summary>
        public ICommHandler GetCommunicationHandler(CommType commType)
        {
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(commType, out ICommHandler handler))
                {
                    switch (commType)
                    {
                        case CommType.Dali:
                            handler = DaliCommunicationFactory.CreateDaliCommHandler();
                            break;
                        case CommType.Nfc:
                            handler = NfcCommunicationFactory.CreateNfcCommunicationModule(true);
                            break;
                        default:
                            throw new InvalidEnumArgumentException(nameof(commType), (int)commType, typeof(CommType));
                    }

                    _handlers.Add(commType, handler);
                }

                return handler;
            }
        }

        /// <summary>
        /// Resolves the connection to use as (type, interface, port): the preferred one when its
        /// port is there, else the first port found (DALI before NFC), else the preferred one as
        /// it is (DALI with no interface when none or an unsupported type was preferred). The
        /// resolved type becomes the current one.
        /// </summary>
        public Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> preferred)
        {
            bool supported = preferred != null && SupportedTypes.Contains(preferred.Item1);
            var settings = supported && GetCommunicationHandler(preferred.Item1).FindSelectedPort(preferred.Item3, preferred.Item2) ? preferred : null;
            foreach (var commType in SupportedTypes)
            {
                if (settings != null)
                {
                    break;
                }

                var port = GetCommunicationHandler(commType).Settings.Ports().FirstOrDefault();
                if (port.Key != null)
                {
                    settings = Tuple.Create(commType, port.Value, port.Key);
                }
            }

            settings = settings ?? (supported ? preferred : Tuple.Create(CommType.Dali, string.Empty, string.Empty));
            CurrentCommType = settings.Item1;
            return settings;
        }

        /// <summary>
        /// The kinds of interface of which at least one is plugged in.
        /// </summary>
        public List<CommType> GetConnectedInterfaces()
        {
            return SupportedTypes.Where(t => GetCommunicationHandler(t).GetConnectedPorts().Length > 0).ToList();
        }
    }
}
