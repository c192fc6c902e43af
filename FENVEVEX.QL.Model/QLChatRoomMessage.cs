/*
 * Represents a chat-room message: it keeps change-notifying flags and counts for heat-value and
 * like gifts. It also exposes Content as a JSON value that is parsed lazily and then cached.
 */
using Newtonsoft.Json;
using static FENVEVEX.QL.Model.Enums;

namespace FENVEVEX.QL.Model
{
    public class QLChatRoomMessage : QLMessage
    {
        private bool isGiftHotVal;
        private bool isGiftLikePoint;
        private int giftHotValCount;
        private int giftLikePointCount;

        /// <summary>
        /// Holds the parsed Content after the first read of ContentDataObj and is never reset, so a
        /// later change to Content keeps returning the earlier parse.
        /// </summary>
        private object contentDataObj;

        public QLChatRoomMessage()
        {
            // The base constructor runs first and sets the P2P session type, so this assignment
            // replaces it for chat-room messages.
            SessionType = SessionType.ChatRoomSession;
        }

        /// <summary>
        /// true 此人送热度值礼物谢谢
        /// </summary>
        public bool IsGiftHotVal { get => isGiftHotVal; set => Set(ref isGiftHotVal, value); }

        /// <summary>
        /// true 此人送点赞谢谢
        /// </summary>
        public bool IsGiftLikePoint { get => isGiftLikePoint; set => Set(ref isGiftLikePoint, value); }

        /// <summary>
        /// 热度值礼物个数
        /// </summary>
        public int GiftHotValCount { get => giftHotValCount; set => Set(ref giftHotValCount, value); }

        /// <summary>
        /// 点赞礼物个数
        /// </summary>
        public int GiftLikePointCount { get => giftLikePointCount; set => Set(ref giftLikePointCount, value); }

        public object ContentDataObj
        {
            get
            {
                // Null or empty Content returns null without parsing or touching the cache.
                if (string.IsNullOrEmpty(Content)) { return null; }

                if (contentDataObj == null)
                {
                    // With object as the target, Newtonsoft yields a JObject or JArray for object
                    // or array text; text that is not valid JSON throws here.
                    contentDataObj = JsonConvert.DeserializeObject<object>(Content);
                }

                return contentDataObj;
            }
        }
    }
}
