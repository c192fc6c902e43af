using FENVEVEX.QL.Common;
using NIM.Nos;

namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// Models an image message. The file at LocalPath is uploaded to NOS without a progress
    /// handler. On code 200, the returned URL becomes both RemoteUrl and Content and UploadComplete
    /// fires. On any other code, the status turns failed and the code goes into ErrorMsg.
    /// </summary>
    public class QLImageMessage : QLMessage
    {
        private int mHeight;
        private int mWidth;
        private string mMD5;
        private long mSize;
        private string mRemoteUrl;
        private string mDisplayName;
        private string mFileExtension;

        public QLImageMessage()
        {
            MessageType = Enums.QLMessageType.Image;
        }

        public int Height { get; set; }

        public int Width { get; set; }

        public string MD5 { get; set; }

        public long Size { get; set; }

        public string RemoteUrl { get; set; }

        public string DisplayName { get; set; }

        public string FileExtension { get; set; }

        public string LocalPath { get; set; }

        public void UploadImage()
        {
            NosAPI.Upload(LocalPath,
             new UploadResultHandler((int res_code, string url) =>
             {
                 if (res_code == 200)
                 {
                     RemoteUrl = url;
                     // Content also carries the URL; ConvertToQLImageMessage in the cache model
                     // reads RemoteUrl back from Content.
                     Content = url;
                     TransmissionStatus = Enums.TransmissionStatus.TransmissionSuccess;
                     UploadComplete?.Invoke(this);
                 }
                 else
                 {
                     TransmissionStatus = Enums.TransmissionStatus.TransmissionFail;
                     ErrorMsg = $"图片传输失败[{res_code}]";
                 }
             }), null);
        }

        public override string GetPreviewMessage()
        {
            return "[图片]";
        }
    }
}
