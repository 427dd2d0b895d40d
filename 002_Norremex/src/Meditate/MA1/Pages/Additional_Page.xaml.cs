/*
 * The constructor stores the last built page in a static field. ShowMessage fills in that page's
 * texts and makes the frame visible through Global.Config, and the close button collapses it
 * again. A page must have been built before ShowMessage is called.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Meditate.MA1.Pages
{
    /// <summary>
    /// The message overlay shown in MainWindow's frmAdditional.
    /// </summary>
    public partial class Additional_Page : Page
    {
        static Additional_Page instance;

        public Additional_Page()
        {
            InitializeComponent();
            instance = this;
        }

        public static void ShowMessage(string message, string title, string buttonText)
        {
            instance.txtMessage.Text = message;
            instance.txtTitle.Text = title;
            instance.btnClose.Content = buttonText;
            Global.Config.AdditionalFrameVisibility = Visibility.Visible;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Global.Config.AdditionalFrameVisibility = Visibility.Collapsed;
        }
    }
}
