using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Supervisor100.Helpers
{
    /// <summary>
    /// Keeps a JSON value of any shape as its raw text, and writes that text back as JSON.
    /// </summary>
    public class RawJsonStringConverter : JsonConverter<string?>
    {
        public override string? ReadJson(JsonReader reader, Type objectType, string? existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            return token.Type == JTokenType.Null ? null : token.ToString(Formatting.None);
        }

        public override void WriteJson(JsonWriter writer, string? value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                writer.WriteRawValue(value);
        }
    }
}
