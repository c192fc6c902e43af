using System;

namespace FENVEVEX.QL.Model.API
{
    /// <summary>
    /// 登录结果, Token为之后请求的凭证
    /// </summary>
    public class Api_LoginResponse
    {
        public string UserId { get; set; }
        public string Token { get; set; }
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    public class Api_UserInfo
    {
        public string UserId { get; set; }
        public string NickName { get; set; }
        public string HeadUrl { get; set; }
        public string QLAccount { get; set; }
        public string NimId { get; set; }
    }

    /// <summary>
    /// 用户详细信息
    /// </summary>
    public class Api_UserDetailResponse : Api_UserInfo
    {
    }

    /// <summary>
    /// 用户学习信息
    /// </summary>
    public class Api_UserStudy
    {
        public string UserId { get; set; }
        public string SchoolId { get; set; }
    }

    /// <summary>
    /// 用户备注
    /// </summary>
    public class Api_UserRemark
    {
        public string RemarkId { get; set; }
        public string UserId { get; set; }
        public string RemarkContent { get; set; }
    }

    /// <summary>
    /// 用户标签
    /// </summary>
    public class Api_UserTag
    {
        public string TagId { get; set; }
        public string TagName { get; set; }
        public string TagColor { get; set; }
        public bool IsSpecialTag { get; set; }
    }

    /// <summary>
    /// 用户积分
    /// </summary>
    public class UserIntegral
    {
        public string UserId { get; set; }
        public string SchoolId { get; set; }
    }

    /// <summary>
    /// 积分等级规则
    /// </summary>
    public class UserIntegralRule
    {
    }

    /// <summary>
    /// 积分等级详情
    /// </summary>
    public class UserIntegralGrade
    {
    }

    /// <summary>
    /// 千聊币
    /// </summary>
    public class UserQLCoin
    {
    }

    /// <summary>
    /// 分享积分
    /// </summary>
    public class UserSharewinPoint
    {
    }

    /// <summary>
    /// 优惠券
    /// </summary>
    public class UserCoupon
    {
    }

    /// <summary>
    /// 学期信息
    /// </summary>
    public class SchoolTermDetailsModel
    {
        public string SchoolId { get; set; }
    }

    /// <summary>
    /// 点播观看报告
    /// </summary>
    public class UserOnDemandResponseModel
    {
    }
}
