/*
 * A WPF window that runs a photo search on a background thread and shows the found images as a
 * horizontal thumbnail strip with a large preview. SearchImages or ViewDownloaded starts a worker
 * and stores it in the static _updaterThread. The worker's event handlers queue every UI change
 * onto the Dispatcher with BeginInvoke, so AddPhoto, ShowMessage and ProgressBarprocess run on the
 * UI thread. The scrolling helpers treat the VirtualizingStackPanel's HorizontalOffset and
 * ViewportWidth as item indices. One description window is shared by the FaceBook and Twitter
 * buttons and kept pinned above them.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace LostPhotos
{
    /// <summary>
    ///     Interaction logic for Photos.xaml
    /// </summary>
    public partial class Photos
    {
        /// <summary>
        /// Backs isPauseProcess and is registered under the name "isPauseProcess". Its setter only
        /// writes it while the worker thread is alive.
        /// </summary>
        public static DependencyProperty IsPauseProcess =
    DependencyProperty.Register("isPauseProcess", typeof(bool), typeof(Photos));

        /// <summary>
        /// Its count decides the first selection, the slider's visibility and the found-count text.
        /// </summary>
        private readonly ObservableCollection<string> _dataItems;
        /// <summary>
        /// Receives the same paths, in the same order, as _dataItems.
        /// </summary>
        private readonly ObservableCollection<string> _imagesItems;
        /// <summary>
        /// Static, so every Photos window shares it. It holds the worker started last by
        /// SearchImages or ViewDownloaded, and pause and abort act on that thread.
        /// </summary>
        private static Thread _updaterThread;

        public ObservableCollection<string> DataItems
        {
            // When _dataItems is null this returns a new empty collection that is not tied to the
            // field.
            get { return _dataItems ?? new ObservableCollection<string>(); }
        }

        private readonly string _userName;
        private readonly string _password;
        private readonly bool _ignoreLess8K;
        private readonly bool _ignoreGif;
        private readonly DateTime _checkAfter;
        private readonly bool _checkAfterDate;
        /// <summary>
        /// CheckBandwidth compares the running download total against this byte limit, about 1.8
        /// GiB, and pauses the search when it is exceeded.
        /// </summary>
        private readonly int MaxDownloadBytes = 1932740000;
        /// <summary>
        /// Found once, in AddPhoto, from the parent of the first generated container. While it is
        /// null the visibility, wheel and slider helpers return early.
        /// </summary>
        private VirtualizingStackPanel _vsp; //Items panel we will be using to control the UI virtualization
        /// <summary>
        /// True while the user drags the slider, so ScrollChanged does not overwrite the slider
        /// value in the middle of a drag.
        /// </summary>
        private bool _isSliderGrabbed;
        private PhotoDescriptionWindow _descriptionwindow;
        /// <summary>
        /// Index whose preview was loaded last. Starting at -1 means the first selection, index 0,
        /// always loads.
        /// </summary>
        private int _oldSelectIndex = -1;
        private readonly bool _bNewFind;

        /// <summary>
        /// Stores the credentials and filters that SearchImages later hands to ImapConnect. It does
        /// not start the search itself.
        /// </summary>
        public Photos(string userName, string password, bool bNewFind, bool ignoreLess8K, bool ignoreGif, bool checkAfterDate, DateTime checkAfter)
        {
            _userName = userName;
            _password = password;
            _bNewFind = bNewFind;
            _ignoreLess8K = ignoreLess8K;
            _ignoreGif = ignoreGif;
            _checkAfterDate = checkAfterDate;
            _checkAfter = checkAfter;
            _dataItems = new ObservableCollection<string>();
            _imagesItems = new ObservableCollection<string>();
            _isSliderGrabbed = false;
            InitializeComponent();
        }

        /// <summary>
        /// Only the user name is set, so the password and filters keep their defaults. Pause is
        /// hidden and start-over is shown from the start.
        /// </summary>
        public Photos(string userName)
        {
            _userName = userName;
            _dataItems = new ObservableCollection<string>();
            _imagesItems = new ObservableCollection<string>();
            _isSliderGrabbed = false;
            InitializeComponent();
            PauseButton.Visibility = Visibility.Hidden;
            StartOverButton.Visibility = Visibility.Visible;
        }

        protected readonly log4net.ILog Log = log4net.LogManager.GetLogger("MyLogger");
        private string _messagetext = "";

        private readonly MAPI _mapi = new MAPI();
        private Thread _mailthread;

        /// <summary>
        /// DragMove throws InvalidOperationException when the left button is no longer down. It is
        /// swallowed so the drag attempt simply does nothing.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// This window is closed first, which runs PhotosWindow_Closing: it closes the description
        /// window and aborts the worker before the main window reappears.
        /// </summary>
        private void ShowMainWindow()
        {
            Close();
            Application.Current.MainWindow.Show();
        }

        private void StartOverButton_Click(object sender, RoutedEventArgs e)
        {
            StartOverButton.IsEnabled = false;
            ShowMainWindow();
        }

        /// <summary>
        /// The text always goes to MessageText. Only the two connection-failure codes also return
        /// to the main window and show an Alert with the same text. Code 0, used for progress
        /// messages, only updates the text.
        /// </summary>
        private void ShowMessage(int codeError, string message)
        {
            MessageText.Text = message;
            switch (codeError)
            {
                case ErrorHelper.ConnectEmailFailed: ShowMainWindow();
                    var alertWindow = new Alert { Message = message };
                    alertWindow.Show();
                    break;
                case ErrorHelper.ConnectImapFailed: ShowMainWindow();
                    var nopassWindow = new Alert { Message = message };
                    nopassWindow.Show();
                    break;
            }
        }

        /// <summary>
        /// Expects the ListBox template's first visual child to be a Border whose Child is a
        /// ScrollViewer. It returns null for any other shape.
        /// </summary>
        private ScrollViewer FindScroll()
        {
            var listBorder = VisualTreeHelper.GetChild(ImagesListBox, 0) as Border;
            if (listBorder == null) return null;
            var listScrollViewer = listBorder.Child as ScrollViewer;
            return listScrollViewer;
        }

        /// <summary>
        /// Maximum is set before Value so the new value is not clamped by the old maximum. For
        /// example, with an old maximum of 100, setting Value to 250 first would coerce it to 100
        /// before the maximum rises to 500.
        /// </summary>
        private void ProgressBarprocess(int value, int maximum)
        {
            ProgressBar.Maximum = maximum;
            ProgressBar.Value = value;
        }


        /// <summary>
        /// Checks whether the current last item is visible before adding, so the strip follows new
        /// photos only when the user is already at the end. With 10 items, offset 6 and viewport 4,
        /// index 9 is visible, so the new index 10 is scrolled into view.
        /// </summary>
        private void AddPhoto(string photo)
        {
            var needsScroll = false;
            try
            {
                needsScroll = IsItemVisible(ImagesListBox, ImagesListBox.Items.Count - 1);
                _dataItems.Add(photo);
                _imagesItems.Add(photo);
                // Forces the item containers to be generated, so the ContainerFromIndex lookup
                // below can find the first one.
                ImagesListBox.UpdateLayout();
                // Auto-selecting the first photo raises SelectionChanged, which loads the large
                // preview.
                if (_dataItems.Count == 1)
                {
                    ImagesListBox.SelectedIndex = 0;
                }
                // Four items are treated as a full viewport here and in UpdateSliderValue, so the
                // slider only appears once there is something to scroll.
                if (_dataItems.Count > 4)
                {
                    ThumbnailSlider.Visibility = Visibility.Visible;
                }
                if (needsScroll)
                {
                    ImagesListBox.ScrollIntoView(ImagesListBox.Items[ImagesListBox.Items.Count - 1]);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            // Updated even when the add above threw, so the count always reflects _dataItems.
            FoundMessageText.Text = string.Format(Properties.Resources.FoundImages, _dataItems.Count.ToString("N0"));
            if (_vsp == null)
            {
                var listBoxItem = ImagesListBox.ItemContainerGenerator.ContainerFromIndex(0) as ListBoxItem;
                if (listBoxItem != null)
                {
                    _vsp = VisualTreeHelper.GetParent(listBoxItem) as VirtualizingStackPanel;
                }
            }
        }

        /// <summary>
        /// Writes a quality-100 JPEG thumbnail beside the photo, with "-thumb" appended to its
        /// path. An existing non-empty thumbnail counts as success without re-encoding. If the
        /// converter returns null or anything throws, the original photo is deleted and false is
        /// returned, so callers never list it.
        /// </summary>
        private bool SaveThumbnail(string photo)
        {
            try
            {
                var fiThumb = new FileInfo(photo + "-thumb");
                if (fiThumb.Exists && fiThumb.Length > 0) return true;
                var image = PathToThumbnailConverter.ConvertImage(photo);
                if (image == null)
                {
                    File.Delete(photo);
                    return false;
                }
                using (var fstream = new FileStream(photo + "-thumb", FileMode.Create))
                {
                    var encoder = new JpegBitmapEncoder();
                    encoder.QualityLevel = 100;
                    encoder.Frames.Add(BitmapFrame.Create(image));

                    encoder.Save(fstream);
                }

                // Polls until the new thumbnail can be opened for shared reading: up to 1000
                // attempts 10 ms apart, about 10 seconds. It returns false if the file never
                // opens.
                var attempt = 0;
                var fileok = false;
                while (!fileok && attempt < 1000)
                {
                    try
                    {
                        var checkStream = File.Open(photo + "-thumb", FileMode.Open, FileAccess.Read, FileShare.Read);
                        if (checkStream != null)
                        {
                            checkStream.Close();
                            fileok = true;
                        }
                    }
                    catch (IOException ex)
                    {
                        Log.Debug(string.Format("Caught IOException waiting for file: {0}", ex));
                    }
                    Thread.Sleep(10);
                    attempt++;
                }
                return fileok;
            }
            catch (Exception err)
            {
                Log.Error(err);
                File.Delete(photo);
                return false;
            }
        }

        /// <summary>
        /// Runs SaveThumbnail and AddPhoto on the calling thread, so it must be called from the UI
        /// thread, unlike the worker's OnPhotoFind path.
        /// </summary>
        private void ProcessNewPhoto(string photo)
        {
            if (SaveThumbnail(photo)) AddPhoto(photo);
        }

        private void StartSearch(string username)
        {
            LastImportInfo.SetInfo(username);
        }

        /// <summary>
        /// Aborts the worker through StopProcess. Code 0 makes ShowMessage only display the
        /// finished text.
        /// </summary>
        private void Finish(string username)
        {
            StopProcess();
            ShowMessage(0, Properties.Resources.Finished);
        }

        /// <summary>
        /// ImapConnect is created and subscribed on a new lowest-priority thread, and its
        /// SearchImages then runs on that thread. Every handler uses BeginInvoke, so the worker
        /// queues UI work without waiting for it.
        /// </summary>
        public void SearchImages()
        {
            var updaterThreadStart = new ThreadStart(delegate
            {
                var imapConnect = new ImapConnect();

                imapConnect.OnError += (codeError, message) =>
                {
                    MessageText.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), codeError, message);
                    // A failed reconnect pauses the search: ErrorPause runs on the UI thread and
                    // the isPauseProcess setter suspends this worker.
                    if (codeError == ErrorHelper.ReConnectImapFailed)
                    {
                        try
                        {
                            ProgressBar.Dispatcher.BeginInvoke(new Action<int>(ErrorPause), codeError);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex);
                        }
                    }
                };
                imapConnect.OnMessage += message => ProgressBar.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), new object[] { 0, message });
                imapConnect.OnProcess += (progress, maximum, foldername, mailBox, countMailBoxs) =>
                {
                    // The multi-mailbox text is used only when more than one mailbox is searched.
                    var message = countMailBoxs > 1 ? string.Format(Properties.Resources.SearchedEmails, progress.ToString("N0"), foldername, mailBox, countMailBoxs) : string.Format(Properties.Resources.SearchedEmailsNoFolder, progress.ToString("N0"), foldername);
                    ProgressBar.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), new object[] { 0, message });
                    ProgressBar.Dispatcher.BeginInvoke(new Action<int, int>(ProgressBarprocess), progress, maximum);
                };
                imapConnect.OnPhotoFind += (filename, totalBytesDownloaded) =>
                {
                    // Thumbnail encoding and its wait loop run on the worker so the UI stays
                    // responsive; only AddPhoto is queued. The bandwidth check runs for each found
                    // photo, whether or not its thumbnail succeeded.
                    if (SaveThumbnail(filename))
                        ProgressBar.Dispatcher.BeginInvoke(new Action<string>(AddPhoto), filename);
                    ProgressBar.Dispatcher.BeginInvoke(new Action<int>(CheckBandwidth), totalBytesDownloaded);
                };

                imapConnect.OnStart += username => ProgressBar.Dispatcher.BeginInvoke(new Action<string>(StartSearch), username);
                // Finish runs later on the UI thread and aborts the worker if it is still alive.
                imapConnect.OnFinish += userName => MessageText.Dispatcher.BeginInvoke(new Action<string>(Finish), userName);
                imapConnect.SearchImages(
                    ConstantsHelper.GetImapDirectoryName(_userName),
                    ImapConnectionHelper.Server(_userName),
                    ImapConnectionHelper.Port(_userName),
                    _userName, _password, _bNewFind,
                    _ignoreLess8K,
                    _ignoreGif,
                    _checkAfterDate,
                    _checkAfter);
            });

            // Stored in the static field before Start so that pause and abort can reach it.
            _updaterThread = new Thread(updaterThreadStart) {Priority = ThreadPriority.Lowest};
            _updaterThread.Start();
        }

        /// <summary>
        /// Called once per found photo. For example, a total of 2,000,000,000 exceeds
        /// 1,932,740,000, so the worker is paused and a modal Alert blocks this handler until it is
        /// dismissed.
        /// </summary>
        private void CheckBandwidth(int totalBytesDownloaded)
        {
            if (totalBytesDownloaded > MaxDownloadBytes)
            {
                ErrorPause(ErrorHelper.HighBandwidth);
                var bandwidthAlert = new Alert {Message = Properties.Resources.HighBandwidth};
                bandwidthAlert.ShowDialog();
            }
        }

        /// <summary>
        /// If the working directory cannot be created, a modal alert explains why and the window
        /// closes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            StartOverButton.IsEnabled = true;            
            if (!Directory.Exists(ConstantsHelper.WorkingPath))
            {
                try
                {
                    Directory.CreateDirectory(ConstantsHelper.WorkingPath);
                }
                catch (Exception)
                {
                    var nofolderAlert = new Alert { Message = string.Format(Properties.Resources.CannotCreateWorkingDirectory, ConstantsHelper.WorkingPath) };
                    nofolderAlert.ShowDialog();
                    Close();
                }
            }
        }

        /// <summary>
        /// Item indices from the panel's offset form a half-open visible range. Offset 3 with
        /// viewport 4 covers indices 3 to 6. The method returns false for an empty list or before
        /// _vsp is found.
        /// </summary>
        public bool IsItemVisible(ListBox lb, int index)
        {
            if (lb.Items.Count == 0 || _vsp == null) return false;
            var firstVisibleIndex = (int)_vsp.HorizontalOffset;
            var lastVisibleIndex = firstVisibleIndex + (int)_vsp.ViewportWidth;

            if (index >= firstVisibleIndex && index < lastVisibleIndex) return true;
            return false;
        }

        public int FromItemVisible(ListBox lb)
        {
            if (lb.Items.Count == 0 || _vsp == null) return -1;
            return (int)_vsp.HorizontalOffset;
        }

        /// <summary>
        /// Returns one past the last visible index, matching the exclusive end in IsItemVisible.
        /// </summary>
        public int ToItemVisible(ListBox lb)
        {
            if (lb.Items.Count == 0 || _vsp == null) return -1;
            return (int)_vsp.HorizontalOffset + (int)_vsp.ViewportWidth;
        }

        /// <summary>
        /// Pages right by one viewport. With first 3 and end 7 the width is 4, so item 11 (clamped
        /// to the last index) is scrolled into view, moving the strip about a page.
        /// </summary>
        private void ArrowRightButton_Click(object sender, RoutedEventArgs e)
        {
            if (ImagesListBox.Items.Count == 0) return;

            var first = FromItemVisible(ImagesListBox);
            var last = ToItemVisible(ImagesListBox);

            var dif = last - first;
            last += dif;

            if (last >= ImagesListBox.Items.Count)
                last = ImagesListBox.Items.Count - 1;
            ImagesListBox.ScrollIntoView(ImagesListBox.Items[last]);
        }

        /// <summary>
        /// Repeated events for an unchanged index are ignored so the fade does not restart. The
        /// full image is loaded from the selected absolute path and the fade storyboard starts as
        /// the source is swapped. Exceptions are logged so an unreadable file does not end the
        /// handler abruptly.
        /// </summary>
        private void ImagesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ImagesListBox.SelectedItem == null) return;
            if (_oldSelectIndex == ImagesListBox.SelectedIndex)
                return;
            _oldSelectIndex = ImagesListBox.SelectedIndex;

            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new Uri(ImagesListBox.SelectedItem.ToString(), UriKind.Absolute);
                bitmap.EndInit();
                ((Storyboard)image1.Resources["FadeInStoryboard"]).Begin(image1);
                image1.Source = bitmap;

                // Keeps the selection in view and, when the description window is open, points it
                // at the new image.
                ImagesListBox.ScrollIntoView(ImagesListBox.Items[ImagesListBox.SelectedIndex]);
                if (_descriptionwindow == null) return;
                _descriptionwindow.ImagePath = ImagesListBox.SelectedItem.ToString();
            }
            catch (Exception err) { Log.Error(err); }
        }

        /// <summary>
        /// Opens the selected file with its default shell handler.
        /// </summary>
        private void ImagesListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var list = (ListBox) sender;
            if (list.Items.Count == 0) return;
            var path = list.SelectedItem.ToString();
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Keeps a single description window. Closed clears the field and re-enables both buttons,
        /// so the next click builds a new one. OnStartProcess disables both buttons. OnStopProcess
        /// re-enables only the other mode's button, leaving the active one disabled while its
        /// window is open.
        /// </summary>
        private void CreatePhotoDescriptionWindow()
        {
            if (_descriptionwindow != null) return;
            _descriptionwindow = new PhotoDescriptionWindow(_userName);
            _descriptionwindow.Closed += delegate
            {
                TwitterButton.IsEnabled = true;
                FaceBookButton.IsEnabled = true;
                _descriptionwindow = null;
            };
            _descriptionwindow.OnStartProcess += delegate
            {
                FaceBookButton.IsEnabled = false;
                TwitterButton.IsEnabled = false;
            };
            _descriptionwindow.OnStopProcess += delegate
            {
                switch (_descriptionwindow.Mode)
                {
                    case PhotoDescriptionWindow.ModeEnum.FaceBook:
                        TwitterButton.IsEnabled = true;
                        break;
                    case PhotoDescriptionWindow.ModeEnum.Twitter:
                        FaceBookButton.IsEnabled = true;
                        break;
                }
            };
            // Dragging from the description window moves this window, and LocationChanged then
            // moves the description window with it.
            _descriptionwindow.OnDragDrop += () => DragMove();
        }

        /// <summary>
        /// The window is placed above FaceBookButton: its bottom edge sits 10 px below the button's
        /// top and its left edge 15 px to the button's left. With the button at (200, 500), the
        /// window at (100, 50) and a height of 300, Top = 260 and Left = 285.
        /// </summary>
        private void FaceBookButton_Click(object sender, RoutedEventArgs e)
        {
            if (ImagesListBox.Items.Count == 0) return;

            CreatePhotoDescriptionWindow();
            _descriptionwindow.Mode = PhotoDescriptionWindow.ModeEnum.FaceBook;
            _descriptionwindow.ImagePath = ImagesListBox.SelectedItem.ToString();
            FaceBookButton.IsEnabled = false;
            TwitterButton.IsEnabled = true;

            var position = FaceBookButton.TransformToAncestor(this).Transform(new Point(0, 0));
            _descriptionwindow.Top = position.Y - _descriptionwindow.Height + Top + 10;
            _descriptionwindow.Left = position.X + Left - 15;
            _descriptionwindow.Show();
        }

        private void TwitterButton_Click(object sender, RoutedEventArgs e)
        {
            if (ImagesListBox.Items.Count == 0) return;

            CreatePhotoDescriptionWindow();
            _descriptionwindow.Mode = PhotoDescriptionWindow.ModeEnum.Twitter;
            _descriptionwindow.ImagePath = ImagesListBox.SelectedItem.ToString();
            FaceBookButton.IsEnabled = true;
            TwitterButton.IsEnabled = false;
            
            // Twitter also anchors to FaceBookButton, so both modes share the position that
            // PhotosWindow_LocationChanged keeps.
            var position = FaceBookButton.TransformToAncestor(this).Transform(new Point(0, 0));
            _descriptionwindow.Top = position.Y - _descriptionwindow.Height + Top + 10;            
            _descriptionwindow.Left = position.X + Left - 15;
            _descriptionwindow.Show();
        }

        /// <summary>
        /// The setter acts only while the worker is alive; otherwise the value is dropped and the
        /// property keeps its old value. True suspends the thread and false resumes it, and the
        /// stored value is written afterwards so it mirrors the thread's state.
        /// </summary>
        [System.ComponentModel.Bindable(true)]        
        public bool isPauseProcess
        {
            get
            {
                return (bool)GetValue(IsPauseProcess);
            }

            set
            {
                if (_updaterThread != null && _updaterThread.IsAlive)
                {
                    if (value) _updaterThread.Suspend(); else _updaterThread.Resume();
                    SetValue(IsPauseProcess, value);
                }
            }
        }

        /// <summary>
        /// The current status text is saved before "Paused" replaces it, so resuming restores it.
        /// </summary>
        private void PauseButton_Click(object sender, RoutedEventArgs e)
        {
            isPauseProcess = !isPauseProcess;
            StartOverButton.Visibility = isPauseProcess ? Visibility.Visible : Visibility.Hidden;
            if (isPauseProcess)
                _messagetext = MessageText.Text;
            ShowMessage(0, isPauseProcess ? Properties.Resources.Paused : _messagetext);
        }

        /// <summary>
        /// Also checks the pause toggle so the button matches the suspended state, and a later
        /// click resumes the worker.
        /// </summary>
        private void ErrorPause(int errorCode)
        {
            isPauseProcess = true;
            StartOverButton.Visibility = Visibility.Visible;
            PauseButton.IsChecked = true;
        }

        /// <summary>
        /// Like SearchImages, but ViewDownload lists photos already saved for this user on a
        /// normal-priority thread, and no thumbnails are created here. On error the handler aborts
        /// whichever thread _updaterThread holds, normally this worker.
        /// </summary>
        internal void ViewDownloaded()
        {            
            var updaterThreadStart = new ThreadStart(delegate
            {
                var viewDownloaded = new ViewDownload(ConstantsHelper.GetImapDirectoryName(_userName));
                viewDownloaded.OnError += (codeError, message) =>
                {
                    MessageText.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), codeError, message);
                    try
                    {
                        _updaterThread.Abort();
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }
                };
                viewDownloaded.OnMessage += message => ProgressBar.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), new object[] { 0, message });
                viewDownloaded.OnProcess += (value, maximum) =>
                {
                    var message = string.Format(Properties.Resources.CheckingEmails, value, maximum);
                    ProgressBar.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), new object[] { 0, message });
                    ProgressBar.Dispatcher.BeginInvoke(new Action<int, int>(ProgressBarprocess), value, maximum);
                };
                viewDownloaded.OnPhotoFind += filename => ProgressBar.Dispatcher.BeginInvoke(new Action<string>(AddPhoto), filename);
                viewDownloaded.OnStart += username => ProgressBar.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), new object[] { 0, "Loading downloaded photos..." });
                viewDownloaded.OnFinish += username => ProgressBar.Dispatcher.BeginInvoke(new Action<int, string>(ShowMessage), new object[] { 0, "Viewing already downloaded photos" });
                viewDownloaded.SearchImages(_userName);
            });

            _updaterThread = new Thread(updaterThreadStart);
            _updaterThread.Start();
        }

        /// <summary>
        /// Pause is disabled first so it cannot be toggled while the worker is being aborted.
        /// </summary>
        private void StopProcess()
        {
            PauseButton.IsEnabled = false;
            AbortSearchProcess();
            PauseButton.Visibility = Visibility.Hidden;
            StartOverButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Does nothing once the worker has ended, so both Finish and window closing can call it.
        /// Any exception from Resume or Abort is logged rather than thrown.
        /// </summary>
        private void AbortSearchProcess()
        {
            try
            {
                if (_updaterThread != null && _updaterThread.IsAlive)
                {
                    MessageText.Text = Properties.Resources.StoppingProcess;                    
                    // A suspended thread is resumed before Abort so that the abort is delivered to
                    // a running thread. ThreadState is a set of flags: a thread suspended while it
                    // waits or sleeps is also WaitSleepJoin.
                    if ((_updaterThread.ThreadState & (System.Threading.ThreadState.Suspended |
                        System.Threading.ThreadState.SuspendRequested)) != 0)
                        _updaterThread.Resume();
                    _updaterThread.Abort();
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        /// <summary>
        /// Ends the description window and the worker together with this window, so neither
        /// outlives it.
        /// </summary>
        private void PhotosWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CloseDescriptionWindow();
            AbortSearchProcess();
        }

        private void CloseDescriptionWindow()
        {
            if (_descriptionwindow != null)
                _descriptionwindow.Close();

        }

        /// <summary>
        /// Re-pins the description window with the same offsets the button clicks use.
        /// </summary>
        private void PhotosWindow_LocationChanged(object sender, EventArgs e)
        {
            if (_descriptionwindow == null) return;
            {
                var position = FaceBookButton.TransformToAncestor(this).Transform(new Point(0, 0));
                _descriptionwindow.Top = position.Y - _descriptionwindow.Height + Top + 10;
                _descriptionwindow.Left = position.X + Left - 15;
            }
        }

        /// <summary>
        /// When minimized, the description window is hidden, not closed, so the field stays set and
        /// a later button click shows the same instance again.
        /// </summary>
        private void PhotosWindow_StateChanged(object sender, EventArgs e)
        {
            if (_descriptionwindow == null) return;
            var state = ((Window)sender).WindowState;
            if (state != WindowState.Minimized) return;
            TwitterButton.IsEnabled = true;
            FaceBookButton.IsEnabled = true;
            _descriptionwindow.Hide();                             
        }

        /// <summary>
        /// The right arrow stays enabled while items remain past the viewport. With offset 6,
        /// viewport 4 and extent 10, the test 10 &lt; 10 fails, so it is disabled.
        /// </summary>
        private void c_listBox_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ArrowRightButton.IsEnabled = ((int)e.HorizontalOffset + (int)e.ViewportWidth < e.ExtentWidth);
            ArrowLeftButton.IsEnabled = (e.HorizontalOffset > 0);
            if (!_isSliderGrabbed) UpdateSliderValue();
        }

        /// <summary>
        /// Mirrors the right arrow. With first 8 and end 12, item 4 is scrolled into view; a
        /// negative result is clamped to 0.
        /// </summary>
        private void ArrowLeftButton_Click(object sender, RoutedEventArgs e)
        {
            if (ImagesListBox.Items.Count == 0) return;

            var first = FromItemVisible(ImagesListBox);
            var last = ToItemVisible(ImagesListBox);

            var dif = last - first;
            first -= dif;

            if (first < 0)
                first = 0;

            ImagesListBox.ScrollIntoView(ImagesListBox.Items[first]);
        }

        /// <summary>
        /// The slider range is treated as 0 to 10000. With 40 items, 2500 maps to index 10, and
        /// 10000 maps to 40, which is clamped to 39.
        /// </summary>
        private void SliderChanged(object sender, RoutedEventArgs e)
        {
            if (ImagesListBox.Items.Count == 0) return;
            var newValue = (int)(ImagesListBox.Items.Count * ((Slider)sender).Value / 10000);
            if (newValue >= ImagesListBox.Items.Count) newValue = ImagesListBox.Items.Count - 1;
            ImagesListBox.ScrollIntoView(ImagesListBox.Items[newValue]);
        }

        /// <summary>
        /// One notch is 120 units of Delta and moves four items, with wheel-up scrolling left.
        /// Delta 240 gives 2 notches, or -8 items. Ceiling makes a delta of 60 count as one notch
        /// but -60 as zero.
        /// </summary>
        private void ListBoxMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (_vsp == null || ImagesListBox.Items.Count == 0) return;
            const int step = 120;
            var mouseNotches = (int)Math.Ceiling(((double)e.Delta / step));
            var index = (int)_vsp.HorizontalOffset;
            index += (mouseNotches) * (-4);
            if (index < 0)
            {
                index = 0;
            }
            else if (index >= ImagesListBox.Items.Count)
            {
                index = ImagesListBox.Items.Count - 1;
            }
            ImagesListBox.ScrollIntoView(ImagesListBox.Items[index]);
        }

        /// <summary>
        /// Inverse of SliderChanged over Count - 4 scroll positions: offset 18 with 40 items gives
        /// 18 / 36 × 10000 = 5000. The guard on 4 items also prevents dividing by zero.
        /// </summary>
        private void UpdateSliderValue()
        {
            if (ThumbnailSlider == null || _vsp == null || ImagesListBox.Items.Count <= 4) return;
            ThumbnailSlider.Value = _vsp.HorizontalOffset / (ImagesListBox.Items.Count - 4) * 10000;
        }

        /// <summary>
        /// The path is read on the UI thread before the mail thread starts. The apartment state is
        /// set before Start because it cannot be changed on a running thread.
        /// </summary>
        private void EmailButton_Click(object sender, RoutedEventArgs e)
        {
            if (ImagesListBox.Items.Count == 0) return;
            var imagepath = ImagesListBox.SelectedItem.ToString();
            var mailThreadStart = new ThreadStart(delegate
            {
                _mapi.AddAttachment(imagepath);
                _mapi.SendMailPopup("Lost Photos", "");
            });
            _mailthread = new Thread(mailThreadStart) { Priority = ThreadPriority.Lowest };
            _mailthread.SetApartmentState(ApartmentState.STA);
            _mailthread.Start();
        }

        /// <summary>
        /// Left and Right page like the arrow buttons, but only when those are enabled. Every key
        /// is marked handled so the ListBox's own keyboard navigation never changes the selection.
        /// </summary>
        private void ImagesListBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            switch (e.Key)
            {
                case Key.Right: if (ArrowRightButton.IsEnabled) ArrowRightButton_Click(sender, null); break;
                case Key.Left: if (ArrowLeftButton.IsEnabled) ArrowLeftButton_Click(sender, null); break;
            }
        }

        /// <summary>
        /// Key-down is swallowed too, for the same reason as the key-up handler.
        /// </summary>
        private void ImagesListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The /select switch opens Explorer on the parent folder with the user's photo directory
        /// highlighted.
        /// </summary>
        private void ExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("explorer.exe", "/select," + ConstantsHelper.GetImapDirectoryName(_userName));
        }

        private void SliderGrabbed(object sender, MouseEventArgs e)
        {
            _isSliderGrabbed = true;
        }

        private void SliderReleased(object sender, MouseEventArgs e)
        {
            _isSliderGrabbed = false;
        }
    }
}
