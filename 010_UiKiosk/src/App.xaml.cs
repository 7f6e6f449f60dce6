using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;

namespace Ui.Kiosk
{
    /// <summary>
    /// The program's start: builds the kiosk once through IocContainer and shows the main window.
    /// </summary>
    public partial class App : Application
    {
        public static new App Current => (App)Application.Current;

        /// <summary>
        /// Set once in OnStartup; every screen resolves its view model here.
        /// </summary>
        public IServiceProvider Services { get; private set; }

        /// <summary>
        /// Shared player for the success and cancel sounds; used on the UI thread only.
        /// </summary>
        public MediaPlayer MediaPlayer { get; } = new MediaPlayer();

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Services = IocContainer.ConfigureServices();

            MainWindow = new MainWindow { DataContext = Services.GetService<MainViewModel>() };
            MainWindow.Show();
        }
    }
}
