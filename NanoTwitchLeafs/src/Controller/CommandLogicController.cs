/*
 * Reacts to Twitch chat messages by running stored commands through the NanoController. Every
 * message that starts with "!" is handled. An exact "!nano help" replies with the command list or
 * a disabled notice, and any other text is looked up as a command. A command that is found must
 * pass the enabled check, an optional cooldown measured from the last applied command, and an
 * optional points charge before its color or effect is sent to the device.
 */
using NanoTwitchLeafs.Objects;
using NanoTwitchLeafs.Repositories;
using System;

namespace NanoTwitchLeafs.Controller
{
    internal class CommandLogicController
    {
        private readonly Logger _logger;
        private readonly AppSettings _appSettings;
        private readonly TwitchController _twitchController;
        private readonly CommandRepository _commandRepository;
        private readonly NanoController _nanoController;
        /// <summary>
        /// Time of the last applied command. It is set at construction, so the cooldown also
        /// applies right after start-up.
        /// </summary>
        private DateTime lastChange;
        private string lastChangeUser;
        private const string CommandPrefix = "!";

        public CommandLogicController(AppSettings settings, TwitchController twitchController, CommandRepository commandRepository, NanoController nanoController)
        {
            _logger = Logger.Instance;
            _appSettings = settings;
            _twitchController = twitchController;
            // Subscribing here routes every chat message received after construction through
            // HandleCommand.
            _twitchController.OnChatMessageReceived += HandleCommand;
            _commandRepository = commandRepository;
            _nanoController = nanoController;
            lastChange = DateTime.Now;
        }

        private void HandleCommand(string username, string message)
        {
            if (!message.StartsWith(CommandPrefix)) return;
            // Only an exact match counts; "!nano help" followed by extra text falls through to the
            // command lookup.
            if (message == "!nano help" && _appSettings.NanoSettings.CommandsEnabled)
            {
                var helpMessage = "Active Commands: ";
                foreach (var cmd in _commandRepository.GetList())
                {
                    // Produces text such as " [!red - 20 Points]" for each command, in repository
                    // order.
                    helpMessage += " [" + cmd.CMD + " - " + cmd.Points.ToString() + " Points]";
                }
                if (_appSettings.WhisperMode)
                {
                    _twitchController.SendWhisper(username, helpMessage);
                }
                else
                {
                    _twitchController.SendMessageToChat($"@{username}! {helpMessage}!");
                }
            }
            else if (message == "!nano help" && !_appSettings.NanoSettings.CommandsEnabled)
            {
                if (_appSettings.WhisperMode)
                {
                    _twitchController.SendWhisper(username, "Sorry. Commands are currently not enabled!");
                }
                else
                {
                    _twitchController.SendMessageToChat($"Sorry @{username}! Commands are currently not enabled!");
                }
            }
            else
            {
                // The whole message, not just its first word, is passed as the command name.
                var command = _commandRepository.GetByCommandName(message);
                if (command == null)
                {
                    _logger.WriteDebugMessage("[Nano][Warning] - Selected command was 'null'!");
                    return;
                }

                if (!_appSettings.NanoSettings.CommandsEnabled)
                {
                    if (_appSettings.WhisperMode)
                    {
                        _twitchController.SendWhisper(username, "Sorry. Commands are currently not enabled!");
                    }
                    else
                    {
                        _twitchController.SendMessageToChat($"Sorry @{username}! Commands are currently not enabled!");
                    }
                }
                else
                {
                    if (_appSettings.NanoSettings.CooldownEnabled)
                    {
                        // For example, with Cooldown 30 and the last change 12 seconds ago, 12 <
                        // 30, so the request is refused. This reply goes to chat even in whisper
                        // mode.
                        if ((DateTime.Now - lastChange).TotalSeconds < _appSettings.NanoSettings.Cooldown)
                        {
                            _twitchController.SendMessageToChat($"Sorry @{username}! This is on Cooldown!");
                            return;
                        }
                    }
                    if (_appSettings.PointsDatabaseSettings.ArePointsEnabled)
                    {
                        var pointsSettings = _appSettings.PointsDatabaseSettings;
                        // A new point repository is created for each command, chosen by IsSQLite.
                        IPointRepository pointRepository = pointsSettings.IsSQLite
                            ? (IPointRepository)new PointsRepository(pointsSettings.SQLitePath)
                            : new MySqlController(pointsSettings.Url, pointsSettings.DatabaseName, pointsSettings.Username, pointsSettings.Password);
                        var currPoints = pointRepository.GetPoints(username);
                        // Equal points are enough: a user with 20 points can run a 20-point
                        // command and is left with 0. Points are deducted before the device call.
                        if (currPoints < command.Points)
                        {
                            _twitchController.SendMessageToChat($"Sorry @{username}! You dont have enough Points to do that!");
                            return;
                        }
                        else
                        {
                            var newPoints = currPoints - command.Points;
                            pointRepository.WritePoints(username, newPoints);
                        }
                    }
                    if (command.Type == "Effect")
                    {
                        _nanoController.SetEffect(command.ValueEffect);
                    }
                    else if (command.Type == "Color")
                    {
                        _nanoController.SetColor(command.ValueColor);
                    }
                    // Updated after any command that got past the checks, including one whose Type
                    // matches neither branch. Refused requests return earlier and leave the
                    // cooldown unchanged.
                    lastChange = DateTime.Now;
                    lastChangeUser = username;
                }
            }
        }
    }
}
