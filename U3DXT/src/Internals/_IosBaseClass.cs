/*
 * Base of every managed wrapper of a native object. A wrapper knows its native object only by the
 * id string native code gave it. Constructors pass _newHelper to say that they make the native
 * object themselves and then call _Init with the id that came back, which registers the wrapper in
 * _ObjectCache so that the same id always resolves to this one wrapper.
 */
namespace U3DXT.iOS.Native.Internals {
	/// <summary>
	/// Marks a constructor call that makes its own native object.
	/// </summary>
	public sealed class _NewHelper {
		internal _NewHelper() {
		}
	}

	public abstract class _IosBaseClass {
		protected static readonly _NewHelper _newHelper = new _NewHelper();

		protected internal string _uuid;

		protected _IosBaseClass(_NewHelper helper) {
		}

		/// <summary>
		/// The native object's id.
		/// </summary>
		public string Uuid {
			get {
				return _uuid;
			}
		}

		protected virtual void _Init(string className, string uuid) {
			_uuid = uuid;
			_ObjectCache._Add(this);
		}
	}
}
