/*
 * Starts the WPF application. OnStartup points log4net at a log file beside the executable and
 * reads Settings.json from the same folder. It then opens the commands database, builds the
 * Nanoleaf and Twitch controllers and the command logic that joins them, connects to chat and
 * shows the commands window. Logging is set up first so every later step can log, and the command
 * logic is built before Connect starts reading chat.
 */
using System;
using System.IO;
using System.Windows;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using NanoTwitchLeafs.Controller;
using NanoTwitchLeafs.Objects;
using Newtonsoft.Json;

namespace NanoTwitchLeafs
{
    public class App : Application
    {
        /// <summary>
        /// WPF requires its UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            var directory = AppDomain.CurrentDomain.BaseDirectory;
            var appender = new FileAppender { File = Path.Combine(directory, "NanoTwitchLeafs.log"), Layout = new PatternLayout("%date %-5level %message%newline") };
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(App).Assembly), appender);

            // A missing or unreadable Settings.json makes this throw, and startup stops here.
            var appSettings = JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(Path.Combine(directory, "Settings.json")));
            var commandRepository = new CommandRepository(Path.Combine(directory, "Commands.db"));
            var nanoController = new NanoController(appSettings.NanoSettings);
            var twitchController = new TwitchController(appSettings);
            new CommandLogicController(appSettings, twitchController, commandRepository, nanoController);
            twitchController.Connect();

            MainWindow = new CommandsWindow(commandRepository, nanoController);
            MainWindow.Show();
        }
    }
}
