// Stand-in for the Unity JSON library JSONObject: only the members the scripts use. Parsing is
// handed to System.Text.Json; print() and ToString() give compact JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;
	public List<string> keys = new List<string> ();
	public List<JSONObject> list = new List<JSONObject> ();
	public string str;
	public double n;
	public bool b;

	public JSONObject (Type t)
	{
		type = t;
	}

	public JSONObject (string json)
	{
		using (JsonDocument d = JsonDocument.Parse (json))
			Read (d.RootElement);
	}

	JSONObject (JsonElement e)
	{
		Read (e);
	}

	void Read (JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in e.EnumerateObject ()) AddField (p.Name, new JSONObject (p.Value));
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement v in e.EnumerateArray ()) list.Add (new JSONObject (v));
			break;
		case JsonValueKind.String: type = Type.STRING; str = e.GetString (); break;
		case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble (); break;
		case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean (); break;
		default: type = Type.NULL; break;
		}
	}

	public void AddField (string name, JSONObject obj)
	{
		// The type is left as it was, unlike the library's AddField, which turns the object into
		// an OBJECT. A null obj is added here; the library skips it.
		keys.Add (name);
		list.Add (obj);
	}

	public void AddField (string name, int val)
	{
		AddField (name, new JSONObject (Type.NUMBER) { n = val });
	}

	public void AddField (string name, string val)
	{
		AddField (name, new JSONObject (Type.STRING) { str = val });
	}

	public JSONObject GetField (string name)
	{
		int i = keys.IndexOf (name);
		return i < 0 ? null : list [i];
	}

	// A missing field throws NullReferenceException.
	public int GetFieldi (string name)
	{
		return (int)GetField (name).n;
	}

	public string print ()
	{
		switch (type) {
		case Type.STRING: return JsonSerializer.Serialize (str);
		case Type.NUMBER: return n.ToString (CultureInfo.InvariantCulture);
		case Type.BOOL: return b ? "true" : "false";
		case Type.OBJECT: case Type.ARRAY:
			string[] a = new string[list.Count];
			for (int i = 0; i < a.Length; i++) a [i] = (type == Type.OBJECT ? JsonSerializer.Serialize (keys [i]) + ":" : "") + list [i].print ();
			return type == Type.OBJECT ? "{" + string.Join (",", a) + "}" : "[" + string.Join (",", a) + "]";
		}
		return "null";
	}

	public override string ToString ()
	{
		return print ();
	}
}
