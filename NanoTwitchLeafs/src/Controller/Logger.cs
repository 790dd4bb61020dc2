using log4net;

namespace NanoTwitchLeafs.Controller
{
    public class Logger
    {
        /// <summary>
        /// One shared instance that sends debug and info messages to log4net, wherever App
        /// configured its output.
        /// </summary>
        public static Logger Instance { get; } = new Logger();

        private readonly ILog _logger = LogManager.GetLogger(typeof(Logger));

        public void WriteDebugMessage(string message)
        {
            _logger.Debug(message);
        }

        public void WriteSystemMessage(string message)
        {
            _logger.Info(message);
        }
    }
}
