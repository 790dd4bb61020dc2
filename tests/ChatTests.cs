/*
 * Runs the program's chat path end to end against local chat and panel servers. Each test seeds
 * two commands: !fire selects Flames for 25 points and !blue sets #FF336699 for 5. It then starts
 * the run, types messages and checks the reply and the panels' state. Settings changes go through
 * StartRun's callback, which runs before Start so the controllers see them.
 */
using System.Threading;
using NanoTwitchLeafs.Objects;
using Xunit;

namespace NanoTwitchLeafs.Tests
{
    public class ChatTests
    {
        private static ChatRun StartRun(System.Action<AppSettings> configure = null)
        {
            var run = new ChatRun();
            configure?.Invoke(run.Settings);
            // Commands are stored before Start, so they exist before any chat line arrives.
            run.Commands.Insert(new Command { ID = 0, CMD = "!fire", Type = "Effect", ValueColor = "", ValueEffect = "Flames", Points = 25 });
            run.Commands.Insert(new Command { ID = 1, CMD = "!blue", Type = "Color", ValueColor = "#FF336699", ValueEffect = "", Points = 5 });
            run.Start();
            return run;
        }

        [Fact]
        public void HelpListsTheCommandsAndAnEffectCommandSelectsItsEffect()
        {
            using var run = StartRun();
            Assert.Equal("@viewer! Active Commands:  [!fire - 25 Points] [!blue - 5 Points]!", run.Type("viewer", "!nano help"));
            run.Chat.Say("viewer", "!fire");
            // The help reply comes only after the earlier !fire has been handled, so the panels
            // can be checked next.
            run.Sync();
            Assert.Equal("Flames", run.Panels.SelectedEffect);
        }

        [Fact]
        public void ColorCommandSetsHueSaturationAndBrightness()
        {
            using var run = StartRun();
            run.Chat.Say("viewer", "!blue");
            run.Sync();
            // These numbers are #FF336699 converted as in NanoController.SetColor: hue 210,
            // saturation 67, brightness 60.
            Assert.Equal((210, 67, 60), run.Panels.Color);
        }

        [Fact]
        public void CommandWithinTheCooldownIsRefused()
        {
            using var run = StartRun(s => (s.NanoSettings.CooldownEnabled, s.NanoSettings.Cooldown) = (true, 1));
            // Waits longer than the 1-second cooldown before sending the first command.
            Thread.Sleep(1100);
            run.Chat.Say("viewer", "!fire");
            Assert.Equal("Sorry @other! This is on Cooldown!", run.Type("other", "!blue"));
            // Hue 0 shows that the refused !blue never reached the panels.
            Assert.Equal(("Flames", 0), (run.Panels.SelectedEffect, run.Panels.Color.Hue));
        }

        [Fact]
        public void DisabledCommandsAreRefused()
        {
            using var run = StartRun(s => s.NanoSettings.CommandsEnabled = false);
            Assert.Equal("Sorry @viewer! Commands are currently not enabled!", run.Type("viewer", "!nano help"));
            Assert.Equal("Sorry @viewer! Commands are currently not enabled!", run.Type("viewer", "!fire"));
            // No effect was selected, so the refused !fire reached nothing.
            Assert.Null(run.Panels.SelectedEffect);
        }

        [Fact]
        public void WhisperModeAnswersHelpWithAWhisper()
        {
            using var run = StartRun(s => s.WhisperMode = true);
            // In whisper mode the reply has no "@viewer!" prefix or trailing "!".
            Assert.Equal("/w viewer Active Commands:  [!fire - 25 Points] [!blue - 5 Points]", run.Type("viewer", "!nano help"));
        }
    }
}
