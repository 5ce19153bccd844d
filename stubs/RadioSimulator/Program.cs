// Stand-in for the radio device: one radio with its option board (GOB), listening on port 8002 of
// the address given, and answering the frames of stubs/Mototrbo. It prints one line per request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mototrbo.Xcmp.Messages;
using Mototrbo.Xnl;

namespace RadioSimulator
{
    internal static class Program
    {
        private const ushort radio_address = 0x0001;
        private const ushort gob_address = 0x0010;
        private const byte factory_test_result = 0x10;
        /// <summary>
        /// A radio takes a while to gather its details from the board.
        /// </summary>
        private const int radio_info_time_ms = 300;

        private static readonly object _lock = new object();

        private static string _serial = "SIM0001";
        private static uint _id = 1;
        private static string _radioFw = "R01.06.05";
        private static string _gobHw = "H01.00";
        private static string _gobFw = "R02.00.01";
        private static bool _accelPasses = true;
        private static bool _serialFlashPasses = true;
        private static StartVectorAddress _running = StartVectorAddress.GOBMotorolaApp;

        private static StartVectorAddress _startVector;
        private static byte _session;
        private static byte _lastSession;
        private static int _records;

        private static int Main(string[] args)
        {
            var address = "127.0.0.1";
            try
            {
                for (int i = 0; i < args.Length; i += 2)
                {
                    var value = args[i + 1];
                    switch (args[i])
                    {
                        case "--address": address = value; break;
                        case "--serial": _serial = value; break;
                        case "--id": _id = uint.Parse(value); break;
                        case "--radio-fw": _radioFw = value; break;
                        case "--gob-hw": _gobHw = value; break;
                        case "--gob-fw": _gobFw = value; break;
                        case "--app":
                            _running = value == "bootloader" ? StartVectorAddress.GOBMotorolaApp
                                : value == "thirdparty" ? StartVectorAddress.GOBThirdPartyApp
                                : value == "none" ? StartVectorAddress.Undefined
                                : throw new ArgumentException(value);
                            break;
                        case "--accel": _accelPasses = Passes(value); break;
                        case "--serial-flash": _serialFlashPasses = Passes(value); break;
                        default: throw new ArgumentException(args[i]);
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine("usage: RadioSimulator.exe [--address 127.0.0.x] [--serial S] [--id N] [--radio-fw R01.06.05]" +
                    " [--gob-hw H01.00] [--gob-fw R02.00.01] [--app bootloader|thirdparty|none] [--accel pass|fail] [--serial-flash pass|fail]");
                return 2;
            }

            _startVector = _running;
            var listener = new TcpListener(IPAddress.Parse(address), XnlConnection.Port);
            listener.Start();
            Console.WriteLine("Radio {0} (serial {1}, FW {2}) on {3}:{4}, board running {5}",
                _id, _serial, _radioFw, address, XnlConnection.Port, _running);

            while (true)
            {
                var connection = new XnlConnection(listener.AcceptTcpClient());
                new Thread(() => Serve(connection)) { IsBackground = true }.Start();
            }
        }

        private static bool Passes(string value)
        {
            return value == "pass" ? true : value == "fail" ? false : throw new ArgumentException(value);
        }

        private static bool HasBoard
        {
            get { return _startVector != StartVectorAddress.Undefined; }
        }

        private static void Serve(XnlConnection connection)
        {
            BinaryReader frame;
            while ((frame = connection.Receive()) != null)
            {
                try
                {
                    var opcode = (XnlOpcode)frame.ReadByte();
                    if (opcode == XnlOpcode.RadioInfoRequest)
                        Thread.Sleep(radio_info_time_ms);

                    lock (_lock)
                        Handle(connection, opcode, frame);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Bad frame: {0}", e.Message);
                }
            }
        }

        private static void Handle(XnlConnection connection, XnlOpcode opcode, BinaryReader frame)
        {
            switch (opcode)
            {
                case XnlOpcode.ConnectRequest:
                    Console.WriteLine("Connect: accepted");
                    connection.Send(XnlOpcode.ConnectReply, ResultCodes.Ok);
                    break;

                case XnlOpcode.RadioInfoRequest:
                    Console.WriteLine("Radio info: board running {0}", _running);
                    var fields = new List<object> { _serial, _id, _radioFw, _gobHw, _gobFw, (uint)_running,
                        (byte)(HasBoard ? 2 : 1), DeviceType.Radio, radio_address };
                    if (HasBoard)
                        fields.AddRange(new object[] { DeviceType.GobMcu, gob_address });
                    connection.Send(XnlOpcode.RadioInfoReply, fields.ToArray());
                    break;

                case XnlOpcode.VerInfoRequest:
                {
                    var ok = ForBoard(frame.ReadUInt16());
                    var version = (VerInfoDeviceType)frame.ReadByte() == VerInfoDeviceType.Xnl ? _gobHw : _gobFw;
                    Console.WriteLine("Version info: {0}", ok ? version : "failed");
                    connection.Send(XnlOpcode.VerInfoReply, Result(ok), ok ? version : string.Empty);
                    break;
                }

                case XnlOpcode.DevMgmtRequest:
                {
                    frame.ReadUInt16();
                    frame.ReadByte();
                    var function = (GobFunction)frame.ReadByte();
                    if (!HasBoard)
                    {
                        Console.WriteLine("DevMgmt {0}: no board", function);
                        connection.Send(XnlOpcode.DevMgmtReply, ResultCodes.Failure);
                    }
                    else if (function == GobFunction.FUNC_FORCE_BOOT)
                    {
                        _startVector = StartVectorAddress.GOBMotorolaApp;
                        Console.WriteLine("DevMgmt force boot: start vector {0}", _startVector);
                        connection.Send(XnlOpcode.DevMgmtReply, ResultCodes.Ok);
                    }
                    else
                        Restart(function.ToString());
                    break;
                }

                case XnlOpcode.ShutDownRequest:
                    frame.ReadUInt16();
                    if ((ShutDownFunction)frame.ReadByte() == ShutDownFunction.ApplReset && HasBoard)
                        Restart("Shutdown ApplReset");
                    break;

                case XnlOpcode.DataRequest:
                    HandleDataRequest(connection, frame);
                    break;

                case XnlOpcode.DataBroadcast:
                    HandleDataBroadcast(connection, frame);
                    break;
            }
        }

        private static void HandleDataRequest(XnlConnection connection, BinaryReader frame)
        {
            var ok = ForBoard(frame.ReadUInt16());
            var function = (DataTransferFunction)frame.ReadByte();
            frame.ReadByte();
            var session = frame.ReadByte();
            var data = XnlConnection.ReadData(frame);

            if (ok && function == DataTransferFunction.StartDataSession)
            {
                CloseSession();
                _lastSession = (byte)(_lastSession % 255 + 1);
                session = _session = _lastSession;
            }
            else if (ok && function == DataTransferFunction.StopDataSession && session == _session)
                CloseSession();
            else if (ok && function == DataTransferFunction.SingleDataUnit)
                ok = data[0] == (byte)SelfTestType.GobAccelerometerVibrationCheck ? _accelPasses : _serialFlashPasses;

            Console.WriteLine("Data {0} (session {1}): {2}", function, session, ok ? "Ok" : "failed");
            connection.Send(XnlOpcode.DataReply, function, Result(ok), session);
        }

        private static void HandleDataBroadcast(XnlConnection connection, BinaryReader frame)
        {
            var ok = ForBoard(frame.ReadUInt16());
            frame.ReadByte();
            var session = frame.ReadByte();
            var payload = XnlConnection.ReadData(frame);
            var type = (GobFlashMessageType)payload[0];

            if (!ok || session == 0 || session != _session)
            {
                Console.WriteLine("Broadcast {0} (session {1}): ignored, the session is not open", type, session);
                return;
            }

            switch (type)
            {
                case GobFlashMessageType.FlashData:
                    var records = Encoding.ASCII.GetString(payload, 1, payload.Length - 1).Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    ok = records.All(IsHexRecord);
                    if (ok)
                        _records += records.Length;
                    Console.WriteLine("Flash data: {0} records {1}", records.Length, ok ? "written" : "refused, a record is bad");
                    Broadcast(connection, ok ? GobFlashMessageType.TransferError : GobFlashMessageType.TransferFail);
                    break;

                case GobFlashMessageType.FlashEnd:
                    _startVector = (StartVectorAddress)(uint)(payload[1] << 24 | payload[2] << 16 | payload[3] << 8 | payload[4]);
                    Console.WriteLine("Start vector: {0}", _startVector);
                    Broadcast(connection, GobFlashMessageType.TransferSuccess, (byte)GobFailureMessageType.FlashEnd);
                    Broadcast(connection, GobFlashMessageType.TransferStart);
                    break;

                case GobFlashMessageType.PinMessage:
                    Console.WriteLine("Factory tests: serial flash {0}, accelerometer {1}", _serialFlashPasses, _accelPasses);
                    connection.Send(XnlOpcode.DataBroadcast, session, new byte[] { factory_test_result,
                        0x01, (byte)(_serialFlashPasses ? 0 : 1), 0x02, (byte)(_accelPasses ? 0 : 1) });
                    break;
            }
        }

        private static void Broadcast(XnlConnection connection, GobFlashMessageType type, params byte[] data)
        {
            connection.Send(XnlOpcode.DataBroadcast, _session, new[] { (byte)type }.Concat(data).ToArray());
        }

        /// <summary>
        /// A record is the hex text after its colon: count, address, type, data and checksum,
        /// all its bytes adding up to 0.
        /// </summary>
        private static bool IsHexRecord(string record)
        {
            if (record.Length < 10 || record.Length % 2 != 0)
                return false;
            try
            {
                var bytes = Enumerable.Range(0, record.Length / 2).Select(i => Convert.ToByte(record.Substring(2 * i, 2), 16)).ToArray();
                return bytes.Length == bytes[0] + 5 && bytes.Sum(b => b) % 256 == 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static bool ForBoard(ushort address)
        {
            return HasBoard && address == gob_address;
        }

        private static ResultCodes Result(bool ok)
        {
            return ok ? ResultCodes.Ok : ResultCodes.Failure;
        }

        /// <summary>
        /// Flash data goes into the slot of the application that is not running.
        /// </summary>
        private static void CloseSession()
        {
            if (_records > 0)
                Console.WriteLine("Session {0} closed: {1} records in the slot of {2}", _session, _records,
                    _running == StartVectorAddress.GOBMotorolaApp ? StartVectorAddress.GOBThirdPartyApp : StartVectorAddress.GOBMotorolaApp);
            _session = 0;
            _records = 0;
        }

        private static void Restart(string request)
        {
            _running = _startVector;
            Console.WriteLine("{0}: board restarted, running {1}", request, _running);
        }
    }
}
