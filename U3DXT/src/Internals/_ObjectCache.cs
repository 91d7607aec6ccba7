/*
 * One managed wrapper per native id. _Create gives the wrapper already made for an id; for an id
 * seen the first time it makes a wrapper of the given type without running a constructor, because
 * the native object exists already. An empty or null id stands for a nil object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace U3DXT.iOS.Native.Internals {
	public static class _ObjectCache {
		private static readonly Dictionary<string, _IosBaseClass> _objects = new Dictionary<string, _IosBaseClass>();

		internal static void _Add(_IosBaseClass obj) {
			lock (_objects) {
				_objects[obj.Uuid] = obj;
			}
		}

		public static object _Create(Type type, string uuid) {
			if (uuid == null || uuid.Length == 0)
				return null;
			lock (_objects) {
				_IosBaseClass obj;
				if (!_objects.TryGetValue(uuid, out obj)) {
					obj = RuntimeHelpers.GetUninitializedObject(type) as _IosBaseClass;
					obj._uuid = uuid;
					_objects[uuid] = obj;
				}
				return obj;
			}
		}
	}
}
