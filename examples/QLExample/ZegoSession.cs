using System;
using System.IO;
using System.Runtime.InteropServices;
using ZegoCoreApi;

namespace QLExample
{
    /// <summary>
    /// The host's part of the live audio/video SDK: maps the SDK's DllImport name to the native
    /// library in the output folder, keeps every registered delegate referenced, and runs one session.
    /// </summary>
    public static class ZegoSession
    {
        private const string SdkName = "dll\\zego\\ZegoApi.dll";

        /// <summary>
        /// The native side keeps only function pointers, so the delegates live as long as the process.
        /// </summary>
        private static ZegoApi._OnInitSDK onInitSDK;
        private static ZegoApi._OnLoginRoom onLoginRoom;
        private static ZegoApi._OnPublishStateUpdate onPublishStateUpdate;
        private static ZegoApi._OnPlayStateUpdate onPlayStateUpdate;
        private static TextWriter output;

        static ZegoSession()
        {
            NativeLibrary.SetDllImportResolver(typeof(ZegoApi).Assembly, (name, assembly, path) =>
                name == SdkName ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libZegoApi.so")) : IntPtr.Zero);
        }

        /// <summary>
        /// Registers the callbacks, then init, user, room login, publish, play, stop both, logout and
        /// uninit; every callback and result is written to output as it arrives.
        /// </summary>
        public static void Run(TextWriter writer, string roomId, string streamId)
        {
            output = writer;
            onInitSDK = error => output.WriteLine($"zego OnInitSDK {error}");
            onLoginRoom = (error, room, streams, count) => output.WriteLine($"zego OnLoginRoom {error} {room} streams {count}");
            onPublishStateUpdate = (state, stream, info) => output.WriteLine($"zego OnPublishStateUpdate {state} {stream}");
            onPlayStateUpdate = (state, stream) => output.WriteLine($"zego OnPlayStateUpdate {state} {stream}");
            ZegoApi.RegsitOnInitSDK(onInitSDK);
            ZegoApi.RegsitOnLoginRoom(onLoginRoom);
            ZegoApi.RegsitOnPublishStateUpdate(onPublishStateUpdate);
            ZegoApi.RegsitOnPlayStateUpdate(onPlayStateUpdate);

            output.WriteLine("zego version " + Marshal.PtrToStringAnsi(ZegoApi.GetSDKVersion()));
            byte[] signature = new byte[32];
            output.WriteLine($"zego InitSDK {ZegoApi.InitSDK(1, signature, signature.Length)}");
            output.WriteLine($"zego SetUser {ZegoApi.SetUser("teacher", "Teacher")}");
            output.WriteLine($"zego LoginRoom {ZegoApi.LoginRoom(roomId, 1, "Room " + roomId)}");
            output.WriteLine($"zego StartPublishing {ZegoApi.StartPublishing("class", streamId, 0, "")}");
            output.WriteLine($"zego StartPlayingStream {ZegoApi.StartPlayingStream(streamId, IntPtr.Zero, "")}");
            output.WriteLine($"zego StopPlayingStream {ZegoApi.StopPlayingStream(streamId)}");
            output.WriteLine($"zego StopPublishing {ZegoApi.StopPublishing(0, "", 0)}");
            output.WriteLine($"zego LogoutRoom {ZegoApi.LogoutRoom()}");
            output.WriteLine($"zego UnInitSDK {ZegoApi.UnInitSDK()}");
        }
    }
}
