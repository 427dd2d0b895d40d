using System.Windows.Controls;

namespace Norremex.Meditate.MA1.Pages
{
    /// <summary>
    /// The menu: home, setup, view and more.
    /// </summary>
    public partial class Menu_Page : Page
    {
        public Menu_Page()
        {
            InitializeComponent();
        }
    }
}
