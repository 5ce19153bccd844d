/*
 * Runs a six-step feature test against a radio and shows each step's progress on this screen.
 * TestRadio starts the controller's test on a worker thread and passes UpdateStatus as the
 * callback. UpdateStatus moves each Status onto the UI thread, where InvokeUpdateStatus updates
 * that step's icon and "in progress" panel. The per-step pass flags and the error count are shared
 * between InvokeUpdateStatus and RadioFailure. A run ends either at the disconnection pass, which
 * shows the final verdict, or in RadioFailure. Both paths call Done, which gives the buttons back.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GOBFlashUI.Controller;
using Mototrbo;


namespace GobFlashUI.View.Controls
{
	/// <summary>
	/// This class provides the Feature Test form.
	/// </summary>
	public class FeatureTestControl : UserControlBase
	{
      /// <summary>
      /// One flag per test row, in on-screen order: 0 connection, 1 hardware version, 2 firmware
      /// version, 3 accelerometer, 4 serial flash, 5 disconnection. A flag is set only when its
      /// Passed status arrives, so RadioFailure can leave rows that already passed untouched.
      /// </summary>
      private bool[] m_progressPosition = new bool[6];
      /// <summary>
      /// Counts the hardware, firmware, accelerometer and serial flash failures of the current run.
      /// TestRadio resets it, and DisconnectionTestPassed reads it to choose between the fail and
      /// all-right verdicts. Connection failures are not counted here.
      /// </summary>
      private int m_countError;
      /// <summary>
      /// The radio of the last TestRadio call. The Retry answer and the refresh button use it to
      /// rerun the test. It stays null until TestRadio first receives a non-null radio.
      /// </summary>
      private RadioInfo m_radio;
      /// <summary>
      /// The designer's color for the final status label. A failure turns the label red, and a
      /// later clean pass puts this color back.
      /// </summary>
      private Color m_lblFinalStatus_save;

      /// <summary>
		/// Constructor.
		/// </summary>
		public FeatureTestControl( showcontrol_d show, UserControlBase parent ) :
			base( show, parent )
		{
			InitializeComponent();

         controlTips.SetToolTip( btnOk, GobFlashUI.Properties.Resources.TIP_BACK_SCREEN );
         controlTips.SetToolTip( btnRefresh, GobFlashUI.Properties.Resources.TIP_REFRESH_RADIOS );

         // This has to be read before anything can set the label to red, otherwise the saved color
         // would be the failure color.
         m_lblFinalStatus_save = lblFinalStatus.ForeColor;

         m_radio = null;

         RestoreDefault();
		}

		public FeatureTestControl(showcontrol_d show) :
			this( show, null )
		{
		}

      private void RestoreDefault()
      {
         btnRefresh.Enabled = true;
         btnOk.Enabled = true;

         pnlDetectingRadios.Visible = false;

         m_progressPosition[0] = false;
         pbConnectionTest.Image = GobFlashUI.Properties.Resources.todo;
         m_progressPosition[1] = false;
         pbGobHwTest.Image = GobFlashUI.Properties.Resources.todo;
         m_progressPosition[2] = false;
         pbGobFwTest.Image = GobFlashUI.Properties.Resources.todo;
         m_progressPosition[3] = false;
         pbGobAccelTest.Image = GobFlashUI.Properties.Resources.todo;
         m_progressPosition[4] = false;
         pbSerialMemTest.Image = GobFlashUI.Properties.Resources.todo;
         m_progressPosition[5] = false;
         pbDisconnectTest.Image = GobFlashUI.Properties.Resources.todo;

         pnlConnectStatus.Visible = false;
         pnlHwStatus.Visible = false;
         pnlFwStatus.Visible = false;
         pnlAccelStatus.Visible = false;
         pnlSerialMemStatus.Visible = false;
         pnlDisconnectStatus.Visible = false;
         lblTestCompleted.Visible = false;
         lblFinalStatus.Visible = false;
         lblFinalStatus.Text = string.Empty;
      }

      /// <summary>
      /// Marks every row that has not passed as an error and shows the fail verdict. For example,
      /// if only flags 0 and 1 are true, rows 2 to 5 get the error icon while the first two keep
      /// their done icon. It then ends the run through Done.
      /// </summary>
      private void RadioFailure()
      {
         if (!m_progressPosition[0])
         {
            pbConnectionTest.Image = GobFlashUI.Properties.Resources.error;
            pnlConnectStatus.Visible = false;
         }

         if (!m_progressPosition[1])
         {
            pbGobHwTest.Image = GobFlashUI.Properties.Resources.error;
            pnlHwStatus.Visible = false;
         }

         if (!m_progressPosition[2])
         {
            pbGobFwTest.Image = GobFlashUI.Properties.Resources.error;
            pnlFwStatus.Visible = false;
         }

         if (!m_progressPosition[3])
         {
            pbGobAccelTest.Image = GobFlashUI.Properties.Resources.error;
            pnlAccelStatus.Visible = false;
         }

         if (!m_progressPosition[4])
         {
            pbSerialMemTest.Image = GobFlashUI.Properties.Resources.error;
            pnlSerialMemStatus.Visible = false;
         }

         if ( !m_progressPosition[5] )
         {
            pbDisconnectTest.Image = GobFlashUI.Properties.Resources.error;
            System.Threading.Thread.Sleep( 100 );
            pnlDisconnectStatus.Visible = false;
         }

         lblFinalStatus.ForeColor = Color.Red;
         lblFinalStatus.Text = GobFlashUI.Properties.Resources.FTA_FINAL_STATUS_FAIL;
         // The text is set before centering because the label auto-sizes to its text. With the
         // designed width of 556 and a 72-pixel label, Left = (556 - 72) / 2 = 242.
         lblFinalStatus.Left = ( ClientSize.Width - lblFinalStatus.Width ) / 2;
         lblFinalStatus.Visible = true;
         lblTestCompleted.Visible = true;
         lblTestCompleted.Left = ( ClientSize.Width - lblTestCompleted.Width ) / 2;

         Done();
      }

		/// <summary>
		/// Starts one test run and returns at once. A null radio shows the connection-failure box
		/// and goes straight to RadioFailure. A non-null radio disables both buttons, clears the
		/// error count, stores the radio and hands the work to a new thread.
		/// </summary>
		public void TestRadio( RadioInfo radio )
		{
			try
			{
            if ( radio != null )
            {
               btnRefresh.Enabled = false;
               btnOk.Enabled = false;

               m_countError = 0;
               m_radio = radio;

               // Running the controller call off the UI thread leaves the UI thread free to
               // process the status updates that UpdateStatus posts back to it.
               Thread worker = new Thread(
                  delegate()
                  {
                     try
                     {
                        XcmpController.Instance.StartGOBFeatureTest(radio, UpdateStatus);
                     }
                     catch (Exception)
                     {
                        try
                        {
                           // The screen ends the run as failed and gives the buttons back.
                           BeginInvoke( (MethodInvoker)RadioFailure );
                           System.Threading.Thread.CurrentThread.IsBackground = false;
                           System.Threading.Thread.CurrentThread.Abort();
                        }
                        catch (Exception)
                        {
                        }
                     }
                  } );
               worker.Start();
            }
            else
            {
               MessageBox.Show( this, GobFlashUI.Properties.Resources.CONNECTION_FAILURE,
                                GobFlashUI.Properties.Resources.APPLICATION_NAME,
                                MessageBoxButtons.OK, MessageBoxIcon.Error );
               RadioFailure();
            }
         }
			catch( Exception )
			{
			}
		}

		/// <summary>
		/// Can be called from any thread. Off the UI thread, it re-posts itself with BeginInvoke
		/// and returns without waiting. The posted call then finds InvokeRequired false and runs
		/// InvokeUpdateStatus, so all control changes happen on the UI thread.
		/// </summary>
		private void UpdateStatus(Status status)
		{
			try
			{
				if( InvokeRequired )
				{
               BeginInvoke(
                  (MethodInvoker)delegate()
                  {
                     UpdateStatus(status);
                  } );
					return;
				}
		
				InvokeUpdateStatus( status );
			}
			catch( Exception )
			{
            try
            {
               System.Threading.Thread.CurrentThread.IsBackground = false;
               System.Threading.Thread.CurrentThread.Abort();
            }
            catch (Exception)
            {
            }
			}
		}

      /// <summary>
      /// Maps one Status to screen changes. A Begin status shows that row's wait panel. A Passed
      /// status sets the row's flag and done icon. A test Fail sets the error icon and increments
      /// m_countError. Statuses with no case here are ignored. Any exception thrown while handling
      /// a status shows the unknown-error box and fails the run.
      /// </summary>
      private void InvokeUpdateStatus(Status status)
      {
          try
          {
              switch (status)
              {
                  case Status.DetectingRadio:
                      pnlDetectingRadios.Visible = true;
                      break;

                  case Status.RadioNotDetectedError:
                      {
                          pnlDetectingRadios.Visible = false;
                          DialogResult result = MessageBox.Show(this, GobFlashUI.Properties.Resources.CONNECTION_FAILURE,
                                          GobFlashUI.Properties.Resources.APPLICATION_NAME,
                                          MessageBoxButtons.RetryCancel, MessageBoxIcon.Error,
                                          MessageBoxDefaultButton.Button1);
                          // Retry calls TestRadio again with the stored radio, which starts a
                          // fresh worker thread. It does not call RestoreDefault, so the icons
                          // from the earlier attempt stay on screen. Cancel ends the run as
                          // failed.
                          if (result == DialogResult.Retry)
                          {
                              TestRadio(m_radio);
                          }
                          else
                          {
                              RadioFailure();
                          }
                      }
                      break;

                  // Status for connection Test
                  case Status.BeginConnectionTest:
                      pnlConnectStatus.Visible = true;
                      pnlDetectingRadios.Visible = false;
                      break;

                  case Status.ConnectionTestPassed:
                      m_progressPosition[0] = true;
                      pbConnectionTest.Image = GobFlashUI.Properties.Resources.done;
                      pnlConnectStatus.Visible = false;
                      break;

                  // This failure shows a message box, but it neither increments m_countError nor
                  // calls RadioFailure or Done.
                  case Status.ConnectionTestFail:
                      pbConnectionTest.Image = GobFlashUI.Properties.Resources.error;
                      pnlConnectStatus.Visible = false;
                      MessageBox.Show(this, GobFlashUI.Properties.Resources.CONNECTION_FAILURE,
                                        GobFlashUI.Properties.Resources.APPLICATION_NAME,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                      break;

                  // Status HW Version Test
                  case Status.BeginHwVersionTest:
                       pnlHwStatus.Visible = true;
                      break;

                  case Status.HwVersionTestPassed:
                      m_progressPosition[1] = true;
                       pbGobHwTest.Image = GobFlashUI.Properties.Resources.done;
                       pnlHwStatus.Visible = false;
                      break;

                  case Status.HwVersionTestFail:
                       pbGobHwTest.Image = GobFlashUI.Properties.Resources.error;
                      ++m_countError;
                       pnlHwStatus.Visible = false;
                      break;

                  // Status FW Version Test
                  case Status.BeginFwVersionTest:
                       pnlFwStatus.Visible = true;
                      break;

                  case Status.FwVersionTestPassed:
                      m_progressPosition[2] = true;
                       pbGobFwTest.Image = GobFlashUI.Properties.Resources.done;
                       pnlFwStatus.Visible = false;
                      break;

                  case Status.FwVersionTestFail:
                       pbGobFwTest.Image = GobFlashUI.Properties.Resources.error;
                      ++m_countError;
                       pnlFwStatus.Visible = false;
                      break;

                  // Status Factory Test
                  case Status.BeginFactoryTest:
                       // Both factory rows show their wait panels together. Each one is hidden by
                       // its own Passed or Fail status.
                       pnlAccelStatus.Visible = true;
                       pnlSerialMemStatus.Visible = true;
                      break;

                  // Accelerometer Test
                  case Status.BeginAccelerometerTest:
                       lblAccelStatus.Text = GobFlashUI.Properties.Resources.STATE_INPROGRESS;
                      break;

                  case Status.AccelerometerTestPassed:
                      m_progressPosition[3] = true;
                       pbGobAccelTest.Image = GobFlashUI.Properties.Resources.done;
                       pnlAccelStatus.Visible = false;
                      break;

                  case Status.AccelerometerTestFail:
                       pbGobAccelTest.Image = GobFlashUI.Properties.Resources.error;
                      ++m_countError;
                       pnlAccelStatus.Visible = false;
                      break;

                  // SFlash Memory Test
                  case Status.BeginSerialFlashTest:
                       pnlSerialMemStatus.Visible = true;
                      break;

                  case Status.SerialFlashTestPassed:
                      m_progressPosition[4] = true;
                       pbSerialMemTest.Image = GobFlashUI.Properties.Resources.done;
                       pnlSerialMemStatus.Visible = false;
                      break;

                  case Status.SerialFlashTestFail:
                       pbSerialMemTest.Image = GobFlashUI.Properties.Resources.error;
                      ++m_countError;
                       pnlSerialMemStatus.Visible = false;
                      break;

                  // Disconnection Test
                  case Status.BeginDisconnectionTest:
                       pnlDisconnectStatus.Visible = true;
                      break;

                  // This is the only place where a normal run shows a verdict. For example, if
                  // only the hardware test failed, m_countError is 1 and the label shows the fail
                  // text in red. With no failures, the label shows the all-right text in the saved
                  // color.
                  case Status.DisconnectionTestPassed:
                      m_progressPosition[5] = true;
                       pbDisconnectTest.Image = GobFlashUI.Properties.Resources.done;
                      System.Threading.Thread.Sleep(100);
                       pnlDisconnectStatus.Visible = false;
                      if (m_countError > 0)
                      {
                          lblFinalStatus.ForeColor = Color.Red;
                          lblFinalStatus.Text = GobFlashUI.Properties.Resources.FTA_FINAL_STATUS_FAIL;
                      }
                      else
                      {
                          lblFinalStatus.ForeColor = m_lblFinalStatus_save;
                          lblFinalStatus.Text = GobFlashUI.Properties.Resources.FTA_FINAL_STATUS_ALL_RIGHT;
                      }
                      lblFinalStatus.Left = (ClientSize.Width - lblFinalStatus.Width) / 2;
                      lblFinalStatus.Visible = true;
                      lblTestCompleted.Visible = true;
                      lblTestCompleted.Left = (ClientSize.Width - lblTestCompleted.Width) / 2;
                      Done();
                      break;

                  // RadioFailure marks row 5 and every other row that has not passed.
                  case Status.DisconnectionTestFail:
                      RadioFailure();
                      break;

                  // Session errors show their own message and then end the run as failed.
                  case Status.SessionExpired:
                      MessageBox.Show(this, GobFlashUI.Properties.Resources.SESSION_EXPIRED,
                                          GobFlashUI.Properties.Resources.APPLICATION_NAME,
                                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                      RadioFailure();
                      break;

                  case Status.SessionFail:
                      MessageBox.Show(this, GobFlashUI.Properties.Resources.SESSION_FAIL,
                                          GobFlashUI.Properties.Resources.APPLICATION_NAME,
                                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                      RadioFailure();
                      break;
              }
          }
          catch (Exception)
          {
              MessageBox.Show(this, GobFlashUI.Properties.Resources.UNKNOWN_ERROR,
                                  GobFlashUI.Properties.Resources.APPLICATION_NAME,
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
              RadioFailure();
          }
      }

      /// <summary>
      /// Shared end of every run that finishes through RadioFailure or a disconnection pass: it
      /// beeps and re-enables both buttons.
      /// </summary>
      private void Done()
      {
         Utils.beepDone();
         btnRefresh.Enabled = true;
         btnOk.Enabled = true;
      }

      /// <summary>
      /// Navigates back first and then resets, so the next time this screen is shown it starts with
      /// the rows cleared.
      /// </summary>
      private void btnOk_Click( object sender, EventArgs e )
      {
         BackControl();
         RestoreDefault();
      }

      /// <summary>
      /// Clears the screen and reruns the test on the stored radio. If no radio was ever given,
      /// m_radio is null, so TestRadio shows the connection failure and marks all rows as errors.
      /// </summary>
      private void btnRefresh_Click( object sender, EventArgs e )
      {
         try
         {
            RestoreDefault();
            TestRadio( m_radio );
         }
         catch( Exception )
         {
         }
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // components owns the tooltip. It is disposed only when disposing is true, not from a
         // finalizer.
         if ( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary>
      /// Builds the layout. The six test rows sit 26 pixels apart, from y 133 to 263. Each status
      /// panel is placed at about x 260 beside its row, so showing or hiding a panel reads as that
      /// row's progress.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FeatureTestControl ) );
         this.controlTips = new System.Windows.Forms.ToolTip( this.components );
         this.pnlAccelStatus = new System.Windows.Forms.Panel();
         this.pictureBox4 = new System.Windows.Forms.PictureBox();
         this.lblAccelStatus = new System.Windows.Forms.Label();
         this.pnlSerialMemStatus = new System.Windows.Forms.Panel();
         this.pictureBox5 = new System.Windows.Forms.PictureBox();
         this.lblSerialMemStatus = new System.Windows.Forms.Label();
         this.pnlDisconnectStatus = new System.Windows.Forms.Panel();
         this.pictureBox6 = new System.Windows.Forms.PictureBox();
         this.lblDisconnectStatus = new System.Windows.Forms.Label();
         this.pnlFwStatus = new System.Windows.Forms.Panel();
         this.pictureBox3 = new System.Windows.Forms.PictureBox();
         this.lblFwStatus = new System.Windows.Forms.Label();
         this.pnlHwStatus = new System.Windows.Forms.Panel();
         this.pictureBox2 = new System.Windows.Forms.PictureBox();
         this.lblHwStatus = new System.Windows.Forms.Label();
         this.pnlConnectStatus = new System.Windows.Forms.Panel();
         this.lblConnectStatus = new System.Windows.Forms.Label();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this.pnlDetectingRadios = new System.Windows.Forms.Panel();
         this.lblDetectRadios = new System.Windows.Forms.Label();
         this.pbWait = new System.Windows.Forms.PictureBox();
         this.btnOk = new System.Windows.Forms.Button();
         this.lblFinalStatus = new System.Windows.Forms.Label();
         this.lblTestCompleted = new System.Windows.Forms.Label();
         this.pbDisconnectTest = new System.Windows.Forms.PictureBox();
         this.label9 = new System.Windows.Forms.Label();
         this.pbSerialMemTest = new System.Windows.Forms.PictureBox();
         this.label8 = new System.Windows.Forms.Label();
         this.label5 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.pbGobAccelTest = new System.Windows.Forms.PictureBox();
         this.label7 = new System.Windows.Forms.Label();
         this.pbGobFwTest = new System.Windows.Forms.PictureBox();
         this.lblFlashRadio = new System.Windows.Forms.Label();
         this.pbGobHwTest = new System.Windows.Forms.PictureBox();
         this.pbConnectionTest = new System.Windows.Forms.PictureBox();
         this.label2 = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.lbTestStatus = new System.Windows.Forms.Label();
         this.btnRefresh = new CustomButtom();
         this.pnlAccelStatus.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox4 ) ).BeginInit();
         this.pnlSerialMemStatus.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox5 ) ).BeginInit();
         this.pnlDisconnectStatus.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox6 ) ).BeginInit();
         this.pnlFwStatus.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox3 ) ).BeginInit();
         this.pnlHwStatus.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox2 ) ).BeginInit();
         this.pnlConnectStatus.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
         this.pnlDetectingRadios.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pbWait ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbDisconnectTest ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbSerialMemTest ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbGobAccelTest ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbGobFwTest ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbGobHwTest ) ).BeginInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbConnectionTest ) ).BeginInit();
         this.SuspendLayout();
         // 
         // controlTips
         // 
         this.controlTips.AutomaticDelay = 50;
         this.controlTips.AutoPopDelay = 5000;
         this.controlTips.InitialDelay = 50;
         this.controlTips.ReshowDelay = 10;
         // 
         // pnlAccelStatus
         // 
         this.pnlAccelStatus.Controls.Add( this.pictureBox4 );
         this.pnlAccelStatus.Controls.Add( this.lblAccelStatus );
         this.pnlAccelStatus.Location = new System.Drawing.Point( 260, 206 );
         this.pnlAccelStatus.Name = "pnlAccelStatus";
         this.pnlAccelStatus.Size = new System.Drawing.Size( 140, 24 );
         this.pnlAccelStatus.TabIndex = 65;
         // 
         // pictureBox4
         // 
         this.pictureBox4.Image = GobFlashUI.Properties.Resources.wait_bars;
         this.pictureBox4.Location = new System.Drawing.Point( 14, 7 );
         this.pictureBox4.Name = "pictureBox4";
         this.pictureBox4.Size = new System.Drawing.Size( 16, 11 );
         this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pictureBox4.TabIndex = 8;
         this.pictureBox4.TabStop = false;
         // 
         // lblAccelStatus
         // 
         this.lblAccelStatus.AutoSize = true;
         this.lblAccelStatus.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblAccelStatus.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblAccelStatus.Location = new System.Drawing.Point( 35, 5 );
         this.lblAccelStatus.Name = "lblAccelStatus";
         this.lblAccelStatus.Size = new System.Drawing.Size( 79, 15 );
         this.lblAccelStatus.TabIndex = 59;
         this.lblAccelStatus.Text = "in progress...";
         // 
         // pnlSerialMemStatus
         // 
         this.pnlSerialMemStatus.Controls.Add( this.pictureBox5 );
         this.pnlSerialMemStatus.Controls.Add( this.lblSerialMemStatus );
         this.pnlSerialMemStatus.Location = new System.Drawing.Point( 261, 232 );
         this.pnlSerialMemStatus.Name = "pnlSerialMemStatus";
         this.pnlSerialMemStatus.Size = new System.Drawing.Size( 140, 24 );
         this.pnlSerialMemStatus.TabIndex = 65;
         // 
         // pictureBox5
         // 
         this.pictureBox5.Image = GobFlashUI.Properties.Resources.wait_bars;
         this.pictureBox5.Location = new System.Drawing.Point( 14, 7 );
         this.pictureBox5.Name = "pictureBox5";
         this.pictureBox5.Size = new System.Drawing.Size( 16, 11 );
         this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pictureBox5.TabIndex = 8;
         this.pictureBox5.TabStop = false;
         // 
         // lblSerialMemStatus
         // 
         this.lblSerialMemStatus.AutoSize = true;
         this.lblSerialMemStatus.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblSerialMemStatus.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblSerialMemStatus.Location = new System.Drawing.Point( 35, 5 );
         this.lblSerialMemStatus.Name = "lblSerialMemStatus";
         this.lblSerialMemStatus.Size = new System.Drawing.Size( 79, 15 );
         this.lblSerialMemStatus.TabIndex = 60;
         this.lblSerialMemStatus.Text = "in progress...";
         // 
         // pnlDisconnectStatus
         // 
         this.pnlDisconnectStatus.Controls.Add( this.pictureBox6 );
         this.pnlDisconnectStatus.Controls.Add( this.lblDisconnectStatus );
         this.pnlDisconnectStatus.Location = new System.Drawing.Point( 261, 258 );
         this.pnlDisconnectStatus.Name = "pnlDisconnectStatus";
         this.pnlDisconnectStatus.Size = new System.Drawing.Size( 140, 24 );
         this.pnlDisconnectStatus.TabIndex = 65;
         // 
         // pictureBox6
         // 
         this.pictureBox6.Image = GobFlashUI.Properties.Resources.wait_bars;
         this.pictureBox6.Location = new System.Drawing.Point( 14, 7 );
         this.pictureBox6.Name = "pictureBox6";
         this.pictureBox6.Size = new System.Drawing.Size( 16, 11 );
         this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pictureBox6.TabIndex = 8;
         this.pictureBox6.TabStop = false;
         // 
         // lblDisconnectStatus
         // 
         this.lblDisconnectStatus.AutoSize = true;
         this.lblDisconnectStatus.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblDisconnectStatus.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblDisconnectStatus.Location = new System.Drawing.Point( 35, 5 );
         this.lblDisconnectStatus.Name = "lblDisconnectStatus";
         this.lblDisconnectStatus.Size = new System.Drawing.Size( 79, 15 );
         this.lblDisconnectStatus.TabIndex = 61;
         this.lblDisconnectStatus.Text = "in progress...";
         // 
         // pnlFwStatus
         // 
         this.pnlFwStatus.Controls.Add( this.pictureBox3 );
         this.pnlFwStatus.Controls.Add( this.lblFwStatus );
         this.pnlFwStatus.Location = new System.Drawing.Point( 260, 180 );
         this.pnlFwStatus.Name = "pnlFwStatus";
         this.pnlFwStatus.Size = new System.Drawing.Size( 140, 24 );
         this.pnlFwStatus.TabIndex = 65;
         // 
         // pictureBox3
         // 
         this.pictureBox3.Image = GobFlashUI.Properties.Resources.wait_bars;
         this.pictureBox3.Location = new System.Drawing.Point( 14, 7 );
         this.pictureBox3.Name = "pictureBox3";
         this.pictureBox3.Size = new System.Drawing.Size( 16, 11 );
         this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pictureBox3.TabIndex = 8;
         this.pictureBox3.TabStop = false;
         // 
         // lblFwStatus
         // 
         this.lblFwStatus.AutoSize = true;
         this.lblFwStatus.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblFwStatus.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblFwStatus.Location = new System.Drawing.Point( 35, 5 );
         this.lblFwStatus.Name = "lblFwStatus";
         this.lblFwStatus.Size = new System.Drawing.Size( 79, 15 );
         this.lblFwStatus.TabIndex = 58;
         this.lblFwStatus.Text = "in progress...";
         // 
         // pnlHwStatus
         // 
         this.pnlHwStatus.Controls.Add( this.pictureBox2 );
         this.pnlHwStatus.Controls.Add( this.lblHwStatus );
         this.pnlHwStatus.Location = new System.Drawing.Point( 260, 154 );
         this.pnlHwStatus.Name = "pnlHwStatus";
         this.pnlHwStatus.Size = new System.Drawing.Size( 140, 24 );
         this.pnlHwStatus.TabIndex = 64;
         // 
         // pictureBox2
         // 
         this.pictureBox2.Image = GobFlashUI.Properties.Resources.wait_bars;
         this.pictureBox2.Location = new System.Drawing.Point( 14, 7 );
         this.pictureBox2.Name = "pictureBox2";
         this.pictureBox2.Size = new System.Drawing.Size( 16, 11 );
         this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pictureBox2.TabIndex = 8;
         this.pictureBox2.TabStop = false;
         // 
         // lblHwStatus
         // 
         this.lblHwStatus.AutoSize = true;
         this.lblHwStatus.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblHwStatus.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblHwStatus.Location = new System.Drawing.Point( 35, 5 );
         this.lblHwStatus.Name = "lblHwStatus";
         this.lblHwStatus.Size = new System.Drawing.Size( 79, 15 );
         this.lblHwStatus.TabIndex = 57;
         this.lblHwStatus.Text = "in progress...";
         // 
         // pnlConnectStatus
         // 
         this.pnlConnectStatus.Controls.Add( this.lblConnectStatus );
         this.pnlConnectStatus.Controls.Add( this.pictureBox1 );
         this.pnlConnectStatus.Location = new System.Drawing.Point( 260, 128 );
         this.pnlConnectStatus.Name = "pnlConnectStatus";
         this.pnlConnectStatus.Size = new System.Drawing.Size( 140, 24 );
         this.pnlConnectStatus.TabIndex = 63;
         // 
         // lblConnectStatus
         // 
         this.lblConnectStatus.AutoSize = true;
         this.lblConnectStatus.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblConnectStatus.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblConnectStatus.Location = new System.Drawing.Point( 35, 5 );
         this.lblConnectStatus.Name = "lblConnectStatus";
         this.lblConnectStatus.Size = new System.Drawing.Size( 75, 15 );
         this.lblConnectStatus.TabIndex = 56;
         this.lblConnectStatus.Text = "in progess...";
         // 
         // pictureBox1
         // 
         this.pictureBox1.Image = GobFlashUI.Properties.Resources.wait_bars;
         this.pictureBox1.Location = new System.Drawing.Point( 14, 7 );
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.Size = new System.Drawing.Size( 16, 11 );
         this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pictureBox1.TabIndex = 8;
         this.pictureBox1.TabStop = false;
         // 
         // pnlDetectingRadios
         // 
         this.pnlDetectingRadios.Controls.Add( this.lblDetectRadios );
         this.pnlDetectingRadios.Controls.Add( this.pbWait );
         this.pnlDetectingRadios.Cursor = System.Windows.Forms.Cursors.Hand;
         this.pnlDetectingRadios.ForeColor = System.Drawing.Color.FromArgb( 51, 51, 51 );
         this.pnlDetectingRadios.Location = new System.Drawing.Point( 260, 37 );
         this.pnlDetectingRadios.Name = "pnlDetectingRadios";
         this.pnlDetectingRadios.Size = new System.Drawing.Size( 157, 34 );
         this.pnlDetectingRadios.TabIndex = 62;
         this.pnlDetectingRadios.Visible = false;
         // 
         // lblDetectRadios
         // 
         this.lblDetectRadios.AutoSize = true;
         this.lblDetectRadios.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblDetectRadios.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblDetectRadios.Location = new System.Drawing.Point( 34, 11 );
         this.lblDetectRadios.Name = "lblDetectRadios";
         this.lblDetectRadios.Size = new System.Drawing.Size( 111, 15 );
         this.lblDetectRadios.TabIndex = 0;
         this.lblDetectRadios.Text = "Detecting Radios...";
         // 
         // pbWait
         // 
         this.pbWait.Image = GobFlashUI.Properties.Resources.wait_bars;
         this.pbWait.Location = new System.Drawing.Point( 13, 12 );
         this.pbWait.Name = "pbWait";
         this.pbWait.Size = new System.Drawing.Size( 16, 11 );
         this.pbWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pbWait.TabIndex = 7;
         this.pbWait.TabStop = false;
         // 
         // btnOk
         // 
         this.btnOk.BackColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.btnOk.FlatAppearance.BorderSize = 0;
         this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnOk.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0 );
         this.btnOk.ForeColor = System.Drawing.Color.FromArgb( 242, 242, 242 );
         this.btnOk.Location = new System.Drawing.Point( 450, 281 );
         this.btnOk.Name = "btnOk";
         this.btnOk.Size = new System.Drawing.Size( 80, 38 );
         this.btnOk.TabIndex = 0;
         this.btnOk.Text = "OK";
         this.btnOk.UseVisualStyleBackColor = false;
         this.btnOk.Click += new System.EventHandler( this.btnOk_Click );
         // 
         // lblFinalStatus
         // 
         this.lblFinalStatus.AutoSize = true;
         this.lblFinalStatus.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblFinalStatus.ForeColor = System.Drawing.Color.Green;
         this.lblFinalStatus.Location = new System.Drawing.Point( 242, 322 );
         this.lblFinalStatus.Name = "lblFinalStatus";
         this.lblFinalStatus.Size = new System.Drawing.Size( 72, 15 );
         this.lblFinalStatus.TabIndex = 2;
         this.lblFinalStatus.Text = "Final Status";
         this.lblFinalStatus.Visible = false;
         // 
         // lblTestCompleted
         // 
         this.lblTestCompleted.AutoSize = true;
         this.lblTestCompleted.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblTestCompleted.ForeColor = System.Drawing.Color.FromArgb( 53, 107, 140 );
         this.lblTestCompleted.Location = new System.Drawing.Point( 213, 301 );
         this.lblTestCompleted.Name = "lblTestCompleted";
         this.lblTestCompleted.Size = new System.Drawing.Size( 131, 15 );
         this.lblTestCompleted.TabIndex = 11;
         this.lblTestCompleted.Text = "Tests were completed.";
         this.lblTestCompleted.Visible = false;
         // 
         // pbDisconnectTest
         // 
         this.pbDisconnectTest.Image = ( (System.Drawing.Image)( resources.GetObject( "pbDisconnectTest.Image" ) ) );
         this.pbDisconnectTest.Location = new System.Drawing.Point( 50, 263 );
         this.pbDisconnectTest.Name = "pbDisconnectTest";
         this.pbDisconnectTest.Size = new System.Drawing.Size( 17, 17 );
         this.pbDisconnectTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pbDisconnectTest.TabIndex = 55;
         this.pbDisconnectTest.TabStop = false;
         // 
         // label9
         // 
         this.label9.AutoSize = true;
         this.label9.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.label9.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.label9.Location = new System.Drawing.Point( 72, 263 );
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size( 170, 15 );
         this.label9.TabIndex = 10;
         this.label9.Text = "PC Disconnecting from Radio";
         // 
         // pbSerialMemTest
         // 
         this.pbSerialMemTest.Image = ( (System.Drawing.Image)( resources.GetObject( "pbSerialMemTest.Image" ) ) );
         this.pbSerialMemTest.Location = new System.Drawing.Point( 50, 237 );
         this.pbSerialMemTest.Name = "pbSerialMemTest";
         this.pbSerialMemTest.Size = new System.Drawing.Size( 17, 17 );
         this.pbSerialMemTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pbSerialMemTest.TabIndex = 53;
         this.pbSerialMemTest.TabStop = false;
         // 
         // label8
         // 
         this.label8.AutoSize = true;
         this.label8.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.label8.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.label8.Location = new System.Drawing.Point( 72, 237 );
         this.label8.Name = "label8";
         this.label8.Size = new System.Drawing.Size( 140, 15 );
         this.label8.TabIndex = 9;
         this.label8.Text = "GOB Serial Memory Test";
         // 
         // label5
         // 
         this.label5.AutoSize = true;
         this.label5.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.label5.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.label5.Location = new System.Drawing.Point( 72, 133 );
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size( 139, 15 );
         this.label5.TabIndex = 5;
         this.label5.Text = "PC Connecting to Radio";
         // 
         // label6
         // 
         this.label6.AutoSize = true;
         this.label6.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.label6.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.label6.Location = new System.Drawing.Point( 72, 159 );
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size( 144, 15 );
         this.label6.TabIndex = 6;
         this.label6.Text = "GOB Hardware Version #";
         // 
         // pbGobAccelTest
         // 
         this.pbGobAccelTest.Image = ( (System.Drawing.Image)( resources.GetObject( "pbGobAccelTest.Image" ) ) );
         this.pbGobAccelTest.Location = new System.Drawing.Point( 50, 211 );
         this.pbGobAccelTest.Name = "pbGobAccelTest";
         this.pbGobAccelTest.Size = new System.Drawing.Size( 17, 17 );
         this.pbGobAccelTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pbGobAccelTest.TabIndex = 51;
         this.pbGobAccelTest.TabStop = false;
         // 
         // label7
         // 
         this.label7.AutoSize = true;
         this.label7.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.label7.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.label7.Location = new System.Drawing.Point( 72, 185 );
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size( 142, 15 );
         this.label7.TabIndex = 7;
         this.label7.Text = "GOB Firmware Version #";
         // 
         // pbGobFwTest
         // 
         this.pbGobFwTest.Image = GobFlashUI.Properties.Resources.todo;
         this.pbGobFwTest.Location = new System.Drawing.Point( 50, 185 );
         this.pbGobFwTest.Name = "pbGobFwTest";
         this.pbGobFwTest.Size = new System.Drawing.Size( 17, 17 );
         this.pbGobFwTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pbGobFwTest.TabIndex = 50;
         this.pbGobFwTest.TabStop = false;
         // 
         // lblFlashRadio
         // 
         this.lblFlashRadio.AutoSize = true;
         this.lblFlashRadio.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.lblFlashRadio.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.lblFlashRadio.Location = new System.Drawing.Point( 72, 211 );
         this.lblFlashRadio.Name = "lblFlashRadio";
         this.lblFlashRadio.Size = new System.Drawing.Size( 165, 15 );
         this.lblFlashRadio.TabIndex = 8;
         this.lblFlashRadio.Text = "GOB Accelerometer Self-Test";
         // 
         // pbGobHwTest
         // 
         this.pbGobHwTest.Image = GobFlashUI.Properties.Resources.todo;
         this.pbGobHwTest.Location = new System.Drawing.Point( 50, 159 );
         this.pbGobHwTest.Name = "pbGobHwTest";
         this.pbGobHwTest.Size = new System.Drawing.Size( 17, 17 );
         this.pbGobHwTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pbGobHwTest.TabIndex = 49;
         this.pbGobHwTest.TabStop = false;
         // 
         // pbConnectionTest
         // 
         this.pbConnectionTest.Image = GobFlashUI.Properties.Resources.todo;
         this.pbConnectionTest.Location = new System.Drawing.Point( 50, 133 );
         this.pbConnectionTest.Name = "pbConnectionTest";
         this.pbConnectionTest.Size = new System.Drawing.Size( 17, 17 );
         this.pbConnectionTest.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
         this.pbConnectionTest.TabIndex = 48;
         this.pbConnectionTest.TabStop = false;
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.label2.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.label2.Location = new System.Drawing.Point( 50, 107 );
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size( 164, 15 );
         this.label2.TabIndex = 4;
         this.label2.Text = "tests, otherwise they can fail.";
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.label1.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.label1.Location = new System.Drawing.Point( 50, 90 );
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size( 445, 15 );
         this.label1.TabIndex = 3;
         this.label1.Text = "If the firmware follows MOTOTRBO ADK Specifications, it will pass these Feature";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // lbTestStatus
         // 
         this.lbTestStatus.AutoSize = true;
         this.lbTestStatus.Font = new System.Drawing.Font( "Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0 );
         this.lbTestStatus.ForeColor = System.Drawing.Color.FromArgb( 51, 51, 51 );
         this.lbTestStatus.Location = new System.Drawing.Point( 50, 45 );
         this.lbTestStatus.Name = "lbTestStatus";
         this.lbTestStatus.Size = new System.Drawing.Size( 100, 16 );
         this.lbTestStatus.TabIndex = 1;
         this.lbTestStatus.Text = "TEST STATUS";
         // 
         // btnRefresh
         // 
         this.btnRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
         this.btnRefresh.DisableImage = ( (System.Drawing.Image)( resources.GetObject( "btnRefresh.DisableImage" ) ) );
         this.btnRefresh.DownImage = ( (System.Drawing.Image)( resources.GetObject( "btnRefresh.DownImage" ) ) );
         this.btnRefresh.Location = new System.Drawing.Point( 152, 41 );
         this.btnRefresh.Name = "btnRefresh";
         this.btnRefresh.OverImage = ( (System.Drawing.Image)( resources.GetObject( "btnRefresh.OverImage" ) ) );
         this.btnRefresh.Size = new System.Drawing.Size( 23, 23 );
         this.btnRefresh.TabIndex = 66;
         this.btnRefresh.Text = "customButtom1";
         this.btnRefresh.UpImage = ( (System.Drawing.Image)( resources.GetObject( "btnRefresh.UpImage" ) ) );
         this.btnRefresh.Click += new System.EventHandler( this.btnRefresh_Click );
         // 
         // FeatureTestControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 14F );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add( this.btnRefresh );
         this.Controls.Add( this.pnlAccelStatus );
         this.Controls.Add( this.pnlSerialMemStatus );
         this.Controls.Add( this.pnlDisconnectStatus );
         this.Controls.Add( this.pnlFwStatus );
         this.Controls.Add( this.pnlHwStatus );
         this.Controls.Add( this.pnlConnectStatus );
         this.Controls.Add( this.pnlDetectingRadios );
         this.Controls.Add( this.btnOk );
         this.Controls.Add( this.lblFinalStatus );
         this.Controls.Add( this.lblTestCompleted );
         this.Controls.Add( this.pbDisconnectTest );
         this.Controls.Add( this.label9 );
         this.Controls.Add( this.pbSerialMemTest );
         this.Controls.Add( this.label8 );
         this.Controls.Add( this.label5 );
         this.Controls.Add( this.label6 );
         this.Controls.Add( this.pbGobAccelTest );
         this.Controls.Add( this.label7 );
         this.Controls.Add( this.pbGobFwTest );
         this.Controls.Add( this.lblFlashRadio );
         this.Controls.Add( this.pbGobHwTest );
         this.Controls.Add( this.pbConnectionTest );
         this.Controls.Add( this.label2 );
         this.Controls.Add( this.label1 );
         this.Controls.Add( this.lbTestStatus );
         this.Font = new System.Drawing.Font( "Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
         this.ForeColor = System.Drawing.Color.FromArgb( 91, 91, 91 );
         this.MaximumSize = new System.Drawing.Size( 600, 500 );
         this.MinimumSize = new System.Drawing.Size( 556, 382 );
         this.Name = "FeatureTestControl";
         this.Size = new System.Drawing.Size( 556, 382 );
         this.pnlAccelStatus.ResumeLayout( false );
         this.pnlAccelStatus.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox4 ) ).EndInit();
         this.pnlSerialMemStatus.ResumeLayout( false );
         this.pnlSerialMemStatus.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox5 ) ).EndInit();
         this.pnlDisconnectStatus.ResumeLayout( false );
         this.pnlDisconnectStatus.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox6 ) ).EndInit();
         this.pnlFwStatus.ResumeLayout( false );
         this.pnlFwStatus.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox3 ) ).EndInit();
         this.pnlHwStatus.ResumeLayout( false );
         this.pnlHwStatus.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox2 ) ).EndInit();
         this.pnlConnectStatus.ResumeLayout( false );
         this.pnlConnectStatus.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
         this.pnlDetectingRadios.ResumeLayout( false );
         this.pnlDetectingRadios.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.pbWait ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbDisconnectTest ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbSerialMemTest ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbGobAccelTest ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbGobFwTest ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbGobHwTest ) ).EndInit();
         ( (System.ComponentModel.ISupportInitialize)( this.pbConnectionTest ) ).EndInit();
         this.ResumeLayout( false );
         this.PerformLayout();
      }

      #endregion

      /// <summary>
      /// Holds disposable components such as controlTips, which is created with this container so
      /// that Dispose releases it.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label lbTestStatus;
      private System.Windows.Forms.Label lblFinalStatus;
      private System.Windows.Forms.Label lblTestCompleted;
      private System.Windows.Forms.PictureBox pbDisconnectTest;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.PictureBox pbSerialMemTest;
      private System.Windows.Forms.Label label8;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.PictureBox pbGobAccelTest;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.PictureBox pbGobFwTest;
      private System.Windows.Forms.Label lblFlashRadio;
      private System.Windows.Forms.PictureBox pbGobHwTest;
      private System.Windows.Forms.PictureBox pbConnectionTest;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Button btnOk;
      private System.Windows.Forms.Label lblDisconnectStatus;
      private System.Windows.Forms.Label lblSerialMemStatus;
      private System.Windows.Forms.Label lblAccelStatus;
      private System.Windows.Forms.Label lblFwStatus;
      private System.Windows.Forms.Label lblHwStatus;
      private System.Windows.Forms.Label lblConnectStatus;
      private System.Windows.Forms.Panel pnlDetectingRadios;
      private System.Windows.Forms.Label lblDetectRadios;
      private System.Windows.Forms.PictureBox pbWait;
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Panel pnlConnectStatus;
      private System.Windows.Forms.Panel pnlHwStatus;
      private System.Windows.Forms.PictureBox pictureBox2;
      private System.Windows.Forms.Panel pnlFwStatus;
      private System.Windows.Forms.PictureBox pictureBox3;
      private System.Windows.Forms.Panel pnlAccelStatus;
      private System.Windows.Forms.PictureBox pictureBox4;
      private System.Windows.Forms.Panel pnlSerialMemStatus;
      private System.Windows.Forms.PictureBox pictureBox5;
      private System.Windows.Forms.Panel pnlDisconnectStatus;
      private System.Windows.Forms.PictureBox pictureBox6;
      /// <summary>
      /// The refresh button uses separate images for its up, down, hover and disabled states. Its
      /// Enabled flag is switched by RestoreDefault, TestRadio and Done.
      /// </summary>
      private CustomButtom btnRefresh;
      private System.Windows.Forms.ToolTip controlTips;
	}
}
