// Stand-in for the LitJson library (JsonMapper, JsonData), over System.Text.Json:
// the members the scripts call, to read the web service's JSON answers.
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        private readonly JsonElement element;

        internal JsonData(JsonElement element)
        {
            this.element = element;
        }

        public JsonData this[string name]
        {
            // A JSON null gives a wrapper here; LitJson gives null.
            get { return new JsonData(element.GetProperty(name)); }
        }

        public JsonData this[int index]
        {
            get { return new JsonData(element[index]); }
        }

        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.EnumerateObject().Count(); }
        }

        public static explicit operator bool(JsonData data)
        {
            return data.element.GetBoolean();
        }

        public static explicit operator int(JsonData data)
        {
            return data.element.GetInt32();
        }

        public override string ToString()
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.True: return "True";
                case JsonValueKind.False: return "False";
                // Objects and arrays give raw JSON here; LitJson gives fixed placeholder text.
                default: return element.GetRawText();
            }
        }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonDocument.Parse(json).RootElement);
        }
    }
}
