// Small working replacement of SimpleJSON (not the library's code): the parse and the reads that
// the game makes, handing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement m_element;

        JSONNode(JsonElement element)
        {
            m_element = element;
        }

        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(document.RootElement.Clone());
            }
        }

        /// <summary>The member of an object by name, null when there is none.</summary>
        public JSONNode this[string aKey]
        {
            get
            {
                return m_element.ValueKind == JsonValueKind.Object && m_element.TryGetProperty(aKey, out JsonElement child)
                    ? new JSONNode(child) : null;
            }
        }

        public string Value
        {
            get { return m_element.ValueKind == JsonValueKind.String ? m_element.GetString() : m_element.GetRawText(); }
        }

        public int AsInt
        {
            get { return int.TryParse(Value, out int value) ? value : 0; }
        }
    }
}
