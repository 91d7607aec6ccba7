/*
 * Namespaces that the bindings name in their using directives; nothing they use lives in them yet.
 */
namespace U3DXT.iOS.Support {
}

namespace U3DXT.iOS.Native.CoreFoundation {
}
