// Stand-in for the ColorPicker of Xceed's Extended WPF Toolkit (package Extended.Wpf.Toolkit, not served here):
// a drop-down of the named colours of System.Windows.Media.Colors; SelectedColor is the colour picked in it.
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Derives from ComboBox here, whereas Xceed's ColorPicker derives from Control.
    /// </summary>
    public class ColorPicker : ComboBox
    {
        public ColorPicker()
        {
            foreach (var property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                AddColor(property.Name, (Color)property.GetValue(null));
            }
        }

        public Color? SelectedColor
        {
            get => (SelectedItem as ComboBoxItem)?.Tag as Color?;
            set => SelectedItem = value == null ? null : Items.OfType<ComboBoxItem>().FirstOrDefault(i => value.Equals(i.Tag)) ?? AddColor(value.ToString(), value.Value);
        }

        private ComboBoxItem AddColor(string name, Color color)
        {
            var item = new ComboBoxItem { Content = name, Tag = color, Background = new SolidColorBrush(color) };
            Items.Add(item);
            return item;
        }
    }
}
