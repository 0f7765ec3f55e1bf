// Stand-in for MahApps.Metro's MetroWindow (MahApps.Metro.Controls): a plain WPF window, without the Metro chrome.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
