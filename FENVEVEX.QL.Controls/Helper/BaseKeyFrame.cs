using System;

namespace FENVEVEX.QL.Controls.Helper
{
    /// <summary>
    /// 动画关键帧参数: 时间点和值
    /// </summary>
    public class BaseKeyFrame
    {
        public TimeSpan _KeyTime;
        public object Value;
    }
}
