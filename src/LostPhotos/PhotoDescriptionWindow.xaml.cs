using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using LostPhotos.Properties;

namespace LostPhotos
{
    public partial class PhotoDescriptionWindow
    {
        public enum StateEnum { Start = 1, Uploaded }
        public enum ModeEnum { FaceBook = 1, Twitter = 2 }
        public static DependencyProperty ModeProperty = DependencyProperty.Register("Mode",
            typeof(ModeEnum), typeof(PhotoDescriptionWindow));
        public StateEnum State { get; set; }
        public event Action OnStartProcess;
        public event Action OnFinishProcess;
        public event Action OnStopProcess;
        public event Action OnDragDrop;
        private readonly string _username;
        private string _tagUrl = "";
        private Thread _updaterThread;

        public string ImagePath { get; set; }

        public PhotoDescriptionWindow(string username)
        {
            InitializeComponent();
            _username = username;
        }

        private void SetFaceBookMode()
        {
            TwitterPostButton.Visibility = Visibility.Collapsed;
            HintText.Visibility = Visibility.Collapsed;
            DescriptionTextBox.MaxLength = 0;
            FacePostButton.Visibility = Visibility.Visible;
            WorldDescriptionTextBox.Text = Properties.Resources.EnterYourPhotoDescription;
        }

        private void SetTwitterMode()
        {
            TwitterPostButton.Visibility = Visibility.Visible;
            HintText.Visibility = Visibility.Visible;
            if (DescriptionTextBox.Text.Length > 80)
                DescriptionTextBox.Text = DescriptionTextBox.Text.Substring(0, 80);
            DescriptionTextBox.MaxLength = 80;
            DescriptionTextBox_TextChanged(null, null);
            FacePostButton.Visibility = Visibility.Collapsed;
            WorldDescriptionTextBox.Text = Properties.Resources.EnterYourTweet;
        }

        public ModeEnum Mode
        {
            get { return (ModeEnum)GetValue(ModeProperty); }
            set
            {
                SetValue(ModeProperty, value);
                switch (value)
                {
                    case ModeEnum.FaceBook:
                        SetFaceBookMode();
                        break;
                    case ModeEnum.Twitter:
                        SetTwitterMode();
                        break;
                }
            }
        }

        private void Error(int code, string message)
        {
            StopProcess();
            Process(100, 100, message);
        }

        private void Start(string message)
        {
            if (OnStartProcess != null) OnStartProcess();
            StartProcess();
            Process(0, 100, message);
        }

        private void FaceBookFinish()
        {
            FacePostButton.Visibility = Visibility.Collapsed;
            TagButton.Visibility = Visibility.Visible;
        }

        private void TwitterFinish()
        {
            TwitterPostButton.Visibility = Visibility.Collapsed;
        }

        private void Finish(string url)
        {
            _tagUrl = url;
            switch (Mode)
            {
                case ModeEnum.FaceBook:
                    FaceBookFinish();
                    break;
                case ModeEnum.Twitter:
                    TwitterFinish();
                    break;
            }
            CancelButton.Visibility = Visibility.Collapsed;
            CloseButton.Visibility = Visibility.Visible;
            if (OnFinishProcess != null) OnFinishProcess();
        }

        private void ShowMessage(int value, int maximum, string message)
        {
            ProgressBar.Maximum = maximum;
            ProgressBar.Value = value;
            MessageText.Text = message;
        }

        private void Process(int value, int maximum, string message)
        {
            ShowMessage(value, maximum, message);
        }

        private void TagButton_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(_tagUrl);
            Close();
        }

        private void TwitterPostButton_Click(object sender, RoutedEventArgs e)
        {
            TwitterPostButton.IsEnabled = false;
            var description = DescriptionTextBox.Text;
            description = description.Length == 0 ? "I found this with Lost Photos! photoshare.example" :
                String.Format("{0} (via Lost Photos photoshare.example)", description);
            ThreadStart ts = () =>
            {
                var twitpic = new TwitPic();
                twitpic.OnError += ((codeError, message, ex) =>
                {
                    if (ex is ThreadAbortException) return;
                    MessageText.Dispatcher.BeginInvoke((Action<int, string>)Error, codeError, message);
                });
                twitpic.OnFinish += (message =>
                {
                    MessageText.Dispatcher.BeginInvoke((Action<string>)Finish, message);
                });
                twitpic.OnStart += (message =>
                {
                    MessageText.Dispatcher.BeginInvoke((Action<string>)Start, message);
                });
                twitpic.OnProcess += ((value, maximum, message) =>
                {
                    MessageText.Dispatcher.BeginInvoke((Action<int, int, string>)Process, value, maximum, message);
                });
                twitpic.UploadPhoto(_username, description, ImagePath, MimeTypeHelper.GetMimeType(ImagePath));
            };
            _updaterThread = new Thread(ts);
            _updaterThread.SetApartmentState(ApartmentState.STA);
            _updaterThread.Start();
        }

        private void FacePostButton_Click(object sender, RoutedEventArgs e)
        {
            FacePostButton.IsEnabled = false;
            var description = DescriptionTextBox.Text;
            description = description.Length == 0 ? "I found this with Lost Photos! http://photoshare.example" :
                String.Format("{0}\n\nI found this with Lost Photos! http://photoshare.example", description);
            ThreadStart ts = () =>
            {
                var facebook = new FaceBook();
                facebook.Api.Session.LoginCompleted += ((sender1, e1) =>
                {
                    if (e1.Error != null)
                    {
                        TagButton.Dispatcher.BeginInvoke((Action)StopProcess);
                        return;
                    }
                    facebook.PublishPhotos(ImagePath, MimeTypeHelper.GetMimeType(ImagePath), description);
                });
                facebook.OnError += ((code, message, ex) =>
                {
                    if (ex is ThreadAbortException) return;
                    TagButton.Dispatcher.BeginInvoke((Action<int, string>)Error, code, message);
                });
                facebook.OnFinish += (url =>
                {
                    TagButton.Dispatcher.BeginInvoke((Action<string>)Finish, url);
                });
                facebook.OnStart += (message =>
                {
                    TagButton.Dispatcher.BeginInvoke((Action<string>)Start, message);
                });
                facebook.OnProcess += ((value, maximum, message) =>
                {
                    MessageText.Dispatcher.BeginInvoke((Action<int, int, string>)Process, value, maximum, message);
                });
                facebook.Connect();
            };
            _updaterThread = new Thread(ts);
            _updaterThread.SetApartmentState(ApartmentState.STA);
            _updaterThread.Start();
        }

        private void StartProcess()
        {
            CloseButton.Visibility = Visibility.Collapsed;
            CancelButton.Visibility = Visibility.Visible;
            HintText.Visibility = Visibility.Collapsed;
            MainGrid.RowDefinitions[1].Height = new GridLength(0.0);
            MainGrid.RowDefinitions[2].Height = new GridLength(27.0);
            MainGrid.RowDefinitions[3].Height = new GridLength(23.0);
        }

        private void StopProcess()
        {
            FacePostButton.IsEnabled = true;
            TwitterPostButton.IsEnabled = true;
            CloseButton.Visibility = Visibility.Visible;
            CancelButton.Visibility = Visibility.Collapsed;
            if (Mode == ModeEnum.Twitter)
                HintText.Visibility = Visibility.Visible;
            MainGrid.RowDefinitions[1].Height = new GridLength(50.0);
            MainGrid.RowDefinitions[2].Height = new GridLength(0.0);
            MainGrid.RowDefinitions[3].Height = new GridLength(0.0);
            if (OnStopProcess != null) OnStopProcess();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            AbortUploadProcess();
            StopProcess();
        }

        private void AbortUploadProcess()
        {
            if (_updaterThread != null)
                if (_updaterThread.IsAlive)
                {
                    _updaterThread.Abort();
                    _updaterThread.Join();
                }
        }

        private void DescriptionTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(DescriptionTextBox.Text))
            {
                WorldDescriptionTextBox.Visibility = Visibility.Visible;
            }
        }

        private void PhotoDescriptionWindow_Loaded(object sender, RoutedEventArgs e)
        {
            State = StateEnum.Start;
            CloseButton.Focus();
        }

        private void PhotoDescriptionWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(OnDragDrop != null) OnDragDrop();
        }

        private void DescriptionTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            HintText.Text = String.Format(Properties.Resources.CharactersRemaining, 80 - DescriptionTextBox.Text.Length);
        }

        private void WorldDescriptionTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            WorldDescriptionTextBox.Visibility = Visibility.Collapsed;
            DescriptionTextBox.Focus();
        }

        private void PhotoDescriptionWindow1_Closed(object sender, EventArgs e)
        {
            AbortUploadProcess();
        }

        private void PhotoDescriptionWindow1_Activated(object sender, EventArgs e)
        {
            Topmost = true;
        }
    }
}
