/*
 * Runs the screen that lists the detected radios, shows the selected radio's details, and offers
 * three actions: a bootloader update, flashing a hex application file, or feature tests.
 * RadiosControl raises selection, update, detect-request and bootloader-panel events, and the
 * handlers move their work onto the UI thread with Invoke or BeginInvoke. Selecting a radio fills
 * the info labels and enables the action controls, while clearing the selection empties the labels
 * and disables them. The OK button validates the files the chosen action needs, then hands off to
 * UpdateRadioControl or FeatureTestControl.
 */
using GOBFlashUI.Controller;
using GobFlashUI.Properties;
using Mototrbo;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GobFlashUI.View.Controls
{
	public class SelectAndReadRadioControl : UserControlBase
	{
		private UpdateRadioControl m_UpdateRadioControl;
		private FeatureTestControl m_FeatureTestControl;
		/// <summary>
		/// The disabled child whose tooltip the mouse-move handler is showing by hand. It is null
		/// when none is shown, so only one tooltip is shown until the pointer leaves every child.
		/// </summary>
		private Control m_currentToolTipControl;
		/// <summary>
		/// The label's designer colour, captured before any message can turn it red, so it can be
		/// restored when the wait indicator returns.
		/// </summary>
		private Color m_lblDetectRadios_save;

		private IContainer components;

		private Label lblConnectedRadios;

		private Label lblRadioInfo;

		private Panel pRadioinfo;

		private Label lblRadioID;

		private Label lblGobHWverValue;

		private Label lblBootloaderFWverValue;

		private Label lblRadioFWverValue;

		private Label lblRadioIPvalue;

		private Label lblRadioSerialValue;

		private Label lblRadioIDvalue;

		private Label lblGobHWver;

		private Label lblBootloaderFWversion;

		private Label lblRadioFWVer;

		private Label lblRadioIP;

		private Label lblRadioSerial;

		private RadioButton rbUpdateBootloader;

		private RadioButton rbFlash3rdPartyApp;

		private RadioButton rbFeatureTests;

		private TextBox tbFwFile;

		private Button btnOk;

		private OpenFileDialog ofdHex;

		private Button btnBrowse;

		private Panel pnlDetectingRadios;

		private Label lblDetectRadios;

		private PictureBox pbWait;

		private RadiosControl radiosControl1;

		private CustomButtom btnRefresh;

		private ToolTip controlTips;

		/// <summary>
		/// Read from the application settings on every access, so a missing key yields null here.
		/// </summary>
		private string BootloaderVersion
		{
			get
			{
				return ConfigurationManager.AppSettings["BootloaderVersion"];
			}
		}

		public SelectAndReadRadioControl(UserControlBase.showcontrol_d show, UserControlBase parent) : base(show, parent)
		{
			this.InitializeComponent();
			// The designer text holds a {0} placeholder that receives the configured version.
			this.rbUpdateBootloader.Text = string.Format(this.rbUpdateBootloader.Text, this.BootloaderVersion);
			this.controlTips.SetToolTip(this.btnOk, Resources.TIP_EXECUTES_FEATURE_TESTS);
			this.controlTips.SetToolTip(this.btnRefresh, Resources.TIP_REFRESH_RADIOS);
			this.controlTips.SetToolTip(this.rbUpdateBootloader, Resources.TIP_SELECTS_BOOTLOADER_UPDATE);
			this.controlTips.SetToolTip(this.rbFlash3rdPartyApp, Resources.TIP_SELECTS_APPLICATION_UPDATE);
			this.controlTips.SetToolTip(this.rbFeatureTests, Resources.TIP_SELECTS_FEATURE_TESTS);
			this.controlTips.SetToolTip(this.tbFwFile, Resources.TIP_OPEN_HEX_FILE_PATH);
			this.controlTips.SetToolTip(this.btnBrowse, Resources.OPEN_HEX_FILE);
			this.ofdHex.Title = Resources.OPEN_HEX_FILE;
			this.ofdHex.DefaultExt = Resources.OPEN_HEX_FILE_EXTENSION_FILTER;
			this.ofdHex.Filter = Resources.OPEN_HEX_FILE_FILTER;
			// These handlers must be attached before the refresh click at the end of the
			// constructor, because that click starts detection, which raises these events.
			this.radiosControl1.OnSelectionChanged += new RadiosControl.SelectionDelegate(this.OnSelectionChanged);
			this.radiosControl1.OnRadiosUpdated += new RadiosControl.DefaultDelegate(this.OnRadiosUpdated);
			this.radiosControl1.OnDetectRadios += new RadiosControl.DefaultDelegate(this.OnDetectRadios);
			this.radiosControl1.OnCheckBootloaderPanelVisible += new RadiosControl.CheckBootloaderPanelVisible(this.OnCheckBootloaderPanelVisible);
			this.m_lblDetectRadios_save = this.lblDetectRadios.ForeColor;
			this.m_UpdateRadioControl = new UpdateRadioControl(show, this);
			this.m_FeatureTestControl = new FeatureTestControl(show, this);
			// Setting Checked raises rb_CheckedChanged, which sets the OK tooltip and the state of
			// the file box and browse button.
			this.rbFeatureTests.Checked = true;
			// This runs btnRefresh_Click, which disables refresh, empties the labels (disabling
			// the actions) and starts detection.
			this.btnRefresh.PerformClick();
		}

		public SelectAndReadRadioControl(UserControlBase.showcontrol_d show) : this(show, null)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The detecting panel starts hidden on top of the info labels, and all three radio buttons
		/// share rb_CheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SelectAndReadRadioControl));
			this.ofdHex = new OpenFileDialog();
			this.components = new Container();
			this.controlTips = new ToolTip(this.components);
			this.pRadioinfo = new Panel();
			this.pnlDetectingRadios = new Panel();
			this.lblDetectRadios = new Label();
			this.pbWait = new PictureBox();
			this.lblGobHWverValue = new Label();
			this.lblBootloaderFWverValue = new Label();
			this.lblRadioFWverValue = new Label();
			this.lblRadioIPvalue = new Label();
			this.lblRadioSerialValue = new Label();
			this.lblRadioIDvalue = new Label();
			this.lblGobHWver = new Label();
			this.lblBootloaderFWversion = new Label();
			this.lblRadioFWVer = new Label();
			this.lblRadioIP = new Label();
			this.lblRadioSerial = new Label();
			this.lblRadioID = new Label();
			this.radiosControl1 = new RadiosControl();
			this.btnBrowse = new Button();
			this.rbFeatureTests = new RadioButton();
			this.rbUpdateBootloader = new RadioButton();
			this.tbFwFile = new TextBox();
			this.rbFlash3rdPartyApp = new RadioButton();
			this.btnOk = new Button();
			this.lblRadioInfo = new Label();
			this.lblConnectedRadios = new Label();
			this.btnRefresh = new CustomButtom();
			this.pRadioinfo.SuspendLayout();
			this.pnlDetectingRadios.SuspendLayout();
			((ISupportInitialize)this.pbWait).BeginInit();
			base.SuspendLayout();
			this.controlTips.AutomaticDelay = 50;
			this.controlTips.AutoPopDelay = 5000;
			this.controlTips.InitialDelay = 50;
			this.controlTips.ReshowDelay = 10;
			this.pRadioinfo.BackColor = Color.FromArgb(230, 230, 230);
			this.pRadioinfo.Controls.Add(this.pnlDetectingRadios);
			this.pRadioinfo.Controls.Add(this.lblGobHWverValue);
			this.pRadioinfo.Controls.Add(this.lblBootloaderFWverValue);
			this.pRadioinfo.Controls.Add(this.lblRadioFWverValue);
			this.pRadioinfo.Controls.Add(this.lblRadioIPvalue);
			this.pRadioinfo.Controls.Add(this.lblRadioSerialValue);
			this.pRadioinfo.Controls.Add(this.lblRadioIDvalue);
			this.pRadioinfo.Controls.Add(this.lblGobHWver);
			this.pRadioinfo.Controls.Add(this.lblBootloaderFWversion);
			this.pRadioinfo.Controls.Add(this.lblRadioFWVer);
			this.pRadioinfo.Controls.Add(this.lblRadioIP);
			this.pRadioinfo.Controls.Add(this.lblRadioSerial);
			this.pRadioinfo.Controls.Add(this.lblRadioID);
			this.pRadioinfo.Location = new Point(286, 59);
			this.pRadioinfo.Name = "pRadioinfo";
			this.pRadioinfo.Size = new Size(258, 172);
			this.pRadioinfo.TabIndex = 4;
			this.pnlDetectingRadios.Controls.Add(this.lblDetectRadios);
			this.pnlDetectingRadios.Controls.Add(this.pbWait);
			this.pnlDetectingRadios.Cursor = Cursors.Hand;
			this.pnlDetectingRadios.ForeColor = Color.FromArgb(51, 51, 51);
			this.pnlDetectingRadios.Location = new Point(4, 14);
			this.pnlDetectingRadios.Name = "pnlDetectingRadios";
			this.pnlDetectingRadios.Size = new Size(249, 135);
			this.pnlDetectingRadios.TabIndex = 12;
			this.pnlDetectingRadios.Visible = false;
			this.lblDetectRadios.ForeColor = Color.FromArgb(53, 107, 140);
			this.lblDetectRadios.Location = new Point(31, 0);
			this.lblDetectRadios.Name = "lblDetectRadios";
			this.lblDetectRadios.Size = new Size(220, 135);
			this.lblDetectRadios.TabIndex = 0;
			this.lblDetectRadios.Text = "Checking Radio in Bootloader...";
			this.lblDetectRadios.TextAlign = ContentAlignment.MiddleLeft;
			this.pbWait.Image = Resources.wait_bars;
			this.pbWait.Location = new Point(13, 62);
			this.pbWait.Name = "pbWait";
			this.pbWait.Size = new Size(16, 11);
			this.pbWait.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pbWait.TabIndex = 7;
			this.pbWait.TabStop = false;
			this.lblGobHWverValue.AutoSize = true;
			this.lblGobHWverValue.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblGobHWverValue.ForeColor = Color.Black;
			this.lblGobHWverValue.Location = new Point(146, 135);
			this.lblGobHWverValue.Name = "lblGobHWverValue";
			this.lblGobHWverValue.Size = new Size(33, 14);
			this.lblGobHWverValue.TabIndex = 5;
			this.lblGobHWverValue.Text = "value";
			this.lblBootloaderFWverValue.AutoSize = true;
			this.lblBootloaderFWverValue.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblBootloaderFWverValue.ForeColor = Color.Black;
			this.lblBootloaderFWverValue.Location = new Point(146, 111);
			this.lblBootloaderFWverValue.Name = "lblBootloaderFWverValue";
			this.lblBootloaderFWverValue.Size = new Size(33, 14);
			this.lblBootloaderFWverValue.TabIndex = 4;
			this.lblBootloaderFWverValue.Text = "value";
			this.lblRadioFWverValue.AutoSize = true;
			this.lblRadioFWverValue.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioFWverValue.ForeColor = Color.Black;
			this.lblRadioFWverValue.Location = new Point(146, 87);
			this.lblRadioFWverValue.Name = "lblRadioFWverValue";
			this.lblRadioFWverValue.Size = new Size(33, 14);
			this.lblRadioFWverValue.TabIndex = 3;
			this.lblRadioFWverValue.Text = "value";
			this.lblRadioIPvalue.AutoSize = true;
			this.lblRadioIPvalue.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioIPvalue.ForeColor = Color.Black;
			this.lblRadioIPvalue.Location = new Point(146, 62);
			this.lblRadioIPvalue.Name = "lblRadioIPvalue";
			this.lblRadioIPvalue.Size = new Size(33, 14);
			this.lblRadioIPvalue.TabIndex = 2;
			this.lblRadioIPvalue.Text = "value";
			this.lblRadioSerialValue.AutoSize = true;
			this.lblRadioSerialValue.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioSerialValue.ForeColor = Color.Black;
			this.lblRadioSerialValue.Location = new Point(146, 37);
			this.lblRadioSerialValue.Name = "lblRadioSerialValue";
			this.lblRadioSerialValue.Size = new Size(33, 14);
			this.lblRadioSerialValue.TabIndex = 1;
			this.lblRadioSerialValue.Text = "value";
			this.lblRadioIDvalue.AutoSize = true;
			this.lblRadioIDvalue.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioIDvalue.ForeColor = Color.Black;
			this.lblRadioIDvalue.Location = new Point(146, 14);
			this.lblRadioIDvalue.Name = "lblRadioIDvalue";
			this.lblRadioIDvalue.Size = new Size(33, 14);
			this.lblRadioIDvalue.TabIndex = 0;
			this.lblRadioIDvalue.Text = "value";
			this.lblGobHWver.AutoSize = true;
			this.lblGobHWver.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblGobHWver.ForeColor = Color.FromArgb(91, 91, 91);
			this.lblGobHWver.Location = new Point(51, 135);
			this.lblGobHWver.Name = "lblGobHWver";
			this.lblGobHWver.Size = new Size(89, 14);
			this.lblGobHWver.TabIndex = 11;
			this.lblGobHWver.Text = "GOB HW version";
			this.lblBootloaderFWversion.AutoSize = true;
			this.lblBootloaderFWversion.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblBootloaderFWversion.ForeColor = Color.FromArgb(91, 91, 91);
			this.lblBootloaderFWversion.Location = new Point(23, 111);
			this.lblBootloaderFWversion.Name = "lblBootloaderFWversion";
			this.lblBootloaderFWversion.Size = new Size(117, 14);
			this.lblBootloaderFWversion.TabIndex = 10;
			this.lblBootloaderFWversion.Text = "Bootloader FW version";
			this.lblRadioFWVer.AutoSize = true;
			this.lblRadioFWVer.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioFWVer.ForeColor = Color.FromArgb(91, 91, 91);
			this.lblRadioFWVer.Location = new Point(48, 87);
			this.lblRadioFWVer.Name = "lblRadioFWVer";
			this.lblRadioFWVer.Size = new Size(92, 14);
			this.lblRadioFWVer.TabIndex = 9;
			this.lblRadioFWVer.Text = "Radio FW version";
			this.lblRadioIP.AutoSize = true;
			this.lblRadioIP.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioIP.ForeColor = Color.FromArgb(91, 91, 91);
			this.lblRadioIP.Location = new Point(95, 62);
			this.lblRadioIP.Name = "lblRadioIP";
			this.lblRadioIP.Size = new Size(45, 14);
			this.lblRadioIP.TabIndex = 8;
			this.lblRadioIP.Text = "Radio IP";
			this.lblRadioSerial.AutoSize = true;
			this.lblRadioSerial.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioSerial.ForeColor = Color.FromArgb(91, 91, 91);
			this.lblRadioSerial.Location = new Point(76, 37);
			this.lblRadioSerial.Name = "lblRadioSerial";
			this.lblRadioSerial.Size = new Size(64, 14);
			this.lblRadioSerial.TabIndex = 7;
			this.lblRadioSerial.Text = "Radio Serial";
			this.lblRadioID.AutoSize = true;
			this.lblRadioID.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.lblRadioID.ForeColor = Color.FromArgb(91, 91, 91);
			this.lblRadioID.Location = new Point(94, 14);
			this.lblRadioID.Name = "lblRadioID";
			this.lblRadioID.Size = new Size(46, 14);
			this.lblRadioID.TabIndex = 6;
			this.lblRadioID.Text = "Radio ID";
			this.radiosControl1.BackColor = Color.FromArgb(230, 230, 230);
			this.radiosControl1.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.radiosControl1.Location = new Point(15, 59);
			this.radiosControl1.Margin = new Padding(0);
			this.radiosControl1.MaximumSize = new Size(258, 430);
			this.radiosControl1.MinimumSize = new Size(258, 172);
			this.radiosControl1.Name = "radiosControl1";
			this.radiosControl1.Size = new Size(258, 172);
			this.radiosControl1.TabIndex = 6;
			this.btnBrowse.BackColor = Color.FromArgb(53, 107, 140);
			this.btnBrowse.FlatAppearance.BorderSize = 0;
			this.btnBrowse.FlatStyle = FlatStyle.Flat;
			this.btnBrowse.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
			this.btnBrowse.ForeColor = Color.FromArgb(242, 242, 242);
			this.btnBrowse.Location = new Point(367, 289);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new Size(30, 25);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = ". . .";
			this.btnBrowse.UseVisualStyleBackColor = false;
			this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
			this.rbFeatureTests.AutoSize = true;
			this.rbFeatureTests.FlatStyle = FlatStyle.Flat;
			this.rbFeatureTests.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.rbFeatureTests.ForeColor = Color.FromArgb(94, 94, 94);
			this.rbFeatureTests.Location = new Point(16, 317);
			this.rbFeatureTests.Name = "rbFeatureTests";
			this.rbFeatureTests.Size = new Size(145, 19);
			this.rbFeatureTests.TabIndex = 4;
			this.rbFeatureTests.TabStop = true;
			this.rbFeatureTests.Text = "Execute Feature Tests";
			this.rbFeatureTests.UseVisualStyleBackColor = true;
			this.rbFeatureTests.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
			this.rbUpdateBootloader.AutoSize = true;
			this.rbUpdateBootloader.FlatStyle = FlatStyle.Flat;
			this.rbUpdateBootloader.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.rbUpdateBootloader.ForeColor = Color.FromArgb(94, 94, 94);
			this.rbUpdateBootloader.Location = new Point(16, 265);
			this.rbUpdateBootloader.Name = "rbUpdateBootloader";
			this.rbUpdateBootloader.Size = new Size(201, 19);
			this.rbUpdateBootloader.TabIndex = 0;
			this.rbUpdateBootloader.TabStop = true;
			this.rbUpdateBootloader.Tag = "";
			this.rbUpdateBootloader.Text = "Update Bootloader to version {0}";
			this.rbUpdateBootloader.UseVisualStyleBackColor = true;
			this.rbUpdateBootloader.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
			this.tbFwFile.Location = new Point(212, 291);
			this.tbFwFile.Name = "tbFwFile";
			this.tbFwFile.Size = new Size(150, 21);
			this.tbFwFile.TabIndex = 3;
			this.tbFwFile.TextChanged += new EventHandler(this.tbFwFile_TextChanged);
			this.rbFlash3rdPartyApp.AutoSize = true;
			this.rbFlash3rdPartyApp.FlatStyle = FlatStyle.Flat;
			this.rbFlash3rdPartyApp.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.rbFlash3rdPartyApp.ForeColor = Color.FromArgb(94, 94, 94);
			this.rbFlash3rdPartyApp.Location = new Point(16, 291);
			this.rbFlash3rdPartyApp.Name = "rbFlash3rdPartyApp";
			this.rbFlash3rdPartyApp.Size = new Size(178, 19);
			this.rbFlash3rdPartyApp.TabIndex = 1;
			this.rbFlash3rdPartyApp.TabStop = true;
			this.rbFlash3rdPartyApp.Text = "Flash Third Party Application";
			this.rbFlash3rdPartyApp.UseVisualStyleBackColor = true;
			this.rbFlash3rdPartyApp.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
			this.btnOk.BackColor = Color.FromArgb(53, 107, 140);
			this.btnOk.BackgroundImageLayout = ImageLayout.None;
			this.btnOk.FlatAppearance.BorderSize = 0;
			this.btnOk.FlatStyle = FlatStyle.Flat;
			this.btnOk.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnOk.ForeColor = Color.FromArgb(242, 242, 242);
			this.btnOk.Location = new Point(450, 281);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(80, 38);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.lblRadioInfo.AutoSize = true;
			this.lblRadioInfo.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.lblRadioInfo.ForeColor = Color.FromArgb(51, 51, 51);
			this.lblRadioInfo.Location = new Point(281, 20);
			this.lblRadioInfo.Name = "lblRadioInfo";
			this.lblRadioInfo.Size = new Size(87, 16);
			this.lblRadioInfo.TabIndex = 3;
			this.lblRadioInfo.Text = "RADIO INFO";
			this.lblConnectedRadios.AutoSize = true;
			this.lblConnectedRadios.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.lblConnectedRadios.ForeColor = Color.FromArgb(51, 51, 51);
			this.lblConnectedRadios.Location = new Point(13, 20);
			this.lblConnectedRadios.Name = "lblConnectedRadios";
			this.lblConnectedRadios.Size = new Size(150, 16);
			this.lblConnectedRadios.TabIndex = 5;
			this.lblConnectedRadios.Text = "CONNECTED RADIOS";
			this.btnRefresh.BackgroundImageLayout = ImageLayout.None;
			this.btnRefresh.DisableImage = (Image)componentResourceManager.GetObject("btnRefresh.DisableImage");
			this.btnRefresh.DownImage = (Image)componentResourceManager.GetObject("btnRefresh.DownImage");
			this.btnRefresh.Location = new Point(165, 16);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.OverImage = (Image)componentResourceManager.GetObject("btnRefresh.OverImage");
			this.btnRefresh.Size = new Size(23, 23);
			this.btnRefresh.TabIndex = 1;
			this.btnRefresh.UpImage = (Image)componentResourceManager.GetObject("btnRefresh.UpImage");
			this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
			base.AutoScaleDimensions = new SizeF(7f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(241, 241, 241);
			base.Controls.Add(this.btnBrowse);
			base.Controls.Add(this.pRadioinfo);
			base.Controls.Add(this.rbFeatureTests);
			base.Controls.Add(this.radiosControl1);
			base.Controls.Add(this.rbUpdateBootloader);
			base.Controls.Add(this.tbFwFile);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.rbFlash3rdPartyApp);
			base.Controls.Add(this.lblRadioInfo);
			base.Controls.Add(this.lblConnectedRadios);
			base.Controls.Add(this.btnRefresh);
			base.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			base.Margin = new Padding(4, 3, 4, 3);
			base.MaximumSize = new Size(600, 500);
			base.MinimumSize = new Size(556, 382);
			base.Name = "SelectAndReadRadioControl";
			base.Size = new Size(556, 382);
			base.MouseMove += new MouseEventHandler(this.SelectAndReadRadioControl_MouseMove);
			this.pRadioinfo.ResumeLayout(false);
			this.pRadioinfo.PerformLayout();
			this.pnlDetectingRadios.ResumeLayout(false);
			this.pnlDetectingRadios.PerformLayout();
			((ISupportInitialize)this.pbWait).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public void CloseRadios()
		{
			this.radiosControl1.CloseAllThreads();
		}

		/// <summary>
		/// The file box and browse button are always disabled for false, but are enabled only when
		/// the flash option is checked. With feature tests checked, true leaves them in their
		/// current state.
		/// </summary>
		private void EnableControls(bool value)
		{
			this.rbUpdateBootloader.Enabled = value;
			this.rbFlash3rdPartyApp.Enabled = value;
			if (!value || this.rbFlash3rdPartyApp.Checked)
			{
				this.tbFwFile.Enabled = value;
				this.btnBrowse.Enabled = value;
			}
			this.rbFeatureTests.Enabled = value;
			this.btnOk.Enabled = value;
		}

		public override void OnBackControl()
		{
			base.OnBackControl();
			// Re-checks the bootloader state when the user returns to this screen.
			this.radiosControl1.CheckGobBootLoader();
		}

		private void OnRadiosUpdated()
		{
			// Invoke blocks the raising thread until refresh is re-enabled. This ends the disabled
			// period begun in btnRefresh_Click.
			base.Invoke(new MethodInvoker(() => this.btnRefresh.Enabled = true));
		}

		private void OnSelectionChanged(bool itemIsSelected = true)
		{
			base.Invoke(new MethodInvoker(() => {
				if (itemIsSelected)
				{
					this.FillLabels(this.radiosControl1.SelectedRadio);
					return;
				}
				this.EmptyLabels();
			}));
		}

		private void OnCheckBootloaderPanelVisible(bool visible, string msg, bool bwaitvisible)
		{
			try
			{
				if (this.pnlDetectingRadios.InvokeRequired)
				{
					// Re-enters this method on the UI thread, where the else branch does the work.
					this.pnlDetectingRadios.Invoke(new Action(() => this.OnCheckBootloaderPanelVisible(visible, msg, bwaitvisible)));
				}
				else
				{
					this.pbWait.Visible = bwaitvisible;
					this.lblDetectRadios.Text = msg;
					// Without the wait indicator, the message is shown in red.
					this.lblDetectRadios.ForeColor = (bwaitvisible ? this.m_lblDetectRadios_save : Color.Red);
					this.pnlDetectingRadios.Visible = visible;
					if (visible)
					{
						// While the panel covers the info area, the labels are cleared and the
						// actions disabled through EmptyLabels.
						this.EmptyLabels();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// BeginInvoke posts the click without waiting, so the raising thread is not blocked while
		/// detection restarts.
		/// </summary>
		private void OnDetectRadios()
		{
			base.BeginInvoke(new MethodInvoker(() => this.btnRefresh.PerformClick()));
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			this.btnRefresh.Enabled = false;
			this.EmptyLabels();
			this.radiosControl1.DetectRadios();
		}

		/// <summary>
		/// Returns true only for an existing file with at least one line. A zero-length file reads
		/// as zero lines and is rejected. Each failure shows its own error box.
		/// </summary>
		private bool ValidateFile(string filePath)
		{
			bool valid = false;
			if (!File.Exists(filePath))
			{
				MessageBox.Show(this, string.Format(Resources.ERROR_FILE_NOT_FOUND, filePath), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (File.ReadAllLines(filePath).Length <= 0)
			{
				MessageBox.Show(this, string.Format(Resources.ERROR_FILE_EMPTY, filePath), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				valid = true;
			}
			return valid;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// With no radio selected, OK does nothing.
			if (this.radiosControl1.SelectedRadio != null)
			{
				this.controlTips.Hide(this.btnOk);
				if (this.rbUpdateBootloader.Checked)
				{
					// The work folder is the executable's folder, joined with PATH_DIR_WORK when
					// that resource is non-empty.
					string workFolder = (!string.IsNullOrEmpty(Resources.PATH_DIR_WORK) ? Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Resources.PATH_DIR_WORK) : Path.GetDirectoryName(Application.ExecutablePath));
					// The && stops at the first missing or empty file, so only one error box
					// appears.
					if (this.ValidateFile(Path.Combine(workFolder, Resources.FILENAME_BOOTLOADER)) && this.ValidateFile(Path.Combine(workFolder, Resources.FILENAME_FTA)))
					{
						this.m_UpdateRadioControl.ShowControl();
						// Both image paths travel as one comma-joined string.
						this.m_UpdateRadioControl.FlashRadio(this.radiosControl1.SelectedRadio, AppType.GobBootLoader, string.Concat(Path.Combine(workFolder, Resources.FILENAME_BOOTLOADER), ",", Path.Combine(workFolder, Resources.FILENAME_FTA)));
						// After a hand-off, the selection resets to feature tests. On a validation
						// failure the method falls through and the option stays checked.
						this.rbFeatureTests.Checked = true;
						return;
					}
				}
				else if (this.rbFlash3rdPartyApp.Checked)
				{
					if (this.ValidateFile(this.tbFwFile.Text))
					{
						this.m_UpdateRadioControl.ShowControl();
						// ",nofile" fills the second slot of the same comma format.
						this.m_UpdateRadioControl.FlashRadio(this.radiosControl1.SelectedRadio, AppType.ThirdPart, this.tbFwFile.Text + ",nofile");
						this.rbFeatureTests.Checked = true;
						return;
					}
				}
				else if (this.rbFeatureTests.Checked)
				{
					this.m_FeatureTestControl.ShowControl();
					this.m_FeatureTestControl.TestRadio(this.radiosControl1.SelectedRadio);
				}
			}
		}

		/// <summary>
		/// Returns true when the first characters differ. Otherwise the remainders must parse as
		/// System.Version and are compared numerically, e.g. "A1.2" against "A1.10" compares 1.2
		/// &lt; 1.10, which is true.
		/// </summary>
		private bool CheckVersionToUpdate(string radio, string gobflash)
		{
			if (radio[0] != gobflash[0])
			{
				return true;
			}
			return new Version(radio.Substring(1)) < new Version(gobflash.Substring(1));
		}

		private void FillLabels(RadioInfo radio)
		{
			this.lblRadioIDvalue.Text = radio.ID.ToString();
			this.lblRadioSerialValue.Text = radio.SerialNumber;
			this.lblRadioIPvalue.Text = radio.LocalIPAddress.ToString();
			this.lblRadioFWverValue.Text = radio.RadioFwVer;
			this.lblBootloaderFWverValue.Text = radio.GobFWVer;
			this.lblGobHWverValue.Text = radio.GobHWVer;
			this.debugger.traceOut("Active radio: {0}", new object[] { radio.GOBActiveApp });
			// All actions stay disabled while the detecting panel is visible.
			this.EnableControls(!this.pnlDetectingRadios.Visible);
			// The bootloader option also requires an older or differently prefixed radio version.
			this.rbUpdateBootloader.Enabled = !this.pnlDetectingRadios.Visible && this.CheckVersionToUpdate(radio.GobFWVer, this.BootloaderVersion);
			// The tooltip switches to explain why the option is disabled.
			this.controlTips.SetToolTip(this.rbUpdateBootloader, (this.rbUpdateBootloader.Enabled ? Resources.TIP_SELECTS_BOOTLOADER_UPDATE : Resources.TIP_BOOTLOADER_IS_UPDATE));
		}

		private void EmptyLabels()
		{
			this.lblRadioIDvalue.Text = string.Empty;
			this.lblRadioSerialValue.Text = string.Empty;
			this.lblRadioIPvalue.Text = string.Empty;
			this.lblRadioFWverValue.Text = string.Empty;
			this.lblBootloaderFWverValue.Text = string.Empty;
			this.lblGobHWverValue.Text = string.Empty;
			this.EnableControls(false);
		}

		/// <summary>
		/// Each failed check shows an error and reopens the dialog through recursion, until a valid
		/// file is chosen or the dialog is cancelled. Setting the text on success raises
		/// tbFwFile_TextChanged.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			if (this.ofdHex.ShowDialog(this) == DialogResult.OK)
			{
				if (!this.ofdHex.FileName.EndsWith(Resources.OPEN_HEX_FILE_EXTENSION_STRING, StringComparison.OrdinalIgnoreCase))
				{
					MessageBox.Show(this, Resources.ERROR_INVALID_FILE_EXTENSION, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.btnBrowse_Click(sender, e);
					return;
				}
				if (!File.Exists(this.ofdHex.FileName))
				{
					MessageBox.Show(this, string.Format(Resources.ERROR_FILE_NOT_FOUND, this.ofdHex.FileName), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.btnBrowse_Click(sender, e);
					return;
				}
				if (File.ReadAllLines(this.ofdHex.FileName).Length <= 0)
				{
					MessageBox.Show(this, string.Format(Resources.ERROR_FILE_EMPTY, this.ofdHex.FileName), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.btnBrowse_Click(sender, e);
					return;
				}
				this.tbFwFile.Text = this.ofdHex.FileName;
			}
		}

		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			this.tbFwFile.Enabled = sender.Equals(this.rbFlash3rdPartyApp);
			this.btnBrowse.Enabled = sender.Equals(this.rbFlash3rdPartyApp);
			// OK needs a hex extension only when the event comes from the flash option; the other
			// options always enable it.
			this.btnOk.Enabled = !sender.Equals(this.rbFlash3rdPartyApp) || this.tbFwFile.Text.EndsWith(Resources.OPEN_HEX_FILE_EXTENSION_STRING, StringComparison.OrdinalIgnoreCase);
			if (this.rbUpdateBootloader.Checked)
			{
				this.controlTips.SetToolTip(this.btnOk, Resources.TIP_EXECUTES_BOOTLOADER_UPDATE);
				return;
			}
			if (this.rbFlash3rdPartyApp.Checked)
			{
				this.controlTips.SetToolTip(this.btnOk, Resources.TIP_EXECUTES_APPLICATION_UPDATE);
				return;
			}
			if (this.rbFeatureTests.Checked)
			{
				this.controlTips.SetToolTip(this.btnOk, Resources.TIP_EXECUTES_FEATURE_TESTS);
			}
		}

		/// <summary>
		/// Disabled controls do not show their own tooltips, so this handler shows the tooltip of a
		/// disabled child under the pointer. It does so only when refresh is idle, a radio is
		/// selected, and no tooltip is already shown.
		/// </summary>
		private void SelectAndReadRadioControl_MouseMove(object sender, MouseEventArgs e)
		{
			Control childAtPoint = base.GetChildAtPoint(e.Location);
			if (childAtPoint != null)
			{
				if (this.btnRefresh.Enabled && this.radiosControl1.SelectedRadio != null && !childAtPoint.Enabled && this.m_currentToolTipControl == null)
				{
					string toolTip = this.controlTips.GetToolTip(childAtPoint);
					Point point = childAtPoint.PointToClient(Cursor.Position);
					// The tooltip is moved down half a cursor height so that it does not sit under
					// the pointer.
					point.Y += this.Cursor.Size.Height / 2;
					this.controlTips.Show(toolTip, childAtPoint, point);
					this.m_currentToolTipControl = childAtPoint;
					return;
				}
			}
			else
			{
				// When the pointer is over no child, the shown tooltip is hidden and cleared, so
				// the next disabled child can show its own.
				if (this.m_currentToolTipControl != null)
				{
					this.controlTips.Hide(this.m_currentToolTipControl);
				}
				this.m_currentToolTipControl = null;
			}
		}

		private void tbFwFile_TextChanged(object sender, EventArgs e)
		{
			// The && order means the file is read only if it exists and has the extension. Each
			// edit rereads the whole file.
			this.btnOk.Enabled = this.tbFwFile.Text.EndsWith(Resources.OPEN_HEX_FILE_EXTENSION_STRING, StringComparison.OrdinalIgnoreCase) && File.Exists(this.tbFwFile.Text) && File.ReadAllLines(this.tbFwFile.Text).Length > 0;
		}
	}
}
