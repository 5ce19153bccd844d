// Stand-in for the radio library (Mototrbo): the XCMP messages that the radio sends back, and the
// codes that requests and replies carry.
namespace Mototrbo.Xcmp.Messages
{
    public enum ResultCodes : byte
    {
        Ok,
        Failure
    }

    public enum VerInfoDeviceType : byte
    {
        /// <summary>Asks the board for its hardware version.</summary>
        Xnl,
        /// <summary>Asks the board for its firmware version.</summary>
        MotoAppl
    }

    public enum DeviceType : byte
    {
        Radio,
        GobMcu
    }

    public enum GobFunction : byte
    {
        Reboot,
        /// <summary>Sets the board's start vector to its bootloader.</summary>
        FUNC_FORCE_BOOT
    }

    /// <summary>
    /// Where the board starts: each application has its own slot.
    /// </summary>
    public enum StartVectorAddress : uint
    {
        Undefined = 0,
        /// <summary>The bootloader.</summary>
        GOBMotorolaApp = 0x00008000,
        GOBThirdPartyApp = 0x00040000
    }

    public enum DataSessionState : byte
    {
        DataBroadcast
    }

    /// <summary>
    /// The first payload byte of a data broadcast.
    /// </summary>
    public enum GobFlashMessageType : byte
    {
        DebugBoot,
        Handshake,
        DebugApp,
        TransferStart,
        TransferSuccess,
        TransferFail,
        TransferError,
        FlashData,
        FlashEnd,
        PinMessage
    }

    /// <summary>
    /// The second payload byte of a TransferSuccess broadcast: the step that ended.
    /// </summary>
    public enum GobFailureMessageType : byte
    {
        FlashEnd
    }

    public enum DataTransferFunction : byte
    {
        StartDataSession,
        StopDataSession,
        SingleDataUnit
    }

    public enum DataProtocol : byte
    {
        HexFile,
        Signaling
    }

    public enum SelfTestType : byte
    {
        GobAccelerometerVibrationCheck,
        GobSerialFlashCheck
    }

    public enum ShutDownFunction : byte
    {
        ApplReset
    }

    public class XcmpMessage
    {
    }

    public class XcmpVersionInfoReply : XcmpMessage
    {
        public ResultCodes Result { get; set; }
        public string Value { get; set; }
    }

    public class XcmpDevMgmtReply : XcmpMessage
    {
        public ResultCodes Result { get; set; }
    }

    public class XcmpDataReply : XcmpMessage
    {
        public DataTransferFunction Function { get; set; }
        public ResultCodes Result { get; set; }
        public byte SessionID { get; set; }
    }

    public class XcmpDataBroadcast : XcmpMessage
    {
        public DataPayload DataPayload { get; set; }
    }

    public class DataPayload
    {
        public byte SessionID { get; set; }
        /// <summary>
        /// The message type byte, then its data.
        /// </summary>
        public byte[] Payload { get; set; }
        public int PayloadLength { get; set; }
    }
}
