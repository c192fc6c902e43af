/*
 * Declares P/Invoke bindings into the same native ZegoApi.dll for screen capture. They cover
 * logging and setup, capture options, screen enumeration, choosing a target screen or rectangle,
 * starting and stopping, and registering four notification callbacks. Exports use Cdecl with ANSI
 * strings, while the callback delegates are StdCall. SetLastError on each import lets callers read
 * the native error code with Marshal.GetLastWin32Error right after a call.
 */
using System;
using System.Runtime.InteropServices;

namespace ZegoCoreApi
{
    class ScreenCaptureApi
    {
        /// <summary>
        /// szLogDir is converted to a null-terminated copy in the system ANSI code page for the
        /// call only, so characters that the code page cannot represent are replaced.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_set_log_level_ex", SetLastError = true)]
        public static extern void zego_screencapture_set_log_level_ex(int log_level, [MarshalAs(UnmanagedType.LPStr)] string szLogDir);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_init_ex", SetLastError = true)]
        public static extern void zego_screencapture_init_ex();

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_set_fps_ex", SetLastError = true)]
        public static extern void zego_screencapture_set_fps_ex(int fps);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_set_cursor_visible_ex", SetLastError = true)]
        public static extern void zego_screencapture_set_cursor_visible_ex(int visible);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_enable_click_animation_ex", SetLastError = true)]
        public static extern void zego_screencapture_enable_click_animation_ex(int enable);

        /// <summary>
        /// handle_list is a bare pointer with count beside it, so the caller builds and keeps that
        /// memory itself. Unlike the int flags above, add is a C# bool, which the default marshaler
        /// sends as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_set_excluded_windows_ex", SetLastError = true)]
        public static extern void zego_screencapture_set_excluded_windows_ex(IntPtr handle_list, int count, bool add);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_set_capture_video_pixel_format_ex", SetLastError = true)]
        public static extern void zego_screencapture_set_capture_video_pixel_format_ex(int format);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_free_screen_list_ex", SetLastError = true)]
        public static extern void zego_screencapture_free_screen_list_ex(IntPtr screen_list);

        /// <summary>
        /// The returned pointer addresses native memory that the marshaler does not free. count is
        /// passed by reference and copied back. zego_screencapture_free_screen_list_ex is the
        /// declared call that takes such a pointer back.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_enum_screen_list_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_enum_screen_list_ex(ref uint count);

        /// <summary>
        /// From here on, several imports declare an IntPtr return, which managed code receives as a
        /// raw pointer-sized value with no conversion.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_set_target_screen_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_set_target_screen_ex([MarshalAs(UnmanagedType.LPStr)] string screen);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_stop_capture_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_stop_capture_ex();

        /// <summary>
        /// Each int is passed as a pointer to the caller's variable, so its starting value goes in
        /// and the native writes are visible after the call.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_get_virtual_desktop_rect_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_get_virtual_desktop_rect_ex(ref int left, ref int top, ref int width, ref int height);

        /// <summary>
        /// screen is marshaled like szLogDir. The four ints go by value in left, top, width, height
        /// order, which must match the native parameter order because nothing is matched by name
        /// across the boundary.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_set_target_rect_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_set_target_rect_ex([MarshalAs(UnmanagedType.LPStr)] string screen, int left, int top, int width, int height);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_start_capture_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_start_capture_ex();

        /// <summary>
        /// Each registration takes a delegate and an opaque data pointer. Native code receives a
        /// thunk for the delegate, so the delegate object must stay referenced while native code
        /// may call it, or a later call can crash.
        /// </summary>
        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_reg_captured_window_moved_notify_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_reg_captured_window_moved_notify_ex(ScreenCaptureApi.zego_screencapture_captured_window_moved_notify_func_ex notify, IntPtr data);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_reg_capture_error_notify_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_reg_capture_error_notify_ex(ScreenCaptureApi.zego_screencapture_capture_error_notify_func_ex notify, IntPtr data);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_reg_captured_frame_available_notify_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_reg_captured_frame_available_notify_ex(ScreenCaptureApi.zego_screencapture_captured_frame_available_notify_func_ex notify, IntPtr data);

        [DllImport("dll\\zego\\ZegoApi.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "zego_screencapture_reg_captured_window_status_change_notify_ex", SetLastError = true)]
        public static extern IntPtr zego_screencapture_reg_captured_window_status_change_notify_ex(ScreenCaptureApi.zego_screencapture_captured_window_status_change_notify_func_ex notify, IntPtr data);

        /// <summary>
        /// Callbacks are declared StdCall while the exports are Cdecl. In a 32-bit process, a
        /// mismatch with the convention that native code calls with unbalances the stack.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate void zego_screencapture_capture_error_notify_func_ex(int nError, IntPtr data);

        /// <summary>
        /// Frame arguments arrive as raw pointers and plain integers with no marshaling of their
        /// contents, so reading the frame goes through Marshal reads of data.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate void zego_screencapture_captured_frame_available_notify_func_ex(IntPtr data, uint length, IntPtr video_frame_format, ulong reference_time, uint reference_time_scale, IntPtr user_data);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate void zego_screencapture_captured_window_moved_notify_func_ex(IntPtr handle, int left, int top, int width, int height, IntPtr user_data);

        /// <summary>
        /// rect is an untyped pointer whose layout is not declared here, so reading it needs a
        /// matching struct or reads at offsets.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate void zego_screencapture_captured_window_status_change_notify_func_ex(int status_code, IntPtr handle, IntPtr rect, IntPtr user_data);
    }
}
