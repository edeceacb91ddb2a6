// Stand-in for the JsonApiSerializer package, which is not served here: only the members the
// program calls. Reads and writes JSON:API documents (data, attributes, relationships, included,
// meta) into and out of plain models.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonApiSerializer
{
    /// <summary>
    /// Serializer settings whose root value is read from and written to a JSON:API document.
    /// </summary>
    public class JsonApiSerializerSettings : JsonSerializerSettings
    {
        public JsonApiSerializerSettings()
        {
            NullValueHandling = NullValueHandling.Ignore;
            Converters.Add(new DocumentRootConverter());
        }
    }

    internal class DocumentRootConverter : JsonConverter
    {
        [ThreadStatic]
        private static bool _inside;

        public override bool CanConvert(Type objectType) => !_inside;

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            var document = JToken.Load(reader);
            if (document.Type != JTokenType.Object)
                return null;
            var included = (document["included"] as JArray)?.OfType<JObject>().ToList() ?? new List<JObject>();
            var data = document["data"];
            JToken flat = data is JArray array
                ? new JArray(array.OfType<JObject>().Select(r => Flatten(r, included, 0)))
                : data is JObject resource ? Flatten(resource, included, 0) : JValue.CreateNull();
            return Inside(() => flat.ToObject(objectType, serializer));
        }

        private static JObject Flatten(JObject resource, List<JObject> included, int depth)
        {
            var flat = new JObject { ["id"] = resource["id"], ["type"] = resource["type"] };
            if (resource["attributes"] is JObject attributes)
                foreach (var attribute in attributes.Properties())
                    flat[attribute.Name] = attribute.Value;
            if (resource["meta"] is JObject meta)
                flat["meta"] = meta;
            if (resource["relationships"] is JObject relationships)
            {
                foreach (var relationship in relationships.Properties())
                {
                    var linked = relationship.Value["data"];
                    flat[relationship.Name] = new JObject
                    {
                        ["data"] = linked is JArray list
                            ? new JArray(list.OfType<JObject>().Select(l => Resolve(l, included, depth)))
                            : linked is JObject one ? Resolve(one, included, depth) : JValue.CreateNull()
                    };
                }
            }
            return flat;
        }

        private static JObject Resolve(JObject identifier, List<JObject> included, int depth)
        {
            var found = included.FirstOrDefault(i => (string?)i["type"] == (string?)identifier["type"] && (string?)i["id"] == (string?)identifier["id"]);
            return found != null && depth < 8 ? Flatten(found, included, depth + 1) : identifier;
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            var token = Inside(() => value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer));
            var data = token is JArray array
                ? new JArray(array.OfType<JObject>().Select(ToResource))
                : token is JObject obj ? ToResource(obj) : token;
            new JObject { ["data"] = data }.WriteTo(writer);
        }

        private static JObject ToResource(JObject flat)
        {
            var resource = new JObject();
            var attributes = new JObject();
            var relationships = new JObject();
            foreach (var property in flat.Properties())
            {
                if (property.Name is "id" or "type")
                    resource[property.Name] = property.Value;
                else if (property.Name.Equals("meta", StringComparison.OrdinalIgnoreCase))
                    resource["meta"] = property.Value;
                else if (property.Value is JObject related && related.ContainsKey("data"))
                    relationships[property.Name] = new JObject { ["data"] = Identifier(related["data"]) };
                else
                    attributes[property.Name] = property.Value;
            }
            if (attributes.HasValues)
                resource["attributes"] = attributes;
            if (relationships.HasValues)
                resource["relationships"] = relationships;
            return resource;
        }

        private static JToken Identifier(JToken? data) => data switch
        {
            JArray list => new JArray(list.Select(Identifier)),
            JObject one => new JObject { ["type"] = one["type"], ["id"] = one["id"] },
            _ => JValue.CreateNull()
        };

        private static T Inside<T>(Func<T> action)
        {
            bool previous = _inside;
            _inside = true;
            try
            {
                return action();
            }
            finally
            {
                _inside = previous;
            }
        }
    }
}

namespace JsonApiSerializer.JsonApi
{
    /// <summary>
    /// The meta block of a resource.
    /// </summary>
    public class Meta : Dictionary<string, JToken>
    {
    }

    /// <summary>
    /// A relationship of a resource; Data holds the related resource.
    /// </summary>
    public class Relationship<T>
    {
        [JsonProperty("data")]
        public T? Data { get; set; }
    }
}
