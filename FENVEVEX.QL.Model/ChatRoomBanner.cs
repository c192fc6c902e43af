/*
 * Holds one banner record of a chat room as plain auto-properties with no change notification and
 * no logic: display fields, jump target, counters and audit fields. ClickRate is stored as given;
 * nothing here derives it from Click and Exposure.
 */
using System;

namespace FENVEVEX.QL.Model
{
   public class ChatRoomBanner
    {
        public string Id { get; set; }
        public string ChatRoomId { get; set; }
        public string Title { get; set; }
        public int JumpType { get; set; }
        public string JumpUrl { get; set; }
        public bool IsShow { get; set; }
        public string PicPath { get; set; }
        public int Sort { get; set; }
        public int Exposure { get; set; }
        public int Click { get; set; }
        public double ClickRate { get; set; }
        public string UpdateUserName{ get; set; }
        public string UpdateUserId { get; set; }
        public DateTime UpdateDateTime { get; set; }
        public string CreatorId { get; set; }
        public string CreatorRealName { get; set; }
        public DateTime CreateTime { get; set; }
        public bool Delete { get; set; }
    }
}
