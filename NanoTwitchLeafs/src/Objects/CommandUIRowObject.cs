/*
 * Holds the controls of one row of command inputs, together with the row's Index. Only Index can
 * change after construction, so a row can be renumbered while its controls stay the same.
 */
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;

namespace NanoTwitchLeafs.Objects
{
    public class CommandUIRowObject
    {
        public CommandUIRowObject(int index, TextBox textBox, ComboBox typeComboBox, ColorPicker colorPicker, ComboBox effectComboBox, TextBox pointsTextBox, Button deleteRowButton)
        {
            Index = index;
            TextBox = textBox;
            TypeComboBox = typeComboBox;
            ColorPicker = colorPicker;
            EffectComboBox = effectComboBox;
            PointsTextBox = pointsTextBox;
            DeleteRowButton = deleteRowButton;
        }

        public int Index { get; set; }
        public TextBox TextBox { get; }
        public ComboBox TypeComboBox { get; }
        public ColorPicker ColorPicker { get; }
        public ComboBox EffectComboBox { get; }
        public TextBox PointsTextBox { get; }
        public Button DeleteRowButton { get; }
    }
}
