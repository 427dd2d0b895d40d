/*
 * Runs an on-screen-display settings page whose list boxes and sliders are each mapped to an
 * OSDParam by their control name. The constructor registers the controls with Global and enables
 * the OSD panel from the OSDEnable selection. User changes are sent through
 * Global.commProcess.UpdateParamData, but only while a connection is open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Meditate.MA1.Struct;
using Norremex.Converters;
using Norremex.Controls;
using ListBox = System.Windows.Controls.ListBox;
using Slider = System.Windows.Controls.Slider;

namespace Norremex.Meditate.MA1.Pages
{    
    public partial class Setup_Page5 : Page
    {
        public Setup_Page5()
        {
            InitializeComponent();

            Global.setOSDParamListBox(OSDEnable);
            Global.setOSDParamListBox(VideoType);
            Global.setOSDParamListBox(MonitorType);
            Global.setOSDParamListBox(Unit);
            Global.setOSDParamSlider(VerticalOffset);
            Global.setOSDParamSlider(HorizontalOffset);
            
            // OSDPanel follows OSDEnable's selected value one way, through EqualConverter with 1,
            // true and false, so the panel's enabled state tracks that selection.
            OSDPanel.SetBinding(IsEnabledProperty, new Binding("SelectedValue")
            {   
                ElementName = "OSDEnable",
                Mode = BindingMode.OneWay,
                Converter = new EqualConverter(1, true, false)
            });

            // Locked is read only once, here, so changing it after the page is built does not add
            // or remove this binding.
            if (Global.Config.Locked)
            {
                Global.setBinding(LockPanel1, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page5 Loaded");
            Global.Informations.Page = GimbalPage.Setup_5;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            ListBox listBox = (ListBox)sender;
            // The control's Name must match an OSDParam member exactly, or Enum.Parse throws.
            OSDParam param = (OSDParam)Enum.Parse(typeof(OSDParam), listBox.Name);
            
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            // SelectedValue must hold a boxed double or the cast throws; the update is sent only
            // when it equals the UIValue stored for this parameter.
            if ((double)listBox.SelectedValue != Global.Informations.GetParamDataProperty(param).UIValue) return;

            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listBox.Name + " : " + listBox.SelectedValue);
            Global.commProcess.UpdateParamData(param);


        }

        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            Slider slider = (Slider)sender;
            OSDParam param = (OSDParam)Enum.Parse(typeof(OSDParam), slider.Name);

            // Unlike the list box handler, this logs before the connection check, so moves are
            // logged even while disconnected.
            Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + slider.Name + " : " + slider.Value);
            if (Global.commProcess == null || !Global.Config.OnConnected) return;
            Global.commProcess.UpdateParamData(param);
        }

    }
}
