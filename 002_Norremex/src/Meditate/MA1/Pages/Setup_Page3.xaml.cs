/*
 * Setup page 3 code-behind that turns edits to the gimbal gain, motor angle offset, follow speed
 * and motor power controls into device commands. Each handler works out which parameter changed by
 * parsing the sender's control name as a GimbalParam member. It returns early when
 * Global.commProcess is null or Global.Config.OnConnected is false. Otherwise it calls
 * UpdateParamData, SendPowerOn/SendPowerOff or SendAutoTune. The list-box and combo-box handlers
 * send only when the selected value equals the UIValue already held in Global.Informations for
 * that parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Controls;

using Norremex.Meditate.MA1.Struct;
using Norremex.Meditate.MA1;
using Norremex.Communication;

using ListBox = System.Windows.Controls.ListBox;
using Slider = System.Windows.Controls.Slider;


namespace Norremex.Meditate.MA1.Pages
{
    public partial class Setup_Page3 : Page
    {
        /// <summary>
        /// Wires each named control to its Global helper by kind. The names passed here must stay
        /// equal to GimbalParam member names, because the handlers below use those names to find
        /// the parameter.
        /// </summary>
        public Setup_Page3()
        {
            InitializeComponent();
            Global.setParamSlider(this.PanGainPercent);
            Global.setParamSlider(this.TiltGainPercent);
            Global.setParamSlider(this.RollGainPercent);
            Global.setParamSlider(this.PanMotorAngleOffset);
            Global.setParamSlider(this.TiltMotorAngleOffset);
            Global.setParamSlider(this.RollMotorAngleOffset);
            Global.setRadioListBox(this.IsMotorPowerOn);
            Global.setParamComboBox(this.PanFollowSpeed);
            Global.setParamComboBox(this.TiltFollowSpeed);

            // On a locked configuration the three lock panels follow Config.OnConnected one way,
            // so their controls are enabled only while a device is connected.
            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel1, Grid.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
                Global.setBinding(LockPanel2, Grid.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
                Global.setBinding(LockPanel3, Grid.IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page3 Loaded");
            // Records this page as the current one in the shared Informations object whenever the
            // page is loaded.
            Global.Informations.Page = 3;
        }

        /// <summary>
        /// 共用的改變ParamData事件
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            // Runs before the connection check, so a control whose Name is not a GimbalParam
            // member throws ArgumentException even when offline.
            GimbalParam param = (GimbalParam)Enum.Parse(typeof(GimbalParam), lb.Name);
            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;

            //使用者改變，不傳送
            if ((double)lb.SelectedValue != Global.Informations.GetParamDataProperty(param).UIValue)
                return;

            // Only reached when the selected value equals the stored UIValue; any other selection
            // returns above without sending. The (double) cast above unboxes, so SelectedValue
            // must hold a boxed double or an InvalidCastException is thrown.
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + lb.Name + " : " + lb.SelectedValue);
            Global.commProcess.UpdateParamData(param);
        }

        /// <summary>
        /// 共用的改變ParamData事件
        /// </summary>
        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            Slider sd = (Slider)sender;
            GimbalParam param = (GimbalParam)Enum.Parse(typeof(GimbalParam), sd.Name);

            //不管如何發送
            Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + sd.Name + " : " + sd.Value);

            // The log line above is written even when disconnected; only the send is gated on the
            // connection.
            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;

            Global.commProcess.UpdateParamData(param);
        }

        /// <summary>
        /// 馬達開關改變事件
        /// </summary>
        private void ListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            Norremex.Controls.ListBoxItem rlb = (Norremex.Controls.ListBoxItem)sender;

            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;

            // No command is sent when the selected item's value already matches the stored
            // IsMotorPowerOn UI value, so reselecting the current state stays silent.
            if (Global.Informations.GetRadioProperty(Radio.IsMotorPowerOn).UIValue == rlb.Value)
                return;

            // Value 1 sends power on; every other value, including 0, sends power off.
            if (rlb.Value == 1)
                Global.commProcess.SendPowerOn();
            else
                Global.commProcess.SendPowerOff();
        }

        /// <summary>
        /// 共用的ComBobox改變事件
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.Controls.ComboBox cb = (System.Windows.Controls.ComboBox)sender;
            // Same name-to-GimbalParam mapping and stored-UIValue match rule as
            // ListBox_SelectionChanged, applied to the follow speed combo boxes.
            GimbalParam param = (GimbalParam)Enum.Parse(typeof(GimbalParam), cb.Name);
            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;

            //使用者改變，不傳送
            if ((double)cb.SelectedValue != Global.Informations.GetParamDataProperty(param).UIValue)
                return;

            Log.ToConsole(LogMsgType.Outgoing, "ComboBox_SelectionChanged " + cb.Name + " : " + cb.SelectedValue);
            Global.commProcess.UpdateParamData(param);
        }

        /// <summary>
        /// AutoTuneButton
        /// </summary>
        private void AutoTuneButton_Click(object sender, RoutedEventArgs e)
        {
            if (Global.commProcess == null || !Global.Config.OnConnected)
                return;

            // The prompt text comes from the loaded language XML; if that node is absent,
            // SelectSingleNode returns null and reading InnerText throws.
            string msg = Global.xmlDocument.Document.SelectSingleNode("/Lang/Setup_3/Gain/AutoTune/Confirm/Message").InnerText;
            MessageBoxResult result = MessageBox.Show(msg, "", MessageBoxButton.OKCancel, MessageBoxImage.Information);
            // Closing the dialog without choosing also returns Cancel, so auto-tune starts only on
            // an explicit OK.
            if (result == MessageBoxResult.Cancel)
                return;

            // Starts the device's auto-tune calibration; this page sends no stop command.
            Global.commProcess.SendAutoTune(Calibrate.Start);
        }
    }
}
