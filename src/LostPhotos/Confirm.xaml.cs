/*
 * Asks a yes/no question in a draggable window. Its message, caption and both button labels are
 * bindable dependency properties that the caller sets before showing it. When the window is opened
 * with ShowDialog, the OK handler makes ShowDialog return true. Cancel only closes the window and
 * leaves DialogResult unset, so ShowDialog returns false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LostPhotos
{
	public partial class Confirm : Window
	{
		/// <summary>
		/// None of these four registrations supplies metadata, so each property reads null until it
		/// is set.
		/// </summary>
		public static DependencyProperty ConfirmMessageProperty = DependencyProperty.Register("ConfirmMessage", typeof(string), typeof(Confirm));
		public static DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(Confirm));
		public static DependencyProperty OkTextProperty = DependencyProperty.Register("OkText", typeof(string), typeof(Confirm));
		public static DependencyProperty CancelTextProperty = DependencyProperty.Register("CancelText", typeof(string), typeof(Confirm));

		[System.ComponentModel.Bindable(true)]
		public string OkText
		{
			get { return (string)GetValue(OkTextProperty); }
			set { SetValue(OkTextProperty, value); }
		}

		[System.ComponentModel.Bindable(true)]
		public string CancelText
		{
			get { return (string)GetValue(CancelTextProperty); }
			set { SetValue(CancelTextProperty, value); }
		}

		[System.ComponentModel.Bindable(true)]
		public string ConfirmMessage
		{
			get { return (string)GetValue(ConfirmMessageProperty); }
			set { SetValue(ConfirmMessageProperty, value); }
		}

		[System.ComponentModel.Bindable(true)]
		public string Caption
		{
			get { return (string)GetValue(CaptionProperty); }
			set { SetValue(CaptionProperty, value); }
		}

		public Confirm()
		{
			this.InitializeComponent();
		}

		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}

		private void OkButton_Click(object sender, RoutedEventArgs e)
		{
			// WPF throws InvalidOperationException here unless the window was shown with
			// ShowDialog.
			DialogResult = true;
			this.Close();
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
