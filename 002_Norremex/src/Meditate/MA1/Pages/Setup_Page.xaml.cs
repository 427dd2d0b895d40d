using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Norremex.Converters;

namespace Norremex.Meditate.MA1.Pages
{
    /// <summary>
    /// Shows setup section Config.Setup_PageNo (Setup_Page1 to Setup_Page5).
    /// </summary>
    public partial class Setup_Page : Page
    {
        public Setup_Page()
        {
            InitializeComponent();

            // The array order must match Setup_PageNo, which SwitchConverter uses as an index.
            Page[] setup_page = new Page[] {
                /*0*/ new Setup_Page1(),
                /*1*/ new Setup_Page2(),
                /*2*/ new Setup_Page3(),
                /*3*/ new Setup_Page4(),
                /*4*/ new Setup_Page5(),
            };
            Global.setBinding(frmSetup, Frame.ContentProperty, Global.Config, "Setup_PageNo", BindingMode.OneWay, new SwitchConverter(setup_page));
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            Global.Config.Main_PageNo = 0;
        }
    }
}
