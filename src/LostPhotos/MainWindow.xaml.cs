/*
 * Collects a login, password and search filters, then opens a Photos window with them and hides
 * itself. The placeholder controls YourLogin and YourPassword trade places with the real login and
 * password inputs when focused, and come back when the input is left blank. On load, the window
 * focuses ViewDownloaded, sets the date picker to today and shows the last-import text if there is
 * any. ViewDownloaded opens Photos for browsing only when the working path has subdirectories;
 * otherwise it shows an alert.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using log4net;

namespace LostPhotos
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        protected readonly ILog Log = LogManager.GetLogger("MyLogger");

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets a left-button press anywhere on the window drag it.
            DragMove();
        }

        private void YourPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            YourPassword.Visibility = Visibility.Collapsed;

            password.Visibility = Visibility.Visible;
            password.Focus();
        }

        private void password_LostFocus(object sender, RoutedEventArgs e)
        {
            // Whitespace-only input counts as empty, so the placeholder comes back.
            if(string.IsNullOrEmpty(password.Password.Trim()))
            {
                YourPassword.Visibility = Visibility.Visible;

                password.Visibility = Visibility.Collapsed;
            }
        }

        private void YourLogin_GotFocus(object sender, RoutedEventArgs e)
        {
            YourLogin.Visibility = Visibility.Collapsed;

            login.Visibility = Visibility.Visible;
            login.Focus();
        }

        private void login_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(login.Text.Trim()))
            {
                YourLogin.Visibility = Visibility.Visible;

                login.Visibility = Visibility.Collapsed;
            }
        }

        private void FindPhotosButton_Click(object sender, RoutedEventArgs e)
        {
            // Both fields are required; if either is blank, the click silently does nothing.
            if(string.IsNullOrEmpty(login.Text.Trim())) return;
            if (string.IsNullOrEmpty(password.Password.Trim())) return;

            bool start = true;

            // An existing directory for this login prompts a start-over confirmation; declining or
            // closing the dialog sets start to false, but Photos still opens.
            if (Directory.Exists(ConstantsHelper.GetImapDirectoryName(login.Text)))
            {
                var confirmWindow = new Confirm { ConfirmMessage = Properties.Resources.StartOverConfirm, Caption = Properties.Resources.StartOverCaption, OkText = Properties.Resources.StartOverOK, CancelText = Properties.Resources.StartOverCancel };
                // This is the button's top-left corner in this window's coordinates.
                var point = FindPhotosButton.TransformToAncestor(this).Transform(new Point(0, 0));

                // Adding the window's Top and Left turns the position into screen coordinates
                // above the button; e.g. a button at Y 300, a dialog Height of 200 and a window
                // Top of 100 give 300-200+100+45 = 245.
                confirmWindow.Top = point.Y - confirmWindow.Height + Top + 45;
                confirmWindow.Left = point.X + Left - 250;

                var confirm = confirmWindow.ShowDialog();

                if (!confirm.HasValue || !confirm.Value) start = false;
            }

            // An unset (null) checkbox counts as unchecked, and a missing date falls back to the
            // current time.
            var photosView = new Photos(login.Text, password.Password, start, ignoreLess8K.IsChecked.HasValue && ignoreLess8K.IsChecked.Value, ignoreGif.IsChecked.HasValue && ignoreGif.IsChecked.Value, 
                                        checkAfterDate.IsChecked.HasValue && checkAfterDate.IsChecked.Value, checkAfter.SelectedDate.HasValue ? checkAfter.SelectedDate.Value : DateTime.Now);
            photosView.Show();

            photosView.SearchImages();

            // Keeps this window set as the application's main window before it is hidden.
            Application.Current.MainWindow = this;
            Hide();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ViewDownloaded.Focus();

            checkAfter.SelectedDate = DateTime.Now.Date;

            var info = LastImportInfo.GetInfo();
            if (!string.IsNullOrEmpty(info))
            {
                LastImport.Visibility = Visibility.Visible;
                LastImport.Text = info;
            }
        }

        private void ViewDownloaded_Click(object sender, RoutedEventArgs e)
        {
            string[] dirs;

            // Any failure to list the working path is treated as no downloads.
            try
            {
                dirs = Directory.GetDirectories(ConstantsHelper.WorkingPath);
            }
            catch
            {
                dirs = new string[0];
            }

            Log.Debug(string.Format("subdirs: {0}", dirs.Length));

            if (dirs.Length == 0)
            {
                var alert = new Alert { Message = "You haven't downloaded any photos yet!" };
                alert.Show();
            }
            else
            {
                // An empty login is passed here, and ViewDownloaded is called instead of
                // SearchImages.
                var photosView = new Photos("");
                photosView.Show();

                photosView.ViewDownloaded();

                Application.Current.MainWindow = this;
                Hide();
            }
        }        
    }
}
