/*
 * Stand-in for the live audio/video vendor's native SDK, dll\zego\ZegoApi.dll, which cannot be had
 * here. It drives no device and no media service: it exports, with the names and signatures of
 * ZegoCoreApi/ZegoApi.cs, only the functions that the example calls, keeps each callback
 * registered through a Regsit... function, and answers every call at once with success, firing the
 * matching callback before it returns.
 */
#include <stddef.h>

#define EXPORT __attribute__((visibility("default")))

typedef void (*OnInitSDK)(int nError);
typedef void (*OnLoginRoom)(int errorCode, const char *pszRoomID, void *pStreamInfo, unsigned int streamCount);
typedef void (*OnPublishStateUpdate)(int stateCode, const char *pszStreamID, void *oStreamInfo);
typedef void (*OnPlayStateUpdate)(int stateCode, const char *pszStreamID);

static OnInitSDK onInitSDK;
static OnLoginRoom onLoginRoom;
static OnPublishStateUpdate onPublishStateUpdate;
static OnPlayStateUpdate onPlayStateUpdate;

EXPORT void RegsitOnInitSDK(OnInitSDK cb) { onInitSDK = cb; }
EXPORT void RegsitOnLoginRoom(OnLoginRoom cb) { onLoginRoom = cb; }
EXPORT void RegsitOnPublishStateUpdate(OnPublishStateUpdate cb) { onPublishStateUpdate = cb; }
EXPORT void RegsitOnPlayStateUpdate(OnPlayStateUpdate cb) { onPlayStateUpdate = cb; }

EXPORT const char *GetSDKVersion(void) { return "ZegoApi stand-in 1.0"; }

EXPORT int InitSDK(unsigned int uiAppID, const unsigned char *pBufAppSignature, int nSignatureSize)
{
    if (onInitSDK) onInitSDK(0);
    return 1;
}

EXPORT int SetUser(const char *pszUserID, const char *pszUserName) { return 1; }

/* The binding names the first argument pszUserID; it is the id the room is joined by, and the id
   that the login callback reports. */
EXPORT int LoginRoom(const char *pszRoomID, int role, const char *pszRoomName)
{
    if (onLoginRoom) onLoginRoom(0, pszRoomID, NULL, 0);
    return 1;
}

EXPORT int StartPublishing(const char *pszTitle, const char *pszStreamID, int flag, const char *pszParams)
{
    if (onPublishStateUpdate) onPublishStateUpdate(0, pszStreamID, NULL);
    return 1;
}

EXPORT int StartPlayingStream(const char *pszStreamID, void *pView, const char *pszParams)
{
    if (onPlayStateUpdate) onPlayStateUpdate(0, pszStreamID);
    return 1;
}

EXPORT int StopPublishing(int flag, const char *pszMsg, int idx) { return 1; }
EXPORT int StopPlayingStream(const char *pszStreamID) { return 1; }
EXPORT int LogoutRoom(void) { return 1; }
EXPORT int UnInitSDK(void) { return 1; }
