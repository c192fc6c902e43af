// Stand-in for the IM vendor's C# SDK (NIM), which no registry serves. It holds only the members
// that the parts call: the message enums and a NOS upload that PUTs the file to the store named by
// the environment variable NIM_NOS_URL (the stand-in server of stubs/ApiServer serves one).
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace NIM
{
    /// <summary>
    /// 消息类型 (the values the history services send)
    /// </summary>
    public enum NIMMessageType
    {
        kNIMMessageTypeText = 0,
        kNIMMessageTypeImage = 1,
        kNIMMessageTypeFile = 6,
        kNIMMessageTypeUnknown = -1
    }

    /// <summary>
    /// 消息种类
    /// </summary>
    public enum NIMMessageFeature
    {
        kNIMMessageFeatureDefault = 0
    }
}

namespace NIM.Nos
{
    /// <summary>
    /// 上传进度
    /// </summary>
    public class ProgressData
    {
        public long CurrentSize { get; set; }
        public long TotalSize { get; set; }
    }

    public delegate void UploadResultHandler(int resCode, string url);

    public delegate void ProgressResultHandler(ProgressData prgData);

    /// <summary>
    /// NOS文件上传
    /// </summary>
    public static class NosAPI
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// PUTs the file to NIM_NOS_URL + new id + "/" + file name; reports progress while the bytes
        /// go, then calls the result handler on a background thread with (200, url) or
        /// (status or -1, null).
        /// </summary>
        public static void Upload(string filePath, UploadResultHandler handler, ProgressResultHandler progressHandler, object userData = null)
        {
            Task.Run(async () =>
            {
                string store = Environment.GetEnvironmentVariable("NIM_NOS_URL");
                if (string.IsNullOrEmpty(store))
                {
                    handler?.Invoke(-1, null);
                    return;
                }
                string url = $"{store}{(store.EndsWith("/") ? "" : "/")}{Guid.NewGuid():N}/{Uri.EscapeDataString(Path.GetFileName(filePath))}";
                try
                {
                    using (var file = File.OpenRead(filePath))
                    using (var response = await client.PutAsync(url, new ProgressContent(file, progressHandler)))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            handler?.Invoke(200, url);
                        }
                        else
                        {
                            handler?.Invoke((int)response.StatusCode, null);
                        }
                    }
                }
                catch (Exception)
                {
                    handler?.Invoke(-1, null);
                }
            });
        }

        /// <summary>
        /// Request body that reports each chunk written.
        /// </summary>
        private class ProgressContent : HttpContent
        {
            private readonly Stream source;
            private readonly ProgressResultHandler progress;

            public ProgressContent(Stream source, ProgressResultHandler progress)
            {
                this.source = source;
                this.progress = progress;
            }

            protected override async Task SerializeToStreamAsync(Stream stream, System.Net.TransportContext context)
            {
                var buffer = new byte[65536];
                long sent = 0;
                int read;
                while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    await stream.WriteAsync(buffer, 0, read);
                    sent += read;
                    progress?.Invoke(new ProgressData { CurrentSize = sent, TotalSize = source.Length });
                }
            }

            protected override bool TryComputeLength(out long length)
            {
                length = source.Length;
                return true;
            }
        }
    }
}
