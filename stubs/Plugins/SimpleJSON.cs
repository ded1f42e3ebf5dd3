// Replacement for SimpleJSON's JSONNode and JSON, on System.Text.Json: only what the game calls.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>A missing key or index gives an empty node (Value "", AsInt 0, AsBool false), never null.</summary>
    public class JSONNode
    {
        readonly JsonElement? element;
        JSONNode(JsonElement? element) { this.element = element; }

        /// <summary>Empty or invalid text gives null.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            try
            {
                using (var doc = JsonDocument.Parse(aJSON)) return new JSONNode(doc.RootElement.Clone());
            }
            catch (JsonException) { return null; }
        }
        JsonValueKind Kind => element?.ValueKind ?? JsonValueKind.Undefined;
        public JSONNode this[string aKey] =>
            new JSONNode(Kind == JsonValueKind.Object && element.Value.TryGetProperty(aKey, out var v) ? v : (JsonElement?)null);
        public JSONNode this[int aIndex] =>
            new JSONNode(Kind == JsonValueKind.Array && aIndex >= 0 && aIndex < Count ? element.Value[aIndex] : (JsonElement?)null);
        public int Count =>
            Kind == JsonValueKind.Array ? element.Value.GetArrayLength() : Kind == JsonValueKind.Object ? element.Value.EnumerateObject().Count() : 0;
        public string Value
        {
            get
            {
                switch (Kind)
                {
                    case JsonValueKind.String: return element.Value.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return element.Value.GetRawText();
                    default: return "";
                }
            }
        }
        public int AsInt => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0;
        public bool AsBool => bool.TryParse(Value, out var b) && b;
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
    }
}
