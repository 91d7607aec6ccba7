/*
 * The bindings' shared core. _Init runs once, on the first use of any binding: it makes the
 * main-thread runner and, on a device, hands native code the one function through which every
 * native callback comes back into managed code. RunOnMainThread queues work for the runner, which
 * runs it on the next frame. _CheckTrial asks native code whether this is a trial build and, if so,
 * shows the trial message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using U3DXT.iOS.Native.Internals;


namespace U3DXT.Core {
	public static class CoreXT {

	/*================================================================================*\
	CoreXT state
	\*================================================================================*/
		private static bool _initialized;
		private static _MainThreadRunner _runner;
		// kept here so the garbage collector never frees what native code calls
		private static _NativeCallback _callback;

		/// <summary>
		/// True when running on an iOS device, where the native side is there to call.
		/// </summary>
		public static bool IsDevice {
			get {
				return Application.platform == RuntimePlatform.IPhonePlayer;
			}
		}


	/*================================================================================*\
	CoreXT init
	\*================================================================================*/
		public static void _Init() {
			if (_initialized)
				return;
			_initialized = true;
			_Runner();
			if (IsDevice) {
				// every native callback comes back through this one function
				_callback = new _NativeCallback(_CallbackCache._Call);
				UP_CoreXT_init(_callback);
			}
		}

		public static void _CheckTrial() {
			if (UP_CoreXT_isTrial()) {
				Debug.LogWarning("This is a trial version of the iOS native bindings. Buy the full version to remove this message.");
			}
		}


	/*================================================================================*\
	CoreXT main thread
	\*================================================================================*/
		/// <summary>
		/// Queues the action to run on the main thread, on the next frame.
		/// </summary>
		public static void RunOnMainThread(Action action) {
			_Runner()._Queue(action);
		}

		// the runner lives through scene loads; a new one is made if it is gone all the same
		private static _MainThreadRunner _Runner() {
			if (_runner == null) {
				GameObject go = new GameObject("CoreXT_MainThreadRunner");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_runner = go.AddComponent<_MainThreadRunner>();
			}
			return _runner;
		}

		internal class _MainThreadRunner : MonoBehaviour {
			private List<Action> _queued = new List<Action>();

			internal void _Queue(Action action) {
				lock (_queued) {
					_queued.Add(action);
				}
			}

			void Update() {
				List<Action> now;
				lock (_queued) {
					now = new List<Action>(_queued);
					_queued.Clear();
				}
				foreach (Action action in now) {
					action();
				}
			}
		}


	/*================================================================================*\
	CoreXT interop
	\*================================================================================*/
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate string _NativeCallback(string key, string args);

		[DllImport("__Internal")]
		private static extern void UP_CoreXT_init(_NativeCallback callback);
		[DllImport("__Internal")]
		private static extern bool UP_CoreXT_isTrial();
	}
}
