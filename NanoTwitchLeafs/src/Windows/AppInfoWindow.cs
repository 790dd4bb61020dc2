/*
 * An empty window type with no content or behaviour beyond WPF's Window.
 */
using System.Windows;

namespace NanoTwitchLeafs.Windows
{
    public class AppInfoWindow : Window
    {
    }
}
