/*
 * End-to-end tests that start simulator radios on loopback addresses, one address per test. They
 * drive either the real screens or XcmpController.Instance, then check what the UI shows and what
 * the simulator printed. Screen helpers show a window, add the screen to it and wait with
 * Wait.Until, which keeps that window's messages flowing. Private controls are read by field name
 * through Wait.Field, so renaming one of those fields breaks these tests. Controller tests collect
 * statuses in a StatusLog whose answer plays the part of a screen, for example by confirming the
 * flash when FlashingRadio arrives.
 */
using System;
using System.IO;
using System.Linq;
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
    /// One test for each job the program does, run against stand-in radios.
    /// </summary>
    public class JobTests
    {
        internal static readonly string FtaFile = Path.Combine(Radio.Folder, "Firmware", "fta.hex");
        internal static readonly string BootloaderFile = Path.Combine(Radio.Folder, "Firmware", "bootloader.hex");

        /// <summary>
        /// The radio screen on a shown window, as MainForm creates it, once detection has ended.
        /// </summary>
        internal static SelectAndReadRadioControl ShowRadioScreen(Form form, string addresses)
        {
            // Set before the screen is created, as the Start test does before MainForm is shown.
            // Several addresses are separated by commas.
            Environment.SetEnvironmentVariable("RADIO_ADDRESSES", addresses);
            form.Show();
            var screen = new SelectAndReadRadioControl(control => { });
            form.Controls.Add(screen);
            var refresh = Wait.Field<CustomButtom>(screen, "btnRefresh");
            // Refresh turning enabled is taken as the end of detection.
            Wait.Until(() => refresh.Enabled, 20);
            return screen;
        }

        internal static ListView RadioList(SelectAndReadRadioControl screen)
        {
            // The list sits two private fields deep: radiosControl1 inside the screen, then
            // lvRadios inside that.
            return Wait.Field<ListView>(Wait.Field<RadiosControl>(screen, "radiosControl1"), "lvRadios");
        }

        /// <summary>
        /// The feature-test screen on a shown window, once its first run has given a verdict.
        /// </summary>
        internal static FeatureTestControl RunFeatureTests(Form form, Radio radio)
        {
            form.Show();
            var screen = new FeatureTestControl(control => { });
            form.Controls.Add(screen);
            screen.TestRadio(radio.Info());
            // The final-status label turning visible marks the first verdict; its text is left for
            // the caller to check.
            Wait.Until(() => Wait.Field<Label>(screen, "lblFinalStatus").Visible, 20);
            return screen;
        }

        [Fact]
        public void Start_ShowsTheRadioScreenAndDetectsAtOnce()
        {
            using (var radio = new Radio("127.0.0.11", "--id", "111"))
            using (var form = new MainForm())
            {
                // Unlike ShowRadioScreen, this lets MainForm create the screen itself, so the test
                // checks that detection begins on Show with no click.
                Environment.SetEnvironmentVariable("RADIO_ADDRESSES", radio.Address);
                form.Show();

                var screen = form.Controls.OfType<SelectAndReadRadioControl>().Single();
                Wait.Until(() => RadioList(screen).Items.Count == 1, 20);
                Assert.True(screen.Visible);
                Assert.Equal("111", RadioList(screen).Items[0].Text);
            }
        }

        [Fact]
        public void Detect_ListsEachRadioOnceByIdWithItsSerial()
        {
            using (var a = new Radio("127.0.0.12", "--id", "121", "--serial", "S121"))
            using (var b = new Radio("127.0.0.13", "--id", "131", "--serial", "S131"))
            using (var form = new Form())
            {
                // The first address is given twice, yet only two items are expected, 121 then 131
                // in first-given order, so a radio seen again must not be listed again.
                var list = RadioList(ShowRadioScreen(form, "127.0.0.12,127.0.0.13,127.0.0.12"));

                Assert.Equal(new[] { "121", "131" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                // The serial is carried in each item's tooltip.
                Assert.Equal(new[] { "S121", "S131" }, list.Items.Cast<ListViewItem>().Select(item => item.ToolTipText));
            }
        }

        [Fact]
        public void Select_ForcesTheBoardIntoItsBootloaderAndFillsTheRadioInfo()
        {
            using (var radio = new Radio("127.0.0.14", "--id", "141", "--serial", "S141", "--app", "thirdparty", "--gob-fw", "R02.00.01"))
            using (var form = new Form())
            {
                var screen = ShowRadioScreen(form, radio.Address);
                var ok = Wait.Field<Button>(screen, "btnOk");

                // Selecting the item starts the switch; btnOk turning enabled within 30 s marks
                // its end.
                RadioList(screen).Items[0].Selected = true;
                Wait.Until(() => ok.Enabled, 30);

                // The simulator started with the third-party application active, so GOBMotorolaApp
                // here shows that selecting moved the board.
                Assert.Equal(StartVectorAddress.GOBMotorolaApp, radio.Info().GOBActiveApp);
                Assert.Equal("S141", Wait.Field<Label>(screen, "lblRadioSerialValue").Text);
                Assert.Equal("127.0.0.14", Wait.Field<Label>(screen, "lblRadioIPvalue").Text);
                Assert.True(Wait.Field<RadioButton>(screen, "rbUpdateBootloader").Enabled);
            }
        }

        [Fact]
        public void Flash_WritesTheThirdPartyApplicationAndPointsTheBoardAtIt()
        {
            using (var radio = new Radio("127.0.0.15"))
            {
                // The answer confirms the flash when FlashingRadio arrives, standing in for a
                // screen.
                var log = new StatusLog(status => { if (status == Status.FlashingRadio) XcmpController.Instance.FlashContinue(true); });

                XcmpController.Instance.Flash(radio.Info(), FtaFile, AppType.ThirdPart, log.Callback);

                log.WaitFor(Status.EndFlashingRadio, 30);
                radio.WaitForLine("25 records in the slot of GOBThirdPartyApp");
                // Three SendingHEXFile reports are expected for this image, and the start vector
                // must be written exactly once.
                Assert.Equal(3, log.Count(Status.SendingHEXFile));
                Assert.Equal(1, radio.Printed("Start vector: GOBThirdPartyApp"));
            }
        }

        [Fact]
        public void UpdateBootloader_FlashesTheFtaThenTheBootloader()
        {
            using (var radio = new Radio("127.0.0.16"))
            {
                var info = radio.Info();
                // Declared first and assigned next, so the answer lambda can read the log it
                // belongs to.
                StatusLog log = null;
                log = new StatusLog(status =>
                {
                    if (status == Status.FlashingRadio)
                        XcmpController.Instance.FlashContinue(true);
                    // The second stage starts from the first one's end, as UpdateRadioControl does.
                    if (status == Status.EndFlashingRadio && log.Count(Status.EndFlashingRadio) == 1)
                        XcmpController.Instance.Flash(info, BootloaderFile, AppType.GobBootLoader, log.Callback);
                });

                XcmpController.Instance.Flash(info, FtaFile, AppType.ThirdPart, log.Callback);

                // Callback counts before it answers. The first EndFlashingRadio gives a count of 1
                // and starts the bootloader stage, while the second gives 2 and starts nothing.
                // The test waits for that second end, allowing 60 s for both stages.
                log.WaitFor(Status.EndFlashingRadio, 60, 2);
                // Each stage is checked by the simulator's own report: 25 records in the
                // third-party slot for the FTA, then 33 in the Motorola slot for the bootloader.
                // After that, the start vector must point at GOBMotorolaApp exactly once.
                radio.WaitForLine("33 records in the slot of GOBMotorolaApp");
                Assert.Equal(1, radio.Printed("25 records in the slot of GOBThirdPartyApp"));
                Assert.Equal(1, radio.Printed("Start vector: GOBMotorolaApp"));
            }
        }

        [Fact]
        public void FeatureTests_PassAndRunAgainOnRefresh()
        {
            using (var radio = new Radio("127.0.0.17"))
            using (var form = new Form())
            {
                var screen = RunFeatureTests(form, radio);
                var verdict = Wait.Field<Label>(screen, "lblFinalStatus");
                Assert.Equal(Resources.FTA_FINAL_STATUS_ALL_RIGHT, verdict.Text);

                Wait.Field<CustomButtom>(screen, "btnRefresh").PerformClick();
                // The version line appearing a second time is what proves a second run, since the
                // label is still visible from the first.
                Wait.Until(() => radio.Printed("Version info: H01.00") == 2 && verdict.Visible, 20);
                Assert.Equal(Resources.FTA_FINAL_STATUS_ALL_RIGHT, verdict.Text);
            }
        }

        [Fact]
        public void UpdateBeginAddress_SwitchesAwayFromTheGivenApplicationAndResets()
        {
            using (var radio = new Radio("127.0.0.18", "--radio-fw", "R01.06.20"))
            {
                var log = new StatusLog();

                // GOBMotorolaApp is the application to switch away from; the check below expects
                // the board to end on GOBThirdPartyApp.
                XcmpController.Instance.UpdateBeginAddress(StartVectorAddress.GOBMotorolaApp, radio.Info(), log.Callback);

                // EndResetingRadio marks the end of the switch, after which the board's details
                // are read again.
                log.WaitFor(Status.EndResetingRadio, 15);
                Assert.Equal(StartVectorAddress.GOBThirdPartyApp, radio.Info().GOBActiveApp);
            }
        }
    }
}
