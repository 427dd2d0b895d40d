/*
 * Marks the home page as the current page in the shared Informations state whenever it loads,
 * after logging the load to the console.
 */
using System.Windows;
using System.Windows.Controls;
using Norremex.Meditate.MA1.Struct;
using Norremex.Meditate.MA1;
using System.Windows.Threading;

namespace Norremex.Meditate.MA1.Pages
{
    public partial class MenuHome_Page : Page
    {
        public MenuHome_Page()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Log.ToConsole(LogMsgType.Incoming, "MenuHome_Page Loaded");

            Global.Informations.Page = GimbalPage.Home;
        }
    }
}
