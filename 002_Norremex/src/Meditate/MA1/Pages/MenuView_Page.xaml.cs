/*
 * Wires each named control of the menu page to a device parameter through shared Global helpers,
 * then binds some controls' visibility to other values. The constructor does all setup once; the
 * Loaded handler only logs and resets the shared current page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex;
using Norremex.Controls;

namespace Norremex.Meditate.MA1.Pages {
    /// <summary>
    /// Interaction logic for MenuView_Page.xaml
    /// </summary>
    public partial class MenuView_Page : Page {
        public MenuView_Page() {
            // Must run first: it creates the named XAML controls, which are null until then and
            // are used by every line below.
            InitializeComponent();

            // ReceiverType and FailSafeMode use the OSD-specific combo box helper, unlike the
            // follow-speed and control-type boxes below, which use the general one.
            Global.setOSDParamComboBox(ReceiverType);
            Global.setOSDParamComboBox(FailSafeMode);

            Global.setParamNumericBox(PanGainPercent);
            Global.setParamNumericBox(TiltGainPercent);
            Global.setParamNumericBox(RollGainPercent);

            Global.setParamNumericBox(PanMotorAngleOffset);
            Global.setParamNumericBox(TiltMotorAngleOffset);
            Global.setParamNumericBox(RollMotorAngleOffset);

            Global.setParamComboBox(PanFollowSpeed);
            Global.setParamComboBox(TiltFollowSpeed);

            Global.setParamComboBox(PanControlType);
            Global.setParamComboBox(TiltControlType);
            Global.setParamComboBox(RollControlType);

            Global.setParamNumericBox(PanMaxControlSpeed);
            Global.setParamNumericBox(TiltMaxControlSpeed);
            Global.setParamNumericBox(RollMaxControlSpeed);

            Global.setParamNumericBox(TiltEndPointUp);
            Global.setParamNumericBox(TiltEndPointDown);

            // OSD
            Global.setBinding(OSD, TextBlock.VisibilityProperty, Global.Informations.GetParamDataProperty(Struct.OSDParam.OSDEnable), "UIValue", BindingMode.OneWay, new Converters.EqualConverter(0));
            // VideoType, MonitorType and Unit pass 1 to EqualConverter while the OSD element above
            // passes 0, so the two groups are keyed to opposite values of the same OSDEnable
            // UIValue.
            Global.setOSDParamComboBox(VideoType);
            Global.setBinding(VideoType, UIElement.VisibilityProperty, Global.Informations.GetParamDataProperty(Struct.OSDParam.OSDEnable), "UIValue", BindingMode.OneWay, new Converters.EqualConverter(1));
            Global.setOSDParamComboBox(MonitorType);
            Global.setBinding(MonitorType, UIElement.VisibilityProperty, Global.Informations.GetParamDataProperty(Struct.OSDParam.OSDEnable), "UIValue", BindingMode.OneWay, new Converters.EqualConverter(1));
            Global.setOSDParamComboBox(Unit);
            Global.setBinding(Unit, UIElement.VisibilityProperty, Global.Informations.GetParamDataProperty(Struct.OSDParam.OSDEnable), "UIValue", BindingMode.OneWay, new Converters.EqualConverter(1));

            // Each max-speed box reads only its own axis's control-type box, so changing
            // PanControlType affects PanMaxControlSpeed alone.
            Global.setBinding(PanMaxControlSpeed, NumericBox.VisibilityProperty, PanControlType, "SelectedValue", BindingMode.OneWay, new Norremex.Converters.EqualConverter(0));
            Global.setBinding(TiltMaxControlSpeed, NumericBox.VisibilityProperty, TiltControlType, "SelectedValue", BindingMode.OneWay, new Norremex.Converters.EqualConverter(0));
            Global.setBinding(RollMaxControlSpeed, NumericBox.VisibilityProperty, RollControlType, "SelectedValue", BindingMode.OneWay, new Norremex.Converters.EqualConverter(0));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e) {
            Log.ToConsole(LogMsgType.Incoming, "MenuView_Page Loaded");
            // Loaded fires each time the page enters the visual tree, so Page is reset to Home
            // on every return here.
            Global.Informations.Page = GimbalPage.Home;
        }
    }
}
