using NanoTwitchLeafs.Objects;
using Xunit;

namespace NanoTwitchLeafs.Tests
{
    public class ChatTests
    {
        [Fact]
        public void HelpListsTheCommandsAndAnEffectCommandSelectsItsEffect()
        {
            using var run = new ChatRun();
            run.Commands.Insert(new Command { ID = 0, CMD = "!fire", Type = "Effect", ValueColor = "", ValueEffect = "Flames", Points = 25 });
            run.Start();

            Assert.Equal("@viewer! Active Commands:  [!fire - 25 Points]!", run.Type("viewer", "!nano help"));
            run.Chat.Say("viewer", "!fire");
            run.Sync();
            Assert.Equal("Flames", run.Panels.SelectedEffect);
        }
    }
}
