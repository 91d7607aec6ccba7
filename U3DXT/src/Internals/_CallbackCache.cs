/*
 * Keeps the managed side of every native callback. _Add stores a handler with the static bridge
 * that unpacks native arguments for it (and the owner, so both live as long as native code may
 * call) and returns the key that native code is given. Native code calls _Call with that key and
 * the arguments serialized; the bridge gets them as a dictionary and its result goes back
 * serialized (null when the callback answers nothing).
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace U3DXT.iOS.Native.Internals {
	public static class _CallbackCache {
		private class _Entry {
			internal Func<Delegate, Dictionary<string, object>, object> bridge;
			internal Delegate handler;
			internal object owner;
		}

		private static readonly Dictionary<string, _Entry> _entries = new Dictionary<string, _Entry>();
		private static int _count;

		public static string _Add(Func<Delegate, Dictionary<string, object>, object> bridge, Delegate handler, object owner) {
			lock (_entries) {
				string key = "cb" + (++_count);
				_entries[key] = new _Entry { bridge = bridge, handler = handler, owner = owner };
				return key;
			}
		}

		public static void _Remove(string key) {
			lock (_entries) {
				_entries.Remove(key);
			}
		}

		// called by native code through the function CoreXT._Init handed it
		internal static string _Call(string key, string args) {
			_Entry entry;
			lock (_entries) {
				_entries.TryGetValue(key, out entry);
			}
			if (entry == null) {
				Debug.LogError("No callback for key " + key);
				return null;
			}
			try {
				return entry.bridge(entry.handler, _Serializer._DeserializeArgs(args)) as string;
			} catch (Exception e) {
				// an exception must not cross into native code
				Debug.LogError(e.ToString());
				return null;
			}
		}
	}
}
