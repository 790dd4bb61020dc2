/*
 * Follows the save pattern of clearing the command table and then inserting each row numbered from
 * 0. The row inserted before ClearAll must be gone, and the new rows must read back intact.
 */
using System.IO;
using System.Linq;
using NanoTwitchLeafs.Controller;
using NanoTwitchLeafs.Objects;
using Xunit;

namespace NanoTwitchLeafs.Tests
{
    public class CommandRepositoryTests
    {
        [Fact]
        public void CommandsWindowSavesAndLoadsItsRows()
        {
            // A new temp file gives every run an empty database.
            var repository = new CommandRepository(Path.GetTempFileName());
            repository.Insert(new Command { ID = 0, CMD = "!old", Type = "Effect", ValueColor = "", ValueEffect = "Flames", Points = 1 });

            // SaveCmd_Button_Click: clear the table, then insert each row numbered from 0
            repository.ClearAll();
            repository.Insert(new Command { ID = 0, CMD = "!red", Type = "Color", ValueColor = "#FFFF0000", ValueEffect = "", Points = 10 });
            repository.Insert(new Command { ID = 1, CMD = "!fire", Type = "Effect", ValueColor = "", ValueEffect = "Flames", Points = 25 });

            // Sorted by ID so the check does not depend on the table's read order.
            Assert.Equal(new[] { "!red", "!fire" }, repository.GetList().OrderBy(c => c.ID).Select(c => c.CMD));
            var fire = repository.GetByCommandName("!fire");
            Assert.Equal(("Effect", "Flames", 25), (fire.Type, fire.ValueEffect, fire.Points));
            // Null confirms that ClearAll removed the earlier row.
            Assert.Null(repository.GetByCommandName("!old"));
        }
    }
}
