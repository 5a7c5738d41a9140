/*
 * Shows a message in a draggable window, with the text taken from the bindable Message dependency
 * property. The window closes from button1 or after its help handler starts the help address
 * through Process.Start.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LostPhotos
{
	/// <summary>
	/// Interaction logic for Alert.xaml
	/// </summary>
	public partial class Alert : Window
	{
		/// <summary>
		/// Registered without metadata, so Message reads null until a caller or binding sets it.
		/// </summary>
		public static DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(Alert));

		[System.ComponentModel.Bindable(true)]
		public string Message
		{
			get { return (string)GetValue(MessageProperty); }
			set { this.SetValue(MessageProperty, value); }
		}

		public Alert()
		{
			this.InitializeComponent();
		}

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void HelpClick(object sender, RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://photo-recovery.example/help.html");
			Close();
		}

		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}
}
