/*
 * One notice of a chat room, a plain record that ChatRoom copies field by field to and from
 * API.Api_ChatRoomNotice.
 */
using System;

namespace FENVEVEX.QL.Model
{
    public class ChatRoomNoticeList
    {
        public String Id { get; set; }

        public String NoticeContent { get; set; }

        public String ChatRoomId { get; set; }

        public int NoticeType { get; set; }
    }
}
