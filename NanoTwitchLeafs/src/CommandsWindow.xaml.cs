/*
 * Builds an editable grid of chat commands in a WPF wrap panel, six controls per command, and
 * writes the grid back to the command repository. Rows are loaded from the repository together
 * with the device's effect list, added by the New button, and removed by their own Delete button.
 * Every row is tracked in _commandUIRowObjects, and the event handlers search that list by control
 * reference to find the row that raised the event. The type ComboBox decides whether the color
 * picker or the effect list is enabled. Nothing is stored until Save, which clears the repository
 * and inserts every row again with IDs renumbered from zero.
 */
using NanoTwitchLeafs.Controller;
using NanoTwitchLeafs.Enums;
using NanoTwitchLeafs.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace NanoTwitchLeafs
{
    /// <summary>
    /// Interaktionslogik für CommandsWindow.xaml
    /// </summary>
    public partial class CommandsWindow : Window
    {
        private readonly Logger _logger;
        private readonly CommandRepository _commandRepository;
        private readonly NanoController _nanoController;
        /// <summary>
        /// Rows in the order they were added, which matches the control order in cmd_WrapPanel. The
        /// last entry supplies the next new row's index, and Save uses this order to assign IDs.
        /// </summary>
        public List<CommandUIRowObject> _commandUIRowObjects = new List<CommandUIRowObject>();
        /// <summary>
        /// Splits control names such as "cmd_TextBox_4" into three parts, so element 2 is the row
        /// number.
        /// </summary>
        private string[] _separator = { "_" };

        public CommandsWindow(CommandRepository commandRepository, NanoController nanoController)
        {
            InitializeComponent();
            _logger = Logger.Instance;
            _commandRepository = commandRepository ?? throw new ArgumentNullException(nameof(commandRepository));
            _nanoController = nanoController ?? throw new ArgumentNullException(nameof(nanoController));
            // LoadSettings is async void and returns at its first incomplete await, so the
            // constructor can return before any rows are added.
            LoadSettings();
        }

        public async void LoadSettings()
        {
            var dbCommands = _commandRepository.GetList();
            // Fetched once and reused for every loaded row's effect list.
            List<string> effectList = await _nanoController.GetEffectList();
            int count = 0;
            foreach (Command command in dbCommands)
            {
                var margin = new Thickness(6, 5, 0, 0);
                TextBox new_cmd_TextBox = new TextBox() { Text = command.CMD, Width = 100, Height = 22, Name = "cmd_TextBox_" + command.ID, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center };
                ComboBox new_type_ComboBox = new ComboBox() { Width = 70, Height = 22, Name = "cmdType_ComboBox_" + command.ID, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center };
                ComboBoxItem colorComboBox = new ComboBoxItem();
                ComboBoxItem effectComboBox = new ComboBoxItem();
                colorComboBox.Content = CommandTypeEnum.Color.ToString();
                effectComboBox.Content = CommandTypeEnum.Effect.ToString();
                new_type_ComboBox.Items.Add(colorComboBox);
                new_type_ComboBox.Items.Add(effectComboBox);
                ColorPicker new_cmd_ColorPicker = new ColorPicker() { Width = 78, Height = 22, Name = "cmd_ColorPicker_" + command.ID, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center, IsEnabled = false };
                ComboBox new_cmd_ComboBox = new ComboBox() { Width = 98, Height = 22, Name = "cmdEffect_ComboBox_" + command.ID, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center, IsEnabled = false };
                foreach (var effect in effectList)
                {
                    new_cmd_ComboBox.Items.Add(effect);
                    // Preselects the stored effect. If that name is not in the device list, the
                    // ComboBox stays without a selection.
                    if (command.ValueEffect == effect)
                    {
                        new_cmd_ComboBox.SelectedItem = effect;
                    }
                }
                TextBox new_cmd_PointsTextBox = new TextBox() { Width = 38, Height = 22, Name = "cmdPoints_TextBox_" + command.ID, HorizontalAlignment = HorizontalAlignment.Center, Margin = margin, Text = command.Points.ToString(), HorizontalContentAlignment = HorizontalAlignment.Center };
                Button new_deleteRow_Button = new Button() { Width = 40, Height = 22, Margin = margin, Name = "cmdDelete_Button_" + command.ID, HorizontalAlignment = HorizontalAlignment.Center, Content = "Delete" };
                new_deleteRow_Button.Click += DeleteButton_Click;

                CommandUIRowObject commandRowObject = new CommandUIRowObject(command.ID, new_cmd_TextBox, new_type_ComboBox, new_cmd_ColorPicker, new_cmd_ComboBox, new_cmd_PointsTextBox, new_deleteRow_Button);
                _commandUIRowObjects.Add(commandRowObject);

                cmd_WrapPanel.Children.Add(new_cmd_TextBox);
                cmd_WrapPanel.Children.Add(new_type_ComboBox);
                cmd_WrapPanel.Children.Add(new_cmd_ColorPicker);
                cmd_WrapPanel.Children.Add(new_cmd_ComboBox);
                cmd_WrapPanel.Children.Add(new_cmd_PointsTextBox);
                cmd_WrapPanel.Children.Add(new_deleteRow_Button);

                // An empty ValueColor is what Save writes when no color was picked, so no
                // conversion is attempted for it.
                if (command.ValueColor != "")
                {
                    new_cmd_ColorPicker.SelectedColor = (Color?)ColorConverter.ConvertFromString(command.ValueColor);
                }
                // The handler is attached and the row is already registered before SelectedItem is
                // set. Setting it therefore fires type_ComboBoxSelectionChanged, which finds this
                // row and enables the matching value control. Any Type other than "Color" selects
                // Effect.
                new_type_ComboBox.SelectionChanged += type_ComboBoxSelectionChanged;
                new_type_ComboBox.SelectedItem = command.Type == CommandTypeEnum.Color.ToString() ? colorComboBox : effectComboBox;
                _logger.WriteDebugMessage("[Command] Load form Database - Command Row with Index : " + command.ID);
                count++;
            }
            _logger.WriteSystemMessage($"[Command] Sucessfull loaded {count} Commands from Database");
        }

        private async void NewCmd_Button_Click(object sender, RoutedEventArgs e)
        {
            await CreateNewCmdAsync("!cmd", CommandTypeEnum.Color);
        }

        private async Task CreateNewCmdAsync(string cmd = "!cmd", CommandTypeEnum type = CommandTypeEnum.Color, string value = "")
        {
            var margin = new Thickness(6, 5, 0, 0);
            int index;
            // The new index is one past the number in the last row's TextBox name. For example, a
            // last row named "cmd_TextBox_4" gives 5, and an empty list starts at 0. These indexes
            // only name UI controls; Save assigns the stored IDs.
            if (_commandUIRowObjects.Count != 0)
            {
                var lastItem = _commandUIRowObjects.Last();
                index = Convert.ToInt32(lastItem.TextBox.Name.Split(_separator, StringSplitOptions.None)[2]);
                index++;
            }
            else
            {
                index = 0;
            }

            TextBox new_cmd_TextBox = new TextBox() { Text = cmd, Width = 100, Height = 22, Name = "cmd_TextBox_" + index, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center };
            ComboBox new_type_ComboBox = new ComboBox() { Width = 70, Height = 22, Name = "cmdType_ComboBox_" + index, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center };
            // No type item is selected for a new row, so both value controls stay disabled until
            // the user picks a type.
            new_type_ComboBox.SelectionChanged += type_ComboBoxSelectionChanged;
            ComboBoxItem colorComboBox = new ComboBoxItem();
            ComboBoxItem effectComboBox = new ComboBoxItem();
            colorComboBox.Content = CommandTypeEnum.Color.ToString();
            effectComboBox.Content = CommandTypeEnum.Effect.ToString();
            new_type_ComboBox.Items.Add(colorComboBox);
            new_type_ComboBox.Items.Add(effectComboBox);
            ColorPicker new_cmd_ColorPicker = new ColorPicker() { Width = 78, Height = 22, Name = "cmd_ColorPicker_" + index, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center, IsEnabled = false };
            ComboBox new_cmd_ComboBox = new ComboBox() { Width = 98, Height = 22, Name = "cmdEffect_ComboBox_" + index, Margin = margin, HorizontalAlignment = HorizontalAlignment.Center, IsEnabled = false };
            // Queried again for each new row, unlike LoadSettings, which reuses one list for all
            // rows.
            List<string> effectList = await _nanoController.GetEffectList();
            foreach (var effect in effectList)
            {
                new_cmd_ComboBox.Items.Add(effect);
            }
            TextBox new_cmd_PointsTextBox = new TextBox() { Width = 38, Height = 22, Name = "cmdPoints_TextBox_" + index, HorizontalAlignment = HorizontalAlignment.Center, Margin = margin, Text = "0", HorizontalContentAlignment = HorizontalAlignment.Center };
            Button new_deleteRow_Button = new Button() { Width = 40, Height = 22, Margin = margin, Name = "cmdDelete_Button_" + index, HorizontalAlignment = HorizontalAlignment.Center, Content = "Delete" };
            new_deleteRow_Button.Click += DeleteButton_Click;

            CommandUIRowObject commandRowObject = new CommandUIRowObject(index, new_cmd_TextBox, new_type_ComboBox, new_cmd_ColorPicker, new_cmd_ComboBox, new_cmd_PointsTextBox, new_deleteRow_Button);
            _commandUIRowObjects.Add(commandRowObject);

            cmd_WrapPanel.Children.Add(new_cmd_TextBox);
            cmd_WrapPanel.Children.Add(new_type_ComboBox);
            cmd_WrapPanel.Children.Add(new_cmd_ColorPicker);
            cmd_WrapPanel.Children.Add(new_cmd_ComboBox);
            cmd_WrapPanel.Children.Add(new_cmd_PointsTextBox);
            cmd_WrapPanel.Children.Add(new_deleteRow_Button);

            _logger.WriteDebugMessage("[Command] Create new Command Row with Index : " + index);
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            var senderButton = (Button)sender;
            // Used only for the log message; the row itself is found by reference to the clicked
            // button.
            var buttonID = Convert.ToInt32(senderButton.Name.Split(_separator, StringSplitOptions.None)[2]);
            var commandRow = _commandUIRowObjects.FirstOrDefault(c => c.DeleteRowButton == senderButton);

            // Controls are removed by reference, so the order of these calls does not affect the
            // result.
            cmd_WrapPanel.Children.Remove(commandRow.TextBox);
            cmd_WrapPanel.Children.Remove(commandRow.TypeComboBox);
            cmd_WrapPanel.Children.Remove(commandRow.EffectComboBox);
            cmd_WrapPanel.Children.Remove(commandRow.ColorPicker);
            cmd_WrapPanel.Children.Remove(commandRow.DeleteRowButton);
            cmd_WrapPanel.Children.Remove(commandRow.PointsTextBox);
            _commandUIRowObjects.Remove(commandRow);

            _logger.WriteDebugMessage("[Command] Delete Command Row with Index : " + buttonID);
        }

        private void type_ComboBoxSelectionChanged(object sender, EventArgs e)
        {
            var senderComboBox = (ComboBox)sender;
            var commandRow = _commandUIRowObjects.FirstOrDefault(c => c.TypeComboBox == senderComboBox);
            // SelectedValue is the ComboBoxItem itself because no SelectedValuePath is set. Its
            // Content is compared with the enum names added when the row was built.
            var commandType = (ComboBoxItem)senderComboBox.SelectedValue;
            if (commandType.Content.Equals(CommandTypeEnum.Color.ToString()))
            {
                commandRow.ColorPicker.IsEnabled = true;
                commandRow.EffectComboBox.IsEnabled = false;
            }
            else if (commandType.Content.Equals(CommandTypeEnum.Effect.ToString()))
            {
                commandRow.ColorPicker.IsEnabled = false;
                commandRow.EffectComboBox.IsEnabled = true;
            }
            else
            {
                _logger.WriteDebugMessage("[Command] 'Type' ComboBox Error");
            }
        }

        private void ClrPcker_Background_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
        }

        private void ClearCmd_Button_Click(object sender, RoutedEventArgs e)
        {
            // Only the UI and the row list are emptied. Stored commands stay until Save is
            // clicked, and saving the empty list then removes them all.
            cmd_WrapPanel.Children.Clear();
            var count = _commandUIRowObjects.Count;
            _logger.WriteSystemMessage($"[Command] Cleared {count} Commands from List");
            _commandUIRowObjects.Clear();
        }

        private void SaveCmd_Button_Click(object sender, RoutedEventArgs e)
        {
            // Validation runs before ClearAll, so a non-integer points value leaves the stored
            // commands untouched.
            if (_commandUIRowObjects.Any(c => !int.TryParse(c.PointsTextBox.Text, out _)))
            {
                System.Windows.MessageBox.Show("Points must be a whole number. The commands were not saved.", "Commands");
                return;
            }
            _commandRepository.ClearAll();
            // IDs are reassigned from zero in list order, and each row's Index is updated to
            // match. For example, rows with indexes 0, 3 and 7 are saved as 0, 1 and 2.
            int i = 0;
            foreach (CommandUIRowObject commandUIRowObject in _commandUIRowObjects)
            {
                commandUIRowObject.Index = i;

                // Type holds the selected item's text ("Color" or "Effect"). ValueColor is the
                // text of the nullable color, which is empty when no color is selected.
                // ValueEffect is the selected effect name. Both values are saved whichever type is
                // chosen, and Convert.ToInt32 only receives text that passed the TryParse check.
                Command newCommand = new Command
                {
                    ID = i,
                    CMD = commandUIRowObject.TextBox.Text,
                    Type = commandUIRowObject.TypeComboBox.Text,
                    ValueColor = commandUIRowObject.ColorPicker.SelectedColor.ToString(),
                    ValueEffect = commandUIRowObject.EffectComboBox.Text,
                    Points = Convert.ToInt32(commandUIRowObject.PointsTextBox.Text)
                };
                _logger.WriteDebugMessage($"[Command] Saving Command ID {commandUIRowObject.Index} with {commandUIRowObject.TextBox.Text} to Database");
                _commandRepository.Insert(newCommand);
                i++;
            }
        }
    }
}
