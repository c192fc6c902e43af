/*
 * Declares the managed side of a native streaming library loaded from dll\zego\ZegoApi.dll:
 * callback delegate types, P/Invoke entry points, and structs that mirror native memory blocks.
 * Control runs two ways: managed code calls the extern methods to configure, log in, publish, play
 * and mix, and the library calls back into managed code through delegates handed to the Regsit*
 * functions. Callbacks that pass an IntPtr plus a count describe native arrays, which a handler
 * walks by calling Marshal.PtrToStructure into the structs at the end, stepping by Marshal.SizeOf
 * of the struct. The class keeps no state of its own, so it holds no handler references and no
 * session between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZegoCoreApi
{
    /// <summary>
    /// Needs no instance: every member is static or a nested type.
    /// </summary>
    public class ZegoApi
    {
        #region Delegate Define

		/// <summary>
		/// Each delegate here is marked StdCall with ANSI strings, which sets how the runtime
		/// builds the native entry thunk for a handler, so string parameters arrive as managed
		/// copies of single-byte native strings. The runtime does not keep a delegate alive just
		/// because native code holds its function pointer. The caller must therefore keep every
		/// handler passed to a Regsit* function referenced for as long as the library may call it.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _AllocateAndStart();
		/// <summary>
		/// The byref ints let the handler write back the lengths, rate and channel count it
		/// actually filled. pData and pSideInfo point at the SDK's own buffers, which the handler
		/// fills in place (for example with Marshal.Copy) within the sizes the SDK passes.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnAuxCallbackEx(IntPtr pData, ref int pDataLen, ref int pSampleRate, ref int pNumChannels, IntPtr pSideInfo, ref int pSideInfoLen,  ref bool bPacket);
		/// <summary>
		/// pCaptureSoundLevel is a bare pointer and none of the structs below is declared for it,
		/// so a handler reads it with Marshal calls. _OnCaptureSoundLevelUpdateVolume, next,
		/// delivers a capture level as a plain float instead.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnCaptureSoundLevelUpdate(IntPtr pCaptureSoundLevel);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnCaptureSoundLevelUpdateVolume(float captureSoundLevel);
		/// <summary>
		/// String parameters such as pszRoomID are copied into managed strings before the handler
		/// runs, so a handler can keep them after it returns. Nothing in this signature lets the
		/// handler pass a value back.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnCustomCommand(int errorCode, int requestSeq, string pszRoomID);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnDisconnect(int errorCode, string pszRoomID);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnInitSDK(int nError);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnKickOut(int reason, string pszRoomID);
		/// <summary>
		/// pStreamInfo points to streamCount consecutive native records; with a count of 0 there is
		/// nothing to read. Entry i is read with Marshal.PtrToStructure at pStreamInfo + i *
		/// Marshal.SizeOf of the chosen struct. ZegoStreamInfo is 1856 bytes and
		/// COMMONZegoStreamInfo is 1860, so stepping with the size that does not match the native
		/// record shifts every entry after the first. For example, entry 2 would be read 8 bytes
		/// off.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnLoginRoom(int errorCode, string pszRoomID, IntPtr pStreamInfo, uint streamCount);
		/// <summary>
		/// The mix result arrives as a bare pointer with no matching struct among the types below,
		/// so a handler decodes it with Marshal calls. seq is passed by value.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnMixStreamEx(IntPtr result, string mixStreamID, int seq);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnPlayStateUpdate(int stateCode, string pszStreamID);
		/// <summary>
		/// oStreamInfo is a pointer rather than a struct parameter, so the runtime copies nothing.
		/// A handler that wants the URL lists reads the block itself, and ZegoPublishingStreamInfo
		/// is the layout declared here for such lists.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnPublishStateUpdate(int stateCode, string pszStreamID, IntPtr oStreamInfo);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnRecvCustomCommand(string pszUserId, string pszUserName, string pszContent, string pszRoomID);
		/// <summary>
		/// If the list is read as ZegoSoundLevelInfo records, each one is 516 bytes: a 512-byte
		/// name field plus a 4-byte float. The third entry then starts at offset 2 * 516 = 1032.
		/// soundLevelCount bounds the walk.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnSoundLevelUpdate(IntPtr pSoundLevelList, uint soundLevelCount);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnStreamExtraInfoUpdated(IntPtr pStreamInfo, uint streamCount, string pszRoomID);
		/// <summary>
		/// Same pointer-plus-count shape as _OnLoginRoom, read the same way. type arrives as a raw
		/// int, and no enum is declared for it here.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnStreamUpdated(int type, IntPtr pStreamInfo, uint streamCount, string pszRoomID);
		/// <summary>
		/// pData is a bare pointer, so the marshaler copies none of the frame. A handler that needs
		/// the pixels after returning copies dataLen bytes out with Marshal.Copy. strides has no
		/// SizeConst or SizeParamIndex, so its managed length is not taken from width, height or
		/// any other parameter.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnVideoDataCallback(IntPtr pData, int dataLen, string pszStreamID, int width, int height, int[] strides);
		/// <summary>
		/// Same as _OnVideoDataCallback, plus a trailing pixel_format int that comes without an
		/// enum.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnVideoDataCallback2(IntPtr pData, int dataLen, string pszStreamID, int width, int height, int[] strides, int pixel_format);
		/// <summary>
		/// pData is passed by reference, so the runtime hands the handler the native pointer value
		/// and copies the handler's value back after it returns. If the handler assigns a different
		/// address, the native side sees that address.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _OnVideoRenderCallbackEx(ref IntPtr pData, int dataLen, string pszStreamID, int width, int height, int[] strides, int pixel_format);
		/// <summary>
		/// _StartCapture and the other parameterless callbacks give the handler no arguments and no
		/// return value. Any capture state they act on has to live in fields the handler can reach.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate void _StartCapture();
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _StopAndDeAllocate();
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _StopCapture();
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _SupportBufferType();
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _VideoCaptureDeviceBaseCreate();
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public delegate void _VideoCaptureDeviceBaseDestroy();
        #endregion

        #region Init and Config
        /// <summary>
        /// Every import loads the library from the relative path dll\\zego\\ZegoApi.dll and uses
        /// Cdecl, so the caller cleans the stack. SetLastError = true makes the runtime save the
        /// thread's last error after each call, and Marshal.GetLastWin32Error then reads it. Each
        /// Regsit* call hands the library a function pointer built from one delegate.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnInitSDK", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnInitSDK(_OnInitSDK cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnLoginRoom", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnLoginRoom(_OnLoginRoom cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnKickOut", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnKickOut(_OnKickOut cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnDisconnect", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnDisconnect(_OnDisconnect cb);

		/// <summary>
		/// The delegate passed here is the one _OnStreamUpdated shape. Its pointer and count are
		/// only valid as the native side passes them, so a handler reads them during the call.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnStreamUpdated", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnStreamUpdated(_OnStreamUpdated cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnStreamExtraInfoUpdated", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnStreamExtraInfoUpdated(_OnStreamExtraInfoUpdated cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnCustomCommand", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnCustomCommand(_OnCustomCommand cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnRecvCustomCommand", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnRecvCustomCommand(_OnRecvCustomCommand cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnPublishStateUpdate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnPublishStateUpdate(_OnPublishStateUpdate cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnPlayStateUpdate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnPlayStateUpdate(_OnPlayStateUpdate cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnMixStreamEx", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnMixStreamEx(_OnMixStreamEx cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnSoundLevelUpdate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnSoundLevelUpdate(_OnSoundLevelUpdate cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnCaptureSoundLevelUpdate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnCaptureSoundLevelUpdate(_OnCaptureSoundLevelUpdate cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnCaptureSoundLevelUpdateVolume", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnCaptureSoundLevelUpdateVolume(_OnCaptureSoundLevelUpdateVolume cb);

		/// <summary>
		/// The delegate registered here receives the SDK-owned buffers described on
		/// _OnAuxCallbackEx. Its ref bool, with no MarshalAs, crosses as a 4-byte Win32 BOOL.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnAuxCallbackEx", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnAuxCallbackEx(_OnAuxCallbackEx cb);

		/// <summary>
		/// The managed name RegsitOnVideoRenderCallbackEx binds to the native export
		/// RegsitVideoRenderCallback through EntryPoint. Searching the library's exports for the
		/// managed name finds nothing.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitVideoRenderCallback", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnVideoRenderCallbackEx(_OnVideoRenderCallbackEx cb);

		/// <summary>
		/// factory crosses as an opaque pointer-sized value with no marshaling. The same holds for
		/// each registration below that takes one.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitVideoCaptureDeviceBaseCreate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitVideoCaptureDeviceBaseCreate(IntPtr factory, _VideoCaptureDeviceBaseCreate cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitVideoCaptureDeviceBaseDestroy", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitVideoCaptureDeviceBaseDestroy(_VideoCaptureDeviceBaseDestroy cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitAllocateAndStart", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitAllocateAndStart(IntPtr factory, _AllocateAndStart cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitStopAndDeAllocate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitStopAndDeAllocate(IntPtr factory, _StopAndDeAllocate cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitStartCapture", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitStartCapture(IntPtr factory, _StartCapture cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitStopCapture", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitStopCapture(IntPtr factory, _StopCapture cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitSupportBufferType", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitSupportBufferType(IntPtr factory, _SupportBufferType cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnVideoDataCallback", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnVideoDataCallback(_OnVideoDataCallback cb);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "RegsitOnVideoDataCallback2", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void RegsitOnVideoDataCallback2(_OnVideoDataCallback2 cb);

		/// <summary>
		/// The return type is IntPtr rather than string, so the marshaler does not try to free the
		/// native text as it would for a string return. Read the text with Marshal.PtrToStringAnsi.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "GetSDKVersion", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GetSDKVersion();

		/// <summary>
		/// With no MarshalAs, bool returns and parameters in these imports use the 4-byte Win32
		/// BOOL form. String arguments are copied into temporary ANSI buffers for the call only, so
		/// characters with no ANSI equivalent may not survive the conversion.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetUser", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetUser(string pszUserID, string pszUserName);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetLogDir", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetLogDir(string pszLogDir);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetUseTestEnv", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetUseTestEnv(bool bTestEnv);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetBusinessType", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetBusinessType(int nType);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "EnableCamera", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool EnableCamera(bool bEnable, int idx);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StartSoundLevelMonitor", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StartSoundLevelMonitor();

		/// <summary>
		/// role is a raw int, and no enum for it is declared here.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "LoginRoom", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool LoginRoom(string pszUserID, int role, string pszRoomName);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "InitWithType", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void InitWithType(int type, int index);

		/// <summary>
		/// A byte[] reaches native code as a bare pointer with no length. nSignatureSize is the
		/// only way the library learns how many bytes to read, so it must not exceed
		/// pBufAppSignature.Length.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "InitSDK", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool InitSDK(uint uiAppID, Byte[] pBufAppSignature, int nSignatureSize);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "UnInitSDK", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool UnInitSDK();

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StopSoundLevelMonitor", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StopSoundLevelMonitor();

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "LogoutRoom", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool LogoutRoom();

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "EnableMic", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool EnableMic(bool bEnable);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "EnableSpeaker", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool EnableSpeaker(bool bEnable);

		/// <summary>
		/// pView crosses as a raw pointer-sized value with no marshaling. pszParams is copied as
		/// ANSI like any other string argument.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StartPlayingStream", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StartPlayingStream(string pszStreamID, IntPtr pView, string pszParams);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StopPlayingStream", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StopPlayingStream(string pszStreamID);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetAudioBitrate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetAudioBitrate(int bitrate);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetCaptureVolume", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetCaptureVolume(int volume);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetPlayVolume", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetPlayVolume(int volume, string pszStreamID);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "GetCaptureSoundLevel", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern float GetCaptureSoundLevel();

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetAuxVolume", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetAuxVolume(int volume);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StartPublishing", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StartPublishing(string pszTitle, string pszStreamID, int flag, string pszParams);

		/// <summary>
		/// StartPublishing2 takes a trailing idx that StartPublishing lacks. StopPublishing also
		/// takes an idx.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StartPublishing2", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StartPublishing2(string pszTitle, string pszStreamID, int flag, string pszParams, int idx);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StopPublishing", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StopPublishing(int flag, string pszMsg, int idx);

		/// <summary>
		/// config is a pointer to a native block that the caller builds, for example with
		/// Marshal.AllocHGlobal and StructureToPtr, and keeps valid through the call. The int
		/// result comes back directly.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "MixStreamEx", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int MixStreamEx(string mixStreamID, IntPtr config);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetCustomPublishTarget", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetCustomPublishTarget(string mixStreamID, int idx);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetCDNPublishTarget", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetCDNPublishTarget(string mixStreamID, int idx);

		/// <summary>
		/// Returns an int rather than a bool, so the value arrives as the native int unchanged.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "DeleteCustomPublishTarget", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int DeleteCustomPublishTarget(string rtmpUrl,string streamID);

		/// <summary>
		/// deviceId is a StringBuilder, so the marshaler passes a writable buffer sized from its
		/// Capacity and copies the text back after the call. deviceIdLength goes by reference, so
		/// the native side can read a size and write one back. For example, pass new
		/// StringBuilder(512) with deviceIdLength = 512.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "GetDefaultAudioDeviceId", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void GetDefaultAudioDeviceId(int deviceType, StringBuilder deviceId, ref int deviceIdLength);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetSpeakerDeviceMute", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetSpeakerDeviceMute(string deviceId, bool mute);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "AudioEnableAux", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool AudioEnableAux(bool bEnable);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "AudioMuteAux", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool AudioMuteAux(bool bMute);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetVolume", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetVolume(int volume, int index);

		/// <summary>
		/// Returns the factory as an opaque pointer. It crosses back into SetVideoCaptureFactory
		/// and the factory-taking registrations unchanged, with no marshaling.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "GetVideoCaptureFactory", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GetVideoCaptureFactory();

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetVideoCaptureFactory", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetVideoCaptureFactory(IntPtr factory);

		/// <summary>
		/// data is a bare pointer to len bytes, and format is also a raw pointer. The caller
		/// prepares both native blocks, keeps them valid through the call, and frees them
		/// afterwards. len is uint and reference_time is ulong, so neither is limited to the int
		/// range on the managed side.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "OnIncomingCapturedData", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void OnIncomingCapturedData(IntPtr factory, IntPtr data, uint len, IntPtr format, ulong reference_time, uint reference_time_scale);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetVideoBitrate", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetVideoBitrate(int bitrate);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetVideoEncodeResolution", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetVideoEncodeResolution(int nwidth, int nheight);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetVideoFPS", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetVideoFPS(int nfps);

		/// <summary>
		/// config is copied as an ANSI string for the call only. Its format is not described by
		/// anything declared here.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetConfig", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetConfig(string config);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "EnableMixSystemPlayout", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void EnableMixSystemPlayout(bool isEnable);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "SetVideoRenderType", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetVideoRenderType(int type);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StartPlayingRtmp", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StartPlayingRtmp(string streamId, string rtmpUrl);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "EnableVideoRender", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool EnableVideoRender(bool isEnable, int playChannel);

		/// <summary>
		/// Takes a stream ID where EnableVideoRender takes an int channel. Both return a BOOL
		/// marshaled as described above.
		/// </summary>
		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "EnableVideoRenderByStreamId", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool EnableVideoRenderByStreamId(bool isEnable, string streamId);

		[DllImport("dll\\zego\\ZegoApi.dll", EntryPoint = "StopPlayRtmp", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StopPlayRtmp(string streamId);
		#endregion

		#region Type Define

		/// <summary>
		/// ByValTStr fields are fixed inline ANSI char arrays. The struct is therefore 64 + 256 +
		/// 512 + 1024 = 1856 bytes of text followed by the 4-byte nStreamNId, 1860 in all. When
		/// marshaled to native memory, a string is cut to at most SizeConst - 1 characters plus the
		/// terminator, for example 63 characters for szUserId.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct COMMONZegoStreamInfo
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string szUserId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string szUserName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public string szStreamId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
			public string szExtraInfo;
			/// <summary>
			/// Being private stops managed code from reading it, but the field is still marshaled
			/// and takes 4 bytes. That keeps Marshal.SizeOf at 1860 rather than 1856.
			/// </summary>
			private int nStreamNId;
		};

		/// <summary>
		/// Three groups, each an inline array of 10 pointers followed by a uint count. On 64-bit
		/// the array is 80 bytes, the count 4, and padding 4, so each group is 88 bytes and the
		/// struct 264. On 32-bit each group is 40 + 4 = 44 bytes, 132 in all.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct ZegoPublishingStreamInfo
		{
			/// <summary>
			/// Every element is a pointer to native text, read with Marshal.PtrToStringAnsi. The
			/// count field that follows each array says how many of its 10 slots to read, so slots
			/// past the count are not read.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public IntPtr[] arrRtmpURLs;
			public uint uiRtmpURLCount;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public IntPtr[] arrFlvURLs;
			public uint uiFlvURLCount;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public IntPtr[] arrHlsURLs;
			public uint uiHlsURLCount;
		}
		
		/// <summary>
		/// Inline 512-byte ANSI name followed by a 4-byte float, 516 bytes per record. That size is
		/// the step when walking a sound-level list.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct ZegoSoundLevelInfo
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public string szStreamID;
			public float soundLevel;
		}

		/// <summary>
		/// Has the same four inline text fields as COMMONZegoStreamInfo but no trailing int, so
		/// Marshal.SizeOf gives 1856. Choose between the two by the native record size, not by
		/// field names.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct ZegoStreamInfo
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string szUserId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string szUserName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public string szStreamId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
			public string szExtraInfo;
		}
		#endregion
	}
}
