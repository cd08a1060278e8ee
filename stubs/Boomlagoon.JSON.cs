// Small working replacement for the Boomlagoon JSON asset (a Unity asset that NuGet does not serve):
// only the members that GameManager.Objekti's callers use.
using System.Collections.Generic;

namespace Boomlagoon.JSON {
	public class JSONValue {
		public double Number;
		public static implicit operator JSONValue(double number) { return new JSONValue { Number = number }; }
	}

	public class JSONObject {
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();
		// null for a missing key.
		public JSONValue this[string key] { get { JSONValue value; return values.TryGetValue(key, out value) ? value : null; } }
		// A key already there is replaced.
		public void Add(string key, JSONValue value) { values[key] = value; }
	}
}
