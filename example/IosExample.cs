// The bindings' example (`dotnet run --project example -- ios`): attaches the iOS device stand-in
// (stubs/Device) and exercises the bindings on input it makes: start and the trial check, a
// peer and a session with a delegate, the session's events, an advertiser, a browser and a movie
// player. The device side raises the callbacks and posts the notifications; each callback and each
// answer that goes back to the device is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using IosDevice;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.MediaPlayer;
using U3DXT.iOS.Native.MultipeerConnectivity;
using UnityEngine;

public static class IosExample
{
    public static int Run()
    {
        Device.Attach(typeof(MCSession).Assembly);
        Console.WriteLine("== Start and trial");
        var me = new MCPeerID("Host");
        // Made and dropped only for what its creation does on the device side, which the next
        // print reads back.
        new MPMoviePlayerViewController();
        Console.WriteLine("device: MultipeerXT_init=" + Device.Get("device", "MultipeerXT_init") + " MediaPlayerXT_init=" + Device.Get("device", "MediaPlayerXT_init"));

        Console.WriteLine("== Peer and session");
        var session = new MCSession(me);
        // Device.Get reads back a property the device side holds for an id, showing what the
        // constructors handed it.
        Console.WriteLine("peer " + me.Uuid + " (" + Device.Get(me.Uuid, "displayName") + "), session " + session.Uuid + " of peer " + Device.Get(session.Uuid, "myPeerID"));
        var sessionDelegate = new PrintingSessionDelegate();
        session.Delegate = sessionDelegate;
        // The delegate named its implemented optional methods to the device through
        // UP_ProtocolBase_add_optionals; they are read back here.
        Console.WriteLine("optionals registered: " + Device.Get(sessionDelegate.Uuid, "optionals"));
        // Device.Make creates a device-side object and returns only its id. The managed side gets
        // a wrapper for it once a callback passes that id in.
        string remote = Device.Make("MCPeerID", "displayName", "Remote");
        RaiseSessionCallbacks(session, remote);
        Console.WriteLine("answer to a certificate: " + RaiseCertificate(session, remote));
        // Handlers queued with CoreXT.RunOnMainThread print only when a frame runs, so each
        // section ends with Engine.Frame.
        Engine.Frame();

        Console.WriteLine("== Session events");
        // A second session with no delegate, which answers through events and a handler instead.
        var other = new MCSession(me);
        other.DidChange += (s, e) => Console.WriteLine("event DidChange: " + Name(e.peerID) + " " + e.state);
        other.DidReceive += (s, e) => Console.WriteLine("event DidReceive: " + Device.Get(e.data.Uuid, "bytes") + " from " + Name(e.peerID));
        other.DidStartReceivingResourceWithName += (s, e) => Console.WriteLine("event DidStartReceivingResourceWithName: " + e.resourceName + " from " + Name(e.peerID) + " progress " + e.progress.Uuid);
        other.DidFinishReceivingResourceWithName += (s, e) => Console.WriteLine("event DidFinishReceivingResourceWithName: " + e.resourceName + " at " + e.localURL.absoluteString + " error " + (e.error == null ? "none" : e.error.Uuid));
        Console.WriteLine("answer to a certificate with no handler: " + RaiseCertificate(other, remote));
        // The certificate is raised as the JSON text ["cert"], which arrives as an object[] of
        // length 1, so this handler returns true.
        other.DidReceiveCertificateHandler = (s, certificate, peer) => certificate.Length == 1;
        Console.WriteLine("answer to a certificate with a handler: " + RaiseCertificate(other, remote));
        RaiseSessionCallbacks(other, remote);
        Engine.Frame();

        Console.WriteLine("== Advertiser");
        // The values are strings, so the handler further down can cast found["level"] to string
        // once the dictionary comes back from the device.
        var info = new Dictionary<object, object> { { "level", "3" }, { "name", "Host" } };
        var advertiser = new MCAdvertiserAssistant("runner-game", info, session);
        Console.WriteLine("device got discoveryInfo " + Device.Get(advertiser.Uuid, "discoveryInfo") + " session " + Device.Get(advertiser.Uuid, "session"));
        advertiser.Start();
        Console.WriteLine("started: " + Device.Get(advertiser.Uuid, "started"));
        advertiser.AssitantWillPresentInvitation += (s, e) => Console.WriteLine("event AssitantWillPresentInvitation");
        advertiser.DidDismissInvitation += (s, e) => Console.WriteLine("event DidDismissInvitation");
        // Device.Raise takes the id and the selector, then argument names and values in pairs.
        Device.Raise(advertiser.Uuid, "advertiserAssitantWillPresentInvitation:", "advertiserAssistant", advertiser.Uuid);
        Device.Raise(advertiser.Uuid, "advertiserAssistantDidDismissInvitation:", "advertiserAssistant", advertiser.Uuid);
        Engine.Frame();

        Console.WriteLine("== Browser");
        var browser = new MCBrowserViewController("runner-game", session);
        var picker = new PrintingBrowserDelegate();
        browser.Delegate = picker;
        Console.WriteLine("optionals registered: " + Device.Get(picker.Uuid, "optionals"));
        // The discovery info read back from the advertiser is passed as the info argument. It
        // holds "level", so this delegate returns true.
        Console.WriteLine("answer to should-present: " + RaiseShouldPresent(browser, remote, Device.Get(advertiser.Uuid, "discoveryInfo")));
        Device.Raise(browser.Uuid, "browserViewControllerDidFinish:", "browserViewController", browser.Uuid);
        Engine.Frame();
        var events = new MCBrowserViewController("runner-game", session);
        events.WasCancelled += (s, e) => Console.WriteLine("event WasCancelled");
        events.ShouldPresentNearbyHandler = (b, peer, found) => (string)found["level"] == "3";
        Console.WriteLine("answer to should-present by handler: " + RaiseShouldPresent(events, remote, Device.Get(advertiser.Uuid, "discoveryInfo")));
        Device.Raise(events.Uuid, "browserViewControllerWasCancelled:", "browserViewController", events.Uuid);
        Engine.Frame();

        Console.WriteLine("== Movie");
        // The player belongs to a fresh view controller; the device reports the class of its id.
        MPMoviePlayerController player = new MPMoviePlayerViewController().moviePlayer;
        Console.WriteLine("player " + player.Uuid + " of class " + Device.ClassOf(player.Uuid));
        // Each property set here is passed to the device and read back in the print below.
        player.contentURL = new NSURL("https://example.com/intro.mp4");
        player.controlStyle = MPMovieControlStyle.Fullscreen;
        player.movieSourceType = MPMovieSourceType.Streaming;
        player.shouldAutoplay = false;
        Console.WriteLine("device got contentURL=" + Device.Get(player.Uuid, "contentURL") + " controlStyle=" + Device.Get(player.Uuid, "controlStyle")
            + " movieSourceType=" + Device.Get(player.Uuid, "movieSourceType") + " shouldAutoplay=" + Device.Get(player.Uuid, "shouldAutoplay"));
        // Kept in a variable because removing with -= needs this same delegate instance; a new
        // lambda with the same body would not match.
        EventHandler<NSNotificationEventArgs> exited = (s, e) => Console.WriteLine("notification " + e.name);
        player.LoadStateDidChange += (s, e) => Console.WriteLine("notification " + e.name + ": loadState " + ((MPMoviePlayerController)s).loadState);
        player.PlaybackDidFinish += (s, e) => Console.WriteLine("notification " + e.name + ": reason " + e.userInfo[MPMoviePlayerController.MPMoviePlayerPlaybackDidFinishReasonUserInfoKey]);
        player.DidExitFullscreen += exited;
        player.PrepareToPlay();
        player.Play();
        Console.WriteLine("playbackState " + Device.Get(player.Uuid, "playbackState"));
        Engine.Frame();
        player.Stop();
        // Device.Post delivers the notification with the player's id as its object, and the
        // handler prints at the following frame.
        Device.Post(MPMoviePlayerController.MPMoviePlayerDidExitFullscreenNotification, player.Uuid);
        Engine.Frame();
        player.DidExitFullscreen -= exited;
        // After the -= the same post reaches no handler, so nothing prints.
        Device.Post(MPMoviePlayerController.MPMoviePlayerDidExitFullscreenNotification, player.Uuid);
        Engine.Frame();
        Console.WriteLine("(the removed handler printed nothing for the second exit)");
        return 0;
    }

    /// <summary>
    /// Peers are printed by the displayName the device holds for their id.
    /// </summary>
    static string Name(MCPeerID peer) => Device.Get(peer.Uuid, "displayName");

    /// <summary>The device's callbacks for a remote peer joining and sending: three states, data, a resource.</summary>
    static void RaiseSessionCallbacks(MCSession session, string remote)
    {
        // Three state changes in this order, passed as plain ints that reach the delegate as
        // MCSessionState.
        foreach (int state in new[] { 1, 2, 0 })
            Device.Raise(session.Uuid, "session:peer:didChangeState:", "session", session.Uuid, "peerID", remote, "state", state);
        Device.Raise(session.Uuid, "session:didReceiveData:fromPeer:", "session", session.Uuid, "data", Device.Make("NSData", "bytes", "hello"), "peerID", remote);
        Device.Raise(session.Uuid, "session:didStartReceivingResourceWithName:fromPeer:withProgress:", "session", session.Uuid,
            "resourceName", "map.dat", "peerID", remote, "progress", Device.Make("NSProgress", "totalUnitCount", "100"));
        // An empty error id stands for a nil object in _ObjectCache, so the handlers receive null
        // and print "none".
        Device.Raise(session.Uuid, "session:didFinishReceivingResourceWithName:fromPeer:atURL:withError:", "session", session.Uuid,
            "resourceName", "map.dat", "peerID", remote, "localURL", Device.Make("NSURL", "absoluteString", "file:///tmp/map.dat"), "error", "");
    }

    /// <summary>
    /// Returns the callback's answer as Device.Raise hands it back; the certificate goes as a JSON
    /// array of one string.
    /// </summary>
    static string RaiseCertificate(MCSession session, string remote) =>
        Device.Raise(session.Uuid, "session:didReceiveCertificate:fromPeer:certificateHandler:", "session", session.Uuid, "certificate", "[\"cert\"]", "peerID", remote);

    static string RaiseShouldPresent(MCBrowserViewController browser, string remote, string info) =>
        Device.Raise(browser.Uuid, "browserViewController:shouldPresentNearbyPeer:withDiscoveryInfo:", "browserViewController", browser.Uuid, "peerID", remote, "info", info);

    /// <summary>
    /// Overrides each session callback the example raises; each print shows what the bindings
    /// unpacked from the device's arguments.
    /// </summary>
    class PrintingSessionDelegate : MCSessionDelegate
    {
        MCPeerID first;
        public override void DidChange(MCSession session, MCPeerID peerID, MCSessionState state)
        {
            // Keeps the first peer wrapper. Later calls pass the same remote id, and _ObjectCache
            // gives one wrapper per id, so the print shows whether they share it.
            first = first ?? peerID;
            Console.WriteLine("delegate DidChange: " + Name(peerID) + " " + state + " (same peer wrapper as the first call: " + ReferenceEquals(first, peerID) + ")");
        }
        public override void DidReceive(MCSession session, NSData data, MCPeerID peerID) =>
            Console.WriteLine("delegate DidReceive: " + Device.Get(data.Uuid, "bytes") + " from " + Name(peerID));
        public override void DidStartReceivingResourceWithName(MCSession session, string resourceName, MCPeerID peerID, NSProgress progress) =>
            Console.WriteLine("delegate DidStartReceivingResourceWithName: " + resourceName + " from " + Name(peerID) + ", progress of " + Device.Get(progress.Uuid, "totalUnitCount"));
        public override void DidFinishReceivingResourceWithName(MCSession session, string resourceName, MCPeerID peerID, NSURL localURL, NSError error) =>
            Console.WriteLine("delegate DidFinishReceivingResourceWithName: " + resourceName + " at " + localURL.absoluteString + ", error " + (error == null ? "none" : error.Uuid));
        public override bool DidReceiveCertificate(MCSession session, object[] certificate, MCPeerID peerID)
        {
            Console.WriteLine("delegate DidReceiveCertificate: " + certificate.Length + " certificate(s) from " + Name(peerID));
            // Accepts whatever the certificate holds.
            return true;
        }
    }

    class PrintingBrowserDelegate : MCBrowserViewControllerDelegate
    {
        public override bool ShouldPresentNearby(MCBrowserViewController browserViewController, MCPeerID peerID, Dictionary<object, object> info)
        {
            Console.WriteLine("delegate ShouldPresentNearby: " + Name(peerID) + " with " + string.Join(", ", info.Select(p => p.Key + "=" + p.Value)));
            // Accepts any peer whose discovery info has a "level" key, whatever its value.
            return info.ContainsKey("level");
        }
        public override void DidFinish(MCBrowserViewController browserViewController) => Console.WriteLine("delegate DidFinish");
        public override void WasCancelled(MCBrowserViewController browserViewController) => Console.WriteLine("delegate WasCancelled");
    }
}
