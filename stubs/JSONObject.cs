// Replacement for the outside script JSONObject: only the members src/ calls, with the parsing handed
// to System.Text.Json.
using System.Text.Json;

public class JSONObject {
	private JsonElement element;

	public JSONObject (string str) : this (JsonDocument.Parse (str).RootElement) {
	}

	private JSONObject (JsonElement element) {
		this.element = element;
	}

	/// <summary>The named field of an object, or null when it has none.</summary>
	public JSONObject GetField (string name) {
		JsonElement field;
		return element.TryGetProperty (name, out field) ? new JSONObject (field) : null;
	}

	/// <summary>The value of a number.</summary>
	public float n {
		get { return element.GetSingle (); }
	}
}
