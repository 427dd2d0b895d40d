/*
 * Sets up the fourth setup page, which covers pan, tilt and roll control type, maximum control
 * speed and tilt end points. The constructor uses Global helpers to configure each list box and
 * slider. It then ties each max-speed slider's enabled state to its control-type list box, and,
 * when the config is locked, ties both lock panels to the connection state. The two change
 * handlers turn the sender's Name into a GimbalParam and ask Global.commProcess to push that
 * parameter, but only while connected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Meditate.MA1.Struct;
using Norremex.Converters;


namespace Norremex.Meditate.MA1.Pages
{
    public partial class Setup_Page4 : Page
    {
        public Setup_Page4()
        {
            InitializeComponent();

            Global.setParamListBox(PanControlType);
            Global.setParamListBox(TiltControlType);
            Global.setParamListBox(RollControlType);

            Global.setParamSlider(PanMaxControlSpeed);
            Global.setParamSlider(TiltMaxControlSpeed);
            Global.setParamSlider(RollMaxControlSpeed);

            // Each max-speed slider's IsEnabled follows the SelectedValue of the list box for the
            // same axis, passed one way through an EqualConverter built with 1.
            PanMaxControlSpeed.SetBinding(IsEnabledProperty, new Binding("SelectedValue")
            {
                ElementName = "PanControlType",
                Mode = BindingMode.OneWay,
                Converter = new EqualConverter(1, false, true)
            });
            TiltMaxControlSpeed.SetBinding(IsEnabledProperty, new Binding("SelectedValue")
            {
                ElementName = "TiltControlType",
                Mode = BindingMode.OneWay,
                Converter = new EqualConverter(1, false, true)
            });
            RollMaxControlSpeed.SetBinding(IsEnabledProperty, new Binding("SelectedValue")
            {
                ElementName = "RollControlType",
                Mode = BindingMode.OneWay,
                Converter = new EqualConverter(1, false, true)
            });

            Global.setParamSlider(TiltEndPointUp);
            Global.setParamSlider(TiltEndPointDown);

            // Only a locked config makes the lock panels follow OnConnected; otherwise their
            // enabled state is left as the XAML sets it.
            if (Global.Config.Locked == true)
            {
                Global.setBinding(LockPanel1, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
                Global.setBinding(LockPanel2, IsEnabledProperty, Global.Config, "OnConnected", BindingMode.OneWay);
            }
        }

        /// <summary>
        /// [Event] Page_Loaded
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Setup_Page4 Loaded");

            Global.Informations.Page = GimbalPage.Setup_4;
        }

        /// <summary>
        /// [Event] SelectionChanged
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listbox = (ListBox)sender;
            // The control's Name must exactly match a GimbalParam member, or Enum.Parse throws
            // ArgumentException.
            var param = (GimbalParam)Enum.Parse(typeof(GimbalParam), listbox.Name);

            if (Global.commProcess == null || Global.Config.OnConnected == false)
            {
                return;
            }
            // SelectedValue must be a boxed double for this cast. The update is sent only when it
            // equals the parameter's current UIValue; any other value makes the handler exit.
            if ((double)listbox.SelectedValue != Global.Informations.GetParamDataProperty(param).UIValue)
            {
                return;
            }
            Log.ToConsole(LogMsgType.Outgoing, "ListBox_SelectionChanged " + listbox.Name + " : " + listbox.SelectedValue);

            Global.commProcess.UpdateParamData(param);
        }

        /// <summary>
        /// [Event] UserValueChanged
        /// </summary>
        private void Slider_UserValueChanged(object sender, RoutedEventArgs e)
        {
            var slider = (Slider)sender;
            var param = (GimbalParam)Enum.Parse(typeof(GimbalParam), slider.Name);

            // Unlike the list box handler, this logs before the connection check, so changes are
            // logged even while disconnected.
            Log.ToConsole(LogMsgType.Outgoing, "Slider_UserValueChanged " + slider.Name + " : " + slider.Value);

            if (Global.commProcess == null || Global.Config.OnConnected == false)
            {
                return;
            }
            Global.commProcess.UpdateParamData(param);
        }
    }
}
