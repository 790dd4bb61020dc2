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

        private void Put(string path, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            try
            {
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
