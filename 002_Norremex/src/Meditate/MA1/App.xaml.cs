using System.Windows;

namespace Norremex.Meditate.MA1
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {
    }
}
