/*
 * Downloads a URL to a file on a thread-pool task. It copies the body in chunks, raises a progress
 * event after each chunk, then raises exactly one completion event that carries any exception.
 * DownloadFile returns at once. Both events are raised on the background thread, so UI handlers
 * must marshal to their own dispatcher. One static HttpClient serves every instance.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace FENVEVEX.QL.Common
{
    /// <summary>
    /// 下载进度参数
    /// </summary>
    public class DownloadProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 已下载字节数
        /// </summary>
        public long CurrentSize { get; set; }
        /// <summary>
        /// 文件总字节数
        /// </summary>
        public long TotalSize { get; set; }
    }

    /// <summary>
    /// 下载完成参数, Error为null表示成功
    /// </summary>
    public class DownloadCompletedEventArgs : EventArgs
    {
        public Exception Error { get; set; }
    }

    /// <summary>
    /// HTTP文件下载, 在后台线程下载, 通过事件报告进度和完成
    /// </summary>
    public class HttpDownloader
    {
        private static readonly HttpClient client = new HttpClient();

        public event EventHandler<DownloadProgressChangedEventArgs> OnDownloadProgressChanged;

        public event EventHandler<DownloadCompletedEventArgs> OnDownloadComplated;

        /// <summary>
        /// 下载文件到 savePath/saveName; fileLength 在服务器未给出长度时作为总大小
        /// </summary>
        public void DownloadFile(string url, string savePath, string saveName, long fileLength)
        {
            Task.Run(async () =>
            {
                Exception error = null;
                try
                {
                    Directory.CreateDirectory(savePath);
                    // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                    // to disk instead of being buffered whole in memory.
                    using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();
                        // Example: with no Content-Length and fileLength 5000, TotalSize is 5000.
                        // When the header is missing and fileLength is 0, TotalSize is 0, so
                        // handlers that compute a percentage must guard the division.
                        long total = response.Content.Headers.ContentLength ?? fileLength;
                        using (var input = await response.Content.ReadAsStreamAsync())
                        using (var output = File.Create(Path.Combine(savePath, saveName)))
                        {
                            var buffer = new byte[81920];
                            long current = 0;
                            int read;
                            while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                            {
                                await output.WriteAsync(buffer, 0, read);
                                current += read;
                                // CurrentSize is the running total. A read may return fewer than
                                // 81,920 bytes, so there is at least one event per 81,920 bytes
                                // written.
                                OnDownloadProgressChanged?.Invoke(this, new DownloadProgressChangedEventArgs { CurrentSize = current, TotalSize = total });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure lands here, including a status rejected by
                    // EnsureSuccessStatusCode. A partly written file stays on disk.
                    error = ex;
                }
                // Raised after both streams are disposed, so the file is closed by the time
                // handlers run.
                OnDownloadComplated?.Invoke(this, new DownloadCompletedEventArgs { Error = error });
            });
        }
    }
}
