/*
 * Runs a four-step progress screen (begin address check, reset, detect, flash) that writes one or
 * two files to a radio through XcmpController. It turns the controller's Status callbacks into
 * check icons, a progress bar and a final success or failure message. FlashRadio is the entry
 * point: it picks the file and stage, sizes the progress bar from the file's line count, then
 * hands off to Flash, which registers UpdateStatus as the callback. FlashRadio, Flash and
 * UpdateStatus each re-enter themselves on the UI thread through Invoke before touching controls.
 * For AppType.GobBootLoader the caller passes a comma list: the second entry is written first as a
 * third-party application, and when that finishes the first entry is written as the boot loader,
 * with m_stepFlash carrying that sequence between calls.
 */
namespace GobFlashUI.View.Controls
{
    using GOBFlashUI.Controller;
    using GobFlashUI.Properties;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class UpdateRadioControl : UserControlBase
    {
        private Mototrbo.RadioInfo m_radio;
        /// <summary>
        /// The values actually handed to the controller for the current stage, after FlashRadio has
        /// swapped the file and type. A Retry after RadioNotDetectedError reruns Flash with these,
        /// so only the failed stage is repeated and the step logic in FlashRadio is skipped.
        /// </summary>
        private Mototrbo.RadioInfo m_stageRadio;
        private AppType m_typeApp;
        private AppType m_stageTypeApp;
        private string m_filePath;
        private string m_stageFilePath;
        /// <summary>
        /// The designer's colour for lblSuccess, saved in the constructor because the failure path
        /// paints the label red and FlashEnd has to restore it.
        /// </summary>
        private Color m_foreColorSucess;
        /// <summary>
        /// Position in a two-stage boot loader update: None before it starts, Fta while the
        /// third-party file is written, and Bootloader during the second stage. After construction,
        /// only RestoreDefault, run from the OK button, sets it back to None.
        /// </summary>
        private stepBootloaderFlash m_stepFlash;
        /// <summary>
        /// One flag per step row (begin address, reset, detect, flash). Each is set when its step
        /// ends and cleared by ResetScreenControls. The error path keeps the done icon on rows
        /// whose flag is set.
        /// </summary>
        private bool[] m_progressPosition = new bool[4];
        private System.ComponentModel.IContainer components;
        private Label lblConnectedRadios;
        private Label lblSettingBeginAddress;
        private PictureBox pbCheck1;
        private PictureBox pbCheck3;
        private Label lblDetectRadio;
        private PictureBox pbCheck2;
        private Label lblResetRadio;
        private PictureBox pbCheck4;
        private Label lblFlashingRadio;
        private Label lblInProgress;
        private Button btnOk;
        private Panel pnlInProgress;
        private PictureBox pbwaitBar;
        private ToolTip controlTips;
        private ProgressBar progressBar;
        private Label lblFeatureTest;
        private PictureBox pbwaitBar1;
        private Label lblInProgress1;
        private Panel pnlInProgress1;
        private PictureBox pbwaitBar2;
        private Label lblInProgress2;
        private Panel pnlInProgress2;
        private PictureBox pbwaitBar3;
        private Label lblInProgress3;
        private Panel pnlInProgress3;
        private Label lbfwUpdate;
        private Label lblSuccess;

        /// <summary>
        /// Caches the success colour before any status can change it, and starts with no boot
        /// loader stage in progress.
        /// </summary>
        public UpdateRadioControl(UserControlBase.showcontrol_d show, UserControlBase parent) : base(show, parent)
        {
            InitializeComponent();
            this.m_foreColorSucess = this.lblSuccess.ForeColor;
            this.m_stepFlash = stepBootloaderFlash.None;
            // The third-party wording is the default. FlashRadio switches it to the boot loader
            // wording only for the second stage.
            this.lblFlashingRadio.Text = string.Format(Resources.FLASH_FLASHING_THE, Resources.FIRMWARE_UPDATE_THIRD_PARTY_APP);
            this.lblFeatureTest.Visible = false;
            this.controlTips.SetToolTip(this.btnOk, Resources.TIP_BACK_SCREEN);
        }

        public UpdateRadioControl(UserControlBase.showcontrol_d show) : this(show, null)
        {
        }

        private void ResetScreenControls()
        {
            this.m_progressPosition[0] = false;
            this.pnlInProgress.Visible = false;
            this.pbCheck1.Image = Resources.todo;
            this.m_progressPosition[1] = false;
            this.pnlInProgress1.Visible = false;
            this.pbCheck2.Image = Resources.todo;
            this.m_progressPosition[2] = false;
            this.pnlInProgress2.Visible = false;
            this.pbCheck3.Image = Resources.todo;
            this.m_progressPosition[3] = false;
            this.pnlInProgress3.Visible = false;
            this.pbCheck4.Image = Resources.todo;
            this.progressBar.Visible = false;
            this.lblSuccess.Visible = false;
            this.lblFeatureTest.Visible = false;
        }

        /// <summary>
        /// Full return to the idle screen. Besides ResetScreenControls, it restores the flashing
        /// label text, hides all panels and re-enables OK through the None position, and ends any
        /// boot loader sequence.
        /// </summary>
        private void RestoreDefault()
        {
            this.ResetScreenControls();
            this.lblFlashingRadio.Text = string.Format(Resources.FLASH_FLASHING_THE, Resources.FIRMWARE_UPDATE_THIRD_PARTY_APP);
            this.DisplayInProgress(inProgressPosition.None);
            this.m_stepFlash = stepBootloaderFlash.None;
        }

        /// <summary>
        /// Callback handed to XcmpController. Control.Invoke runs the handler on the UI thread and
        /// blocks the calling thread until it returns, including while any message box the handler
        /// shows is open.
        /// </summary>
        private void UpdateStatus(Status status)
        {
            if (this.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(delegate
                {
                    this.UpdateStatus(status);
                }));
            }
            else
            {
                this.InvokeUpdateStatus(status);
            }
        }

        /// <summary>
        /// The single place that maps a screen state to control changes. Begin disables OK, and
        /// only None, Error and FlashCancel enable it again, so the button stays off for a whole
        /// run. Start positions show a row's in-progress panel; end positions replace it with the
        /// done icon and set that row's flag.
        /// </summary>
        private void DisplayInProgress(inProgressPosition position)
        {
            switch (position)
            {
                case inProgressPosition.Begin:
                    this.btnOk.Enabled = false;
                    this.pnlInProgress.Visible = true;
                    return;
                case inProgressPosition.BeginEnd:
                    this.m_progressPosition[0] = true;
                    this.pbCheck1.Image = Resources.done;
                    this.pnlInProgress.Visible = false;
                    return;
                case inProgressPosition.ResetEnd:
                    this.m_progressPosition[1] = true;
                    this.pbCheck2.Image = Resources.done;
                    this.pnlInProgress1.Visible = false;
                    return;
                case inProgressPosition.DetectEnd:
                    this.m_progressPosition[2] = true;
                    this.pbCheck3.Image = Resources.done;
                    this.pnlInProgress2.Visible = false;
                    return;
                case inProgressPosition.FlashEnd:
                    this.m_progressPosition[3] = true;
                    this.pbCheck4.Image = Resources.done;
                    this.pnlInProgress3.Visible = false;
                    // The progress bar covers the same area as lblSuccess, so it is hidden before
                    // the message is shown.
                    this.progressBar.Visible = false;
                    this.lblSuccess.Text = Resources.FIRMWARE_UPDATE_SUCCESSFULLY;
                    this.lblSuccess.ForeColor = this.m_foreColorSucess;
                    // Centres the label horizontally. With a 556-pixel client and a 231-pixel
                    // label, Left is (556 - 231) / 2 = 162 by integer division.
                    this.lblSuccess.Left = (base.ClientSize.Width - this.lblSuccess.Width) / 2;
                    this.lblSuccess.Visible = true;
                    // m_typeApp stays GobBootLoader during the first stage too, so this label also
                    // appears briefly after that stage until the screen is reset.
                    if (this.m_typeApp == AppType.GobBootLoader)
                    {
                        this.lblFeatureTest.Visible = true;
                        this.lblFeatureTest.Left = (base.ClientSize.Width - this.lblFeatureTest.Width) / 2;
                        return;
                    }
                    break;
                case inProgressPosition.Error:
                case inProgressPosition.FlashCancel:
                    // Rows whose step has already ended keep their done icon. Every other row,
                    // whether running or not yet started, is marked as failed.
                    if (!this.m_progressPosition[0])
                    {
                        this.pnlInProgress.Visible = false;
                        this.pbCheck1.Image = Resources.error;
                    }
                    if (!this.m_progressPosition[1])
                    {
                        this.pnlInProgress1.Visible = false;
                        this.pbCheck2.Image = Resources.error;
                    }
                    if (!this.m_progressPosition[2])
                    {
                        this.pnlInProgress2.Visible = false;
                        this.pbCheck3.Image = Resources.error;
                    }
                    if (!this.m_progressPosition[3])
                    {
                        this.pnlInProgress3.Visible = false;
                        this.pbCheck4.Image = Resources.error;
                    }
                    this.progressBar.Visible = false;
                    this.lblSuccess.Text = Resources.FIRMWARE_UPDATE_FAILURE;
                    this.lblSuccess.ForeColor = Color.Red;
                    this.lblSuccess.Left = (base.ClientSize.Width - this.lblSuccess.Width) / 2;
                    this.lblSuccess.Visible = true;
                    this.btnOk.Enabled = true;
                    this.btnOk.Focus();
                    Utils.beepDone();
                    return;
                case inProgressPosition.Flash:
                    this.pnlInProgress3.Visible = true;
                    // Centred the same way as lblSuccess: with the designer sizes, (556 - 259) / 2
                    // = 148.
                    this.progressBar.Left = (base.ClientSize.Width - this.progressBar.Width) / 2;
                    this.progressBar.Visible = true;
                    return;
                case inProgressPosition.None:
                    this.pnlInProgress.Visible = false;
                    this.pnlInProgress1.Visible = false;
                    this.pnlInProgress2.Visible = false;
                    this.pnlInProgress3.Visible = false;
                    this.btnOk.Enabled = true;
                    this.btnOk.Focus();
                    return;
                case inProgressPosition.Reset:
                    this.pnlInProgress1.Visible = true;
                    return;
                case inProgressPosition.Detect:
                    this.pnlInProgress2.Visible = true;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Runs on the UI thread. Start and end statuses move the step rows. FlashingRadio asks
        /// whether to write and answers the controller through FlashContinue. The failure statuses
        /// show a message and then the error state. Any exception thrown while handling a status is
        /// reported as an unknown error and also ends in the error state.
        /// </summary>
        private void InvokeUpdateStatus(Status status)
        {
            try
            {
                switch (status)
                {
                    case Status.CheckingBeginAddress:
                        // A run begins with the begin-address check, so the icons left by an
                        // earlier run or stage are cleared before the first row starts.
                        this.ResetScreenControls();
                        this.DisplayInProgress(inProgressPosition.Begin);
                        break;
                    case Status.EndCheckingBeginAddress:
                        this.DisplayInProgress(inProgressPosition.BeginEnd);
                        break;
                    case Status.ResetingRadio:
                        this.DisplayInProgress(inProgressPosition.Reset);
                        break;
                    case Status.EndResetingRadio:
                        this.DisplayInProgress(inProgressPosition.ResetEnd);
                        break;
                    case Status.DetectingRadio:
                        this.DisplayInProgress(inProgressPosition.Detect);
                        break;
                    case Status.EndDetectingRadio:
                        this.DisplayInProgress(inProgressPosition.DetectEnd);
                        break;
                    case Status.FlashingRadio:
                        // In the boot loader stage the controller is told to continue without a
                        // prompt, since the boot loader warning in FlashRadio has already been
                        // answered by then. Every other case, including the first stage of a boot
                        // loader update and a plain third-party update, shows the flash warning.
                        if (this.m_stepFlash == stepBootloaderFlash.Bootloader)
                        {
                            this.DisplayInProgress(inProgressPosition.Flash);
                            XcmpController.Instance.FlashContinue(true);
                        }
                        else
                        {
                            // FlashContinue receives false on Cancel, and the screen switches to
                            // the Flash position only on OK.
                            DialogResult dialogResult = MessageBox.Show(this, Resources.FLASH_WARNING, Resources.APPLICATION_NAME, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            if (dialogResult == DialogResult.OK)
                            {
                                this.DisplayInProgress(inProgressPosition.Flash);
                            }

                            XcmpController.Instance.FlashContinue(dialogResult == DialogResult.OK);
                        }
                        break;
                    case Status.SendingHEXFile:
                        this.progressBar.PerformStep();
                        break;
                    case Status.EndFlashingRadio:
                        this.DisplayInProgress(inProgressPosition.FlashEnd);
                        // After the third-party stage, FlashRadio is called again with the
                        // original arguments. Because m_stepFlash is now Fta, it moves to the
                        // Bootloader step and writes the first file in the list. Any other finish
                        // ends the run through Done.
                        if (this.m_stepFlash == stepBootloaderFlash.Fta)
                        {
                            // The text is painted, then the UI thread is blocked for 50 ms before the
                            // second stage begins.
                            this.Refresh();
                            System.Threading.Thread.Sleep(50);
                            this.ResetScreenControls();
                            this.FlashRadio(this.m_radio, this.m_typeApp, this.m_filePath);
                        }
                        else
                        {
                            this.Done();
                        }
                        break;
                    case Status.FlashCancel:
                        this.DisplayInProgress(inProgressPosition.FlashCancel);
                        break;
                    case Status.RadioNotDetectedError:
                        {
                            // Retry clears the rows and restarts the current stage through Flash
                            // rather than FlashRadio, so no confirmation is asked again and the
                            // stage does not change. Cancel ends in the error state.
                            DialogResult dialogResult = MessageBox.Show(this, Resources.CONNECTION_FAILURE, Resources.APPLICATION_NAME, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            if (dialogResult == DialogResult.Retry)
                            {
                                this.ResetScreenControls();
                                this.Flash(this.m_stageRadio, this.m_stageTypeApp, this.m_stageFilePath);
                            }
                            else if (dialogResult == DialogResult.Cancel)
                            {
                                this.DisplayInProgress(inProgressPosition.Error);
                            }
                            break;
                        }
                    case Status.FlashFail:
                        MessageBox.Show(this, Resources.FLASH_FAIL, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.DisplayInProgress(inProgressPosition.Error);
                        break;
                    case Status.SessionFail:
                        MessageBox.Show(this, Resources.SESSION_FAIL, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.DisplayInProgress(inProgressPosition.Error);
                        break;
                    case Status.SessionExpired:
                        MessageBox.Show(this, Resources.SESSION_EXPIRED, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.DisplayInProgress(inProgressPosition.Error);
                        break;
                    case Status.ConnectionFail:
                        MessageBox.Show(this, Resources.CONNECTION_FAILURE, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.DisplayInProgress(inProgressPosition.Error);
                        break;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.UNKNOWN_ERROR, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.DisplayInProgress(inProgressPosition.Error);
            }
        }

        /// <summary>
        /// Ends a successful run. The None position hides the panels and re-enables OK, while the
        /// success text shown by FlashEnd stays visible.
        /// </summary>
        private void Done()
        {
            this.DisplayInProgress(inProgressPosition.None);
            Utils.beepDone();
        }

        /// <summary>
        /// RestoreDefault runs after BackControl, leaving this screen idle with m_stepFlash at None
        /// for the next update.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.BackControl();
            this.RestoreDefault();
        }

        /// <summary>
        /// Records what this stage actually writes, then starts it on the controller with
        /// UpdateStatus as the status callback.
        /// </summary>
        private void Flash(Mototrbo.RadioInfo radio, AppType type, string filePath)
        {
            if (this.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(delegate
                {
                    this.Flash(radio, type, filePath);
                }));
            }
            else
            {
                this.m_stageRadio = radio;
                this.m_stageTypeApp = type;
                this.m_stageFilePath = filePath;
                XcmpController.Instance.Flash(radio, filePath, type, new XcmpController.UpdateStatusDelegate(this.UpdateStatus));
            }
        }

        /// <summary>
        /// Public entry point for an update. For AppType.GobBootLoader, the first call (m_stepFlash
        /// at None) asks for confirmation and writes entry 1 as AppType.ThirdPart. The next call,
        /// from EndFlashingRadio, writes entry 0 as the boot loader. Other types write entry 0
        /// only.
        /// </summary>
        public void FlashRadio(Mototrbo.RadioInfo radio, AppType type, string filePath)
        {
            if (this.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(delegate
                {
                    this.FlashRadio(radio, type, filePath);
                }));
            }
            else
            {
                try
                {
                    // Empty entries are dropped, so "a,,b" gives two entries, a and b.
                    string[] filePaths = filePath.Split(new string[]
                    {
                        ","
                    }, StringSplitOptions.RemoveEmptyEntries);
                    this.m_radio = radio;
                    this.m_typeApp = type;
                    // These keep the caller's original arguments, including the whole comma list
                    // and AppType.GobBootLoader, so the second stage can be started again from
                    // EndFlashingRadio.
                    this.m_filePath = filePath;
                    if (type == AppType.GobBootLoader)
                    {
                        this.lbfwUpdate.Text = Resources.FIRMWARE_UPDATE_BOOTLOADER;
                        // When m_stepFlash is already Bootloader neither branch runs, so the type
                        // stays GobBootLoader and entry 0 is written without the warning.
                        if (this.m_stepFlash == stepBootloaderFlash.None)
                        {
                            DialogResult dialogResult = MessageBox.Show(this, string.Format(Resources.FLASH_WARNING_BOOTLOADER, Resources.FIRMWARE_UPDATE_THIRD_PARTY_APP), Resources.APPLICATION_NAME, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            // Cancelling here leaves m_stepFlash at None and shows the cancelled
                            // state without contacting the controller.
                            if (dialogResult != DialogResult.OK)
                            {
                                this.DisplayInProgress(inProgressPosition.FlashCancel);
                                return;
                            }
                            this.lblFlashingRadio.Text = string.Format(Resources.FLASH_FLASHING_THE, Resources.FIRMWARE_UPDATE_THIRD_PARTY_APP);
                            this.m_stepFlash = stepBootloaderFlash.Fta;
                            // A list with a single entry has no index 1. The resulting
                            // IndexOutOfRangeException is caught below and reported as a
                            // connection failure.
                            filePaths[0] = filePaths[1];
                            type = AppType.ThirdPart;
                        }
                        else if (this.m_stepFlash == stepBootloaderFlash.Fta)
                        {
                            this.lblFlashingRadio.Text = string.Format(Resources.FLASH_FLASHING_THE, Resources.FIRMWARE_UPDATE_BOOTLOADER);
                            this.m_stepFlash = stepBootloaderFlash.Bootloader;
                        }
                    }
                    else
                    {
                        this.lbfwUpdate.Text = Resources.FIRMWARE_UPDATE_THIRD_PARTY_APP;
                        this.lblFlashingRadio.Text = string.Format(Resources.FLASH_FLASHING_THE, Resources.FIRMWARE_UPDATE_THIRD_PARTY_APP);
                    }
                    // The controller reports one SendingHEXFile status for each chunk of ten
                    // lines, and each advances the bar by the default step of 10, so the maximum is
                    // the file's line count. For example, a 1200-line file fills the bar after 120
                    // statuses.
                    this.progressBar.Maximum = File.ReadAllLines(filePaths[0]).Length;
                    this.progressBar.Minimum = 0;
                    this.progressBar.Value = 0;
                    // Reached only after the file has been read for its line count. A missing or
                    // unreadable path therefore goes to the catch below before the controller is
                    // called.
                    this.Flash(radio, type, filePaths[0]);
                }
                catch (Exception ex)
                {
                    // A message of exactly "Flash canceled", compared ordinally, skips the dialog,
                    // but the error state is shown in every case.
                    if (!ex.Message.Equals("Flash canceled", StringComparison.Ordinal))
                    {
                        MessageBox.Show(this, Resources.CONNECTION_FAILURE, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    this.DisplayInProgress(inProgressPosition.Error);
                }
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, then lets the base class
        /// dispose the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The four check icons sit 25 pixels apart at y 88, 113, 138 and 163. The
        /// in-progress panels sit at x 270 and y 85, 110, 135 and 160, so pnlInProgress to
        /// pnlInProgress3 line up with pbCheck1 to pbCheck4. The progress bar and lblSuccess share
        /// the area near y 210. Tooltip delays are in milliseconds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.controlTips = new System.Windows.Forms.ToolTip(this.components);
            this.lblSuccess = new System.Windows.Forms.Label();
            this.lbfwUpdate = new System.Windows.Forms.Label();
            this.pnlInProgress3 = new System.Windows.Forms.Panel();
            this.pbwaitBar3 = new System.Windows.Forms.PictureBox();
            this.lblInProgress3 = new System.Windows.Forms.Label();
            this.pnlInProgress2 = new System.Windows.Forms.Panel();
            this.pbwaitBar2 = new System.Windows.Forms.PictureBox();
            this.lblInProgress2 = new System.Windows.Forms.Label();
            this.pnlInProgress1 = new System.Windows.Forms.Panel();
            this.pbwaitBar1 = new System.Windows.Forms.PictureBox();
            this.lblInProgress1 = new System.Windows.Forms.Label();
            this.lblFeatureTest = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.pnlInProgress = new System.Windows.Forms.Panel();
            this.pbwaitBar = new System.Windows.Forms.PictureBox();
            this.lblInProgress = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.pbCheck4 = new System.Windows.Forms.PictureBox();
            this.lblFlashingRadio = new System.Windows.Forms.Label();
            this.pbCheck2 = new System.Windows.Forms.PictureBox();
            this.lblResetRadio = new System.Windows.Forms.Label();
            this.pbCheck3 = new System.Windows.Forms.PictureBox();
            this.lblDetectRadio = new System.Windows.Forms.Label();
            this.pbCheck1 = new System.Windows.Forms.PictureBox();
            this.lblSettingBeginAddress = new System.Windows.Forms.Label();
            this.lblConnectedRadios = new System.Windows.Forms.Label();
            this.pnlInProgress3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar3).BeginInit();
            this.pnlInProgress2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar2).BeginInit();
            this.pnlInProgress1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar1).BeginInit();
            this.pnlInProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck1).BeginInit();
            this.SuspendLayout();
            this.controlTips.AutomaticDelay = 50;
            this.controlTips.AutoPopDelay = 5000;
            this.controlTips.InitialDelay = 50;
            this.controlTips.ReshowDelay = 10;
            this.lblSuccess.AutoSize = true;
            this.lblSuccess.BackColor = System.Drawing.SystemColors.Control;
            this.lblSuccess.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblSuccess.ForeColor = System.Drawing.Color.Green;
            this.lblSuccess.Location = new System.Drawing.Point(164, 213);
            this.lblSuccess.Name = "lblSuccess";
            this.lblSuccess.Size = new System.Drawing.Size(231, 15);
            this.lblSuccess.TabIndex = 68;
            this.lblSuccess.Text = "The radio has been flashed successfully.";
            this.lblSuccess.Visible = false;
            this.lbfwUpdate.AutoSize = true;
            this.lbfwUpdate.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lbfwUpdate.ForeColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.lbfwUpdate.Location = new System.Drawing.Point(197, 45);
            this.lbfwUpdate.Name = "lbfwUpdate";
            this.lbfwUpdate.Size = new System.Drawing.Size(84, 16);
            this.lbfwUpdate.TabIndex = 67;
            this.lbfwUpdate.Text = "UPDATING?";
            this.pnlInProgress3.Controls.Add(this.pbwaitBar3);
            this.pnlInProgress3.Controls.Add(this.lblInProgress3);
            this.pnlInProgress3.Location = new System.Drawing.Point(270, 160);
            this.pnlInProgress3.Name = "pnlInProgress3";
            this.pnlInProgress3.Size = new System.Drawing.Size(125, 24);
            this.pnlInProgress3.TabIndex = 65;
            this.pnlInProgress3.Visible = false;
            this.pbwaitBar3.Image = global::GobFlashUI.Properties.Resources.wait_bars;
            this.pbwaitBar3.Location = new System.Drawing.Point(14, 7);
            this.pbwaitBar3.Name = "pbwaitBar3";
            this.pbwaitBar3.Size = new System.Drawing.Size(16, 11);
            this.pbwaitBar3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbwaitBar3.TabIndex = 8;
            this.pbwaitBar3.TabStop = false;
            this.lblInProgress3.AutoSize = true;
            this.lblInProgress3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblInProgress3.ForeColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.lblInProgress3.Location = new System.Drawing.Point(35, 5);
            this.lblInProgress3.Name = "lblInProgress3";
            this.lblInProgress3.Size = new System.Drawing.Size(79, 15);
            this.lblInProgress3.TabIndex = 6;
            this.lblInProgress3.Text = "in progress...";
            this.pnlInProgress2.Controls.Add(this.pbwaitBar2);
            this.pnlInProgress2.Controls.Add(this.lblInProgress2);
            this.pnlInProgress2.Location = new System.Drawing.Point(270, 135);
            this.pnlInProgress2.Name = "pnlInProgress2";
            this.pnlInProgress2.Size = new System.Drawing.Size(125, 24);
            this.pnlInProgress2.TabIndex = 65;
            this.pnlInProgress2.Visible = false;
            this.pbwaitBar2.Image = global::GobFlashUI.Properties.Resources.wait_bars;
            this.pbwaitBar2.Location = new System.Drawing.Point(14, 7);
            this.pbwaitBar2.Name = "pbwaitBar2";
            this.pbwaitBar2.Size = new System.Drawing.Size(16, 11);
            this.pbwaitBar2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbwaitBar2.TabIndex = 8;
            this.pbwaitBar2.TabStop = false;
            this.lblInProgress2.AutoSize = true;
            this.lblInProgress2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblInProgress2.ForeColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.lblInProgress2.Location = new System.Drawing.Point(35, 5);
            this.lblInProgress2.Name = "lblInProgress2";
            this.lblInProgress2.Size = new System.Drawing.Size(79, 15);
            this.lblInProgress2.TabIndex = 6;
            this.lblInProgress2.Text = "in progress...";
            this.pnlInProgress1.Controls.Add(this.pbwaitBar1);
            this.pnlInProgress1.Controls.Add(this.lblInProgress1);
            this.pnlInProgress1.Location = new System.Drawing.Point(270, 110);
            this.pnlInProgress1.Name = "pnlInProgress1";
            this.pnlInProgress1.Size = new System.Drawing.Size(125, 24);
            this.pnlInProgress1.TabIndex = 65;
            this.pnlInProgress1.Visible = false;
            this.pbwaitBar1.Image = global::GobFlashUI.Properties.Resources.wait_bars;
            this.pbwaitBar1.Location = new System.Drawing.Point(14, 7);
            this.pbwaitBar1.Name = "pbwaitBar1";
            this.pbwaitBar1.Size = new System.Drawing.Size(16, 11);
            this.pbwaitBar1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbwaitBar1.TabIndex = 8;
            this.pbwaitBar1.TabStop = false;
            this.lblInProgress1.AutoSize = true;
            this.lblInProgress1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblInProgress1.ForeColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.lblInProgress1.Location = new System.Drawing.Point(35, 5);
            this.lblInProgress1.Name = "lblInProgress1";
            this.lblInProgress1.Size = new System.Drawing.Size(79, 15);
            this.lblInProgress1.TabIndex = 6;
            this.lblInProgress1.Text = "in progress...";
            this.lblFeatureTest.AutoSize = true;
            this.lblFeatureTest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblFeatureTest.ForeColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.lblFeatureTest.Location = new System.Drawing.Point(144, 236);
            this.lblFeatureTest.Name = "lblFeatureTest";
            this.lblFeatureTest.Size = new System.Drawing.Size(269, 15);
            this.lblFeatureTest.TabIndex = 66;
            this.lblFeatureTest.Text = "It is recommended to execute the Feature Tests.";
            this.lblFeatureTest.Visible = false;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.progressBar.Location = new System.Drawing.Point(150, 210);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(259, 20);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 65;
            this.progressBar.Visible = false;
            this.pnlInProgress.Controls.Add(this.pbwaitBar);
            this.pnlInProgress.Controls.Add(this.lblInProgress);
            this.pnlInProgress.Location = new System.Drawing.Point(270, 85);
            this.pnlInProgress.Name = "pnlInProgress";
            this.pnlInProgress.Size = new System.Drawing.Size(125, 24);
            this.pnlInProgress.TabIndex = 64;
            this.pnlInProgress.Visible = false;
            this.pbwaitBar.Image = global::GobFlashUI.Properties.Resources.wait_bars;
            this.pbwaitBar.Location = new System.Drawing.Point(14, 7);
            this.pbwaitBar.Name = "pbwaitBar";
            this.pbwaitBar.Size = new System.Drawing.Size(16, 11);
            this.pbwaitBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbwaitBar.TabIndex = 8;
            this.pbwaitBar.TabStop = false;
            this.lblInProgress.AutoSize = true;
            this.lblInProgress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblInProgress.ForeColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.lblInProgress.Location = new System.Drawing.Point(35, 5);
            this.lblInProgress.Name = "lblInProgress";
            this.lblInProgress.Size = new System.Drawing.Size(79, 15);
            this.lblInProgress.TabIndex = 6;
            this.lblInProgress.Text = "in progress...";
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(53, 107, 140);
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnOk.ForeColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.btnOk.Location = new System.Drawing.Point(450, 281);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 38);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.pbCheck4.Image = global::GobFlashUI.Properties.Resources.todo;
            this.pbCheck4.Location = new System.Drawing.Point(50, 163);
            this.pbCheck4.Name = "pbCheck4";
            this.pbCheck4.Size = new System.Drawing.Size(17, 17);
            this.pbCheck4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbCheck4.TabIndex = 10;
            this.pbCheck4.TabStop = false;
            this.pbCheck4.Tag = "";
            this.lblFlashingRadio.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblFlashingRadio.ForeColor = System.Drawing.Color.FromArgb(91, 91, 91);
            this.lblFlashingRadio.Location = new System.Drawing.Point(71, 165);
            this.lblFlashingRadio.Name = "lblFlashingRadio";
            this.lblFlashingRadio.Size = new System.Drawing.Size(200, 15);
            this.lblFlashingRadio.TabIndex = 5;
            this.lblFlashingRadio.Text = "Flashing the Third Party Application";
            this.pbCheck2.Image = global::GobFlashUI.Properties.Resources.todo;
            this.pbCheck2.Location = new System.Drawing.Point(50, 113);
            this.pbCheck2.Name = "pbCheck2";
            this.pbCheck2.Size = new System.Drawing.Size(17, 17);
            this.pbCheck2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbCheck2.TabIndex = 8;
            this.pbCheck2.TabStop = false;
            this.pbCheck2.Tag = "";
            this.lblResetRadio.AutoSize = true;
            this.lblResetRadio.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblResetRadio.ForeColor = System.Drawing.Color.FromArgb(91, 91, 91);
            this.lblResetRadio.Location = new System.Drawing.Point(71, 115);
            this.lblResetRadio.Name = "lblResetRadio";
            this.lblResetRadio.Size = new System.Drawing.Size(88, 15);
            this.lblResetRadio.TabIndex = 3;
            this.lblResetRadio.Text = "Reseting radio";
            this.pbCheck3.Image = global::GobFlashUI.Properties.Resources.todo;
            this.pbCheck3.Location = new System.Drawing.Point(50, 138);
            this.pbCheck3.Name = "pbCheck3";
            this.pbCheck3.Size = new System.Drawing.Size(17, 17);
            this.pbCheck3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbCheck3.TabIndex = 6;
            this.pbCheck3.TabStop = false;
            this.pbCheck3.Tag = "";
            this.lblDetectRadio.AutoSize = true;
            this.lblDetectRadio.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblDetectRadio.ForeColor = System.Drawing.Color.FromArgb(91, 91, 91);
            this.lblDetectRadio.Location = new System.Drawing.Point(71, 140);
            this.lblDetectRadio.Name = "lblDetectRadio";
            this.lblDetectRadio.Size = new System.Drawing.Size(90, 15);
            this.lblDetectRadio.TabIndex = 4;
            this.lblDetectRadio.Text = "Detecting radio";
            this.pbCheck1.Image = global::GobFlashUI.Properties.Resources.todo;
            this.pbCheck1.InitialImage = global::GobFlashUI.Properties.Resources.todo;
            this.pbCheck1.Location = new System.Drawing.Point(50, 88);
            this.pbCheck1.Name = "pbCheck1";
            this.pbCheck1.Size = new System.Drawing.Size(17, 17);
            this.pbCheck1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbCheck1.TabIndex = 4;
            this.pbCheck1.TabStop = false;
            this.pbCheck1.Tag = "";
            this.lblSettingBeginAddress.AutoSize = true;
            this.lblSettingBeginAddress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblSettingBeginAddress.ForeColor = System.Drawing.Color.FromArgb(91, 91, 91);
            this.lblSettingBeginAddress.Location = new System.Drawing.Point(71, 90);
            this.lblSettingBeginAddress.Name = "lblSettingBeginAddress";
            this.lblSettingBeginAddress.Size = new System.Drawing.Size(142, 15);
            this.lblSettingBeginAddress.TabIndex = 2;
            this.lblSettingBeginAddress.Text = "Checking Begin Address";
            this.lblConnectedRadios.AutoSize = true;
            this.lblConnectedRadios.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblConnectedRadios.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblConnectedRadios.Location = new System.Drawing.Point(50, 45);
            this.lblConnectedRadios.Name = "lblConnectedRadios";
            this.lblConnectedRadios.Size = new System.Drawing.Size(136, 16);
            this.lblConnectedRadios.TabIndex = 1;
            this.lblConnectedRadios.Text = "UPDATING STATUS:";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.lblSuccess);
            base.Controls.Add(this.lbfwUpdate);
            base.Controls.Add(this.pnlInProgress3);
            base.Controls.Add(this.pnlInProgress2);
            base.Controls.Add(this.pnlInProgress1);
            base.Controls.Add(this.lblFeatureTest);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.pnlInProgress);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.pbCheck4);
            base.Controls.Add(this.lblFlashingRadio);
            base.Controls.Add(this.pbCheck2);
            base.Controls.Add(this.lblResetRadio);
            base.Controls.Add(this.pbCheck3);
            base.Controls.Add(this.lblDetectRadio);
            base.Controls.Add(this.pbCheck1);
            base.Controls.Add(this.lblSettingBeginAddress);
            base.Controls.Add(this.lblConnectedRadios);
            base.MaximumSize = new System.Drawing.Size(600, 500);
            base.MinimumSize = new System.Drawing.Size(417, 310);
            base.Name = "UpdateRadioControl";
            base.Size = new System.Drawing.Size(556, 382);
            this.pnlInProgress3.ResumeLayout(false);
            this.pnlInProgress3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar3).EndInit();
            this.pnlInProgress2.ResumeLayout(false);
            this.pnlInProgress2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar2).EndInit();
            this.pnlInProgress1.ResumeLayout(false);
            this.pnlInProgress1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar1).EndInit();
            this.pnlInProgress.ResumeLayout(false);
            this.pnlInProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbwaitBar).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck4).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck3).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbCheck1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Screen states for DisplayInProgress: a start and an end value for each of the four rows,
        /// plus the states that finish a run. Error and FlashCancel are handled identically.
        /// </summary>
        private enum inProgressPosition
        {
            /// <summary>
            /// Idle state: all in-progress panels hidden and OK enabled.
            /// </summary>
            None,
            Error,
            Begin,
            BeginEnd,
            Reset,
            ResetEnd,
            Detect,
            DetectEnd,
            Flash,
            FlashEnd,
            FlashCancel
        }

        /// <summary>
        /// Within FlashRadio the stages advance None, then Fta, then Bootloader, which is not the
        /// declaration order.
        /// </summary>
        private enum stepBootloaderFlash
        {
            None,
            Bootloader,
            Fta
        }
    }
}
