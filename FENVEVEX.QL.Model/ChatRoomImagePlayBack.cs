/*
 * One rotating image of a chat room. Several images can share an Id, since ChatRoom gives each the
 * one playback record's Id.
 */
using System;

namespace FENVEVEX.QL.Model
{
    public class ChatRoomImagePlayBack : NotifyObject
    {
        public String Id { get; set; }

        private String imagePath;

        public string ImagePath
        {
            get { return imagePath; }
            set {
                Set<string>(ref this.imagePath, value);
            }
        }
    }
}
