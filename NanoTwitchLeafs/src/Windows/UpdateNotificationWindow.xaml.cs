/*
 * Shows the assembly version beside a version string passed in by the caller, and opens web pages
 * from a button and a label.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NanoTwitchLeafs.Windows
{
    public partial class UpdateNotificationWindow : Window
    {
        /// <summary>
        /// Kept so the download link built on click uses the same version shown in the label.
        /// </summary>
        private readonly string newVersionString;
        public UpdateNotificationWindow(string version)
        {
            InitializeComponent();
            newVersionString = version;
            currentVersion_Label.Content = typeof(AppInfoWindow).Assembly.GetName().Version.ToString();
            newVersion_Label.Content = newVersionString;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The stored version string becomes part of the installer download address.
            System.Diagnostics.Process.Start("https://software.caltemex.de/NanoTwitchLeafs/NanoTwitchLeafs-" + newVersionString + "-Release.msi");
        }

        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://software.caltemex.de/NanoTwitchLeafs/changelog.txt");
        }
    }
}
