/*
 * Turns the feedback form's text boxes into a mailto link and passes it to Process.Start so the
 * shell can open it with subject and body filled in.
 */
using System.Windows;
using System.Windows.Controls;
using NanoTwitchLeafs.Objects;

namespace NanoTwitchLeafs.Windows
{
    /// <inheritdoc cref="Window" />
    /// <summary>
    /// Interaction logic for FeedbackWindow.xaml
    /// </summary>
    public partial class FeedbackWindow : Window
    {
        public FeedbackWindow()
        {
            InitializeComponent();
        }

        private void FeedbackSend_Button_Click(object sender, RoutedEventArgs e)
        {
            string target = "feedback@support.example";
            string from = System.Uri.EscapeDataString(feedbackMail_TextBox.Text ?? "");
            // Escaping covers the whole subject, so spaces and symbols from any of its parts
            // become percent-escapes; a space, for example, becomes %20.
            string subject = System.Uri.EscapeDataString("Feedback to NanoTwitchLeafs from " + feedbackName_TextBox.Text + " - " +
                             feedbackTwitch_TextBox.Text);
            string msg = System.Uri.EscapeDataString(feedbackText_TextBox.Text ?? "");
            // Any failure to start the link is swallowed, so the click then has no visible effect.
            try
            {
                System.Diagnostics.Process.Start("mailto:" + target + "?subject=" + subject + "&body=" + msg + "&from=" + from + "");
            }
            catch (System.Exception)
            {
                //ignore
            }
        }
    }
}
