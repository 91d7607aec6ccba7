// Stand-in for an iOS device under the bindings, managed side: Attach maps the bindings'
// DllImport("__Internal") to the native stand-in library built from Device/device.c and makes
// Application.platform IPhonePlayer; the host then reads what the device's objects were given,
// raises a delegate callback on an object, or posts a notification, as the device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using UnityEngine;

namespace IosDevice
{
    public static class Device
    {
        const string Library = "iosdevice";
        static readonly HashSet<Assembly> attached = new HashSet<Assembly>();
        static IntPtr handle;

        /// <summary>Runs the bindings' assembly on the device: its "__Internal" functions come from the stand-in library.</summary>
        public static void Attach(Assembly bindings)
        {
            Application.platform = RuntimePlatform.IPhonePlayer;
            if (handle == IntPtr.Zero)
            {
                string file = OperatingSystem.IsMacOS() ? "lib" + Library + ".dylib" : "lib" + Library + ".so";
                handle = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, file));
            }
            foreach (Assembly a in new[] { bindings, typeof(Device).Assembly })
                if (attached.Add(a))
                    NativeLibrary.SetDllImportResolver(a, (name, asm, path) => name == "__Internal" || name == Library ? handle : IntPtr.Zero);
        }

        /// <summary>Makes an object on the device, as the device does for what it passes in (a remote peer, data...), with its properties given as name, value...; returns its id.</summary>
        public static string Make(string className, params string[] namesAndValues)
        {
            string id = UP_Device_make(className);
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2) UP_Device_set(id, namesAndValues[i], namesAndValues[i + 1]);
            return id;
        }

        /// <summary>What the object with that id was given under the name (a property, or a selector's handler key); null if nothing.</summary>
        public static string Get(string id, string name) => UP_Device_get(id, name);

        /// <summary>The native class of the object with that id.</summary>
        public static string ClassOf(string id) => UP_Device_class(id);

        /// <summary>
        /// Calls the selector on the delegate of the object, with the arguments given as name, value,
        /// name, value...; returns the serialized answer, or null when the delegate has no handler for it.
        /// </summary>
        public static string Raise(string id, string selector, params object[] namesAndValues)
        {
            var args = new Dictionary<string, object>();
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2) args[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return UP_Device_raise(id, selector, JsonSerializer.Serialize(args));
        }

        /// <summary>Posts the notification from the object with that id, with the user info serialized (or none).</summary>
        public static void Post(string name, string objectId, object userInfo = null) =>
            UP_Device_post(name, objectId, userInfo == null ? null : JsonSerializer.Serialize(userInfo));

        [DllImport(Library)] static extern string UP_Device_make(string className);
        [DllImport(Library)] static extern void UP_Device_set(string id, string name, string value);
        [DllImport(Library)] static extern string UP_Device_get(string id, string name);
        [DllImport(Library)] static extern string UP_Device_class(string id);
        [DllImport(Library)] static extern string UP_Device_raise(string id, string selector, string args);
        [DllImport(Library)] static extern void UP_Device_post(string name, string objectId, string userInfo);
    }
}
