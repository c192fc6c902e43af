/*
 * Client-side gateway for user account work: login and logout, SMS codes, registration and
 * password changes, profile and avatar updates, phone binding, points and activity reporting, and
 * user lookups. Each method only shapes its arguments into either a query string or an anonymous
 * object and passes it, with a path, to the injected ApiService on the Business API. No state is
 * kept between calls beyond that service. Login, ReportLogin and Exit all send a login type of 0.
 * RegisterUser, ForgetPwd and the phone-binding methods take an smsCode argument, the kind of code
 * GetSmsCode asks the server to send.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
/* 
* 命名空间: FENVEVEX.QL.APIService.UserService
* 功能描述: API-用户模块
*/
namespace FENVEVEX.QL.APIService
{
	///<summary>
    ///API-用户模块
    ///</summary>
    public class UserService : IDenpendency
    {
        /// <summary>
        /// Injected once by the constructor and shared by every method; the class holds no other
        /// state.
        /// </summary>
        ApiService _apiService;
        public UserService(ApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// 退出帐号
        /// </summary>
        /// <returns></returns>
        public ApiResponse Exit()
        {
            // The data argument is a ready query string, "?loginType=0", sent by POST with the
            // form-urlencoded content type; the 0 matches the LoginType that Login sends.
            return _apiService.GetResponse<ApiResponse>(ApiType.Business, "Api/UserInfo/LoginOut", "?loginType=0", HttpMethod.Post, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public ApiResponse<Api_LoginResponse> Login(string userName, string password)
        {
            // LoginType is fixed at 0, the same value that Exit and ReportLogin pass as loginType.
            var postData = new
            {
                AccountName = userName,
                Pwd = password,
                LoginType=0
            };
            return _apiService.GetResponse<Api_LoginResponse>(ApiType.Business, "Api/Common/Login", postData, HttpMethod.Post,"application/json");
        }

        /// <summary>
        /// 上报Api的Ip,验证Ip是否异常
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse ReportLogin(string userId)
        {
            // Unlike the other query strings in this class, this one has no leading ?. For userId
            // "42" the argument is "userId=42&loginType=0", sent by POST as form-urlencoded.
            return _apiService.GetResponse(ApiType.Business, "Api/Common/ReportLogin", "userId=" + userId+"&loginType=0", HttpMethod.Post, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// 获取用户详细信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public ApiResponse<Api_UserDetailResponse> GetUserInfo(string userId)
        {
            // A null userId concatenates as empty, so the request still goes out as "?userId=".
            var strParam = "?userId=" + userId;
            return _apiService.GetResponse<Api_UserDetailResponse>(ApiType.Business, "Api/UserInfo/GetUserInfoById", strParam, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <param name="key"></param>
        /// <param name="exactMatch"></param>
        /// <returns></returns>
        public ApiResponse<IList<Api_UserInfo>> GetUserInfoListByAccount(string key, bool exactMatch = true) {
            // string.Format renders the bool as True or False, so key "abc" with the default gives
            // "?account=abc&IsExactMatch=True"; the key is inserted as is.
            string strParam = string.Format("?account={0}&IsExactMatch={1}", key, exactMatch);
            // This path starts with a slash while most in this class do not; both forms are passed
            // straight to ApiService.
            return _apiService.GetResponse<IList<Api_UserInfo>>(ApiType.Business, "/Api/UserInfo/GetUserInfoListByAccount", strParam, HttpMethod.Get,"application/json");
        }

        /// <summary>
        /// 用户礼物价值
        /// </summary>
        /// <param name="msgId">消息Id</param>
        /// <param name="giftUserId">被送礼物的人的Id</param>
        /// <param name="val">热度值</param>
        /// <returns></returns>
        public ApiResponse GiftHotVal(string msgId,string giftUserId, int val, string schoolId, string chatRoomId, int chatRoomNimId)
        {
            // All six arguments travel in one JSON object; chatRoomNimId goes as a number and the
            // other ids as strings.
            var postData = new
            {
                MsgId=msgId,
                GiftUserId = giftUserId,
                Val = val,
                SchoolId=schoolId,
                ChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserIntegral/GiftHotVal", postData, HttpMethod.Post,"application/json");
        }

        /// <summary>
        /// 送礼物增加积分
        /// </summary>
        /// <param name="receiverId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse GiftLikePoint(string msgId,string receiverId, string schoolId, string chatRoomId, int chatRoomNimId)
        {
            // Same shape as GiftHotVal without the value, sent to a different path; the key is
            // spelled MsgID here and MsgId there, and the names are kept as written.
            var postData = new
            {
                MsgID=msgId,
                ReceiverId = receiverId,
                SchoolId = schoolId,
                ChatRoomId = chatRoomId,
                ChatRoomNimId = chatRoomNimId
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserIntegral/AddLikePoint", postData, HttpMethod.Post, "application/json");
        }


        /// <summary>
        /// 获取短信验证码
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="token"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public ApiResponse GetSmsCode(string phone,string token,GetSmsCodeType type)
        {
            // Picks the server action from type. The three checks are separate ifs, and since type
            // holds one value, at most one of them assigns; for ForgetPassword the path becomes
            // "Api/Common/GetForgetSmsCode".
            string actionName = string.Empty;
            if (type == GetSmsCodeType.Register)
            {
                actionName = "GetSmsCode";
            }
            if (type == GetSmsCodeType.ForgetPassword)
            {
                actionName = "GetForgetSmsCode";
            }
            if (type == GetSmsCodeType.BindPhone)
            {
                actionName = "GetSmsCodeByBind";
            }
            // The token is escaped, so one containing + or & reaches the server unaltered.
            return _apiService.GetResponse(ApiType.Business, "Api/Common/" + actionName, "?phone=" + phone + "&token=" + WebUtility.UrlEncode(token), HttpMethod.Get,"application/json");
        }

        /// <summary>
        /// 快速注册
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="sourceQlAcc"></param>
        /// <param name="pwd"></param>
        /// <param name="smsCode"></param>
        /// <returns></returns>
        public ApiResponse RegisterUser(string phone, string sourceQlAcc, string pwd, string smsCode)
        {
            // The body uses camelCase names, and the call uses the four-argument form of
            // GetResponse with no content type, unlike Login; sourceQlAcc is passed through as
            // given.
            var postData = new
            {
                phone=phone,
                sourceQlAcc=sourceQlAcc,
                pwd=pwd,
                smsCode=smsCode
            };
            return _apiService.GetResponse(ApiType.Business, "Api/Common/Register", postData, HttpMethod.Post);
        }


        /// <summary>
        /// 忘记密码
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="smsCode"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public ApiResponse ForgetPwd(string phone,string smsCode,string pwd)
        {
            var postData = new
            {
                phone = phone,
                smsCode=smsCode,
                pwd=pwd
            };
            // Same four-argument form as RegisterUser; the new password is named pwd here, while
            // ForgetPasswordByPhone names it newPwd.
            return _apiService.GetResponse(ApiType.Business, "Api/Common/ForgetPassword", postData, HttpMethod.Post);
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="postData"></param>
        /// <returns></returns>
        public ApiResponse UpdateUserInfo(object postData) { 
            // The caller shapes the whole payload; this method adds only the path and the JSON
            // content type, so the fields sent are whatever properties postData has.
            return _apiService.GetResponse(ApiType.Business, "Api/UserInfo/UpdateUserInfo", postData, HttpMethod.Post,"application/json");
        }

        /// <summary>
        /// 获取用户积分等级规则设置
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<UserIntegralRule>> GetRule()
        {
            // Passes null as the data, so the request carries no parameters.
            return _apiService.GetResponse<List<UserIntegralRule>>(ApiType.Business, "Api/UserIntegral/GetAllRuleDescription", null, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取用户积分等级详情
        /// </summary>
        /// <returns></returns>
        public ApiResponse<UserIntegralGrade> GetLeavels()
        {
            // Like GetRule it sends no parameters, and the request itself names no user.
            return _apiService.GetResponse<UserIntegralGrade>(ApiType.Business, "Api/UserIntegral/GetUserIntegralGradeDetails", null, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 更新用户头像
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public ApiResponse UpdateUserHeadUrl(string path)
        {
            // The path is escaped, so one containing ? or & stays a single query parameter.
            return _apiService.GetResponse(ApiType.Business, "Api/UserInfo/UpdateUserHeadUrl", "?headUrl=" + WebUtility.UrlEncode(path), HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 获取学校信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public ApiResponse<Api_UserStudy> GetUserStudyInfo(string userId, string schoolId)
        {
            // A read that uses POST: userId and schoolId go in a JSON body rather than a query
            // string.
            var postData = new
            {
                UserId=userId,
                SchoolId=schoolId
            };
            return _apiService.GetResponse<Api_UserStudy>(ApiType.Business, "Api/UserInfo/GetUserStudyById", postData, HttpMethod.Post,"application/json");
        }

        /// <summary>
        /// 发送活跃值
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="chatRoomId"></param>
        /// <param name="schoolId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public ApiResponse AddActiveInChatRoom(string userId,string chatRoomId,string schoolId,int status=0)
        { 
            // postData is typed object here rather than var but is still the anonymous object;
            // status defaults to 0 when the caller omits it.
            object postData=new{
                UserId = userId,
                ChatRoomId=chatRoomId,
                SchoolId = schoolId,
                Status=status // 0精英课堂-在线
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserIntegral/AddActiveValue", postData, HttpMethod.Post);
        }

        /// <summary>
        /// 上线日志上报Api
        /// </summary>
        /// <returns>
        ///		<para>Code:200成功|</para>
        ///		<para>Code:-1未登录|Code:-2插入失败|Code:500报错</para>
        /// </returns>
        public ApiResponse OnlineReport()
        {
            // Sends null as data, so the POST carries no fields and names no user; the result
            // codes are listed in the summary above.
            return _apiService.GetResponse(ApiType.Business, "Api/UserInfo/AddUserOnlineDetail", null, HttpMethod.Post,"application/json");
        }

        /// <summary>
        /// 增加课堂预告的收藏
        /// </summary>
        /// <param name="courseTrailerId"></param>
        /// <returns></returns>
         public ApiResponse AddCourseTrailerNoticeResult(string courseTrailerId)
        {
            // NoticeType is fixed at 1, so every call from here records the same notice type for
            // the given course trailer.
            var postData=new{
                CourseTrailerId=courseTrailerId,
                NoticeType =1
            };
            return _apiService.GetResponse(ApiType.Business, "Api/UserInfo/AddCourseTrailerNoticeResult", postData, HttpMethod.Post);
        }

        /// <summary>
        /// 获取下级信息
        /// </summary>
        /// <returns></returns>
        public ApiResponse<IList<Api_UserDetailResponse>> GetInviteeUser()
        {
            return _apiService.GetResponse<IList<Api_UserDetailResponse>>(ApiType.Business, "Api/UserInfo/GetInviteeUserList", null, HttpMethod.Get,"application/json");
        }

        /// <summary>
        /// 获取上家信息
        /// </summary>
        /// <param name="sourceUserId"></param>
        /// <returns></returns>
        public ApiResponse<Api_UserDetailResponse> GetSourceUser(string sourceUserId)
        { 
            // string.Format with a null sourceUserId yields "?sourceUserId=".
            string param=string.Format("?sourceUserId={0}",sourceUserId);
            return _apiService.GetResponse<Api_UserDetailResponse>(ApiType.Business, "Api/UserInfo/GetSourceUserInfo", param, HttpMethod.Get);
        }

        public ApiResponse UpdatePassword(string oldPwd,string newPwd)
        { 
            // Sends the camelCase fields oldPassword and newPassword in one JSON body; the result
            // comes back as the untyped ApiResponse.
            var postData=new {
                oldPassword=oldPwd,
                newPassword=newPwd
            };
            return _apiService.GetResponse<ApiResponse>(ApiType.Business, "Api/UserInfo/UpdatePassword", postData, HttpMethod.Post, "application/json");
        }

        public ApiResponse BingPhone(string phone, string smsCode, string nickName=null)
        {
            // nickName is optional, so when it is omitted NickName holds null alongside the phone
            // and SMS code.
            var postData = new
            {
                Phone = phone,
                SmsCode = smsCode,
                NickName = nickName
            };
            return _apiService.GetResponse<ApiResponse>(ApiType.Business, "Api/UserInfo/BingPhone", postData, HttpMethod.Post, "application/json");
        }
        /// <summary>
        /// 根据德育类型判断手机是否用于使用
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="type">0(QlAcc)*</param>
        /// <returns></returns>
        public ApiResponse CheckPhoneByType(string phone, int type)
        {
            // For phone "123" and type 0 this gives "?phone=123&type=0"; the phone is inserted as
            // is.
            string strPar = string.Format("?phone={0}&type={1}", phone, type);
            return _apiService.GetResponse<ApiResponse>(ApiType.Business, "/Api/UserInfo/CheckPhoneByType", strPar, HttpMethod.Get);
        }

        public ApiResponse UpdatePwdBingPhone(string newPwd,string phone,string smsCode,string nickName) {
            // Sets a new password and binds a phone in one request, carrying the SMS code and
            // nickname with them; no old password is sent.
            var postData = new {
                NewPwd=newPwd,
                Phone=phone,
                SmsCode=smsCode,
                NickName=nickName
            };
            return _apiService.GetResponse<ApiResponse>(ApiType.Business, "/Api/UserInfo/UpdatePasswordBingPhone", postData, HttpMethod.Post);
        }

        public ApiResponse ForgetPasswordByPhone(string phone, string smsCode, string newPwd)
        {
            // Differs from ForgetPwd in its path and in naming the password newPwd instead of pwd;
            // both send phone and SMS code by POST without a content type.
            var postData = new
            {
                phone = phone,
                smsCode = smsCode,
                newPwd = newPwd
            };
            return _apiService.GetResponse<ApiResponse>(ApiType.Business, "/Api/UserInfo/ForgetPasswordByPhone", postData, HttpMethod.Post);
        }

        /// <summary>
        /// 用于用户体系显示绑定手机界面，用返回值来判断验证码是否正确
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="smsCode"></param>
        /// <param name="nickName"></param>
        /// <returns></returns>
        public ApiResponse BingPhoneCheckSmsCode(string phone,string smsCode,string nickName)
        {
            // Carries the same three fields as BingPhone but goes to a path under Api/Common
            // rather than Api/UserInfo.
            var postData=new {
                Phone=phone,
                SmsCode=smsCode,
                NickName=nickName
            };
            return _apiService.GetResponse<ApiResponse>(ApiType.Business, "/Api/Common/BingPhoneCheckSmsCode", postData, HttpMethod.Post);
        }

        /// <summary>
        /// 获取简单用户列表
        /// </summary>
        /// <returns></returns>
        public ApiResponse<List<Api_UserInfo>> GetSimpleUserList(string account)
        {
            // The query is built into the path itself and null is passed as data; account "tom"
            // gives "/Api/UserInfo/GetSimpleUserList?account=tom".
            string strUrl = "/Api/UserInfo/GetSimpleUserList?account=" + account;
            return _apiService.GetResponse<List<Api_UserInfo>>(ApiType.Business, strUrl, null, HttpMethod.Get, "application/json");
        }

        /// <summary>
        /// 通过nimid获取简单用户信息
        /// </summary>
        /// <returns></returns>
        public ApiResponse<Api_UserInfo> GetSimpleUserBuNimId(string nimId)
        {
            // Same pattern as GetSimpleUserList: nimId is appended to the path as is and no
            // separate data is sent.
            string strUrl = "/Api/UserInfo/GetSimpleUserByNimId?nimId=" + nimId;
            return _apiService.GetResponse<Api_UserInfo>(ApiType.Business, strUrl, null, HttpMethod.Get, "application/json");
        }
    }
}
