/*
 * Shows error message boxes with only an OK button through one shared instance; Show blocks until
 * the user closes the box.
 */
using System.Windows;

namespace renrelio.vbecs.Control.DialogService
{
	/// <summary>
	/// The admin tool's message boxes.
	/// </summary>
	public class DialogService
	{
		public static DialogService Instance { get; } = new DialogService();

		public void ShowErrorMessageBox(string message, string caption)
		{
			MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}
}
