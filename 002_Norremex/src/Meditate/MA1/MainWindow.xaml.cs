/*
 * Hosts the main window: it shows pages in frames through bindings to shared Global objects, finds
 * and connects to a serial device, and polls it while connected. A 1-second timer starts a
 * background search thread. That thread opens the first matching port, sets Global.commProcess and
 * raises ConnState. The next timer tick then checks the device's boot state and firmware version
 * on the UI thread. When verification succeeds, a 120 ms timer polls the radio values and shows
 * finish or failure messages for AutoTune and the gyro and magnetometer calibrations. Connection
 * loss and device removal both go through loseConnected, which stops polling, clears the
 * information and restarts the search.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;


using System.Threading;

using Norremex.Communication;
using Norremex.Languages;
using Norremex.Converters;
using Norremex.Meditate.MA1.Pages;
using Norremex.Meditate.MA1.Struct;

using System.Management;

namespace Norremex.Meditate.MA1
{
    public partial class MainWindow : Window
    {
        #region Global Variable
        //Communication
        Communicator comm;

        //Thread
        private DispatcherTimer SearchDeviceTimer;
        /// <summary>
        /// Polls the device every 120 ms. It is started only after InformationVerify succeeds and
        /// is stopped in loseConnected.
        /// </summary>
        private DispatcherTimer CommunicatorTimer;

        /// <summary>
        /// The ThreadStart is kept because a Thread cannot be started twice, so each search attempt
        /// builds a new Thread from it.
        /// </summary>
        private ThreadStart SearchDeviceThreadStart;
        private Thread SearchDeviceThread;

        //ContentPage
        Page[] content_page;
        #endregion

        /// <summary>
        /// Set true by the search thread once a port is open, and read and reset by the search
        /// timer tick on the UI thread.
        /// </summary>
        private Boolean ConnState = false;
        #region initial
        public MainWindow()
        {
            #region 初始化語言
            Global.CulturesHelper = new CulturesHelper();
            // FindResource throws if no resource has this key, so the language provider must be
            // declared where this window can resolve it.
            Global.xmlDocument = (XmlDataProvider)this.FindResource("xmlLanguageProvider");
            #endregion

            InitializeComponent();

            Log.LogState = false;
            // Removes the default back-navigation keys, such as Backspace, so the frames cannot be
            // navigated back by keyboard.
            NavigationCommands.BrowseBack.InputGestures.Clear();

            content_page = new Page[]{
                /*0*/ new Menu_Page(), 
                /*1*/ new Setup_Page(),
            };

            RadioProperty rp;

            rp = Global.Informations.GetRadioProperty(Radio.ErrorCode);
            Global.setBinding(ErrorCode, ComboBox.SelectedValueProperty, rp, "UIValue", BindingMode.OneWay);
            // The converter is given 0, Collapsed and Visible, so the error list's visibility
            // follows whether the error code equals zero.
            Global.setBinding(ErrorCode, ComboBox.VisibilityProperty, rp, "UIValue", BindingMode.OneWay, new EqualConverter(0, Visibility.Collapsed,Visibility.Visible));

            Global.setBinding(status, FrameworkElement.ToolTipProperty, Global.Informations, "FwVersion", BindingMode.OneWay, new ToVersionConverter("V", 3));

            Global.setBinding(frmMain, Frame.ContentProperty, Global.Config, "Main_PageNo", BindingMode.OneWay, new SwitchConverter(content_page));

            //Additional
            Global.setBinding(frmAdditional, Frame.VisibilityProperty, Global.Config, "AdditionalFrameVisibility", BindingMode.OneWay);
            // Unlike the main frame, the additional frame keeps one fixed page and only its
            // visibility is bound.
            frmAdditional.Content = new Additional_Page();

            SearchDeviceTimer = new DispatcherTimer();
            SearchDeviceTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            SearchDeviceTimer.Tick += new EventHandler(SearchDeviceTimer_Tick);

            SearchDeviceThreadStart = new ThreadStart(comPortExist);
            // This first thread is never started; it exists only so the first IsAlive check reads
            // false and a fresh thread gets created.
            SearchDeviceThread = new Thread(SearchDeviceThreadStart);

            CommunicatorTimer = new DispatcherTimer();
            CommunicatorTimer.Interval = new TimeSpan(0, 0, 0, 0, 120);
            CommunicatorTimer.Tick += new EventHandler(CommunicatorTimer_Tick);

            RadioProperty rp2;

            //AutoTune display------
            rp2 = Global.Informations.GetRadioProperty(Radio.InAutoTune);
            // Each floating box is open while its radio value is 1. Values 3 and 4 are handled as
            // finish and failure in CommunicatorTimer_Tick.
            Global.setBinding(fbInAutoTune, Norremex.Controls.FloatingBox.IsOpenProperty, rp2, "UIValue", BindingMode.OneWay, new EqualConverter(1, true, false));
            //---------

            //GyroCalibration display------
            rp2 = Global.Informations.GetRadioProperty(Radio.InGyroCalibration);
            Global.setBinding(fbInGyroCalibration, Norremex.Controls.FloatingBox.IsOpenProperty, rp2, "UIValue", BindingMode.OneWay, new EqualConverter(1, true, false));
            //---------

            //MagCalibration display------
            rp2 = Global.Informations.GetRadioProperty(Radio.InMagCalibration);
            Global.setBinding(fbInMagCalibration, Norremex.Controls.FloatingBox.IsOpenProperty, rp2, "UIValue", BindingMode.OneWay, new EqualConverter(1, true, false));
            //---------
        }
        #endregion

        #region MainWindow Event
        private void WindowTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void btnMaximize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = this.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        #endregion
        #region 連線
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "************* 開始運行 ************* at Window_ContentRendered");
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "************* 開始運行 ************* at Window_Loaded");

            // Calling loseConnected at load starts the first search. If OnConnected is still false
            // at that point, its error log line is written.
            loseConnected();
        }
        public void SearchDeviceTimer_Tick(object sender, EventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "搜尋計時器觸發");
            if (ConnState)
            {
                Log.ToConsole(LogMsgType.Incoming, "搜尋到裝置並連接成功");

                // Verification runs here on the UI thread. On failure the port is closed and the
                // timer keeps running, so the next tick starts a new search.
                if (InformationVerify())
                    SearchDeviceTimer.Stop();
                else
                {
                    ConnState = false;
                    if (comm != null)
                        comm.Close();
                }

            }
            else
            {
                Log.ToConsole(LogMsgType.Incoming, "準備判斷上一個搜尋是否結束");
                // Skips this tick while the previous search thread is still running, so only one
                // search thread exists at a time.
                if (SearchDeviceThread.IsAlive || SearchDeviceThread.ThreadState.Equals(System.Threading.ThreadState.Running))
                {
                    Log.ToConsole(LogMsgType.Incoming, "上一個時間點的搜尋持續中");
                }
                else
                {
                    Log.ToConsole(LogMsgType.Incoming, "上一個搜尋是否結束, 開始新的搜尋");
                    SearchDeviceThread = new Thread(SearchDeviceThreadStart);
                    SearchDeviceThread.Start();
                }
            }
        }
        public void CommunicatorTimer_Tick(object sender, EventArgs e)
        {
            // Refreshes the radio values first, so the checks below read this tick's state.
            Global.commProcess.AskRadios();

            ///MessageBox Display -- START
            //AutoTune
            short tempRadioValue;

            tempRadioValue = Global.Informations.GetRadioValue(Radio.InAutoTune);

            // A value of 3 means the run finished and 4 means it failed. On finish the gimbal
            // parameters are fetched again to pick up the tuned results.
            if (tempRadioValue == 3)
            {
                //取得AutoTune結果
                Global.commProcess.AskAllGimbalParamData();

                // SelectSingleNode returns null for a missing path, so every XPath here must exist
                // in the loaded language file or InnerText throws.
                string Message = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_3/Gain/AutoTune/Finish/Message").InnerText;
                string BtnMessage = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_3/Gain/AutoTune/Finish/Button").InnerText;
                Additional_Page.ShowMessage(Message, "", BtnMessage);
            }
            else if (tempRadioValue == 4)
            {
                string Message = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_3/Gain/AutoTune/Failed/Message").InnerText;
                string BtnMessage = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_3/Gain/AutoTune/Failed/Button").InnerText;
                Additional_Page.ShowMessage(Message, "", BtnMessage);
            }

            //GyroCalibration
            tempRadioValue = Global.Informations.GetRadioValue(Radio.InGyroCalibration);

            if (tempRadioValue == 3)
            {
                string Message = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/GyroCalibration/Manual/Finish/Message").InnerText;
                string BtnMessage = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/GyroCalibration/Manual/Finish/Button").InnerText;
                Additional_Page.ShowMessage(Message, "", BtnMessage);
            }
            else if (tempRadioValue == 4)
            {
                string Message = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/GyroCalibration/Manual/Failed/Message").InnerText;
                string BtnMessage = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/GyroCalibration/Manual/Failed/Button").InnerText;
                Additional_Page.ShowMessage(Message, "", BtnMessage);
            }

            //MagCalibration
            tempRadioValue = Global.Informations.GetRadioValue(Radio.InMagCalibration);

            if (tempRadioValue == 3)
            {
                string Message = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/MagCalibration/Manual/Finish/Message").InnerText;
                string BtnMessage = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/MagCalibration/Manual/Finish/Button").InnerText;
                Additional_Page.ShowMessage(Message, "", BtnMessage);
            }
            else if (tempRadioValue == 4)
            {
                string Message = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/MagCalibration/Manual/Failed/Message").InnerText;
                string BtnMessage = Global.xmlDocument.Document.SelectSingleNode("/Lang/More/MagCalibration/Manual/Failed/Button").InnerText;
                Additional_Page.ShowMessage(Message, "", BtnMessage);
            }
            ///MessageBox Display -- END
        }
        private void SearchStart()
        {
            // Returns early if a search is already running, so a second call neither restarts the
            // timer nor resets ConnState.
            if (SearchDeviceTimer.IsEnabled)
                return;

            ConnState = false;
            SearchDeviceTimer.Start();
        }
        public void loseConnected()
        {
            ConnState = false;

            Log.ToConsole(LogMsgType.Normal, "loseConnected");

            if (Global.Config.OnConnected)
            {
                Global.Config.OnConnected = false;
            }
            else
            {
                Log.ToConsole(LogMsgType.Error, "EEEEEEEEEEEOOOOOO");
            }

            // Polling stops before the port is closed, so no tick sends requests over a closed
            // port.
            CommunicatorTimer.Stop();
            if (comm != null)
                comm.Close();

            Global.Informations.Clear();

            // Every connection loss ends by searching again, which makes reconnection automatic.
            SearchProcess();
        }
        public void SearchProcess()
        {
            Log.ToConsole(LogMsgType.Incoming, "SearchProcess pass");
            SearchStart();
        }
        public Boolean InformationVerify()
        {
            BootState bootState = Global.commProcess.AskBootState();

            switch (bootState)
            {
                case BootState.BootLoader:
                    // This returns false whether the reset request succeeds or fails. The port is
                    // then closed and searching resumes, so the device is found again once it
                    // restarts in application mode, or the reset is asked for again.
                    if (Global.commProcess.SendReset(BootState.Application) != false)
                        return false;
                    else
                        return false;
                case BootState.Application:
                    // checkFWVersion returns null when the version query fails. Comparing with
                    // true treats both null and a mismatch as failure.
                    if (checkFWVersion() != true)
                        return false;
                    else
                        if (Global.commProcess.AskAllGimbalParamData() &&
                            Global.commProcess.AskRadios() &&
                            Global.commProcess.AskAllOSDParamData())
                        {
                            Global.commProcess.AskSerialNumber();

                            // OnConnected is set and polling starts only after every required
                            // query has succeeded.
                            Global.Config.OnConnected = true;
                            CommunicatorTimer.Start();

                            return true;
                        }
                        else
                            return false;
                default:
                    return false;
            }
        }
        public Boolean? checkFWVersion()
        {
            //Device ComFirmwareVersion   
            if (!Global.commProcess.AskVersion())
                return null;

            // Only the first two version parts must match. For example, software {1,2,0} and
            // firmware {1,2,5} pass, while {1,3,…} fails.
            if (Global.Informations.SwVersion[0] == Global.Informations.FwVersion[0] &&
                Global.Informations.SwVersion[1] == Global.Informations.FwVersion[1])

                return true;
            else
            {
                Log.ToConsole(LogMsgType.Warning, "版本不符");
                return false;
            }
        }
        /// <summary>
        /// Runs on the background search thread, not on the UI thread.
        /// </summary>
        public void comPortExist()
        {
            Log.ToConsole(LogMsgType.Normal, "搜尋執行緒啟動");

            // When several devices match the USB ID, only the first one in the returned array is
            // used.
            SerialDevice[] devices = Communicator.findSerialDevices(Global.Informations.UsbID);
            if (devices.Length == 0)
            {
                ConnState = false;
                Log.ToConsole(LogMsgType.Warning, "沒有搜尋到裝置");
                return;
            }
            // loseConnected and DeviceRemove are handed to the Communicator, so a connection loss
            // or device removal it reports leads back into loseConnected.
            comm = new Communicator(devices[0].PortName, loseConnected, DeviceRemove);

            //device 為 UsbCom typeof SerialDevice
            if (!comm.Open())
            {
                Log.ToConsole(LogMsgType.Error, "有裝置卻無法開啟 COM Port");
                // ConnState stays false here, so the next timer tick starts another search.
                return;
            }

            // commProcess is assigned before ConnState becomes true, so by the time the timer tick
            // sees true the process object is ready.
            Global.commProcess = new CommunicationProcess(comm);
            ConnState = true;


        }
        /// <summary>
        /// Receives a System.Management event-arrival notification and treats it as a disconnect.
        /// </summary>
        public void DeviceRemove(object sender, EventArrivedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Warning, "偵測到拔除裝置...");

            loseConnected();
        }
        #endregion
    }
}
