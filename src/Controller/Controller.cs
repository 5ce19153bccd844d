/*
 * Declares two enums: Status, naming steps and outcomes of flashing a radio and of a sequence of
 * device tests, and AppType, naming two kinds of application.
 */
namespace GOBFlashUI.Controller
{
	/// <summary>
	/// Each value is set explicitly, running without gaps from 0 to 35.
	/// </summary>
	public enum Status
	{
		CheckingBeginAddress = 0,
		EndCheckingBeginAddress = 1,
		ResetingRadio = 2,
		EndResetingRadio = 3,
		DetectingRadio = 4,
		EndDetectingRadio = 5,
		FlashingRadio = 6,
		EndFlashingRadio = 7,
		SendingHEXFile = 8,
		ForcingBootMode = 9,
		UpdateBeginAddressOnly = 10,
		RadioNotDetectedError = 11,
		FlashFail = 12,
		FlashCancel = 13,
		SessionFail = 14,
		SessionExpired = 15,
		ConnectionFail = 16,
		BeginConnectionTest = 17,
		BeginHwVersionTest = 18,
		BeginFwVersionTest = 19,
		BeginFactoryTest = 20,
		BeginSerialFlashTest = 21,
		BeginAccelerometerTest = 22,
		BeginDisconnectionTest = 23,
		ConnectionTestPassed = 24,
		ConnectionTestFail = 25,
		HwVersionTestPassed = 26,
		HwVersionTestFail = 27,
		FwVersionTestPassed = 28,
		FwVersionTestFail = 29,
		SerialFlashTestPassed = 30,
		SerialFlashTestFail = 31,
		AccelerometerTestPassed = 32,
		AccelerometerTestFail = 33,
		DisconnectionTestPassed = 34,
		DisconnectionTestFail = 35,
	}
	/// <summary>
	/// No values are given, so GobBootLoader is 0, which is also the default, and ThirdPart is 1.
	/// </summary>
	public enum AppType
	{
		GobBootLoader,
		ThirdPart
	}

}
