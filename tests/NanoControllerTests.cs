/*
 * Checks GetEffectList against a local panel server. The right token returns both effects in
 * order. A wrong token, or port 1 where the test expects no answer, returns an empty list instead
 * of throwing.
 */
using System.Threading.Tasks;
using NanoTwitchLeafs.Controller;
using NanoTwitchLeafs.Objects;
using NanoTwitchLeafs.Stubs;
using Xunit;

namespace NanoTwitchLeafs.Tests
{
    public class NanoControllerTests
    {
        [Fact]
        public async Task EffectListComesFromThePanelsAndIsEmptyWhenTheyRefuseOrDoNotAnswer()
        {
            using var panels = new PanelServer(0, "token", new[] { "Flames", "Northern Lights" });
            async Task<string[]> EffectsWith(int port, string token) =>
                (await new NanoController(new NanoSettings { Address = "127.0.0.1", Port = port, AuthToken = token }).GetEffectList()).ToArray();

            Assert.Equal(new[] { "Flames", "Northern Lights" }, await EffectsWith(panels.Port, "token"));
            // The server rejects this token, and the resulting exception is turned into an empty
            // list.
            Assert.Empty(await EffectsWith(panels.Port, "wrong"));
            Assert.Empty(await EffectsWith(1, "token"));
        }
    }
}
