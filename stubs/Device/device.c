/*
 * Stand-in for the iOS device's native side of the bindings: every UP_* function that the bindings
 * and their core import with DllImport("__Internal"). It makes object ids, keeps each object's
 * class and what its setters were given, answers getters from that, keeps the handler key set for
 * each delegate selector, and calls back into managed code through the one function pointer that
 * CoreXT._Init hands it. The movie player's prepareToPlay makes loadState Playable|PlaythroughOK
 * and posts the load state notification; stop posts the playback finish notification. The
 * UP_Device_* functions are the host's side: read what an object was given, raise a delegate
 * callback on an object, post a notification. This build is a trial build, always.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef char *(*callback_t)(const char *key, const char *args);

typedef struct { char *name; char *value; } prop_t;
typedef struct { char *id; char *cls; prop_t *props; int nprops; } object_t;
typedef struct { char *key; char *name; char *object; } observer_t;

static object_t *objects;
static int nobjects;
static observer_t *observers;
static int nobservers;
static callback_t managed_callback;
static char *default_center;

static char *dup(const char *s) { return s ? strcpy(malloc(strlen(s) + 1), s) : NULL; }
static int empty(const char *s) { return s == NULL || s[0] == 0; }

static char *make(const char *cls);

/* the device itself, under the id "device": keeps which frameworks were initialized */
static object_t *find(const char *id) {
	if (nobjects == 0) free(make("UIDevice"));
	for (int i = 0; id && i < nobjects; i++)
		if (strcmp(objects[i].id, id) == 0) return &objects[i];
	return NULL;
}

static const char *get(const char *id, const char *name) {
	object_t *o = find(id);
	for (int i = 0; o && i < o->nprops; i++)
		if (strcmp(o->props[i].name, name) == 0) return o->props[i].value;
	return NULL;
}

static void set(const char *id, const char *name, const char *value) {
	object_t *o = find(id);
	if (!o) return;
	for (int i = 0; i < o->nprops; i++)
		if (strcmp(o->props[i].name, name) == 0) {
			free(o->props[i].value);
			o->props[i].value = dup(value ? value : "");
			return;
		}
	o->props = realloc(o->props, sizeof(prop_t) * (o->nprops + 1));
	o->props[o->nprops].name = dup(name);
	o->props[o->nprops].value = dup(value ? value : "");
	o->nprops++;
}

static void set_int(const char *id, const char *name, int value) {
	char text[32];
	snprintf(text, sizeof text, "%d", value);
	set(id, name, text);
}

/* a new object of the class; the id is returned in memory the caller frees */
static char *make(const char *cls) {
	char id[40];
	if (nobjects == 0 && strcmp(cls, "UIDevice") != 0) free(make("UIDevice"));
	if (nobjects == 0) strcpy(id, "device");
	else snprintf(id, sizeof id, "00000000-0000-4000-8000-%012d", nobjects);
	objects = realloc(objects, sizeof(object_t) * (nobjects + 1));
	objects[nobjects].id = dup(id);
	objects[nobjects].cls = dup(cls);
	objects[nobjects].props = NULL;
	objects[nobjects].nprops = 0;
	nobjects++;
	return dup(id);
}

/* growable JSON text */
typedef struct { char *text; size_t len; } json_t;

static void put(json_t *j, const char *s) {
	size_t n = strlen(s);
	j->text = realloc(j->text, j->len + n + 1);
	memcpy(j->text + j->len, s, n + 1);
	j->len += n;
}

static void put_string(json_t *j, const char *s) {
	if (s == NULL) { put(j, "null"); return; }
	put(j, "\"");
	for (; *s; s++) {
		char c[8] = { *s, 0 };
		if (*s == '"' || *s == '\\') { c[0] = '\\'; c[1] = *s; c[2] = 0; }
		else if ((unsigned char)*s < 0x20) snprintf(c, sizeof c, "\\u%04x", *s);
		put(j, c);
	}
	put(j, "\"");
}

/* --- the host's side --- */

char *UP_Device_get(const char *id, const char *name) { return dup(get(id, name)); }

char *UP_Device_class(const char *id) { object_t *o = find(id); return o ? dup(o->cls) : NULL; }

/* an object the device makes itself (a remote peer, received data, a progress, a file URL, an error) */
char *UP_Device_make(const char *cls) { return make(cls); }

void UP_Device_set(const char *id, const char *name, const char *value) { set(id, name, value); }

/* Calls the delegate of the object with the selector, as the device would; NULL when the delegate
   has no handler for it. The answer is kept on the object and returned. */
char *UP_Device_raise(const char *id, const char *selector, const char *args) {
	const char *key = get(get(id, "delegate"), selector);
	if (empty(key) || managed_callback == NULL) return NULL;
	char *answer = managed_callback(key, args);
	char name[256];
	snprintf(name, sizeof name, "answer %s", selector);
	set(id, name, answer);
	return answer;
}

/* Posts a notification: every observer of the name, for that object or for any object, is called. */
void UP_Device_post(const char *name, const char *object, const char *userInfo) {
	json_t args = { NULL, 0 };
	put(&args, "{\"name\":");
	put_string(&args, name);
	put(&args, ",\"object\":");
	put_string(&args, object ? object : "");
	put(&args, ",\"userInfo\":");
	put_string(&args, userInfo);
	put(&args, "}");
	int count = nobservers;
	char **keys = malloc(sizeof(char *) * (count + 1));
	int n = 0;
	for (int i = 0; i < count; i++)
		if (strcmp(observers[i].name, name) == 0 && (empty(observers[i].object) || (object && strcmp(observers[i].object, object) == 0)))
			keys[n++] = dup(observers[i].key);
	for (int i = 0; i < n; i++) {
		if (managed_callback) free(managed_callback(keys[i], args.text));
		free(keys[i]);
	}
	free(keys);
	free(args.text);
}

/* --- core --- */

void UP_CoreXT_init(callback_t callback) { managed_callback = callback; }

int UP_CoreXT_isTrial(void) { return 1; }

char *UP_NSObject_alloc_init(const char *cls) {
	char *id = make(cls);
	if (strcmp(cls, "MPMoviePlayerViewController") == 0) {
		char *player = make("MPMoviePlayerController");
		set_int(player, "loadState", 0);
		set(id, "moviePlayer", player);
		free(player);
	}
	return id;
}

void UP_ProtocolBase_add_optionals(const char *id, const char *optionals) { set(id, "optionals", optionals); }

char *UP_NSURL_alloc_initWithString_(const char *cls, const char *url) {
	if (empty(url)) return dup("");
	char *id = make(cls);
	set(id, "absoluteString", url);
	return id;
}

char *UP_NSURL_get_absoluteString(const char *id) { return dup(get(id, "absoluteString")); }

char *UP_NSNotificationCenter_defaultCenter(void) {
	if (default_center == NULL) default_center = make("NSNotificationCenter");
	return dup(default_center);
}

void UP_NSNotificationCenter_addObserver(const char *center, const char *name, const char *object, const char *key) {
	observers = realloc(observers, sizeof(observer_t) * (nobservers + 1));
	observers[nobservers].key = dup(key);
	observers[nobservers].name = dup(name);
	observers[nobservers].object = dup(object ? object : "");
	nobservers++;
}

void UP_NSNotificationCenter_removeObserver(const char *center, const char *key) {
	for (int i = 0; i < nobservers; i++)
		if (strcmp(observers[i].key, key) == 0) {
			free(observers[i].key); free(observers[i].name); free(observers[i].object);
			observers[i] = observers[--nobservers];
			return;
		}
}


/* --- MultipeerConnectivity --- */

int UP_MultipeerXT_init(void) { set("device", "MultipeerXT_init", "1"); return 1; }

char *UP_MCPeerID_alloc_initWithDisplayName_(const char *cls, const char *displayName) {
	char *id = make(cls);
	set(id, "displayName", displayName);
	return id;
}

char *UP_MCSession_alloc_initWithPeer_(const char *cls, const char *peer) {
	if (find(peer) == NULL) return dup("");
	char *id = make(cls);
	set(id, "myPeerID", peer);
	return id;
}

void UP_MCSession_set_delegate(const char *id, const char *value) { set(id, "delegate", value); }

void UP_MCSessionDelegate_set__session_didFinishReceivingResourceWithName_fromPeer_atURL_withError__handler(const char *id, const char *value) { set(id, "session:didFinishReceivingResourceWithName:fromPeer:atURL:withError:", value); }
void UP_MCSessionDelegate_set__session_didReceiveCertificate_fromPeer_certificateHandler__handler(const char *id, const char *value) { set(id, "session:didReceiveCertificate:fromPeer:certificateHandler:", value); }
void UP_MCSessionDelegate_set__session_didReceiveData_fromPeer__handler(const char *id, const char *value) { set(id, "session:didReceiveData:fromPeer:", value); }
void UP_MCSessionDelegate_set__session_didStartReceivingResourceWithName_fromPeer_withProgress__handler(const char *id, const char *value) { set(id, "session:didStartReceivingResourceWithName:fromPeer:withProgress:", value); }
void UP_MCSessionDelegate_set__session_peer_didChangeState__handler(const char *id, const char *value) { set(id, "session:peer:didChangeState:", value); }

char *UP_MCAdvertiserAssistant_alloc_initWithServiceType_discoveryInfo_session_(const char *cls, const char *serviceType, const char *info, const char *session) {
	if (find(session) == NULL) return dup("");
	char *id = make(cls);
	set(id, "serviceType", serviceType);
	set(id, "discoveryInfo", info);
	set(id, "session", session);
	return id;
}

void UP_MCAdvertiserAssistant_set_delegate(const char *id, const char *value) { set(id, "delegate", value); }
void UP_MCAdvertiserAssistant_start(const char *id) { set(id, "started", "1"); }

void UP_MCAdvertiserAssistantDelegate_set__advertiserAssistantDidDismissInvitation__handler(const char *id, const char *value) { set(id, "advertiserAssistantDidDismissInvitation:", value); }
void UP_MCAdvertiserAssistantDelegate_set__advertiserAssitantWillPresentInvitation__handler(const char *id, const char *value) { set(id, "advertiserAssitantWillPresentInvitation:", value); }

char *UP_MCBrowserViewController_alloc_initWithServiceType_session_(const char *cls, const char *serviceType, const char *session) {
	if (find(session) == NULL) return dup("");
	char *id = make(cls);
	set(id, "serviceType", serviceType);
	set(id, "session", session);
	return id;
}

void UP_MCBrowserViewController_set_delegate(const char *id, const char *value) { set(id, "delegate", value); }

void UP_MCBrowserViewControllerDelegate_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler(const char *id, const char *value) { set(id, "browserViewController:shouldPresentNearbyPeer:withDiscoveryInfo:", value); }
void UP_MCBrowserViewControllerDelegate_set__browserViewControllerDidFinish__handler(const char *id, const char *value) { set(id, "browserViewControllerDidFinish:", value); }
void UP_MCBrowserViewControllerDelegate_set__browserViewControllerWasCancelled__handler(const char *id, const char *value) { set(id, "browserViewControllerWasCancelled:", value); }

/* --- MediaPlayer --- */

int UP_MediaPlayerXT_init(void) { set("device", "MediaPlayerXT_init", "1"); return 1; }

char *UP_MPMoviePlayerViewController_get_moviePlayer(const char *id) { return dup(get(id, "moviePlayer")); }

void UP_MPMoviePlayerController_set_contentURL(const char *id, const char *value) { set(id, "contentURL", get(value, "absoluteString")); }
void UP_MPMoviePlayerController_set_controlStyle(const char *id, int value) { set_int(id, "controlStyle", value); }
void UP_MPMoviePlayerController_set_movieSourceType(const char *id, int value) { set_int(id, "movieSourceType", value); }
void UP_MPMoviePlayerController_set_shouldAutoplay(const char *id, int value) { set_int(id, "shouldAutoplay", value != 0); }

int UP_MPMoviePlayerController_get_loadState(const char *id) {
	const char *value = get(id, "loadState");
	return value ? atoi(value) : 0;
}

/* playbackState: 0 stopped, 1 playing */
void UP_MPMoviePlayerController_play(const char *id) { set_int(id, "playbackState", 1); }

/* the content is taken as loaded at once: Playable (1) | PlaythroughOK (2) */
void UP_MPMoviePlayerController_prepareToPlay(const char *id) {
	set_int(id, "loadState", 1 | 2);
	UP_Device_post("MPMoviePlayerLoadStateDidChangeNotification", id, NULL);
}

/* the finish reason is MPMovieFinishReasonPlaybackEnded (0) */
void UP_MPMoviePlayerController_stop(const char *id) {
	set_int(id, "playbackState", 0);
	UP_Device_post("MPMoviePlayerPlaybackDidFinishNotification", id, "{\"MPMoviePlayerPlaybackDidFinishReasonUserInfoKey\":0}");
}
