/*
 * Bridges native multipeer session callbacks to an abstract managed delegate that subclasses
 * implement. When the base class calls _InitImplementedMethods, each callback method is wrapped in
 * a delegate, kept in a _ref field and assigned to a setter-only property. The setter stores it in
 * _CallbackCache with a static helper and passes the returned key to native code under this
 * object's Uuid. When native code fires, the helper receives the delegate and an argument
 * dictionary of object ids. It rebuilds wrapper objects through _ObjectCache and invokes the
 * callback, on the main thread except for the certificate check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using U3DXT.Core;
using U3DXT.iOS.Native.CoreFoundation;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Support;

namespace U3DXT.iOS.Native.MultipeerConnectivity {
/// <summary>
/// NotConnected is 0, so it is also the default value of an unassigned MCSessionState; the
/// state-change helper casts the raw native number straight onto these values.
/// </summary>
[Flags]
public enum MCSessionState {
  /// <summary>Represents a peer that is connected to the session.</summary>
  Connected = 2,
  /// <summary>Represents a peer that is not currently connected to the session.</summary>
  NotConnected = 0,
  /// <summary>Represents a peer that is in the process of connecting to the session. </summary>
  Connecting = 1
}

/// <summary>
/// Subclasses must implement DidFinishReceivingResourceWithName, DidReceive and DidChange, while
/// DidStartReceivingResourceWithName and DidReceiveCertificate have default bodies.
/// </summary>
public abstract class MCSessionDelegate : _IosBaseDelegate {
  //private delegates to existing callback
  private Action<MCSession, String, MCPeerID, NSURL, NSError> _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_ref;
  /// <summary>
  /// These fields, and the one above, keep a managed reference to each delegate handed to the
  /// callback cache for as long as this object lives.
  /// </summary>
  private Action<MCSession, NSData, MCPeerID> _session_didReceiveData_fromPeer__handler_ref;
  private Action<MCSession, MCPeerID, MCSessionState> _session_peer_didChangeState__handler_ref;
  private Action<MCSession, String, MCPeerID, NSProgress> _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_ref;
  private Func<MCSession, object[], MCPeerID, bool> _session_didReceiveCertificate_fromPeer_certificateHandler__handler_ref;
  
  #region P/Invokes

  /// <summary>
  /// Each setter takes this object's Uuid and a callback-cache key, with an empty string meaning no
  /// handler; the functions are bound to native code linked into the app.
  /// </summary>
  [DllImport("__Internal")]
  protected static extern void UP_MCSessionDelegate_set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler(
      String objUuid, String value);

  [DllImport("__Internal")]
  protected static extern void UP_MCSessionDelegate_set__session_didReceiveCertificate_fromPeer_certificateHandler__handler(
      String objUuid, String value);

  [DllImport("__Internal")]
  protected static extern void UP_MCSessionDelegate_set__session_didReceiveData_fromPeer__handler(
      String objUuid, String value);

  [DllImport("__Internal")]
  protected static extern void UP_MCSessionDelegate_set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler(
      String objUuid, String value);

  [DllImport("__Internal")]
  protected static extern void UP_MCSessionDelegate_set__session_peer_didChangeState__handler(
      String objUuid, String value);
  #endregion
  #region Private(and internal) delegate properties

  /// <summary>
  /// Setter-only: assigning registers the delegate with _CallbackCache alongside its static helper
  /// and this instance, then hands the key to native code; there is no getter to read it back.
  /// </summary>
  private Action<MCSession, String, MCPeerID, NSURL, NSError> _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler {
    set {
      UP_MCSessionDelegate_set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler(Uuid,
          value == null ? "" : _CallbackCache._Add(_set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_value_callback, value, this));
    }
  }

  /// <summary>
  /// Only assigned when a subclass overrides DidReceiveCertificate, so otherwise native code gets
  /// no key for this callback.
  /// </summary>
  private Func<MCSession, object[], MCPeerID, bool> _session_didReceiveCertificate_fromPeer_certificateHandler__handler {
    set {
      UP_MCSessionDelegate_set__session_didReceiveCertificate_fromPeer_certificateHandler__handler(Uuid,
          value == null ? "" : _CallbackCache._Add(_set__session_didReceiveCertificate_fromPeer_certificateHandler__handler_value_callback, value, this));
    }
  }

  private Action<MCSession, NSData, MCPeerID> _session_didReceiveData_fromPeer__handler {
    set {
      UP_MCSessionDelegate_set__session_didReceiveData_fromPeer__handler(Uuid,
          value == null ? "" : _CallbackCache._Add(_set__session_didReceiveData_fromPeer__handler_value_callback, value, this));
    }
  }

  private Action<MCSession, String, MCPeerID, NSProgress> _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler {
    set {
      UP_MCSessionDelegate_set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler(Uuid,
          value == null ? "" : _CallbackCache._Add(_set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_value_callback, value, this));
    }
  }

  private Action<MCSession, MCPeerID, MCSessionState> _session_peer_didChangeState__handler {
    set {
      UP_MCSessionDelegate_set__session_peer_didChangeState__handler(Uuid,
          value == null ? "" : _CallbackCache._Add(_set__session_peer_didChangeState__handler_value_callback, value, this));
    }
  }

  #endregion
  #region Constructors

  /// <summary>
  /// The native helper class name passed here must match the prefix of the P/Invoke functions
  /// above.
  /// </summary>
  public MCSessionDelegate() : base(_IosBaseClass._newHelper, "UP_MCSessionDelegate") {
  }

  /// <summary>
  /// Reading the flag forces _MultipeerInit's static initialization to run before this type is
  /// used.
  /// </summary>
  static MCSessionDelegate() {
    if (_MultipeerInit._initialized) {
    }
  }
  
  #endregion
  #region Object lifecycle

  /// <summary>
  /// Calls the base hook first, then wires every callback; the optional selector list is sent only
  /// after all handlers are registered.
  /// </summary>
  protected override void _InitImplementedMethods() {
    base._InitImplementedMethods();
    //we create the delagete refs here to avoid passing delegates across to the helper object, which always cause GC issues.

    Type objectType = typeof(MCSessionDelegate);  //just a shortcut
    // Collects selector names of optional protocol methods the subclass overrides, so native code
    // can report them as implemented.
    List<String> adds = new List<string>();  //stores optionals that need to be added

    //required methods
    _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_ref = DidFinishReceivingResourceWithName;
    // The _ref field is set first and the same delegate instance is then registered, so the cached
    // and the retained delegate are identical.
    _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler = _session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_ref;

    // A delegate bound to a virtual method resolves to the most-derived override, so if a subclass
    // overrides DidReceiveCertificate, DeclaringType is that subclass, not MCSessionDelegate, and
    // the branch runs; with no override the default true-returning body is never registered.
    if(new Func<MCSession, object[], MCPeerID, bool>(DidReceiveCertificate).Method.DeclaringType != objectType) {
      _session_didReceiveCertificate_fromPeer_certificateHandler__handler_ref = DidReceiveCertificate;
      _session_didReceiveCertificate_fromPeer_certificateHandler__handler = _session_didReceiveCertificate_fromPeer_certificateHandler__handler_ref;
      adds.Add("session:didReceiveCertificate:fromPeer:certificateHandler:");
    }

    // Registered unconditionally, like DidStartReceivingResourceWithName below even though that
    // one is virtual with an empty default body.
    _session_didReceiveData_fromPeer__handler_ref = DidReceive;
    _session_didReceiveData_fromPeer__handler = _session_didReceiveData_fromPeer__handler_ref;

    _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_ref = DidStartReceivingResourceWithName;
    _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler = _session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_ref;

    _session_peer_didChangeState__handler_ref = DidChange;
    _session_peer_didChangeState__handler = _session_peer_didChangeState__handler_ref;
    
    //adds
    if(adds.Count > 0) UP_ProtocolBase_add_optionals(Uuid, _Serializer._Serialize(adds));
  }
  #endregion
  
  #region Callbacks
  /// <summary>
  /// This will return true.
  /// </summary>
  public virtual bool DidReceiveCertificate(MCSession session, object[] certificate, MCPeerID peerID) {
    // Default answer when a subclass overrides nothing; with no override this body is never wired
    // to native code.
    return true;
  }

  public abstract void DidFinishReceivingResourceWithName(MCSession session, String resourceName, MCPeerID peerID, NSURL localURL, NSError error);
  public abstract void DidReceive(MCSession session, NSData data, MCPeerID peerID);
  public virtual void DidStartReceivingResourceWithName(MCSession session, String resourceName, MCPeerID peerID, NSProgress progress) {}
  public abstract void DidChange(MCSession session, MCPeerID peerID, MCSessionState state);
  #endregion

  #region Helpers
  /// <summary>
  /// Queues the work on the main thread and returns null at once, so native code receives no result
  /// from this notification.
  /// </summary>
  private static object _set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler_value_callback(Delegate _callbackGeneric, Dictionary<String, object> args) {
    CoreXT.RunOnMainThread(() => {
        var callback = _callbackGeneric as Action<MCSession, String, MCPeerID, NSURL, NSError>;
        
        // Each argument arrives as an id string, which _ObjectCache._Create turns into a wrapper
        // of the requested type; a missing key throws KeyNotFoundException when the queued action
        // runs.
        MCSession session = _ObjectCache._Create(typeof(MCSession), args["session"] as String) as MCSession;
        String resourceName = args["resourceName"] as String;
        MCPeerID peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as String) as MCPeerID;
        NSURL localURL = _ObjectCache._Create(typeof(NSURL), args["localURL"] as String) as NSURL;
        NSError error = _ObjectCache._Create(typeof(NSError), args["error"] as String) as NSError;
        callback(session, resourceName, peerID, localURL, error);
    });
    return null;
  }

  /// <summary>
  /// Runs synchronously on the calling thread because native code needs the bool answer back,
  /// serialized through _Serializer.
  /// </summary>
  private static object _set__session_didReceiveCertificate_fromPeer_certificateHandler__handler_value_callback(Delegate _callbackGeneric, Dictionary<String, object> args) {
    Func<MCSession, object[], MCPeerID, bool> callback = _callbackGeneric as Func<MCSession, object[], MCPeerID, bool>;
    
    MCSession session = _ObjectCache._Create(typeof(MCSession), args["session"] as String) as MCSession;
    // The certificate arrives serialized; if it does not deserialize to an object array, the
    // as-cast passes null to the callback.
    object[] certificate = _Serializer._Deserialize(args["certificate"]) as object[];
    MCPeerID peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as String) as MCPeerID;
    return _Serializer._Serialize(callback(session, certificate, peerID));
  }

  private static object _set__session_didReceiveData_fromPeer__handler_value_callback(Delegate _callbackGeneric, Dictionary<String, object> args) {
    CoreXT.RunOnMainThread(() => {
        var callback = _callbackGeneric as Action<MCSession, NSData, MCPeerID>;
        
        MCSession session = _ObjectCache._Create(typeof(MCSession), args["session"] as String) as MCSession;
        NSData data = _ObjectCache._Create(typeof(NSData), args["data"] as String) as NSData;
        MCPeerID peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as String) as MCPeerID;
        callback(session, data, peerID);
    });
    return null;
  }

  private static object _set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler_value_callback(Delegate _callbackGeneric, Dictionary<String, object> args) {
    CoreXT.RunOnMainThread(() => {
        var callback = _callbackGeneric as Action<MCSession, String, MCPeerID, NSProgress>;
        
        MCSession session = _ObjectCache._Create(typeof(MCSession), args["session"] as String) as MCSession;
        String resourceName = args["resourceName"] as String;
        MCPeerID peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as String) as MCPeerID;
        // Creating an NSProgress wrapper here runs that class's static constructor if it has not
        // run yet.
        NSProgress progress = _ObjectCache._Create(typeof(NSProgress), args["progress"] as String) as NSProgress;
        callback(session, resourceName, peerID, progress);
    });
    return null;
  }

  private static object _set__session_peer_didChangeState__handler_value_callback(Delegate _callbackGeneric, Dictionary<String, object> args) {
    CoreXT.RunOnMainThread(() => {
        var callback = _callbackGeneric as Action<MCSession, MCPeerID, MCSessionState>;
        
        MCSession session = _ObjectCache._Create(typeof(MCSession), args["session"] as String) as MCSession;
        MCPeerID peerID = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as String) as MCPeerID;
        // The boxed native number is converted by value, so a state of 1 becomes Connecting and 2
        // becomes Connected.
        MCSessionState state = (MCSessionState) Enum.ToObject(typeof(MCSessionState), args["state"]);
        callback(session, peerID, state);
    });
    return null;
  }
  #endregion
}
}
