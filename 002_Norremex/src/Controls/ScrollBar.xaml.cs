/*
 * WPF scroll bar subclass whose constructor only loads the markup defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norremex.Controls
{
    public partial class ScrollBar : System.Windows.Controls.Primitives.ScrollBar
    {
        public ScrollBar()
        {
            InitializeComponent();
        }
    }
}
