/*
 * Drives a radio's GOB module over XCMP through four operations: flashing a hex file, forcing boot
 * mode, rewriting the begin address and running a feature test. Each public entry stores its
 * inputs in shared fields, sets _nextAction and calls Connect. OnConnect and OnMessageReceived
 * then branch on _nextAction, send the next request and advance it, so _nextAction is the step
 * marker of one operation at a time. One transaction timer is pushed back on each reply and, if it
 * runs out, disconnects and reports a timeout status. Flashing runs on its own thread, which sends
 * ten file lines per broadcast and waits on _resetEvent after each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Mototrbo;
using Mototrbo.Controller;
using Mototrbo.Xcmp;
using Mototrbo.Xcmp.Messages;
using Mototrbo.Xnl;

namespace GOBFlashUI.Controller
{
    public class XcmpController
    {
        /// <summary>
        /// Receives every progress and result Status, on whichever thread runs the step, including
        /// timer callbacks and the flash thread.
        /// </summary>
        public delegate void UpdateStatusDelegate(Status status);
        /// <summary>
        /// State of the pause before flashing: ResumeDetectRadio sets wait, FlashContinue sets ok
        /// or cancel, and DetectRadio stops retrying on cancel.
        /// </summary>
        private enum resumeflash {wait = 0, ok = 1, cancel = 2};

        /// <summary>
        /// Number of DetectRadio attempts, each followed by a time_ms_sleep pause, so a radio that
        /// never shows up costs about four seconds plus query time.
        /// </summary>
        private const int retry_limit = 4;
        private const int time_ms_sleep = 1000;
        /// <summary>
        /// Milliseconds a step may wait for a reply; each handler that refreshes the transaction
        /// timer pushes the deadline this far out again.
        /// </summary>
        private const int timeout = 5000;
        /// <summary>
        /// Port handed to GetRadioXcmpInfo when reading the current radio state.
        /// </summary>
        private const ushort gob_port_number = 8002;
        /// <summary>
        /// First payload byte that marks a data broadcast as factory test results;
        /// ProcessXcmpDataBroadcast routes such broadcasts to AnalyseFactoryTestResults.
        /// </summary>
        private const byte factory_test_result = 0x10;

        private static XcmpController _instance;

        /// <summary>
        /// Paces the flash thread: SendHexData waits on it after each chunk, and as an auto-reset
        /// event each Set from a broadcast handler or the session timer releases exactly one wait.
        /// </summary>
        private AutoResetEvent _resetEvent = new AutoResetEvent(false);

        private IXcmp _xcmp;

        private StartVectorAddress _activeBeginAddress;
        private RadioInfo _radio;
        private AppType _appType;
        private string _fwFilePath;
        /// <summary>
        /// Step marker of the running operation; handlers read it to decide what a reply means and
        /// write the next step before sending the next request.
        /// </summary>
        private Status _nextAction;
        private UpdateStatusDelegate _statusCallback;
        private GobFunction _pin;
        /// <summary>
        /// One-shot deadline for the current step, null when no step is timed; handlers replace it,
        /// refresh it with Change or dispose it, and its own callback clears it.
        /// </summary>
        private Timer _transactionTimer;
        /// <summary>
        /// Volatile because FlashContinue writes it from the caller's thread while
        /// ResumeDetectRadio polls it and DetectRadio checks it in its retry loop.
        /// </summary>
        private volatile resumeflash _resumeFlash = resumeflash.ok;

        private XcmpController()
        {
        }

        /// <summary>
        /// Created on first access; every caller shares this one object and its per-operation
        /// fields, so starting an operation overwrites the state of any other in progress.
        /// </summary>
        public static XcmpController Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new XcmpController();

                return _instance;
            }
        }

        /// <summary>
        /// The passed radio is read back after this call by StartSession and DetectRadio to pick up
        /// its active app.
        /// </summary>
        public void GetCurrentRadioInfo(RadioInfo radio)
        {
            RadioInfoController.Instance.GetRadioXcmpInfo(radio, gob_port_number);
        }

        /// <summary>
        /// Keeps the first of any entries that RadioInfo's equality treats as equal, in the
        /// original order; e.g. A, B, A yields A, B.
        /// </summary>
        public ICollection<RadioInfo> GetRadiosInfo()
        {
            var radioList = RadioInfoController.Instance.GetRadioInfo(false);

            IList<RadioInfo> list = new List<RadioInfo>(radioList.Count);

            foreach (var r in radioList)
                if (!list.Contains(r))
                    list.Add(r);

            return list;
        }

        /// <summary>
        /// Flash path: a CheckingBeginAddress session either stops at once or rewrites the begin
        /// address, the radio is reset and detected again, the caller confirms through
        /// FlashContinue, then a FlashingRadio session streams the file. Returns once the first
        /// connect is issued; the rest runs in the callbacks.
        /// </summary>
        public void Flash(RadioInfo radio, string filePath, AppType type, UpdateStatusDelegate callback)
        {
            try
            {
                _appType = type;
                _statusCallback = callback;
                _fwFilePath = filePath;
                _radio = radio;
                _activeBeginAddress = radio.GOBActiveApp;
                // Clears any earlier cancel so DetectRadio will retry and the later pause starts
                // from a known value.
                _resumeFlash = resumeflash.ok;
                // A failure or timeout that came after an earlier flash thread had ended must not
                // release this flash's first chunk.
                _resetEvent.Reset();

                UpdateStatus(Status.CheckingBeginAddress);
                _nextAction = Status.CheckingBeginAddress;
                Connect();
            }
            catch (Exception)
            {
                // If storing the inputs or connecting throws, the radio is looked up again and one
                // more connect is tried with its freshly read active app; an exception from this
                // second Connect leaves Flash.
                if (DetectRadio(_radio))
                {
                    _activeBeginAddress = _radio.GOBActiveApp;
                    UpdateStatus(Status.CheckingBeginAddress);
                    _nextAction = Status.CheckingBeginAddress;
                    Connect();
                }
                else
                {
                    UpdateStatus(Status.RadioNotDetectedError);
                }
            }
        }

        /// <summary>
        /// OnConnect sends a device-management request with the given pin under a SessionExpired
        /// deadline; ProcessXcmpDevMgmtReply resets the device on an Ok result and disconnects.
        /// </summary>
        public void ForceBootMode(GobFunction pin, RadioInfo radio, UpdateStatusDelegate callback)
        {
            _resumeFlash = resumeflash.ok;
            _statusCallback = callback;
            _radio = radio;
            _pin = pin;
            _nextAction = Status.ForcingBootMode;

            try
            {
                Connect();
            }
            catch (Exception)
            {
                UpdateStatus(Status.ConnectionFail);
            }
        }

        /// <summary>
        /// After connecting, a data session is opened and RequestSetBeginAddress writes the vector
        /// opposite to beginAddress; if a StopDataSession reply follows, ProcessDataSessionEndReply
        /// resets the radio for this step.
        /// </summary>
        public void UpdateBeginAddress(StartVectorAddress beginAddress, RadioInfo radio, UpdateStatusDelegate callback)
        {
            _resumeFlash = resumeflash.ok;
            _statusCallback = callback;
            _radio = radio;
            _activeBeginAddress = beginAddress;
            _nextAction = Status.UpdateBeginAddressOnly;

			try
            {
                Connect();
            }
            catch (Exception)
            {
                UpdateStatus(Status.ConnectionFail);
            }
        }

        /// <summary>
        /// Runs the feature test chain: connection, hardware version, firmware version, then either
        /// self-tests or the factory test, and finally the disconnection test. Each stage reports a
        /// Begin status and a Passed or Fail status through the callback.
        /// </summary>
        public void StartGOBFeatureTest(RadioInfo radio, UpdateStatusDelegate callback)
        {
            _resumeFlash = resumeflash.ok;
            _radio = radio;
            _statusCallback = callback;

            if (DetectRadio(_radio))
            {
                UpdateStatus(Status.BeginConnectionTest);
                _nextAction = Status.BeginConnectionTest;

                try
                {
                    // Unlike Flash, this connect is guarded by a ConnectionFail deadline, which
                    // OnConnect refreshes once connected.
                    Connect(timeout);
                }
                catch (Exception)
                {
                    if (_transactionTimer != null)
                    {
                        _transactionTimer.Dispose();
                        _transactionTimer = null;
                    }
                    
                    UpdateStatus(Status.ConnectionTestFail);
                }
            }
            else
                UpdateStatus(Status.RadioNotDetectedError);
        }

        /// <summary>
        /// Answers the pause in ResumeDetectRadio: true continues to flashing, false cancels. A
        /// true given before that pause is overwritten by the wait set there, while a false given
        /// earlier makes DetectRadio give up.
        /// </summary>
        public void FlashContinue(bool value)
        {
            _resumeFlash = value?resumeflash.ok:resumeflash.cancel;
        }

        /// <summary>
        /// Same destination address every request in this class is sent to, derived from the
        /// radio's SysmapArray.
        /// </summary>
        public ushort GetGobAddress(RadioInfo radio)
        {
            return RadioInfoController.Instance.GetGobAddress(radio.SysmapArray);
        }

        /// <summary>
        /// Arms a one-shot timer that disconnects and reports status after ms milliseconds unless a
        /// handler refreshes, replaces or drops it first; any timer already running is disposed.
        /// </summary>
        private void StartTimerExpirer(int ms, Status status)
        {
            if (_transactionTimer != null)
                _transactionTimer.Dispose();

            Timer timer = null;
            _transactionTimer = timer = new Timer(param =>
            {
                timer.Dispose();
                // A reply handler may have dropped or replaced this timer as it fired.
                if (Interlocked.CompareExchange(ref _transactionTimer, null, timer) != timer)
                    return;

                Disconnect();
                UpdateStatus(status);
            }, null, ms, Timeout.Infinite);
        }

        /// <summary>
        /// Any exception from the client is swallowed, and nothing is sent when there is no live
        /// connection.
        /// </summary>
        private void Disconnect()
        {
            try
            {
                if (_xcmp != null && _xcmp.IsConnected)
                    _xcmp.Disconnect(); 
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates and wires the XCMP client on first use only. When not connected, a nonzero ms
        /// arms a ConnectionFail deadline and zero drops any running timer, then the radio's local
        /// address is dialled and OnConnect follows through the client's event. When already
        /// connected, OnConnect runs at once on the caller's thread.
        /// </summary>
        private void Connect(int ms = 0)
        {
            if (_xcmp == null)
            {
                _xcmp = new Mototrbo.Xcmp.Xcmp();
                _xcmp.OnConnect += OnConnect;
                _xcmp.OnMessageReceived += OnMessageReceived;
            }

            if (!_xcmp.IsConnected)
            {
                if (ms != 0)
                    StartTimerExpirer(ms, Status.ConnectionFail);
                else if (_transactionTimer != null)
                {
                    _transactionTimer.Dispose();
                    _transactionTimer = null;
                }

                // Connect to Device
                _xcmp.Connect(_radio.LocalIPAddress.ToString(), "<XNL_AUTH_KEY>", "<XNL_AUTH_DELTA>");
            }
            else
                OnConnect();
        }

        /// <summary>
        /// Starts the step named by _nextAction once connected. For BeginConnectionTest it switches
        /// _nextAction to BeginHwVersionTest, and the check below then returns, so no data session
        /// is opened and the version reply continues the chain. ForcingBootMode sends its request
        /// directly; every other step opens a data session.
        /// </summary>
        private void OnConnect()
        {
            if (_nextAction == Status.BeginConnectionTest)
            {
                if (_transactionTimer  != null)
                    _transactionTimer .Change(timeout, Timeout.Infinite);
                
                UpdateStatus(Status.ConnectionTestPassed);
                UpdateStatus(Status.BeginHwVersionTest);
                _nextAction = Status.BeginHwVersionTest;
                _xcmp.DeviceDiscovery.SendVerInfoRequest(VerInfoDeviceType.Xnl, RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray));
            }

            if (_nextAction == Status.ForcingBootMode)
            {
                StartTimerExpirer(timeout, Status.SessionExpired);
                _xcmp.DeviceOperation.SendDevMgmtRequest(DeviceType.GobMcu, _pin, 0x01, 0x0000);
            }
            else
                if (_nextAction == Status.BeginHwVersionTest)
                    return;
                else
                    StartSession();
        }

        /// <summary>
        /// Handles both version replies of the feature test, told apart by _nextAction. A reply
        /// counts only when its result is Ok and the value is not empty after removing NUL
        /// characters, so a value made only of NULs fails. A failed hardware version still moves on
        /// to the firmware request; a failed firmware version marks the remaining tests failed and
        /// ends the chain.
        /// </summary>
        private void ProcessXcmpVerInfoReply(XcmpMessage message)
        {
            if (_transactionTimer != null)
                _transactionTimer.Change(timeout, Timeout.Infinite);

            string value;
            var msg = (XcmpVersionInfoReply)message;

            if (msg.Result == ResultCodes.Ok)
                value = msg.Value;
            else
                value = null;

            if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(value.Replace("\0", string.Empty)))
            {
                if (_nextAction == Status.BeginHwVersionTest)
                {
                    _radio.GobHWVer = value;
                    UpdateStatus(Status.HwVersionTestPassed);
                }
                else
                    if (_nextAction == Status.BeginFwVersionTest)
                    {
                        _radio.GobFWVer = value;
                        UpdateStatus(Status.FwVersionTestPassed);
                    }
            }
            else
            {
                if (_nextAction == Status.BeginHwVersionTest)
                    UpdateStatus(Status.HwVersionTestFail);
                else 
                    if (_nextAction == Status.BeginFwVersionTest)
                    {
                        UpdateStatus(Status.FwVersionTestFail);
                        UpdateStatus(Status.AccelerometerTestFail);
                        UpdateStatus(Status.SerialFlashTestFail);
                        UpdateStatus(Status.BeginDisconnectionTest);
                        _nextAction = Status.BeginDisconnectionTest;
                        // No data session is open at this point, so the disconnection step is run
                        // directly instead of by sending StopDataSession.
                        ProcessDataSessionEndReply();
                        return;
                    }
            }

            if (_nextAction == Status.BeginHwVersionTest)
            {
                UpdateStatus(Status.BeginFwVersionTest);
                _nextAction = Status.BeginFwVersionTest;
                _xcmp.DeviceDiscovery.SendVerInfoRequest(VerInfoDeviceType.MotoAppl, RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray));
            }
            else
                if (_nextAction == Status.BeginFwVersionTest)
                {
                    // The timer is dropped here; StartFactoryTests either sends a self-test
                    // request or StartSession arms a new deadline.
                    if (_transactionTimer != null)
                    {
                        _transactionTimer.Dispose();
                        _transactionTimer = null;
                    }

                    StartFactoryTests();
                }
        }

        /// <summary>
        /// Self-tests are used only when the active app is the vector FlashFile writes for
        /// GobBootLoader images and the firmware version, first character dropped, lies from 2.0.0
        /// to 2.0.2 inclusive; e.g. "x02.00.01" parses as 2.0.1 and selects the accelerometer
        /// self-test. Any other version, or one Version cannot parse, falls through to the factory
        /// test over a data session.
        /// </summary>
        private void StartFactoryTests()
        {
            if (_radio.GOBActiveApp == StartVectorAddress.GOBMotorolaApp)
            {
                try
                {
                    Version started = new Version(_radio.GobFWVer.Substring(1));

                    if ((started >= new Version("02.00.00")) && (started <= new Version("02.00.02")))
                    {
                        UpdateStatus(Status.BeginAccelerometerTest);
                        _nextAction = Status.BeginAccelerometerTest;

                        RequestSelfTest(SelfTestType.GobAccelerometerVibrationCheck);

                        return;
                    }
                }
                catch (Exception) { }
            }

            UpdateStatus(Status.BeginFactoryTest);
            _nextAction = Status.BeginFactoryTest;
            StartSession();
        }

        /// <summary>
        /// Opens a data session for the current step under a SessionExpired deadline. For
        /// CheckingBeginAddress the radio info is read again first so the start reply compares
        /// against the current active app. If the deadline passes while flashing, the step becomes
        /// FlashFail and the waiting flash thread is released, so FlashFile stops at its next
        /// check.
        /// </summary>
        private void StartSession()
        {
            if (_transactionTimer != null)
            {
                _transactionTimer.Dispose();
                _transactionTimer = null;
            }

            if (_nextAction == Status.CheckingBeginAddress)
            {
                GetCurrentRadioInfo(_radio);
                _activeBeginAddress = _radio.GOBActiveApp;
            }

            Timer timer = null;
            _transactionTimer = timer = new Timer(param =>
            {
                timer.Dispose();
                // A reply handler may have dropped or replaced this timer as it fired.
                if (Interlocked.CompareExchange(ref _transactionTimer, null, timer) != timer)
                    return;

                if (_nextAction == Status.FlashingRadio)
                {
                    _nextAction = Status.FlashFail;
                    _resetEvent.Set();
                }

                Disconnect();
                UpdateStatus(Status.SessionExpired);
            }, null, timeout, Timeout.Infinite);
            
            _xcmp.DataTransfer.SendXcmpDataRequest(DataTransferFunction.StartDataSession, 
                DataProtocol.Signaling, 0, RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray));
        }

        /// <summary>
        /// Reports nothing when no callback was supplied.
        /// </summary>
        private void UpdateStatus(Status status)
        {
            if (_statusCallback != null)
                _statusCallback(status);
        }

        /// <summary>
        /// Dispatches by runtime message type; any exception from a handler, including the cancel
        /// thrown in ResumeDetectRadio, is swallowed here, so a failed step ends with only the
        /// statuses reported before the throw.
        /// </summary>
        private void OnMessageReceived(XcmpMessage message, object state)
        {
            try
            {
                if (message is XcmpDataReply)
                    ProcessXcmpDataReply(message, state);
                else
                    if (message is XcmpDataBroadcast)
                        ProcessXcmpDataBroadcast(message);
                    else
                        if (message is XcmpDevMgmtReply)
                            ProcessXcmpDevMgmtReply(message);
                        else
                            if (message is XcmpVersionInfoReply)
                                ProcessXcmpVerInfoReply(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Picks the reset request from the radio firmware version with its first character
        /// dropped: 1.6.0 to 1.6.11 inclusive reboots DeviceType.GobMcu through device management,
        /// anything newer sends an application-reset shutdown, and older versions send nothing.
        /// E.g. "x01.06.05" gives 1.6.5 and a reboot. The one-second sleep runs in every case.
        /// </summary>
        private void ResetDevice()
        {
            var ver = new Version("01.06.00");
            var ver_max = new Version("01.06.11");
            var started = new Version(_radio.RadioFwVer.Substring(1));

            if ((started >= ver) && (started <= ver_max))
                _xcmp.DeviceOperation.SendDevMgmtRequest(DeviceType.GobMcu, GobFunction.Reboot, 0x01, 0x0000);
            else
                if (started > ver_max)
                    _xcmp.DeviceOperation.SendXcmpShutDownRequest(ShutDownFunction.ApplReset, 0, 0x0000);

            Thread.Sleep(time_ms_sleep);
        }

        /// <summary>
        /// Polls the radio up to retry_limit times, one second apart, and succeeds once
        /// GOBActiveApp is not Undefined, storing the result in _radio. A lookup that throws counts
        /// as a failed try, and a cancel from FlashContinue stops the loop early with false.
        /// </summary>
        private bool DetectRadio(RadioInfo radio)
        {
            var beforeRadio = radio;
            var retry = 0;

            UpdateStatus(Status.DetectingRadio);

            while ((retry < retry_limit) && (_resumeFlash != resumeflash.cancel))
            {
                try
                {
                    radio = beforeRadio;
                    GetCurrentRadioInfo(radio);

                    // On some radios, the XCMP does not return a serial number before the GOB application is flashed
                    // In case the radios are rebooted, the serial number is not returned. This statement preserves the
                    // serial number.
                    if (!string.IsNullOrEmpty(radio.SerialNumber) &&
                        (radio.SerialNumber.Equals(beforeRadio.SerialNumber, StringComparison.Ordinal)))
                    {
                        beforeRadio = radio;
                    }
                    
                    // DOESN'T EXCLUDE RADIOS WITH THE MOTOROLA SPLASH APPLICATION
                    if (radio.GOBActiveApp != StartVectorAddress.Undefined)
                    {
                        _radio = beforeRadio;
                        return true;
                    }
                }
                catch (Exception)
                {
                }

                Thread.Sleep(time_ms_sleep);
                retry++;
            }

            return false;
        }

        /// <summary>
        /// Runs after the radio was reset in the CheckingBeginAddress step. It finds the radio
        /// again, then blocks this handler's thread, polling every 5 ms, until FlashContinue
        /// answers; ok moves to FlashingRadio, cancel reports FlashCancel and throws. It then
        /// reconnects under a ConnectionFail deadline, and OnConnect opens the flashing session.
        /// </summary>
        private bool ResumeDetectRadio()
        {
            if (DetectRadio(_radio))
            {
                if (_nextAction == Status.CheckingBeginAddress)
                {
                    _activeBeginAddress = _radio.GOBActiveApp;
                    _resumeFlash = resumeflash.wait;

                    UpdateStatus(Status.EndDetectingRadio);
                    UpdateStatus(Status.FlashingRadio);

                    while (_resumeFlash == resumeflash.wait)
                        Thread.Sleep(5);

                    switch (_resumeFlash)
                    {
                        case resumeflash.ok:
                            _nextAction = Status.FlashingRadio;
                            break;
                        case resumeflash.wait:
                        case resumeflash.cancel:
                        default:
                            _nextAction = Status.FlashCancel;
                            UpdateStatus(Status.FlashCancel);
                            // The exception leaves through ProcessDataSessionEndReply to
                            // OnMessageReceived, which swallows it, so no further step is sent.
                            throw new Exception("Flash canceled");
                    }
                }
                    
                try
                {
                    Connect(timeout);
                }
                catch (Exception)
                {
                    if (_transactionTimer != null)
                    {
                        _transactionTimer.Dispose();
                        _transactionTimer = null;
                    }
                    
                    UpdateStatus(Status.ConnectionFail);
                    return false;
                }
                
                return true;
            }

            UpdateStatus(Status.RadioNotDetectedError);
            return false;
        }

        /// <summary>
        /// Streams the hex file ten lines per broadcast; ReadLine drops line ends and nothing is
        /// added between lines, so e.g. 25 lines go out as two chunks of ten joined lines and a
        /// last one of five. After each line it stops if a handler or the timer set FlashFail.
        /// After a full send it waits two seconds, then sends FlashEnd with the start vector that
        /// matches _appType.
        /// </summary>
        private void FlashFile(byte sessionID)
        {
            try
            {
                var builder = new StringBuilder();

                using (StreamReader sr = new StreamReader(_fwFilePath))
                {
                    string line;
                    int numLines = 0;
                    while ((line = sr.ReadLine()) != null)
                    {
                        builder.Append(line);

                        if ((numLines += 1) == 10)
                        {
                            SendHexData(sessionID, builder);
                            builder.Length = 0;
                            numLines = 0;
                        }

                        if (_nextAction == Status.FlashFail)
                        {
                            sr.Close();
                            return;
                        }
                    }

                    if (builder.Length > 0)
                        SendHexData(sessionID, builder);

                    sr.Close();
                }

                if (_nextAction != Status.FlashFail)
                {
                    Thread.Sleep(2000);
                    UpdateStatus(Status.EndFlashingRadio);
                    _xcmp.DataTransfer.SendXcmpDataBroadcast(DataSessionState.DataBroadcast, sessionID,
                               GobFlashMessageType.FlashEnd, RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray),
                               Motorola.Util.ReverseBytes(BitConverter.GetBytes((uint)(_appType == AppType.GobBootLoader?StartVectorAddress.GOBMotorolaApp:StartVectorAddress.GOBThirdPartyApp))));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends one chunk as UTF-8 bytes, then blocks until _resetEvent is set by a TransferError,
        /// TransferFail or non-accepted TransferSuccess broadcast or by the session timer.
        /// </summary>
        private void SendHexData(byte sessionID, StringBuilder buffer)
        {
            var encoding = new UTF8Encoding();
            var data = encoding.GetBytes(buffer.ToString());

            _xcmp.DataTransfer.SendXcmpDataBroadcast(DataSessionState.DataBroadcast, sessionID,
                GobFlashMessageType.FlashData, RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray), data);

            _resetEvent.WaitOne();
        }

        /// <summary>
        /// Every broadcast pushes the session deadline back, so a steady flow of acknowledgements
        /// keeps a long flash alive. The first payload byte selects the kind; debug and handshake
        /// messages only refresh the timer.
        /// </summary>
        private void ProcessXcmpDataBroadcast(XcmpMessage message)
        {
            if (_transactionTimer != null)
                _transactionTimer.Change(timeout, Timeout.Infinite);

            var msg = (XcmpDataBroadcast)message;

            if (msg.DataPayload.PayloadLength > 0)
            {
                switch ((GobFlashMessageType)(msg.DataPayload.Payload[0]))
                {
                    case GobFlashMessageType.DebugBoot:
                    case GobFlashMessageType.Handshake:
                    case GobFlashMessageType.DebugApp:
                        break;

                    // Answers TransferStart by stopping the session; the stop reply continues in
                    // ProcessDataSessionEndReply.
                    case GobFlashMessageType.TransferStart:
                        _xcmp.DataTransfer.SendXcmpDataRequest(DataTransferFunction.StopDataSession,
                            DataProtocol.HexFile, msg.DataPayload.SessionID,
                            RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray));                                
                        break;
                    // Only a success whose second byte equals GobFailureMessageType.FlashEnd is
                    // accepted; any other second byte fails the flash and releases the flash
                    // thread so it sees FlashFail.
                    case GobFlashMessageType.TransferSuccess:
                        if (msg.DataPayload.Payload[1] == (byte)GobFailureMessageType.FlashEnd)
                            break;
                        else
                        {
                            UpdateStatus(Status.FlashFail);

                            _nextAction = Status.FlashFail;
                            _resetEvent.Set();
                        }

                        break;
                    case GobFlashMessageType.TransferFail:
                        // FlashFail is set before releasing the wait so the flash thread stops at
                        // its next check instead of sending more.
                        _nextAction = Status.FlashFail;
                        _resetEvent.Set();

                        UpdateStatus(Status.FlashFail);
                        _xcmp.DataTransfer.SendXcmpDataRequest(DataTransferFunction.StopDataSession,
                            DataProtocol.HexFile, msg.DataPayload.SessionID,
                            RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray));
                        break;
                    // Reports SendingHEXFile and releases the flash thread to send its next chunk.
                    case GobFlashMessageType.TransferError:
                        UpdateStatus(Status.SendingHEXFile);
                        _resetEvent.Set();
                        break;
                    default:
                        if (msg.DataPayload.Payload[0] == factory_test_result)
                        {
                            AnalyseFactoryTestResults(msg);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the factory test broadcast: bytes 1 and 3 must be 0x01 and 0x02, byte 4 of zero
        /// passes the accelerometer and byte 2 of zero passes the serial flash; e.g. 10 01 00 02 05
        /// passes serial flash and fails the accelerometer. Any other layout fails both. The
        /// session is then stopped, and its reply finishes the disconnection test.
        /// </summary>
        private void AnalyseFactoryTestResults(XcmpDataBroadcast msg)
        {
            if (_transactionTimer != null)
            {
                _transactionTimer.Dispose();
                _transactionTimer = null;
            }

            var payload = msg.DataPayload.Payload;

            if (payload[0] == factory_test_result &&
                payload[1] == 0x01 && payload[3] == 0x02)
            {
                if (payload[4] == 0)
                    UpdateStatus(Status.AccelerometerTestPassed);
                else
                    UpdateStatus(Status.AccelerometerTestFail);

                if (payload[2] == 0)
                    UpdateStatus(Status.SerialFlashTestPassed);
                else
                    UpdateStatus(Status.SerialFlashTestFail);
            }
            else
            {
                UpdateStatus(Status.AccelerometerTestFail);
                UpdateStatus(Status.SerialFlashTestFail);
            }

            UpdateStatus(Status.BeginDisconnectionTest);
            _nextAction = Status.BeginDisconnectionTest;
            _xcmp.DataTransfer.SendXcmpDataRequest(DataTransferFunction.StopDataSession,
                DataProtocol.HexFile, msg.DataPayload.SessionID,
                RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray));
        }

        /// <summary>
        /// Routes data replies by the function they answer; replies to other functions are ignored.
        /// </summary>
        private void ProcessXcmpDataReply(XcmpMessage message, object state)
        {
            var msg = (XcmpDataReply)message;

            switch (msg.Function)
            {
                case DataTransferFunction.StartDataSession:
                    ProcessDataSessionStartReply(msg);
                    break;
                case DataTransferFunction.StopDataSession:
                    ProcessDataSessionEndReply();
                    break;
                case DataTransferFunction.SingleDataUnit:
                    ProcessSingleDataUnitReply(msg);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Chains the two self-tests: the accelerometer reply reports its result and requests the
        /// serial flash check, whose reply reports and moves to the disconnection step. Both went
        /// out without a data session, so that step is run directly.
        /// </summary>
        private void ProcessSingleDataUnitReply(XcmpDataReply msg)
        {
            if (_nextAction == Status.BeginAccelerometerTest)
            {
                UpdateStatus(msg.Result == ResultCodes.Ok ? Status.AccelerometerTestPassed : Status.AccelerometerTestFail);
                UpdateStatus(Status.BeginSerialFlashTest);

                _nextAction = Status.BeginSerialFlashTest;

                RequestSelfTest(SelfTestType.GobSerialFlashCheck);
            }
            else
            {
                if (_nextAction == Status.BeginSerialFlashTest)
                {
                    UpdateStatus(msg.Result == ResultCodes.Ok ? Status.SerialFlashTestPassed : Status.SerialFlashTestFail);
                    UpdateStatus(Status.BeginDisconnectionTest);

                    _nextAction = Status.BeginDisconnectionTest;

                    ProcessDataSessionEndReply();
                }
            }
        }

        /// <summary>
        /// Ends a data-session step. The disconnection test gets no reset. Otherwise the radio is
        /// reset for any step but FlashFail, CheckingBeginAddress or FlashingRadio, and in
        /// CheckingBeginAddress only when _appType matches the active vector, the case where the
        /// start reply sent RequestSetBeginAddress; e.g. ThirdPart with GOBThirdPartyApp active
        /// resets, ThirdPart with the other vector active does not. After disconnecting,
        /// CheckingBeginAddress continues with ResumeDetectRadio.
        /// </summary>
        private void ProcessDataSessionEndReply()
        {
            if (_transactionTimer != null)
            {
                _transactionTimer.Dispose();
                _transactionTimer = null;
            }

            if (_nextAction == Status.BeginDisconnectionTest)
                UpdateStatus(Status.BeginDisconnectionTest);

            else
                if ((_nextAction != Status.FlashFail && 
                    (_nextAction != Status.CheckingBeginAddress) &&
                    (_nextAction != Status.FlashingRadio)) ||
                    ((_nextAction == Status.CheckingBeginAddress) && (_appType == AppType.GobBootLoader) && (_activeBeginAddress == StartVectorAddress.GOBMotorolaApp)) ||
                    ((_nextAction == Status.CheckingBeginAddress) && (_appType == AppType.ThirdPart) &&(_activeBeginAddress == StartVectorAddress.GOBThirdPartyApp)))
                {
                    UpdateStatus(Status.ResetingRadio);
                    ResetDevice();
                    UpdateStatus(Status.EndResetingRadio);
                }

            Disconnect();            

            if (_nextAction == Status.CheckingBeginAddress)
            {
                UpdateStatus(Status.EndCheckingBeginAddress);

                UpdateStatus(Status.EndResetingRadio);
                ResumeDetectRadio();
            }
            else
                if (_nextAction == Status.BeginDisconnectionTest)
                    UpdateStatus(Status.DisconnectionTestPassed);
        }

        /// <summary>
        /// Continues the step once a data session is open. In CheckingBeginAddress, an active
        /// vector that does not fit _appType stops the session at once, while a fitting one is
        /// switched with RequestSetBeginAddress. FlashingRadio starts the flash thread,
        /// UpdateBeginAddressOnly writes the address and BeginFactoryTest sends the pin message. A
        /// refused session drops the timer, reports SessionFail and disconnects.
        /// </summary>
        private void ProcessDataSessionStartReply(XcmpDataReply msg)
        {
            if (_transactionTimer != null)
                _transactionTimer.Change(timeout, Timeout.Infinite);

            if (msg.Result == ResultCodes.Ok)
            {
                if (_nextAction == Status.CheckingBeginAddress)
                {
                    if (((_activeBeginAddress == StartVectorAddress.GOBMotorolaApp) && (_appType == AppType.ThirdPart)) ||
                        ((_activeBeginAddress == StartVectorAddress.GOBThirdPartyApp) && (_appType == AppType.GobBootLoader)))
                    {
                        _xcmp.DataTransfer.SendXcmpDataRequest(DataTransferFunction.StopDataSession,
                            DataProtocol.HexFile, msg.SessionID,
                            RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray));
                    }
                    else
                        RequestSetBeginAddress(msg);
                }
                
                if (_nextAction == Status.FlashingRadio)
                    StartFlashRadioThread(msg);
                else
                    if (_nextAction == Status.UpdateBeginAddressOnly)
                        RequestSetBeginAddress(msg);
                    else
                        if (_nextAction == Status.BeginFactoryTest)
                            RequestBeginFactoryTest(msg);
            }  
            else
            {
                if (_transactionTimer != null)
                {
                    _transactionTimer.Dispose();
                    _transactionTimer = null;
                }

                UpdateStatus(Status.SessionFail);

                Disconnect();
            }
        }

        /// <summary>
        /// Sends a single zero byte as PinMessage; the results come back as a broadcast starting
        /// with factory_test_result.
        /// </summary>
        private void RequestBeginFactoryTest(XcmpDataReply msg)
        {
            _xcmp.DataTransfer.SendXcmpDataBroadcast(DataSessionState.DataBroadcast, msg.SessionID,
                GobFlashMessageType.PinMessage,
                RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray), new byte[1]);
        }

        /// <summary>
        /// FlashFile blocks on _resetEvent for each chunk and the releases come from
        /// OnMessageReceived handlers, so it runs on its own thread instead of the reply handler's.
        /// Any exception is swallowed without a status.
        /// </summary>
        private void StartFlashRadioThread(XcmpDataReply msg)
        {
            var flashThread = new Thread(() =>
            {
                try
                {
                    FlashFile(msg.SessionID);
                }
                catch (Exception)
                {
                }
            });

            flashThread.Start();
        }

        /// <summary>
        /// Writes the start vector opposite to _activeBeginAddress: GOBThirdPartyApp active gives
        /// the other known vector, and any other value, including Undefined, gives
        /// GOBThirdPartyApp. The uint bytes from BitConverter pass through ReverseBytes before
        /// sending.
        /// </summary>
        private void RequestSetBeginAddress(XcmpDataReply msg)
        {
            _xcmp.DataTransfer.SendXcmpDataBroadcast(DataSessionState.DataBroadcast, msg.SessionID,
                GobFlashMessageType.FlashEnd, RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray), 
                Motorola.Util.ReverseBytes(BitConverter.GetBytes((uint)(_activeBeginAddress == StartVectorAddress.GOBThirdPartyApp ? StartVectorAddress.GOBMotorolaApp : StartVectorAddress.GOBThirdPartyApp))));
        }

        /// <summary>
        /// Sends the test type as one byte in a single data unit with session 0; the reply lands in
        /// ProcessSingleDataUnitReply.
        /// </summary>
        private void RequestSelfTest(SelfTestType type)
        {
            _xcmp.DataTransfer.SendXcmpDataRequest(DataTransferFunction.SingleDataUnit,
                DataProtocol.Signaling, 0x00, 
                RadioInfoController.Instance.GetGobAddress(_radio.SysmapArray), new byte[] {(byte)type});
        }

        /// <summary>
        /// Answers the ForcingBootMode request: the deadline is dropped, an Ok result resets the
        /// device, and the connection is closed in either case.
        /// </summary>
        private void ProcessXcmpDevMgmtReply(XcmpMessage message)
        {
            if (_transactionTimer != null)
            {
                _transactionTimer.Dispose();
                _transactionTimer = null;
            }

            var msg = (XcmpDevMgmtReply)message;
            if (msg.Result == ResultCodes.Ok)
            {
                ResetDevice();
            }
            Disconnect();
        }
    }
}
