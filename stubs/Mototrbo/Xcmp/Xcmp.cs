// Stand-in for the radio library (Mototrbo): the XCMP connection to a radio, over the frames of
// Mototrbo.Xnl.
using System;
using System.IO;
using System.Threading;
using Mototrbo.Xcmp.Messages;
using Mototrbo.Xnl;

namespace Mototrbo.Xcmp
{
    public interface IXcmp
    {
        bool IsConnected { get; }
        DeviceDiscovery DeviceDiscovery { get; }
        DeviceOperation DeviceOperation { get; }
        DataTransfer DataTransfer { get; }

        /// <summary>
        /// Raised on the receive thread once the radio has accepted the connection.
        /// </summary>
        event Action OnConnect;
        /// <summary>
        /// Raised on the receive thread for each reply and broadcast, in the order they arrive.
        /// </summary>
        event Action<XcmpMessage, object> OnMessageReceived;

        void Connect(string address, string authKey, string authDelta);
        void Disconnect();
    }

    /// <summary>
    /// Each connection has its own receive thread, which stops raising events once that
    /// connection is closed. So a handler may call Disconnect, and Connect again, from inside an
    /// event.
    /// </summary>
    public class Xcmp : IXcmp
    {
        private XnlConnection _connection;

        public Xcmp()
        {
            DeviceDiscovery = new DeviceDiscovery(this);
            DeviceOperation = new DeviceOperation(this);
            DataTransfer = new DataTransfer(this);
        }

        public event Action OnConnect;
        public event Action<XcmpMessage, object> OnMessageReceived;

        public DeviceDiscovery DeviceDiscovery { get; private set; }
        public DeviceOperation DeviceOperation { get; private set; }
        public DataTransfer DataTransfer { get; private set; }

        public bool IsConnected
        {
            get
            {
                var connection = _connection;
                return connection != null && !connection.Closed;
            }
        }

        /// <summary>
        /// Throws when the radio can't be reached.
        /// </summary>
        public void Connect(string address, string authKey, string authDelta)
        {
            Disconnect();

            var connection = XnlConnection.Open(address, XnlConnection.Port);
            connection.Send(XnlOpcode.ConnectRequest, authKey, authDelta);
            _connection = connection;

            new Thread(() => Receive(connection)) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            var connection = Interlocked.Exchange(ref _connection, null);
            if (connection != null)
                connection.Close();
        }

        internal void Send(XnlOpcode opcode, params object[] fields)
        {
            var connection = _connection;
            if (connection == null)
                throw new InvalidOperationException("The radio is not connected.");

            connection.Send(opcode, fields);
        }

        private void Receive(XnlConnection connection)
        {
            BinaryReader frame;
            while ((frame = connection.Receive()) != null && !connection.Closed)
            {
                try
                {
                    var opcode = (XnlOpcode)frame.ReadByte();
                    if (opcode == XnlOpcode.ConnectReply)
                    {
                        if ((ResultCodes)frame.ReadByte() != ResultCodes.Ok)
                            connection.Close();
                        else if (OnConnect != null)
                            OnConnect();
                    }
                    else
                    {
                        var message = Read(opcode, frame);
                        if (message != null && OnMessageReceived != null)
                            OnMessageReceived(message, null);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private static XcmpMessage Read(XnlOpcode opcode, BinaryReader frame)
        {
            switch (opcode)
            {
                case XnlOpcode.VerInfoReply:
                    return new XcmpVersionInfoReply { Result = (ResultCodes)frame.ReadByte(), Value = frame.ReadString() };
                case XnlOpcode.DevMgmtReply:
                    return new XcmpDevMgmtReply { Result = (ResultCodes)frame.ReadByte() };
                case XnlOpcode.DataReply:
                    return new XcmpDataReply
                    {
                        Function = (DataTransferFunction)frame.ReadByte(),
                        Result = (ResultCodes)frame.ReadByte(),
                        SessionID = frame.ReadByte()
                    };
                case XnlOpcode.DataBroadcast:
                    var payload = new DataPayload { SessionID = frame.ReadByte(), Payload = XnlConnection.ReadData(frame) };
                    payload.PayloadLength = payload.Payload.Length;
                    return new XcmpDataBroadcast { DataPayload = payload };
                default:
                    return null;
            }
        }
    }

    public class DeviceDiscovery
    {
        private readonly Xcmp _xcmp;

        internal DeviceDiscovery(Xcmp xcmp)
        {
            _xcmp = xcmp;
        }

        public void SendVerInfoRequest(VerInfoDeviceType type, ushort address)
        {
            _xcmp.Send(XnlOpcode.VerInfoRequest, address, type);
        }
    }

    public class DeviceOperation
    {
        private readonly Xcmp _xcmp;

        internal DeviceOperation(Xcmp xcmp)
        {
            _xcmp = xcmp;
        }

        public void SendDevMgmtRequest(DeviceType device, GobFunction function, byte instance, ushort address)
        {
            _xcmp.Send(XnlOpcode.DevMgmtRequest, address, device, function, instance);
        }

        public void SendXcmpShutDownRequest(ShutDownFunction function, byte option, ushort address)
        {
            _xcmp.Send(XnlOpcode.ShutDownRequest, address, function, option);
        }
    }

    public class DataTransfer
    {
        private readonly Xcmp _xcmp;

        internal DataTransfer(Xcmp xcmp)
        {
            _xcmp = xcmp;
        }

        public void SendXcmpDataRequest(DataTransferFunction function, DataProtocol protocol, byte sessionId, ushort address)
        {
            SendXcmpDataRequest(function, protocol, sessionId, address, new byte[0]);
        }

        public void SendXcmpDataRequest(DataTransferFunction function, DataProtocol protocol, byte sessionId, ushort address, byte[] data)
        {
            _xcmp.Send(XnlOpcode.DataRequest, address, function, protocol, sessionId, data);
        }

        /// <summary>
        /// The payload sent is the message type byte followed by the data.
        /// </summary>
        public void SendXcmpDataBroadcast(DataSessionState state, byte sessionId, GobFlashMessageType type, ushort address, byte[] data)
        {
            var payload = new byte[data.Length + 1];
            payload[0] = (byte)type;
            data.CopyTo(payload, 1);
            _xcmp.Send(XnlOpcode.DataBroadcast, address, state, sessionId, payload);
        }
    }
}
