// Stand-in for the JSONObject library (class JSONObject): a JSON value that src/hive builds with AddField,
// reads with GetField/Count/IsArray/list, and prints with ToString. Only the members src/hive calls.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
	enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public delegate void FieldNotFound(string name);

	public List<JSONObject> list;
	Type type = Type.NULL;
	List<string> keys;
	string str;
	double n;
	bool b;

	public JSONObject()
	{
	}

	JSONObject(Type type)
	{
		this.type = type;
	}

	/// <summary>Fields of an object or elements of an array; 0 for any other value.</summary>
	public int Count { get { return list == null ? 0 : list.Count; } }

	public bool IsArray { get { return type == Type.ARRAY; } }

	public void AddField(string name, string val)
	{
		AddField(name, val == null ? new JSONObject() : new JSONObject(Type.STRING) { str = val });
	}

	public void AddField(string name, bool val)
	{
		AddField(name, new JSONObject(Type.BOOL) { b = val });
	}

	public void AddField(string name, int val)
	{
		AddField(name, new JSONObject(Type.NUMBER) { n = val });
	}

	void AddField(string name, JSONObject obj)
	{
		// A blank value becomes an object when its first field is added.
		if (type != Type.OBJECT)
		{
			type = Type.OBJECT;
			list = new List<JSONObject>();
			keys = new List<string>();
		}
		keys.Add(name);
		list.Add(obj ?? new JSONObject());
	}

	/// <summary>The value under name, or null when this is no object or has no such field.</summary>
	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT)
			return null;
		int i = keys.IndexOf(name);
		return i < 0 ? null : list[i];
	}

	// Each GetField(ref field, name) leaves the field as it was when the key is missing or holds
	// another kind of value, and then calls fail (when given) with the name.
	public void GetField(ref string field, string name, FieldNotFound fail = null)
	{
		JSONObject v = GetField(name);
		if (v != null && v.type == Type.STRING) field = v.str;
		else if (fail != null) fail(name);
	}

	public void GetField(ref bool field, string name, FieldNotFound fail = null)
	{
		JSONObject v = GetField(name);
		if (v != null && v.type == Type.BOOL) field = v.b;
		else if (fail != null) fail(name);
	}

	public void GetField(ref int field, string name, FieldNotFound fail = null)
	{
		JSONObject v = GetField(name);
		if (v != null && v.type == Type.NUMBER) field = (int)v.n;
		else if (fail != null) fail(name);
	}

	public void GetField(ref long field, string name, FieldNotFound fail = null)
	{
		JSONObject v = GetField(name);
		if (v != null && v.type == Type.NUMBER) field = (long)v.n;
		else if (fail != null) fail(name);
	}

	public void GetField(ref double field, string name, FieldNotFound fail = null)
	{
		JSONObject v = GetField(name);
		if (v != null && v.type == Type.NUMBER) field = v.n;
		else if (fail != null) fail(name);
	}

	/// <summary>The value as JSON text.</summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.STRING: PrintString(sb, str); break;
			case Type.NUMBER: sb.Append(n.ToString("R", CultureInfo.InvariantCulture)); break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.OBJECT:
				sb.Append('{');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					PrintString(sb, keys[i]);
					sb.Append(':');
					list[i].Print(sb);
				}
				sb.Append('}');
				break;
			case Type.ARRAY:
				sb.Append('[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					list[i].Print(sb);
				}
				sb.Append(']');
				break;
			default: sb.Append("null"); break;
		}
	}

	static void PrintString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}
