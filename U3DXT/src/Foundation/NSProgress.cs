/*
 * Declares a native-object type whose static constructor reads a multipeer initialization flag.
 */
using U3DXT.Core;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.Foundation {
public class NSProgress : NSObject {
  #region Constructors

  static NSProgress() {
    if (_MultipeerInit._initialized) {
    }
  }
  #endregion
}
}
