/*
 * Checks the flashing tool's edge cases by starting simulated radios on loopback addresses and
 * counting what each one prints. It covers detection with no radio answering, connection failure,
 * force-boot resets that depend on firmware, and flashes that stop part way. It also covers the
 * feature-test verdicts and the bootloader version comparison. The tests drive either the screens
 * inside a plain Form or XcmpController.Instance directly, with StatusLog collecting the reported
 * statuses. Each test uses its own address so that simulated radios from different tests never
 * answer each other.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using GobFlashUI.Properties;
using GobFlashUI.View;
using GobFlashUI.View.Controls;
using GOBFlashUI.Controller;
using Mototrbo.Xcmp.Messages;
using Xunit;

namespace GobFlashUI.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void Detect_WhenNoRadioAnswers_SaysSoAndEnablesRefreshAgain()
        {
            using (var form = new Form())
            {
                // No radio listens on this address, so detection finishes with an empty list and
                // shows the no-radios label.
                var screen = JobTests.ShowRadioScreen(form, "127.0.0.39");

                Assert.Empty(JobTests.RadioList(screen).Items);
                Assert.True(Wait.Field<Label>(Wait.Field<RadiosControl>(screen, "radiosControl1"), "lblNoRadiosDetected").Visible);

                // The label shown from the detection thread must not stop the next refresh.
                using (new Radio("127.0.0.39", "--id", "139"))
                {
                    var refresh = Wait.Field<CustomButtom>(screen, "btnRefresh");
                    refresh.PerformClick();
                    // Detection runs on its own thread, so the test polls until the button is
                    // enabled again and the new radio is listed.
                    Wait.Until(() => refresh.Enabled && JobTests.RadioList(screen).Items.Count == 1, 20);
                    Assert.Equal("139", JobTests.RadioList(screen).Items[0].Text);
                }
            }
        }

        [Fact]
        public void Select_RadioWithoutBoard_EndsWithTheConnectionFailureMessage()
        {
            using (var radio = new Radio("127.0.0.31", "--app", "none"))
            using (var form = new Form())
            {
                var screen = JobTests.ShowRadioScreen(form, radio.Address);
                var message = Wait.Field<Label>(screen, "lblDetectRadios");

                // Selecting the item starts the connection, and the radio started with "--app
                // none" makes it fail.
                JobTests.RadioList(screen).Items[0].Selected = true;

                Wait.Until(() => message.Text == Resources.CONNECTION_FAILURE, 30);
                // After the failure the detecting panel stays up, showing the failure message.
                Assert.True(Wait.Field<Panel>(screen, "pnlDetectingRadios").Visible);
            }
        }

        /// <summary>
        /// Each row pairs a radio firmware version with the reset line the board should print, or
        /// null where no reset may happen and the third-party app stays active.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.32", "R01.06.05", "Reboot: board restarted", StartVectorAddress.GOBMotorolaApp)]
        [InlineData("127.0.0.33", "R01.06.20", "Shutdown ApplReset: board restarted", StartVectorAddress.GOBMotorolaApp)]
        [InlineData("127.0.0.34", "R01.05.09", null, StartVectorAddress.GOBThirdPartyApp)]
        public void ForceBootMode_ResetsTheBoardAsTheRadioFirmwareAllows(string address, string radioFw, string reset, StartVectorAddress running)
        {
            using (var radio = new Radio(address, "--app", "thirdparty", "--radio-fw", radioFw))
            {
                XcmpController.Instance.ForceBootMode(GobFunction.FUNC_FORCE_BOOT, radio.Info(), new StatusLog().Callback);

                radio.WaitForLine("DevMgmt force boot");
                // Gives a reset time to print before the lines are counted.
                Thread.Sleep(1500);
                Assert.Equal(reset == null ? 0 : 1, radio.Printed("board restarted"));
                // With no reset expected, the search text "-" must not appear either.
                Assert.Equal(reset == null ? 0 : 1, radio.Printed(reset ?? "-"));
                Assert.Equal(running, radio.Info().GOBActiveApp);
            }
        }

        [Fact]
        public void ForceBootMode_AfterARefusedForce_GoesToTheNextRadio()
        {
            using (var refusing = new Radio("127.0.0.41", "--app", "none"))
            using (var radio = new Radio("127.0.0.42", "--app", "thirdparty"))
            {
                XcmpController.Instance.ForceBootMode(GobFunction.FUNC_FORCE_BOOT, refusing.Info(), new StatusLog().Callback);
                refusing.WaitForLine("FUNC_FORCE_BOOT: no board");
                // Lets the refused force finish before the next radio is handled.
                Thread.Sleep(500);

                XcmpController.Instance.ForceBootMode(GobFunction.FUNC_FORCE_BOOT, radio.Info(), new StatusLog().Callback);

                radio.WaitForLine("board restarted");
                Assert.Equal(StartVectorAddress.GOBMotorolaApp, radio.Info().GOBActiveApp);
                // The refused radio is asked only once, so the controller did not retry it while
                // handling the second radio.
                Assert.Equal(1, refusing.Printed("FUNC_FORCE_BOOT"));
            }
        }

        [Fact]
        public void ForceBootModeAndUpdateBeginAddress_ReportARadioThatCannotBeReached()
        {
            // The radio's info is read while it is up and then used after it is disposed, so both
            // calls target an address that no longer answers.
            var radio = new Radio("127.0.0.43");
            var info = radio.Info();
            radio.Dispose();
            var log = new StatusLog();

            XcmpController.Instance.ForceBootMode(GobFunction.FUNC_FORCE_BOOT, info, log.Callback);
            XcmpController.Instance.UpdateBeginAddress(StartVectorAddress.GOBMotorolaApp, info, log.Callback);

            // Each of the two calls must report ConnectionFail exactly once.
            Assert.Equal(2, log.Count(Status.ConnectionFail));
        }

        [Theory]
        [InlineData("bad record", Status.FlashFail)]
        [InlineData("cancel", Status.FlashCancel)]
        [InlineData("radio gone", Status.RadioNotDetectedError)]
        public void Flash_EndsWithoutSwitchingTheBoard(string fault, Status end)
        {
            var file = Path.GetTempFileName();
            var lines = File.ReadAllLines(JobTests.FtaFile);
            // Overwrites the last two characters of the thirteenth line with "00".
            lines[12] = lines[12].Substring(0, lines[12].Length - 2) + "00";
            // Only "bad record" writes that changed line; the other cases keep only the first
            // twelve lines, which are unchanged.
            File.WriteAllLines(file, fault == "bad record" ? lines : lines.Take(12));

            using (var radio = new Radio("127.0.0.35"))
            {
                var info = radio.Info();
                if (fault == "radio gone")
                    radio.Dispose();
                // Answers the FlashingRadio prompt, continuing in every case except "cancel".
                var log = new StatusLog(status => { if (status == Status.FlashingRadio) XcmpController.Instance.FlashContinue(fault != "cancel"); });

                XcmpController.Instance.Flash(info, file, AppType.ThirdPart, log.Callback);

                log.WaitFor(end, 20);
                Thread.Sleep(500);
                // No "Start vector" line means the board was never switched to the new app.
                Assert.Equal(0, radio.Printed("Start vector"));
                Assert.Equal(0, log.Count(Status.EndFlashingRadio));
                // Only the bad-record flash gets as far as sending the file; a cancelled flash or
                // a lost radio ends before that.
                Assert.Equal(fault == "bad record" ? 1 : 0, log.Count(Status.SendingHEXFile));
            }
            File.Delete(file);
        }

        [Fact]
        public void Flash_AfterARadioLostAsItsFlashEnded_WaitsForTheAnswerToEachChunk()
        {
            var file = Path.GetTempFileName();
            var lines = File.ReadAllLines(JobTests.FtaFile);
            // The third line is changed so that the second flash fails early in the file.
            lines[2] = lines[2].Substring(0, lines[2].Length - 2) + "00";
            File.WriteAllLines(file, lines);

            using (var lost = new Radio("127.0.0.44"))
            using (var radio = new Radio("127.0.0.45"))
            {
                var log = new StatusLog(status =>
                {
                    if (status == Status.FlashingRadio)
                        XcmpController.Instance.FlashContinue(true);
                    // Disposing the radio just as its flash ends leaves the controller with a
                    // session that then expires.
                    if (status == Status.EndFlashingRadio)
                        lost.Dispose();
                });
                XcmpController.Instance.Flash(lost.Info(), JobTests.FtaFile, AppType.ThirdPart, log.Callback);
                log.WaitFor(Status.SessionExpired, 30);

                XcmpController.Instance.Flash(radio.Info(), file, AppType.ThirdPart, log.Callback);

                log.WaitFor(Status.FlashFail, 20);
                Thread.Sleep(500);
                // A single "Flash data" line shows that the next flash waited for the first
                // chunk's answer and then stopped at the bad record, not sending more.
                Assert.Equal(1, radio.Printed("Flash data"));
            }
            File.Delete(file);
        }

        /// <summary>
        /// Rows give the radio's switches, a text its test path must print (null means no "Data "
        /// line at all) and the expected verdict.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.36", new[] { "--app", "thirdparty" }, "Factory tests", true)]
        [InlineData("127.0.0.37", new[] { "--gob-fw", "R01.09.00", "--serial-flash", "fail" }, "Factory tests", false)]
        [InlineData("127.0.0.38", new[] { "--accel", "fail" }, "SingleDataUnit", false)]
        [InlineData("127.0.0.40", new[] { "--gob-fw", "\"\"" }, null, false)]
        public void FeatureTests_TakeTheBoardsTestPathAndGiveItsVerdict(string address, string[] settings, string path, bool passes)
        {
            using (var radio = new Radio(address, settings))
            using (var form = new Form())
            {
                var verdict = Wait.Field<Label>(JobTests.RunFeatureTests(form, radio), "lblFinalStatus");

                Assert.Equal(passes ? Resources.FTA_FINAL_STATUS_ALL_RIGHT : Resources.FTA_FINAL_STATUS_FAIL, verdict.Text);
                // Shows which test path the board took, beyond the verdict on the label.
                Assert.True(path == null ? radio.Printed("Data ") == 0 : radio.Printed(path) > 0);
            }
        }

        [Theory]
        [InlineData("R02.00.01", true)]
        [InlineData("R02.00.03", false)]
        [InlineData("B02.00.07", true)]
        public void UpdateBootloader_IsOfferedOnlyForAnOlderOrOtherBootloader(string board, bool offered)
        {
            // The private comparison is called through reflection.
            var compare = typeof(SelectAndReadRadioControl).GetMethod("CheckVersionToUpdate", BindingFlags.NonPublic | BindingFlags.Instance);

            // No constructor runs, so the object holds no controls or state and only the
            // comparison method is used.
            var screen = FormatterServices.GetUninitializedObject(typeof(SelectAndReadRadioControl));

            // Against "R02.00.03", an older "R02.00.01" is offered, the same version is not, and
            // "B02.00.07" is offered even though its number is higher.
            Assert.Equal(offered, compare.Invoke(screen, new object[] { board, "R02.00.03" }));
        }
    }
}
