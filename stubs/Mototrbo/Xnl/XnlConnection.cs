// Stand-in for the radio library (Mototrbo): the connection to a radio. The frames are this
// stand-in's own design, shared with stubs/RadioSimulator; they are not the radio maker's format.
using System;
using System.IO;
using System.Net.Sockets;

namespace Mototrbo.Xnl
{
    /// <summary>
    /// The first byte of every frame.
    /// </summary>
    public enum XnlOpcode : byte
    {
        ConnectRequest,
        ConnectReply,
        RadioInfoRequest,
        RadioInfoReply,
        VerInfoRequest,
        VerInfoReply,
        DevMgmtRequest,
        DevMgmtReply,
        ShutDownRequest,
        DataRequest,
        DataReply,
        DataBroadcast
    }

    /// <summary>
    /// One TCP connection to a radio. A frame is its length (4 bytes, little-endian), the opcode
    /// byte, then the fields in order: strings length-prefixed in UTF-8, byte arrays after their
    /// 4-byte length, numbers little-endian.
    /// </summary>
    public class XnlConnection
    {
        public const ushort Port = 8002;
        private const int connect_timeout = 2000;

        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly BinaryReader _reader;
        private readonly object _sendLock = new object();

        public XnlConnection(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
            _reader = new BinaryReader(_stream);
        }

        public bool Closed { get; private set; }

        /// <summary>
        /// Throws when nothing answers at the address within 2 s.
        /// </summary>
        public static XnlConnection Open(string address, int port)
        {
            var client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(address, port).Wait(connect_timeout))
                    throw new IOException("The radio at " + address + " does not answer.");
            }
            catch (Exception)
            {
                client.Close();
                throw;
            }

            return new XnlConnection(client);
        }

        public void Send(XnlOpcode opcode, params object[] fields)
        {
            var frame = new MemoryStream();
            var writer = new BinaryWriter(frame);
            writer.Write(0);
            writer.Write((byte)opcode);
            foreach (var field in fields)
            {
                switch (field)
                {
                    case string text: writer.Write(text); break;
                    case byte[] data: writer.Write(data.Length); writer.Write(data); break;
                    case ushort number: writer.Write(number); break;
                    case uint number: writer.Write(number); break;
                    // byte, and the enums that travel as one byte
                    default: writer.Write(Convert.ToByte(field)); break;
                }
            }
            writer.Seek(0, SeekOrigin.Begin);
            writer.Write((int)frame.Length - 4);

            lock (_sendLock)
                frame.WriteTo(_stream);
        }

        /// <summary>
        /// Blocks until the next frame and returns a reader at its opcode byte; null once the
        /// connection is closed at either end.
        /// </summary>
        public BinaryReader Receive()
        {
            try
            {
                var length = _reader.ReadInt32();
                var frame = _reader.ReadBytes(length);
                if (frame.Length == length)
                    return new BinaryReader(new MemoryStream(frame));
            }
            catch (Exception)
            {
            }

            Close();
            return null;
        }

        public static byte[] ReadData(BinaryReader frame)
        {
            return frame.ReadBytes(frame.ReadInt32());
        }

        public void Close()
        {
            Closed = true;
            _client.Close();
        }
    }
}
