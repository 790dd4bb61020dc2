/*
 * Talks to the Nanoleaf panels' HTTP API. Every URL carries the address, port and auth token from
 * NanoSettings; GetEffectList reads the effect names, while SetEffect and SetColor send JSON PUT
 * requests. Failed requests are logged and swallowed: the effect list comes back empty and a
 * failed PUT only writes a log line, so callers get no exception from the network.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using NanoTwitchLeafs.Objects;
using Newtonsoft.Json;

namespace NanoTwitchLeafs.Controller
{
    public class NanoController
    {
        private readonly Logger _logger = Logger.Instance;
        /// <summary>
        /// One client per controller, reused for every request.
        /// </summary>
        private readonly HttpClient _client = new HttpClient();
        private readonly NanoSettings _settings;

        public NanoController(NanoSettings settings)
        {
            _settings = settings;
        }

        private string GetUrl(string path)
        {
            return $"http://{_settings.Address}:{_settings.Port}/api/v1/{_settings.AuthToken}/{path}";
        }

        public async Task<List<string>> GetEffectList()
        {
            try
            {
                // GetStringAsync throws on a non-success status such as a rejected token, so that
                // case also lands in the catch and yields an empty list.
                return JsonConvert.DeserializeObject<List<string>>(await _client.GetStringAsync(GetUrl("effects/effectsList")));
            }
            catch (Exception ex)
            {
                _logger.WriteSystemMessage("[Nano] Could not get the Effect List: " + ex.Message);
                return new List<string>();
            }
        }

        public void SetEffect(string effect)
        {
            Put("effects", new EffectObject { select = effect });
        }

        /// <summary>
        /// Sets a Color given as '#AARRGGBB' or '#RRGGBB' as Hue (0-360), Saturation and Brightness (0-100)
        /// </summary>
        public void SetColor(string color)
        {
            // Only the low 24 bits are read below, so an alpha byte in '#AARRGGBB' is ignored. A
            // string that is not hex throws here, outside any catch.
            var rgb = Convert.ToUInt32(color.TrimStart('#'), 16);
            double r = (rgb >> 16 & 0xFF) / 255.0, g = (rgb >> 8 & 0xFF) / 255.0, b = (rgb & 0xFF) / 255.0;
            double max = Math.Max(r, Math.Max(g, b)), delta = max - Math.Min(r, Math.Min(g, b));
            // Worked example for #FF336699: r=0.2, g=0.4, b=0.6, so max is b=0.6 and delta=0.4.
            // Hue is 60*((0.2-0.4)/0.4+4)=210, saturation 0.4/0.6*100≈67 and brightness 60. The +6
            // and %360 in the red branch keep a negative result inside 0-360.
            var hue = delta == 0 ? 0 : max == r ? 60 * ((g - b) / delta + 6) % 360 : max == g ? 60 * ((b - r) / delta + 2) : 60 * ((r - g) / delta + 4);
            var saturation = max == 0 ? 0 : delta / max * 100;
            Put("state", new { hue = new { value = (int)Math.Round(hue) }, sat = new { value = (int)Math.Round(saturation) }, brightness = new { value = (int)Math.Round(max * 100) } });
        }

        private void Put(string path, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            try
            {
                // Blocks the caller until the panels answer. A non-success status is not an
                // exception; it is only logged on the next line.
                var response = _client.PutAsync(GetUrl(path), content).GetAwaiter().GetResult();
                _logger.WriteDebugMessage($"[Nano] PUT {path} - {(int)response.StatusCode} {response.StatusCode}");
            }
            catch (Exception ex)
            {
                _logger.WriteSystemMessage($"[Nano] Could not PUT {path}: " + ex.Message);
            }
        }
    }
}
