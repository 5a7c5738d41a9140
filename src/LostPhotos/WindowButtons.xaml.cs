/*
 * Close and minimize buttons. Close shuts down the whole application, not only the hosting window.
 * Minimize acts on the window containing this control and does nothing when there is none.
 */
using System.Windows;
using System.Windows.Controls;

namespace LostPhotos
{
	public partial class WindowButtons : UserControl
	{
		public WindowButtons()
		{
			this.InitializeComponent();
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			Application.Current.Shutdown();
		}

		private void MinimizeButton_Click(object sender, RoutedEventArgs e)
		{
			Window window = Window.GetWindow(this);
			if (window != null)
				window.WindowState = WindowState.Minimized;
		}
	}
}
