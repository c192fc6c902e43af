/*
 * Binds managed code to exports of the native ZegoApi.dll, loaded from the relative path dll\zego,
 * for a play channel. The bindings start and stop it, fetch and release a play buffer, read its
 * sample rate and channel count, and register a no-argument callback.
 */
using System;
using System.Runtime.InteropServices;

namespace ZegoCoreApi
{
    class ClientSockApi
    {
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "init_sock_ex", SetLastError = true)]
        public static extern int init_sock_ex();

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "uninstall_sock_ex", SetLastError = true)]
        public static extern int uninstall_sock_ex();

        /// <summary>
        /// buff receives a raw native pointer that the marshaler neither copies nor frees, and len
        /// is sent in and then copied back after the call.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "get_play_buff_ex", SetLastError = true)]
        public static extern int get_play_buff_ex(out IntPtr buff, ref int len);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "free_play_buff_ex", SetLastError = true)]
        public static extern int free_play_buff_ex(IntPtr buff);


        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "get_play_param_ex", SetLastError = true)]
        public static extern int get_play_param_ex(out int sample_rate, out int num_channel);

        /// <summary>
        /// The delegate passed as cb must stay referenced in managed code for as long as native
        /// code may call it, or the garbage collector can reclaim it.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "register_online_cb_ex", SetLastError = true)]
        public static extern void register_online_cb_ex(ClientSockApi._OnHookOnlineCallbackEx cb);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate void _OnHookOnlineCallbackEx();
    }
}
