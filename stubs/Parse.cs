// Stand-in for the Parse client: the server's config is the JSON object in the file that PARSE_CONFIG names.
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseConfig
    {
        JsonElement parameters;

        // Faults, as a failed fetch would, when PARSE_CONFIG is unset or its file can't be read or parsed.
        public static Task<ParseConfig> GetAsync()
        {
            string path = Environment.GetEnvironmentVariable("PARSE_CONFIG");
            Console.WriteLine("Parse: fetches the config from " + path);
            try { return Task.FromResult(new ParseConfig { parameters = JsonDocument.Parse(File.ReadAllText(path)).RootElement }); }
            catch (Exception e) { return Task.FromException<ParseConfig>(e); }
        }

        // Throws when the key is absent.
        public T Get<T>(string key) => parameters.GetProperty(key).Deserialize<T>();
    }
}
