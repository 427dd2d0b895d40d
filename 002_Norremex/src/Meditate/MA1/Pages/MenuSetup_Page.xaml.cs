/*
 * Code-behind for the home menu page. Its buttons do not navigate by themselves. Instead they
 * record the chosen page in Global.Config.Main_PageNo and Setup_PageNo. Loading the page marks the
 * home page as current in Global.Informations.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Meditate.MA1.Pages
{
    /// <summary>
    /// MenuSetup_Page.xaml 的互動邏輯
    /// </summary>
    public partial class MenuSetup_Page : System.Windows.Controls.Page
    {
        public MenuSetup_Page()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "Home MenuSetup_Page Loaded");
            Global.Informations.Page = GimbalPage.Home;
        }

        private void btnSetAPSM_Click(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Normal, "btnSetAPSM_Click Click ");
            // The offline tip only informs the user. The page numbers below are still set when
            // there is no connection.
            if (!Global.Config.OnConnected)
            {
                string title = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Home/OfflineTip/Title").InnerText;
                string text = Global.xmlDocument.Document.SelectSingleNode(@"/Lang/Home/OfflineTip/Content").InnerText;
                MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            Global.Config.Setup_PageNo = 0;
            Global.Config.Main_PageNo = 2;
        }

        private void btnMenuSetup_Click(object sender, RoutedEventArgs e)
        {
            // -1 marks a sender that is none of the five setup buttons, and such clicks are
            // ignored. For example, btnMenuSetup3 gives Setup_PageNo 3 and Main_PageNo 1.
            int whichWindow = -1;
            if (sender == btnMenuSetup0) { whichWindow = 0; }
            else if (sender == btnMenuSetup1) { whichWindow = 1; }
            else if (sender == btnMenuSetup2) { whichWindow = 2; }
            else if (sender == btnMenuSetup3) { whichWindow = 3; }
            else if (sender == btnMenuSetup4) { whichWindow = 4; }
            if (whichWindow == -1) { return; }

            Global.Config.Setup_PageNo = whichWindow;
            Global.Config.Main_PageNo = 1;
        }
    }
}
