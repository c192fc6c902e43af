/*
 * Models a file message and moves its file in both directions. UploadFile sends LocalFilePath to
 * NOS and stores the returned URL. DownloadFile fetches FileUrl through a lazily created
 * HttpDownloader into a chosen folder. Both paths report through TransmissionStatus, ErrorMsg,
 * CurrentProgress and IsExists, which callbacks update as the transfer runs. A successful upload
 * raises the inherited UploadComplete; a download ends in the completion handler instead.
 */
using FENVEVEX.QL.Common;
using NIM.Nos;
using System;
using System.IO;

namespace FENVEVEX.QL.Model
{
    public class QLFileMessage : QLMessage
    {
        /// <summary>
        /// Created on the first download and reused afterwards, so its two handlers are subscribed
        /// once however many downloads are started.
        /// </summary>
        private HttpDownloader httpDownloader;
        private string fileUrl;
        private double currentProgress;
        private bool isExists;

        public QLFileMessage()
        {
            MessageType = Enums.QLMessageType.File;
        }

        public string FileUrl { get => fileUrl; set => Set(ref fileUrl, value); }

        public string FileName { get; set; }

        public long FileLength { get; set; }

        public string Extension { get; set; }

        public string LocalFilePath { get; set; }

        public double CurrentProgress { get => currentProgress; set => Set(ref currentProgress, value); }

        public bool IsExists { get => isExists; set => Set(ref isExists, value); }

        public override string GetPreviewMessage()
        {
            // Own files get no prefix, while received ones get the "other party" prefix, e.g.
            // FileName "a.pdf" from someone else gives "对方发送文件[a.pdf]".
            return (IsSelf ? string.Empty : "对方") + $"发送文件[{FileName}]";
        }

        public void UploadFile()
        {
            // A missing local file fails at once without calling NOS, and the path is kept in
            // ErrorMsg.
            if (!File.Exists(LocalFilePath))
            {
                ErrorMsg = "文件不存在 " + LocalFilePath;
                TransmissionStatus = Enums.TransmissionStatus.TransmissionFail;
                return;
            }

            ErrorMsg = string.Empty;
            TransmissionStatus = Enums.TransmissionStatus.InTransmission;

            NosAPI.Upload(LocalFilePath,
                new UploadResultHandler((int res_code, string url) =>
                {
                    // Only code 200 counts as success; any other code is shown in ErrorMsg, e.g.
                    // 500 gives "文件传输失败[500]".
                    if (res_code == 200)
                    {
                        TransmissionStatus = Enums.TransmissionStatus.TransmissionSuccess;
                        FileUrl = url;
                        UploadComplete?.Invoke(this);
                    }
                    else
                    {
                        TransmissionStatus = Enums.TransmissionStatus.TransmissionFail;
                        ErrorMsg = $"文件传输失败[{res_code}]";
                    }
                }),
                new ProgressResultHandler((prgData) =>
                {
                    // Percentage rounded to two decimals, e.g. 512 of 2048 bytes gives 25;
                    // multiplying by 1.0 forces floating-point division so integer sizes are not
                    // truncated.
                    CurrentProgress = Math.Round((1.0 * prgData.CurrentSize / prgData.TotalSize) * 100, 2);
                }));
        }

        public void DownloadFile(string savePath, string saveName = "")
        {
            if (httpDownloader == null)
            {
                httpDownloader = new HttpDownloader();
                httpDownloader.OnDownloadProgressChanged += HttpDownloader_OnDownloadProgressChanged;
                httpDownloader.OnDownloadComplated += HttpDownloader_OnDownloadComplated;
            }

            try
            {
                ErrorMsg = string.Empty;
                TransmissionStatus = Enums.TransmissionStatus.InTransmission;
                IsExists = false;

                // Path.GetFileName drops any directory part, so "sub\\x.txt" is saved as "x.txt"
                // directly in savePath; an empty saveName falls back to FileName.
                saveName = Path.GetFileName(string.IsNullOrEmpty(saveName) ? FileName : saveName);
                // A name that is empty or is the current or parent directory is rejected; the
                // exception lands in the catch below and marks the transfer failed.
                if (string.IsNullOrEmpty(saveName) || saveName == "." || saveName == "..")
                {
                    throw new ArgumentException("文件名无效", nameof(saveName));
                }

                // Set before the download starts, so LocalFilePath already names the target while
                // IsExists is still false.
                LocalFilePath = Path.Combine(savePath, saveName);

                httpDownloader.DownloadFile(FileUrl, savePath, saveName, FileLength);
            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message ?? "";
                TransmissionStatus = Enums.TransmissionStatus.TransmissionFail;
                IsExists = false;
            }
        }

        private void HttpDownloader_OnDownloadComplated(object sender, DownloadCompletedEventArgs e)
        {
            // A completion with an error marks the transfer failed and the file absent; only an
            // error-free completion sets IsExists.
            if (e.Error != null)
            {
                ErrorMsg = e.Error.Message;
                TransmissionStatus = Enums.TransmissionStatus.TransmissionFail;
                IsExists = false;
                return;
            }

            TransmissionStatus = Enums.TransmissionStatus.TransmissionSuccess;
            IsExists = true;
        }

        private void HttpDownloader_OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            CurrentProgress = Math.Round((1.0 * e.CurrentSize / e.TotalSize) * 100, 2);
            Console.WriteLine($"HttpDownloader_OnDownloadProgressChanged {CurrentProgress}");
        }
    }
}
