/*
 * Exercises the iOS bindings for MultipeerConnectivity and MediaPlayer against the Device class,
 * which keys native objects by Uuid strings. Device.Make creates a native object, Device.Get reads
 * a stored property, and Device.Raise delivers a native callback by selector with name/value
 * argument pairs and returns the answer string, or null when nothing answers. Question callbacks
 * (certificate, should-present) are answered during Raise, while notification-style callbacks
 * queue and reach delegates and events only on the next Engine.Frame. The constructor resets the
 * engine and attaches Device to the bindings' assembly; Dispose puts back the platform saved at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IosDevice;
using U3DXT.Core;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.MediaPlayer;
using U3DXT.iOS.Native.MultipeerConnectivity;
using UnityEngine;
using Xunit;

/// <summary>The iOS bindings on the device stand-in.</summary>
public class IosTests : IDisposable
{
    /// <summary>
    /// Objective-C selectors raised on the device; Raise takes the selector, then alternating
    /// argument names and values.
    /// </summary>
    const string StateChanged = "session:peer:didChangeState:";
    const string Certificate = "session:didReceiveCertificate:fromPeer:certificateHandler:";
    const string ShouldPresent = "browserViewController:shouldPresentNearbyPeer:withDiscoveryInfo:";
    /// <summary>
    /// Uuid of a peer made on the device side, with displayName "Remote"; passed as the peer of
    /// every raise and compared with the Uuids of the wrappers the bindings create.
    /// </summary>
    readonly string remote;
    readonly RuntimePlatform platform = Application.platform;

    public IosTests()
    {
        Engine.Reset();
        Debug.lines.Clear();
        Device.Attach(typeof(MCSession).Assembly);
        remote = Device.Make("MCPeerID", "displayName", "Remote");
    }

    public void Dispose() => Application.platform = platform;

    /// <summary>
    /// The certificate goes as a JSON array of two items; the result is the device's answer: "true"
    /// or "false" from a handler, null when none is registered.
    /// </summary>
    static string RaiseCertificate(MCSession s, string peer) =>
        Device.Raise(s.Uuid, Certificate, "session", s.Uuid, "certificate", "[\"c1\",\"c2\"]", "peerID", peer);

    /// <summary>
    /// The discovery info goes as JSON; the handlers below read name "Host" and level 3 from it.
    /// </summary>
    static string RaiseShouldPresent(MCBrowserViewController b, string peer) =>
        Device.Raise(b.Uuid, ShouldPresent, "browserViewController", b.Uuid, "peerID", peer, "info", "{\"level\":3,\"name\":\"Host\"}");

    /// <summary>
    /// Records each callback as an array whose slot 0 names it and whose other slots keep the
    /// arguments, indexed by the assertions below.
    /// </summary>
    class Recorder : MCSessionDelegate
    {
        public readonly List<object[]> calls = new List<object[]>();
        public override void DidChange(MCSession s, MCPeerID p, MCSessionState st) => calls.Add(new object[] { "change", s, p, st });
        public override void DidReceive(MCSession s, NSData d, MCPeerID p) => calls.Add(new object[] { "data", s, d, p });
        public override void DidStartReceivingResourceWithName(MCSession s, string n, MCPeerID p, NSProgress pr) => calls.Add(new object[] { "start", n, p, pr });
        public override void DidFinishReceivingResourceWithName(MCSession s, string n, MCPeerID p, NSURL u, NSError e) => calls.Add(new object[] { "finish", n, p, u, e });
    }

    class CertificateChecker : Recorder
    {
        /// <summary>
        /// Answers true only for the two-item certificate RaiseCertificate sends, whose second item
        /// is "c2".
        /// </summary>
        public override bool DidReceiveCertificate(MCSession s, object[] certificate, MCPeerID p) => certificate.Length == 2 && (string)certificate[1] == "c2";
    }

    [Fact]
    public void FirstUseInitializesOnTheDeviceAndTheTrialCheckShowsTheMessage()
    {
        // the type initializers run once a process, on the first use of a binding
        new MCPeerID("Host");
        new MPMoviePlayerViewController();
        // First use of the bindings leaves CoreXT reporting a device and both init flags set, each
        // echoed as "1" on the device.
        Assert.True(CoreXT.IsDevice);
        Assert.True(_MultipeerInit._initialized && _MediaPlayerInit._initialized);
        Assert.Equal("1", Device.Get("device", "MultipeerXT_init"));
        Assert.Equal("1", Device.Get("device", "MediaPlayerXT_init"));
        // Cleared so the check below sees only what _CheckTrial logs.
        Debug.lines.Clear();
        CoreXT._CheckTrial();
        Assert.Contains(Debug.lines, l => l.Contains("trial version"));
    }

    [Fact]
    public void SessionDelegateGetsEveryCallbackOnTheNextFrameWithOneWrapperPerPeer()
    {
        var me = new MCPeerID("Host");
        var session = new MCSession(me);
        Assert.Equal("MCPeerID", Device.ClassOf(me.Uuid));
        Assert.Equal(me.Uuid, Device.Get(session.Uuid, "myPeerID"));
        var d = new Recorder();
        session.Delegate = d;
        // Raw states 2, 1 and 0 arrive as Connected, Connecting and NotConnected.
        foreach (int state in new[] { 2, 1, 0 })
            Device.Raise(session.Uuid, StateChanged, "session", session.Uuid, "peerID", remote, "state", state);
        Device.Raise(session.Uuid, "session:didReceiveData:fromPeer:", "session", session.Uuid, "data", Device.Make("NSData"), "peerID", remote);
        Device.Raise(session.Uuid, "session:didStartReceivingResourceWithName:fromPeer:withProgress:", "session", session.Uuid, "resourceName", "map", "peerID", remote, "progress", Device.Make("NSProgress"));
        string url = Device.Make("NSURL", "absoluteString", "file:///map"), error = Device.Make("NSError");
        Device.Raise(session.Uuid, "session:didFinishReceivingResourceWithName:fromPeer:atURL:withError:", "session", session.Uuid, "resourceName", "map", "peerID", remote, "localURL", url, "error", error);
        // Nothing reaches the delegate during Raise; the callbacks wait for the next frame.
        Assert.Empty(d.calls);
        Engine.Frame();
        // Calls keep their raise order; slot 3 of a "change" entry is the state.
        Assert.Equal(new object[] { MCSessionState.Connected, MCSessionState.Connecting, MCSessionState.NotConnected }, d.calls.Take(3).Select(c => c[3]));
        Assert.Same(session, d.calls[0][1]);
        var peer = (MCPeerID)d.calls[0][2];
        Assert.Equal(remote, peer.Uuid);
        // Every callback about the same remote Uuid gets the same MCPeerID instance, including the
        // data callback at index 3, where the peer is slot 3.
        Assert.All(d.calls.Take(3), c => Assert.Same(peer, c[2]));
        Assert.Same(peer, d.calls[3][3]);
        Assert.IsType<NSProgress>(d.calls[4][3]);
        Assert.Equal("file:///map", ((NSURL)d.calls[5][3]).absoluteString);
        Assert.Equal(error, ((NSError)d.calls[5][4]).Uuid);
        // no override of DidReceiveCertificate: nothing registered, the device gets no answer
        Assert.Null(Device.Get(d.Uuid, "optionals"));
        Assert.Null(RaiseCertificate(session, remote));
        var checker = new CertificateChecker();
        session.Delegate = checker;
        // Setting a delegate that overrides the optional method registers that one selector as a
        // JSON array.
        Assert.Equal("[\"" + Certificate + "\"]", Device.Get(checker.Uuid, "optionals"));
        Assert.Equal("true", RaiseCertificate(session, remote));
        // The device keeps the answer on the session under "answer " plus the selector.
        Assert.Equal("true", Device.Get(session.Uuid, "answer " + Certificate));
    }

    [Fact]
    public void SessionEventsReachEverySubscriberAndNoCertificateHandlerAnswersFalse()
    {
        var session = new MCSession(new MCPeerID("Host"));
        var got = new List<string>();
        session.DidChange += (s, e) => got.Add("a " + e.state + " " + e.peerID.Uuid);
        session.DidChange += (s, e) => got.Add("b " + e.state + " " + (s == session));
        session.DidReceive += (s, e) => got.Add("data " + e.data.Uuid);
        session.DidStartReceivingResourceWithName += (s, e) => got.Add("start " + e.resourceName);
        session.DidFinishReceivingResourceWithName += (s, e) => got.Add("finish " + e.resourceName + " " + e.localURL.absoluteString + " " + (e.error == null));
        // The event-style session with no handler answers "false", whereas a delegate without the
        // override answers nothing.
        Assert.Equal("false", RaiseCertificate(session, remote));
        session.DidReceiveCertificateHandler = (s, c, p) => p.Uuid == remote && c.Length == 2;
        Assert.Equal("true", RaiseCertificate(session, remote));
        string data = Device.Make("NSData");
        Device.Raise(session.Uuid, StateChanged, "session", session.Uuid, "peerID", remote, "state", 1);
        Device.Raise(session.Uuid, "session:didReceiveData:fromPeer:", "session", session.Uuid, "data", data, "peerID", remote);
        Device.Raise(session.Uuid, "session:didStartReceivingResourceWithName:fromPeer:withProgress:", "session", session.Uuid, "resourceName", "r", "peerID", remote, "progress", Device.Make("NSProgress"));
        // An empty error string reaches subscribers as a null error, seen as the final "True".
        Device.Raise(session.Uuid, "session:didFinishReceivingResourceWithName:fromPeer:atURL:withError:", "session", session.Uuid, "resourceName", "r", "peerID", remote, "localURL", Device.Make("NSURL", "absoluteString", "file:///r"), "error", "");
        Engine.Frame();
        // Both DidChange subscribers run in subscription order, the sender being the session
        // itself.
        Assert.Equal(new[] { "a Connecting " + remote, "b Connecting True", "data " + data, "start r", "finish r file:///r True" }, got);
    }

    class AdvertiserRecorder : MCAdvertiserAssistantDelegate
    {
        public readonly List<string> calls = new List<string>();
        public override void DidDismissInvitation(MCAdvertiserAssistant a) => calls.Add("dismiss " + a.Uuid);
        public override void AssitantWillPresentInvitation(MCAdvertiserAssistant a) => calls.Add("present " + a.Uuid);
    }

    [Fact]
    public void AdvertiserHandsTheDeviceItsInfoAndGetsPresentAndDismiss()
    {
        var session = new MCSession(new MCPeerID("Host"));
        // The dictionary is stored on the device as JSON, in insertion order.
        var advertiser = new MCAdvertiserAssistant("afro", new Dictionary<object, object> { { "level", 3 }, { "name", "Host" } }, session);
        Assert.Equal("{\"level\":3,\"name\":\"Host\"}", Device.Get(advertiser.Uuid, "discoveryInfo"));
        Assert.Equal(session.Uuid, Device.Get(advertiser.Uuid, "session"));
        Assert.Null(Device.Get(advertiser.Uuid, "started"));
        advertiser.Start();
        Assert.Equal("1", Device.Get(advertiser.Uuid, "started"));
        var d = new AdvertiserRecorder();
        advertiser.Delegate = d;
        // Four raises, two before and two after the event subscriptions, yield two delegate calls
        // and two events, so no raise reached both.
        Device.Raise(advertiser.Uuid, "advertiserAssitantWillPresentInvitation:", "advertiserAssistant", advertiser.Uuid);
        Device.Raise(advertiser.Uuid, "advertiserAssistantDidDismissInvitation:", "advertiserAssistant", advertiser.Uuid);
        var events = new List<object>();
        advertiser.AssitantWillPresentInvitation += (s, e) => events.Add("present");
        // The sender of the dismiss event is the advertiser wrapper itself.
        advertiser.DidDismissInvitation += (s, e) => events.Add(s);
        Device.Raise(advertiser.Uuid, "advertiserAssitantWillPresentInvitation:", "advertiserAssistant", advertiser.Uuid);
        Device.Raise(advertiser.Uuid, "advertiserAssistantDidDismissInvitation:", "advertiserAssistant", advertiser.Uuid);
        Engine.Frame();
        Assert.Equal(new[] { "present " + advertiser.Uuid, "dismiss " + advertiser.Uuid }, d.calls);
        Assert.Equal(new object[] { "present", advertiser }, events);
    }

    class Picker : MCBrowserViewControllerDelegate
    {
        public readonly List<string> calls = new List<string>();
        public override bool ShouldPresentNearby(MCBrowserViewController b, MCPeerID p, Dictionary<object, object> info)
        {
            calls.Add("present " + info["name"]);
            return (int)info["level"] > 2;
        }
        public override void DidFinish(MCBrowserViewController b) => calls.Add("finish");
        public override void WasCancelled(MCBrowserViewController b) => calls.Add("cancel");
    }

    class PlainPicker : Picker
    {
    }

    class NoPresentPicker : MCBrowserViewControllerDelegate
    {
        public override void DidFinish(MCBrowserViewController b) { }
        public override void WasCancelled(MCBrowserViewController b) { }
    }

    [Fact]
    public void BrowserDelegateAndEventsGetFinishCancelAndTheShouldPresentAnswer()
    {
        var session = new MCSession(new MCPeerID("Host"));
        var browser = new MCBrowserViewController("afro", session);
        var picker = new Picker();
        browser.Delegate = picker;
        // Answered during the raise: level 3 exceeds 2; "present Host" is recorded then, ahead of
        // finish and cancel, which wait for the frame.
        Assert.Equal("true", RaiseShouldPresent(browser, remote));
        Device.Raise(browser.Uuid, "browserViewControllerDidFinish:", "browserViewController", browser.Uuid);
        Device.Raise(browser.Uuid, "browserViewControllerWasCancelled:", "browserViewController", browser.Uuid);
        Engine.Frame();
        Assert.Equal(new[] { "present Host", "finish", "cancel" }, picker.calls);
        // A delegate that does not override ShouldPresentNearby leaves the question unanswered, so
        // the raise gives null.
        browser.Delegate = new NoPresentPicker();
        Assert.Null(RaiseShouldPresent(browser, remote));
        var events = new MCBrowserViewController("afro", session);
        var got = new List<string>();
        events.DidFinish += (s, e) => got.Add("finish");
        events.WasCancelled += (s, e) => got.Add("cancel");
        // The event-style controller answers "false" until ShouldPresentNearbyHandler is set.
        Assert.Equal("false", RaiseShouldPresent(events, remote));
        events.ShouldPresentNearbyHandler = (b, p, info) => (string)info["name"] == "Host" && p.Uuid == remote;
        Assert.Equal("true", RaiseShouldPresent(events, remote));
        Device.Raise(events.Uuid, "browserViewControllerWasCancelled:", "browserViewController", events.Uuid);
        Device.Raise(events.Uuid, "browserViewControllerDidFinish:", "browserViewController", events.Uuid);
        Engine.Frame();
        // Events come in raise order, here cancel before finish.
        Assert.Equal(new[] { "cancel", "finish" }, got);
    }

    [Fact]
    public void OptionalsAreRegisteredOnlyForAnOverrideEvenOneInherited()
    {
        // PlainPicker only inherits Picker's override, yet the optional selector is still
        // registered.
        Assert.Equal("[\"" + ShouldPresent + "\"]", Device.Get(new PlainPicker().Uuid, "optionals"));
        var none = new NoPresentPicker();
        Assert.Null(Device.Get(none.Uuid, "optionals"));
        Assert.Null(Device.Get(none.Uuid, ShouldPresent));
        // The DidFinish selector, which NoPresentPicker overrides, does have an entry on the
        // device.
        Assert.NotNull(Device.Get(none.Uuid, "browserViewControllerDidFinish:"));
    }

    [Fact]
    public void MoviePlayerReachesTheDeviceAndItsNotificationsReachOnlyItsHandlers()
    {
        // Each view controller brings its own native player with its own Uuid.
        MPMoviePlayerController player = new MPMoviePlayerViewController().moviePlayer;
        MPMoviePlayerController other = new MPMoviePlayerViewController().moviePlayer;
        Assert.Equal("MPMoviePlayerController", Device.ClassOf(player.Uuid));
        Assert.NotEqual(player.Uuid, other.Uuid);
        player.contentURL = new NSURL("https://example.com/a.mp4");
        player.controlStyle = MPMovieControlStyle.Fullscreen;
        player.movieSourceType = MPMovieSourceType.Streaming;
        player.shouldAutoplay = true;
        // Enum and bool properties are stored as numbers: Fullscreen and Streaming as 2, true as
        // 1.
        Assert.Equal(new[] { "https://example.com/a.mp4", "2", "2", "1" },
            new[] { "contentURL", "controlStyle", "movieSourceType", "shouldAutoplay" }.Select(p => Device.Get(player.Uuid, p)));
        var got = new List<string>();
        EventHandler<NSNotificationEventArgs> exited = (s, e) => got.Add("exit");
        player.LoadStateDidChange += (s, e) => got.Add("load " + ((MPMoviePlayerController)s).loadState);
        player.PlaybackDidFinish += (s, e) => got.Add("finish " + e.userInfo[MPMoviePlayerController.MPMoviePlayerPlaybackDidFinishReasonUserInfoKey]);
        player.DidExitFullscreen += exited;
        other.LoadStateDidChange += (s, e) => got.Add("other");
        // Before PrepareToPlay the load state is Unknown.
        Assert.Equal(MPMovieLoadState.Unknown, player.loadState);
        player.PrepareToPlay();
        player.Play();
        // Play leaves playbackState at 1 on the device.
        Assert.Equal("1", Device.Get(player.Uuid, "playbackState"));
        player.Stop();
        Device.Post(MPMoviePlayerController.MPMoviePlayerDidExitFullscreenNotification, player.Uuid);
        Engine.Frame();
        // Load state prints as the flag pair, Stop finishes with reason 0, and the posted
        // notification gives the exit; the other player's handler never runs, as notifications go
        // only to the player whose Uuid they carry.
        Assert.Equal(new[] { "load Playable, PlaythroughOK", "finish 0", "exit" }, got);
        // Removal needs the same delegate instance, which is why the exit handler was kept in a
        // variable.
        player.DidExitFullscreen -= exited;
        Device.Post(MPMoviePlayerController.MPMoviePlayerDidExitFullscreenNotification, player.Uuid);
        Engine.Frame();
        // After the handler is removed, the second post adds nothing, so the count stays at 3.
        Assert.Equal(3, got.Count);
    }
}
