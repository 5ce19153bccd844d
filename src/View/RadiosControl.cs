/*
 * Lists the radios found through XcmpController and makes sure the selected one is in
 * GOBMotorolaApp (bootloader) state before it is reported as ready. DetectRadios starts a worker
 * that runs DetectRadioInterfaces, under a timeout, and then RadiosDetected, which fills lvRadios
 * on the UI thread. Selecting an item runs CheckGobBootLoader, which polls the radio and, when it
 * is not in bootloader state, falls back to ForceBootModeRadio, which forces the switch, polls
 * again and may retry. The shared flag m_radioaccesing allows only one of these jobs at a time,
 * and clearing it cancels pending polls and reports. Workers update the UI through Invoke and
 * raise the control's events from their own threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using Mototrbo.Xcmp;
using Mototrbo.Xcmp.Messages;
using GobFlashUI.Properties;
using GOBFlashUI.Controller;

namespace GobFlashUI.View
{
    public partial class RadiosControl : UserControl
    {
        /// <summary>
        /// Pause in milliseconds after each poll in UpdateRadioSelected, so 3 polls take at least
        /// 15 s of sleeping and 2 polls at least 10 s.
        /// </summary>
        private int m_time_ms_sleep = 5000;
        /// <summary>
        /// Longest wait in milliseconds for radio detection, so 50000 means DetectRadios gives up
        /// after 50 s.
        /// </summary>
        private int m_time_ms_thread = 50000;
        /// <summary>
        /// One-shot setting that DetectRadios copies into m_refreshing and then sets back to true.
        /// </summary>
        private bool m_set_refreshing = true;

        /// <summary>
        /// Raw Win32 SendMessage, used only to send the list view the icon-spacing message that
        /// WinForms has no property for.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Pairs a detected radio with a flag that is stored as the Tag of its list item.
        /// </summary>
        public class RadioInfoExtend
        {
            public RadioInfoExtend(Mototrbo.RadioInfo radioinfo)
            {
                radio = radioinfo;
                // Starting true means the first selection of a radio that is already in
                // GOBMotorolaApp skips the check, and later selections of it run the check.
                nocheck = true;

            }

            public Mototrbo.RadioInfo radio { get; set; }
            public bool nocheck { get; set; }
        }

        /// <summary>
        /// Polls made after each forced boot attempt.
        /// </summary>
        private const int m_retry_limit = 3;
        /// <summary>
        /// Polls made when checking a radio that was already reported in bootloader state.
        /// </summary>
        private const int m_retry_limit_check = 2;
        /// <summary>
        /// Extra force attempts made while the radio still reports GOBThirdPartyApp.
        /// </summary>
        private const int m_retry_limit_force = 2;

        public delegate void SelectionDelegate(bool itemIsSelected = true);
        public delegate void DefaultDelegate();
        public delegate void RadiosListUpdateDelegate();
        /// <summary>
        /// Parameters are whether the bootloader panel shows, the message for it, and whether its
        /// wait indicator shows.
        /// </summary>
        public delegate void CheckBootloaderPanelVisible(bool visible, string msg, bool bwaitvisible);

        /// <summary>
        /// Raised on the UI thread by selection changes, and with true from worker threads once a
        /// radio is confirmed in bootloader state.
        /// </summary>
        public event SelectionDelegate OnSelectionChanged;
        public event DefaultDelegate OnRadiosUpdated;

        public event DefaultDelegate OnDetectRadios;
        /// <summary>
        /// Raised from both the UI thread and the check and force workers, so handlers that touch
        /// controls must marshal.
        /// </summary>
        public event CheckBootloaderPanelVisible OnCheckBootloaderPanelVisible;

        private RadioInfoExtend m_selectedRadio;
        /// <summary>
        /// Null when no list item is selected.
        /// </summary>
        public Mototrbo.RadioInfo SelectedRadio
        {
            get
            {
                if (m_selectedRadio != null)
                    return m_selectedRadio.radio;
                else return null;
            }
        }

        /// <summary>
        /// Only the inner detection thread and the latest check or force worker are kept, so these
        /// two are what CloseAllThreads aborts.
        /// </summary>
        private Thread m_detectingRadiosThread;
        private Thread m_threadSwitchAddress;

        /// <summary>
        /// Counts force retries for one selection, reset by DetectRadios and after each final
        /// result.
        /// </summary>
        private int m_retry_force;
        /// <summary>
        /// True while detection or a check or force worker runs. The entry methods refuse new work
        /// while it is set, and clearing it stops polling and skips result reports.
        /// </summary>
        private bool m_radioaccesing;
        /// <summary>
        /// Set at the start of each detection, and cleared with a completion beep by FillList, a
        /// deselection or CheckGobBootLoader.
        /// </summary>
        private bool m_refreshing;

        public RadiosControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because reading lvRadios.Handle needs the control to
            // exist. 85 by 85 is the icon spacing in pixels.
            ListViewItem_SetSpacing(lvRadios, 85, 85);
        }

        /// <summary>
        /// Each item's Tag is the RadioInfoExtend made in FillList. This cast depends on that.
        /// </summary>
        private void lvRadios_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView listview = (ListView)sender;
            bool itemSelected = false;

            if (listview.SelectedIndices.Count > 0)
            {
                m_selectedRadio = (RadioInfoExtend)(listview.Items[listview.SelectedIndices[0]].Tag);

                itemSelected = true;

                // Only a radio with nocheck still set that already reports GOBMotorolaApp is
                // accepted without a check. Every other selection goes through CheckGobBootLoader.
                if (m_selectedRadio.nocheck==true && m_selectedRadio.radio.GOBActiveApp == StartVectorAddress.GOBMotorolaApp)
                {
                    m_selectedRadio.nocheck = false;
                }
                else
                {
                        CheckGobBootLoader();
                }
            }
            else
            {
                m_selectedRadio = null;

                // Deselecting cancels a running check or force by aborting its thread and clearing
                // the flag.
                if (this.m_radioaccesing == true)
                {
                    CloseAllThreads();
                }

                // A pending refresh ends here with the completion beep.
                if (this.m_refreshing == true)
                {
                    this.m_refreshing = false;
                    Utils.beepDone();
                }
            }

            // Raised on every selection change, so listeners also learn when the selection becomes
            // empty.
            if (OnSelectionChanged != null)
                OnSelectionChanged(itemSelected);
        }

        /// <summary>
        /// Packs two 16-bit values into one lParam: MakeLong(85, 85) is 85 | (85 &lt;&lt; 16) =
        /// 0x00550055.
        /// </summary>
        private int MakeLong(short lowPart, short highPart)
        {
            return (int)(((ushort)lowPart) | (uint)(highPart << 16));
        }

        private void ListViewItem_SetSpacing(ListView listview, short leftPadding, short topPadding)
        {
            const int LVM_FIRST = 0x1000;
            const int LVM_SETICONSPACING = LVM_FIRST + 53;
            // LVM_SETICONSPACING is 0x1000 + 53. Its lParam carries the horizontal spacing in the
            // low word and the vertical spacing in the high word.
            SendMessage(listview.Handle, LVM_SETICONSPACING, IntPtr.Zero, (IntPtr)MakeLong(leftPadding, topPadding));
        }

        /// <summary>
        /// Runs on the detection worker, so every control change below is marshalled to the UI
        /// thread.
        /// </summary>
        private void RadiosDetected(ICollection<Mototrbo.RadioInfo> radios)
        {
            try
            {
                SetWaitPanelVisible(false);
                // Clearing the flag before the list fills lets the first selection start a check.
                m_radioaccesing = false;

                // A null collection, which means the detection timed out, is treated the same as
                // an empty one.
                if ((radios != null) && (radios.Count > 0))
                {
                    if (lvRadios.InvokeRequired)
                        lvRadios.Invoke((Action)(() => { FillList(radios); }));
                    else
                        FillList(radios);
                }
                else
                {
                    SetNoRadiosDetectedVisible(true);
                    Utils.beepDone();
                }

                // Raised on the detection worker thread, not on the UI thread.
                if (OnRadiosUpdated != null)
                {
                    OnRadiosUpdated();
                }
            }
            catch (Exception) { SetNoRadiosDetectedVisible(true); SetWaitPanelVisible(false); }
        }

        /// <summary>
        /// Runs the controller call on a separate thread so the wait can be bounded by miliseconds.
        /// The caller is already a worker, so this blocks only that worker.
        /// </summary>
        private ICollection<Mototrbo.RadioInfo> DetectRadioInterfaces(int miliseconds)
        {
            bool detectionDone = false;
            ICollection<Mototrbo.RadioInfo> radios = null;

            SetNoRadiosDetectedVisible(false);

            // detectionDone is set after radios, so a true value means the result has been stored.
            m_detectingRadiosThread = new Thread(() =>
            {
                radios = XcmpController.Instance.GetRadiosInfo();
                detectionDone = true;
            });
            m_detectingRadiosThread.Start();

            // On timeout the inner thread keeps running, and the method returns null.
            m_detectingRadiosThread.Join(miliseconds);
            if (detectionDone == false)
                return null; //thread timer expired

            return radios;
        }

        /// <summary>
        /// Replaces the Tag of the selected item whose tooltip, which holds the serial number,
        /// matches the selected radio. Invoke blocks the calling worker until the UI thread has
        /// done this.
        /// </summary>
        private void UpdateRadioListView(RadioInfoExtend radio)
        {
            try
            {
                if (lvRadios.InvokeRequired)
                    lvRadios.Invoke((Action)(() => { UpdateRadioListView(radio); }));
                else
                {
                    foreach (ListViewItem item in lvRadios.Items)
                    {
                        if ((item.ToolTipText.Equals(m_selectedRadio.radio.SerialNumber)) && (item.Selected == true))
                        {
                            item.Tag = radio;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Polls the selected radio up to limit times, sleeping m_time_ms_sleep after each try. It
        /// returns true as soon as the radio is in the bootloader and false at once on GOBThirdPartyApp. It
        /// also returns false when the limit runs out or m_radioaccesing is cleared. An exception
        /// counts as a used try.
        /// </summary>
        private bool UpdateRadioSelected(int limit)
        {
            for (int i = 0; (i < limit) && (m_radioaccesing); i++)
            {
                try
                {
                    Mototrbo.RadioInfo radio = m_selectedRadio.radio;
                    XcmpController.Instance.GetCurrentRadioInfo(radio);

                    // A reply with an empty serial number does not refresh the list item, but its
                    // GOBActiveApp is still checked below.
                    if ((!string.IsNullOrEmpty(radio.SerialNumber)) && (radio.SerialNumber.Equals(m_selectedRadio.radio.SerialNumber)))
                    {
                        m_selectedRadio.radio = radio;
                        UpdateRadioListView(m_selectedRadio);
                    }

                    if (radio.GOBActiveApp == StartVectorAddress.GOBMotorolaApp)
                    {
                        return true;
                    }

                    if (radio.GOBActiveApp == StartVectorAddress.GOBThirdPartyApp)
                    {
                        return false;
                    }
                }
                catch (Exception) { }

                Thread.Sleep(m_time_ms_sleep);
            }

            return false;
        }

        /// <summary>
        /// Shows or hides the "no radios" label from any thread. Exceptions, such as those from a
        /// control that is already disposed, are ignored.
        /// </summary>
        private void SetNoRadiosDetectedVisible(bool visible)
        {
            try
            {
                if (InvokeRequired)
                    Invoke((Action)(() => { this.SetNoRadiosDetectedVisible(visible); }));
                else
                {
                    lblNoRadiosDetected.Visible = visible;
                }
            }
            catch (Exception) { }
        }

        private void SetWaitPanelVisible(bool visible = true)
        {
            try
            {
                if (pnlDetectingRadios.InvokeRequired)
                    pnlDetectingRadios.Invoke((Action)(() => { this.SetWaitPanelVisible(visible); }));
                else
                {
                    pnlDetectingRadios.Visible = visible;
                    // The wait cursor follows the wait panel, so the two always show or hide
                    // together.
                    this.UseWaitCursor = visible;
                }
            }
            catch (Exception) { }
            
        }

        /// <summary>
        /// Callback passed to ForceBootMode. Only SessionExpired and SessionFail show a message,
        /// and other statuses are ignored.
        /// </summary>
        private void UpdateStatus(GOBFlashUI.Controller.Status status)
        {
            try
            {
                if (InvokeRequired)
                {
                    // Invoke waits for the modal message box to close, so the force worker stays
                    // blocked until the user dismisses it.
                    Invoke(new Action(() => UpdateStatus(status)));
                    return;
                }
                else {
                    switch (status)
                    {
                        case GOBFlashUI.Controller.Status.SessionExpired:
                            MessageBox.Show(this, Resources.SESSION_EXPIRED, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            break;
                        case GOBFlashUI.Controller.Status.SessionFail:
                            MessageBox.Show(this, Resources.SESSION_FAIL, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            break;
                    }
                }
            }
            catch (Exception) { }

            
        }

        /// <summary>
        /// Starts one force attempt and, when its retries are needed, the next attempt too. Its
        /// guards mirror CheckGobBootLoader, so it does nothing while another job runs, when
        /// nothing is selected, or when the radio is already in GOBMotorolaApp.
        /// </summary>
        private void ForceBootModeRadio()
        {
            if (InvokeRequired)
            {
                // BeginInvoke does not wait. The workers call this method only after they have
                // cleared m_radioaccesing, so the queued call is not refused.
                BeginInvoke((Action)(() => { ForceBootModeRadio(); }));
                return;
            }

            if (this.m_radioaccesing == false)
            {
                if (m_selectedRadio != null)
                {
                    if (m_selectedRadio.radio.GOBActiveApp != StartVectorAddress.GOBMotorolaApp)
                    {
                        m_radioaccesing = true;

                        if (OnCheckBootloaderPanelVisible != null)
                            OnCheckBootloaderPanelVisible(true, Resources.PROCESS_STATUS_FORCE_BOOTLOADER, true);

                        try
                        {
                            m_threadSwitchAddress = new Thread(() =>
                            {
                                bool bwaitRadioUpdate = false;
                                bool bforceAgain = false;
                                try
                                {
                                    // Any exception from forcing or polling leaves
                                    // bwaitRadioUpdate false, so it counts like a failed attempt.
                                    XcmpController.Instance.ForceBootMode(GobFunction.FUNC_FORCE_BOOT, m_selectedRadio.radio, UpdateStatus);
                                    bwaitRadioUpdate = UpdateRadioSelected(m_retry_limit);
                                }
                                catch (Exception) { }

                                // The panel is hidden before the outcome is judged, and the
                                // failure message below shows it again with the wait indicator
                                // off.
                                if (OnCheckBootloaderPanelVisible != null)
                                    OnCheckBootloaderPanelVisible(false, "", false);

                                // When CloseAllThreads or a deselection cleared the flag, the
                                // result is dropped without a retry or a message.
                                if (this.m_radioaccesing == true)
                                {
                                    // Force is retried only while the radio still reports
                                    // GOBThirdPartyApp, up to m_retry_limit_force extra times. With a
                                    // limit of 2, that is three force attempts in all.
                                    if ((!bwaitRadioUpdate) && (m_selectedRadio.radio.GOBActiveApp == StartVectorAddress.GOBThirdPartyApp)
                                        && (this.m_retry_force <m_retry_limit_force))
                                    {
                                        this.m_retry_force++;
                                        bforceAgain = true;
                                    }
                                    else
                                    {
                                        // Example: three attempts that all end in GOBThirdPartyApp
                                        // take m_retry_force from 0 to 1 to 2, and the third one
                                        // lands here and shows THIRD_PARTY_APP_FAILURE.
                                        this.m_retry_force = 0;

                                        if (m_selectedRadio.radio.GOBActiveApp != StartVectorAddress.GOBMotorolaApp)
                                        {
                                            if (OnCheckBootloaderPanelVisible != null)
                                            {
                                                // A radio still in GOBThirdPartyApp after the retries gets
                                                // the third-party app message. Any other
                                                // non-bootloader state gets the connection failure
                                                // message.
                                                OnCheckBootloaderPanelVisible(true,
                                                    m_selectedRadio.radio.GOBActiveApp != StartVectorAddress.GOBThirdPartyApp ? Resources.CONNECTION_FAILURE : Resources.THIRD_PARTY_APP_FAILURE, false);

                                                Utils.beepDone();
                                            }
                                        }
                                        else
                                        {
                                            // Success is reported the same way as in
                                            // CheckGobBootLoader, by raising
                                            // OnSelectionChanged(true) and then beeping.
                                            if (OnSelectionChanged != null)
                                                OnSelectionChanged(true);

                                            Utils.beepDone();
                                        }
                                    }
                                }

                                // The flag is cleared last, after reporting, so no selection can
                                // start new work while results are still being shown. A retry
                                // starts only then.
                                m_radioaccesing = false;
                                if (bforceAgain)
                                    this.ForceBootModeRadio();
                            });
                            m_threadSwitchAddress.Start();
                        }
                        catch (ThreadAbortException)
                        {

                            if (OnCheckBootloaderPanelVisible != null)
                                OnCheckBootloaderPanelVisible(false, "", false);
                            m_radioaccesing = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. Radios without a serial number are skipped, because the serial
        /// number is what UpdateRadioListView matches on.
        /// </summary>
        private void FillList(ICollection<Mototrbo.RadioInfo> radios)
        {

            foreach (Mototrbo.RadioInfo radio in radios)
            {
                if (!string.IsNullOrEmpty(radio.SerialNumber))
                {
                    ListViewItem item = new ListViewItem();

                    item.ForeColor = Color.Black;
                    item.ImageIndex = 0;
                    item.Tag = new RadioInfoExtend(radio);
                    // The list sorts items ascending by this text, compared as strings, so ID 10
                    // comes before ID 9.
                    item.Text = radio.ID.ToString();
                    item.ToolTipText = radio.SerialNumber;
                    lvRadios.Items.Add(item);
                }
            }

            // Filling the list ends the refresh with the completion beep.
            this.m_refreshing = false;
            Utils.beepDone();
        }

        /// <summary>
        /// Hides both panels and clears the flag before aborting, so a worker that is still running
        /// skips its result report.
        /// </summary>
        public void CloseAllThreads()
        {
            SetWaitPanelVisible(false);

            if (OnCheckBootloaderPanelVisible != null)
                OnCheckBootloaderPanelVisible(false, "", false);

            m_radioaccesing = false;

            if (m_detectingRadiosThread != null)
            {
                m_detectingRadiosThread.Abort();
                m_detectingRadiosThread = null;
            }

            if (m_threadSwitchAddress != null)
            {
                m_threadSwitchAddress.Abort();
                m_threadSwitchAddress = null;
            }
        }

        /// <summary>
        /// Entry point after a selection. A radio that is not in GOBMotorolaApp goes straight to
        /// forcing, and one that is gets re-polled to confirm its state.
        /// </summary>
        public void CheckGobBootLoader()
        {
            if (this.m_radioaccesing == false)
            {
                if (m_selectedRadio != null)
                {
                    if (m_selectedRadio.radio.GOBActiveApp != StartVectorAddress.GOBMotorolaApp)
                    {
                        this.ForceBootModeRadio();
                        return;
                    }
                    else
                    {
                        // During a refresh, the check is skipped and only the completion beep
                        // sounds.
                        if (this.m_refreshing == true)
                        {
                            this.m_refreshing = false;
                            Utils.beepDone();
                            return;
                        }

                        m_radioaccesing = true;

                        if (OnCheckBootloaderPanelVisible != null)
                            OnCheckBootloaderPanelVisible(true, Resources.PROCESS_STATUS_CHECKING_BOOTLOADER, true);

                        try
                        {
                            m_threadSwitchAddress = new Thread(() =>
                        {
                            bool bwaitRadioUpdate = false;
                            bool bforce = false;
                            // Makes up to 2 polls here, 5 s apart, compared with 3 polls after a
                            // force.
                            bwaitRadioUpdate = UpdateRadioSelected(m_retry_limit_check);

                            if (OnCheckBootloaderPanelVisible != null)
                                OnCheckBootloaderPanelVisible(false, "", false);

                            if (m_radioaccesing == true)
                            {

                                // A failed poll or a changed state falls back to forcing, which
                                // starts once the flag below is cleared.
                                if (!bwaitRadioUpdate || (m_selectedRadio.radio.GOBActiveApp != StartVectorAddress.GOBMotorolaApp))
                                {
                                    bforce = true;
                                }
                                else
                                {
                                    // The beep sounds only when a listener is attached.
                                    if (OnSelectionChanged != null)
                                    {
                                        OnSelectionChanged(true);

                                        Utils.beepDone();
                                    }
                                }
                            }

                            m_radioaccesing = false;
                            if (bforce)
                                ForceBootModeRadio();
                        });
                            m_threadSwitchAddress.Start();
                        }
                        catch (ThreadAbortException)
                        {

                            if (OnCheckBootloaderPanelVisible != null)
                                OnCheckBootloaderPanelVisible(false, "", false);
                            m_radioaccesing = false;
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Resets selection, list, retry count and refresh state, then detects on a worker so the
        /// UI stays responsive for up to m_time_ms_thread.
        /// </summary>
        public void DetectRadios()
        {
            try
            {
                if(m_radioaccesing == true)
                {
                    CloseAllThreads();
                }

                // The selection is cleared before the items are removed.
                m_selectedRadio = null;
                lvRadios.Items.Clear();
                m_retry_force = 0;
                // Copies the one-shot setting into m_refreshing, then restores it to true for the
                // next call.
                m_refreshing = m_set_refreshing;
                m_set_refreshing = true;

                // Setting the flag blocks checks and forces until RadiosDetected clears it.
                m_radioaccesing = true;

                SetWaitPanelVisible();
                if (OnCheckBootloaderPanelVisible != null)
                {
                    OnCheckBootloaderPanelVisible(false, "", false);
                }


                  Thread threadDetectRadios = new Thread(() =>
                {
                    try
                    {
                        // RadiosDetected gets null when DetectRadioInterfaces times out, and shows
                        // the "no radios" label.
                        RadiosDetected(DetectRadioInterfaces(m_time_ms_thread));
                    }
                    catch (ThreadAbortException ) { }

                });

                threadDetectRadios.Start();
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.UNKNOWN_ERROR, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Utils.beepDone();
            }
        }
    }
}
