// SimpleJSON stand-in: JSON nodes read through System.Text.Json; a missing key or index reads as an empty node.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.wrap(JsonSerializer.Deserialize<JsonElement>(aJSON));
		}
	}

	/// <summary>
	/// Nodes here can only be read: the indexers have no setters, unlike SimpleJSON, where
	/// assigning to a key or index sets or adds a value.
	/// </summary>
	public class JSONNode
	{
		protected JsonElement e;
		protected bool has;

		internal static JSONNode wrap(JsonElement e)
		{
			JSONNode n = e.ValueKind == JsonValueKind.Array ? new JSONArray() : new JSONNode();
			n.e = e;
			n.has = true;
			return n;
		}

		public virtual JSONNode this[string aKey]
		{
			get { JsonElement v; return has && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(aKey, out v) ? wrap(v) : new JSONNode(); }
		}

		public virtual JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < Count && e.ValueKind == JsonValueKind.Array ? wrap(e[aIndex]) : new JSONNode(); }
		}

		public virtual int Count
		{
			get { return !has ? 0 : e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : e.ValueKind == JsonValueKind.Object ? e.EnumerateObject().Count() : 0; }
		}

		public virtual string Value
		{
			get
			{
				if (!has || e.ValueKind == JsonValueKind.Object || e.ValueKind == JsonValueKind.Array) return "";
				return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			}
		}

		public virtual int AsInt
		{
			get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
		}

		public virtual float AsFloat
		{
			get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
		}

		public virtual JSONArray AsArray
		{
			get { return this as JSONArray ?? (has ? null : new JSONArray()); }
		}

		public override string ToString()
		{
			return has ? e.GetRawText() : "";
		}
	}

	public class JSONArray : JSONNode
	{
	}
}
