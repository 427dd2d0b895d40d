/*
 * Code-behind for a setup page that edits receiver and fail-safe OSD parameters and can apply a
 * fixed channel mapping. The constructor fills the list and combo boxes through Global helpers. It
 * also binds panel visibility and enablement to shared state in Global.Informations and
 * Global.Config. Each handler returns early unless Global.commProcess exists and
 * Global.Config.OnConnected is true. It then sends changes through commProcess and reports results
 * with localized text from Global.xmlDocument. Controls that raise the selection handlers must be
 * named exactly after an OSDParam member, because that name is parsed into the parameter key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Meditate.MA1.Struct;

namespace Norremex.Meditate.MA1.Pages
{
    /// <summary>
    /// Setup_Page1.xaml 的互動邏輯
    /// </summary>
    public partial class Setup_Page1 : System.Windows.Controls.Page
    {
        public Setup_Page1()
        {
            InitializeComponent();
            Global.setOSDParamListBox(this.ReceiverType);
            Global.setOSDParamListBox(this.FailSafeMode);
            Global.setOSDParamComboBox(this.Receiver);

            Binding binding = new Binding("UIValue");
            binding.Source = Global.Informations.GetParamDataProperty(OSDParam.ReceiverType);
            binding.Mode = BindingMode.OneWay;
            // The satellite binding panel's visibility follows the ReceiverType parameter's
            // UIValue through this converter. It is re-evaluated whenever that Property raises
            // PropertyChanged for UIValue.
            binding.Converter = new Norremex.Converters.ComparedConverter(2, Visibility.Visible, Visibility.Hidden, 3);
            this.SatelliteBindingPanel.SetBinding(UIElement.VisibilityProperty, binding);

            // When locked, LockPanel is enabled only while OnConnected is true. When unlocked,
            // this constructor leaves its IsEnabled untouched.
            if (Global.Config.Locked)
            {
                Global.setBinding(this.LockPanel, IsEnabledProperty, Global.Config, "OnConnected", System.Windows.Data.BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page1 Loaded");
            Global.Informations.Page = 1;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox tmp = (ListBox)sender;
            // Enum.Parse throws ArgumentException if the control's name is not an OSDParam member.
            OSDParam key = (OSDParam)Enum.Parse(typeof(OSDParam), tmp.Name);
            if (Global.commProcess == null || !Global.Config.OnConnected)
            {
                return;
            }
            // The update is sent only when the selection already equals the stored UIValue; a
            // mismatch returns without sending. The unboxing cast needs SelectedValue to be a
            // boxed double, so a null or another type throws.
            if ((double)tmp.SelectedValue != Global.Informations.GetParamDataProperty(key).UIValue)
            {
                return;
            }
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + tmp.Name + " : " + tmp.SelectedValue);
            // Sends the parameter named by key through the communication layer.
            Global.commProcess.UpdateParamData(key);
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox tmp = (ComboBox)sender;
            OSDParam key = (OSDParam)Enum.Parse(typeof(OSDParam), tmp.Name);
            if (Global.commProcess == null || !Global.Config.OnConnected)
            {
                return;
            }
            // Same rules as the list box handler: a matching name, a double SelectedValue, and
            // equality with the stored UIValue.
            if ((double)tmp.SelectedValue != Global.Informations.GetParamDataProperty(key).UIValue)
            {
                return;
            }
            Log.ToConsole(LogMsgType.Outgoing, "ComboBox_SelectionChanged " + tmp.Name + " : " + tmp.SelectedValue);
            Global.commProcess.UpdateParamData(key);
        }

        private void btnBinding_Click(object sender, RoutedEventArgs e)
        {
            if (Global.commProcess == null || !Global.Config.OnConnected)
            {
                return;
            }
            bool? r = Global.commProcess.sendBinding();
            // sendBinding returns a nullable bool. Null and false both count as failure and show
            // nothing; only true shows the reset tip.
            if (r == null || r == false)
            {
                return;
            }
            string title = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Binding/ResetTip/Title").InnerText;
            string text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Binding/ResetTip/Content").InnerText;
            MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void ListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            Norremex.Controls.ListBoxItem tmp = (Norremex.Controls.ListBoxItem)sender;
            if (Global.commProcess == null || !Global.Config.OnConnected)
            {
                return;
            }
            // Reselecting the item that matches the current FailSafeMode value does nothing. Only
            // a change asks for confirmation.
            if (Global.Informations.GetParamDataProperty(OSDParam.FailSafeMode).UIValue == tmp.Value)
            {
                return;
            }

            string title = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Fail_Safe_Mode/CustomStandbyTip/Title").InnerText;
            string text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Fail_Safe_Mode/CustomStandbyTip/Content").InnerText;
            MessageBoxResult comfirm = MessageBox.Show(text, title, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
            if (comfirm == MessageBoxResult.Cancel)
            {
                return;
            }
            // Anything but true, including null, goes to the failure branch.
            bool? r = Global.commProcess.sendCustomFailSafe();
            if (r == true)
            {
                title = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Fail_Safe_Mode/CustomComplete/Title").InnerText;
                text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Fail_Safe_Mode/CustomComplete/Content").InnerText;
                MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                title = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Fail_Safe_Mode/CustomFailed/Title").InnerText;
                text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/Fail_Safe_Mode/CustomFailed/Content").InnerText;
                MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Hand);
                // On failure the item is deselected and the routed event is marked handled. This
                // keeps later handlers that skip handled events from reacting to the selection.
                tmp.IsSelected = false;
                e.Handled = true;
            }
        }

        private void btnJETIChMapping_Click(object sender, RoutedEventArgs e)
        {
            if (Global.commProcess == null || !Global.Config.OnConnected)
            {
                return;
            }
            string text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/JETIChMapping/Confirm/Message").InnerText;
            // The confirmation dialog has an empty title.
            MessageBoxResult comfirm = MessageBox.Show(text, "", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
            if (comfirm == MessageBoxResult.Cancel)
            {
                return;
            }

            //Pan   CH1  	Rev -1
            //Tilt  CH2		Rev -1
            //Roll  CH3		Rev -1
            //Zom   CH4		Rev -1
            //Focus	CH5		Rev -1
            //Mode	CH6		Rev -1
            //Shut	CH7		Rev -1
            //Stat	CH8		Rev -1
            Global.Informations.SetParamDataUIValue(GimbalParam.PanChannel, 1);
            Global.Informations.SetParamDataUIValue(GimbalParam.TiltChannel, 2);
            Global.Informations.SetParamDataUIValue(GimbalParam.RollChannel, 3);
            Global.Informations.SetParamDataUIValue(GimbalParam.ZoomChannel, 4);
            Global.Informations.SetParamDataUIValue(GimbalParam.FocusChannel, 5);
            Global.Informations.SetParamDataUIValue(GimbalParam.ModeChannel, 6);
            Global.Informations.SetParamDataUIValue(GimbalParam.ShutterChannel, 7);
            Global.Informations.SetParamDataUIValue(GimbalParam.StatusChannel, 8);
            Global.Informations.SetParamDataUIValue(GimbalParam.PanDir, -1);
            Global.Informations.SetParamDataUIValue(GimbalParam.TiltDir, -1);
            Global.Informations.SetParamDataUIValue(GimbalParam.RollDir, -1);
            Global.Informations.SetParamDataUIValue(GimbalParam.ZoomDir, -1);
            Global.Informations.SetParamDataUIValue(GimbalParam.FocusDir, -1);
            Global.Informations.SetParamDataUIValue(GimbalParam.ModeDir, -1);
            Global.Informations.SetParamDataUIValue(GimbalParam.ShutterDir, -1);
            Global.Informations.SetParamDataUIValue(GimbalParam.StatusDir, -1);

            // Both calls always run because &= does not short-circuit, so the read-back still
            // happens after a failed upload. The result is true only when both calls return true.
            // The write-all comes before the ask-all, so the read-back follows the new mapping.
            bool r = true;
            r &= Global.commProcess.UpdateAllGimbalParamData();
            r &= Global.commProcess.AskAllGimbalParamData();
            if (r)
            {
                text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/JETIChMapping/Finish/Message").InnerText;
                string buttonContent = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/JETIChMapping/Finish/Button").InnerText;
                // Both outcomes use Additional_Page.ShowMessage with an empty title. Only the
                // localized message and button text differ.
                Additional_Page.ShowMessage(text, "", buttonContent);
            }
            else
            {
                text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/JETIChMapping/Failed/Message").InnerText;
                string buttonContent = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Setup_1/JETIChMapping/Failed/Button").InnerText;
                Additional_Page.ShowMessage(text, "", buttonContent);
            }
        }
    }
}
