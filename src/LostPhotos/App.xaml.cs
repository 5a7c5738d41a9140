/*
 * On startup, routes unhandled UI-thread exceptions to a log4net logger so the app keeps running,
 * and starts a NetSparkle update-check loop against a remote version feed.
 */
namespace LostPhotos {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App {
		protected readonly log4net.ILog Log = log4net.LogManager.GetLogger("MyLogger");

		private AppLimit.NetSparkle.Sparkle _sparkle;

		private void Application_Startup(object sender, System.Windows.StartupEventArgs e) {
			Dispatcher.UnhandledException += App_DispatcherUnhandledException;

			_sparkle = new AppLimit.NetSparkle.Sparkle("http://updates.example/windows/versioninfo.xml");
			_sparkle.StartLoop(true, true);
		}

		private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
			Log.Error(e.Exception);
			// Marking the exception handled stops WPF from ending the application; the error is
			// only logged.
			e.Handled = true;
		}
	}
}
