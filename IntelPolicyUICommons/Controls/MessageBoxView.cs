using System;
using System.Windows;

namespace IntelPolicyUICommons.Controls
{
    /// <summary>
    /// Message boxes shown with no owner window, since the caller may be hosted outside WPF.
    /// </summary>
    public static class MessageBoxView
    {
        public static void Error_SkipSetOwner(string title, string header, string message)
        {
            Show(title, header, message, MessageBoxImage.Error);
        }

        public static void ShowMsgNoReply_SkipSetOwner(string title, string header, string message)
        {
            Show(title, header, message, MessageBoxImage.Information);
        }

        private static void Show(string title, string header, string message, MessageBoxImage image)
        {
            MessageBox.Show(header + Environment.NewLine + Environment.NewLine + message, title, MessageBoxButton.OK, image);
        }
    }
}
