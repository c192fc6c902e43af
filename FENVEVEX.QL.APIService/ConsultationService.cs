/*
 * Wraps the teacher consultation endpoints of the ApiType.YYMessage backend through one shared
 * ApiService. Every method posts an anonymous object to an Api/Teacher path and returns whatever
 * ApiService gives back. The calls cover starting a consultation, checking whether the teacher may
 * speak, transferring a student, logging an unanswered message, ending one or several
 * consultations, and reading or trimming the student queue. The same idea is named differently
 * between endpoints, such as MainTeacherUserId versus TeacherMainUserId or StudentId versus
 * StudentUserId, so each body must keep its own field names.
 */
using FENVEVEX.QL.Model;
using FENVEVEX.QL.Model.API;
using static FENVEVEX.QL.Model.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace FENVEVEX.QL.APIService
{
    public class ConsultationService : IDenpendency
    {
        /// <summary>
        /// Assigned in the constructor and used by every method. All calls here go to
        /// ApiType.YYMessage rather than the YYServer backend used by ChatRoomService.
        /// </summary>
        private ApiService _apiService;
        public ConsultationService(ApiService apiService)
        {
            _apiService = apiService;
        }

      
        /// <summary>
        /// 发起咨询
        /// </summary>
        /// <param name="mainTeacherId"></param>
        /// <param name="teacherNick"></param>
        /// <param name="studentId"></param>
        /// <param name="studentNimId"></param>
        /// <param name="studentSchoolIdList"></param>
        /// <param name="talkId"></param>
        /// <param name="studentNick"></param>
        /// <returns></returns>
        public IntApiResponse StartConsultation(string mainTeacherId, string teacherNick, string studentId, string studentNimId, IList<string> studentSchoolIdList, string talkId, string studentNick)
        {
            // The only call here through GetIntResponse, so it returns an IntApiResponse.
            // studentSchoolIdList goes out as StudentQueueUserIdList, and talkId and both
            // nicknames travel with the IDs.
            return _apiService.GetIntResponse(ApiType.YYMessage, "Api/Teacher/StartReceiveTeacherQueue", new
            {
                MainTeacherUserId = mainTeacherId,
                TeacherNick = teacherNick,
                StudentUserId = studentId,
                StudentNimId = studentNimId,
                StudentQueueUserIdList = studentSchoolIdList,
                TalkId = talkId,
                StudentNick = studentNick
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 结束咨询
        /// </summary>
        /// <param name="mainTeacherId"></param>
        /// <param name="studentId"></param>
        /// <param name="studentNimId"></param>
        /// <returns></returns>
        public ApiResponse EndConsultation(string mainTeacherId, string studentId, string studentNimId)
        {
            // Ends one consultation using three IDs; BatchEndConsultation covers several students
            // in one request.
            return _apiService.GetResponse(ApiType.YYMessage, "Api/Teacher/EndTeacherConsulting", new
            {
                MainTeacherUserId = mainTeacherId,
                StudentUserId = studentId,
                StudentNimId = studentNimId
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// Ends consultations with several students in one request; each UserInfo contributes only
        /// its UserId and NimId.
        /// </summary>
        public ApiResponse BatchEndConsultation(string mainTeacherId, IList<UserInfo> linkerList)
        {
            // StudentList is a deferred LINQ projection to { UserId, NimId } per entry, read only
            // when the payload is enumerated. A null linkerList makes Select throw
            // ArgumentNullException at once, and an empty list sends an empty StudentList.
            return _apiService.GetResponse(ApiType.YYMessage, "Api/Teacher/BatchEndTeacherConsulting", new
            {
                MainTeacherUserId = mainTeacherId,
                StudentList = linkerList.Select(u => new { u.UserId, NimId = u.NimId })
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 检查老师是否可以说话
        /// </summary>
        /// <param name="mainTeacherId"></param>
        /// <param name="studentId"></param>
        /// <param name="studentNimId"></param>
        /// <returns></returns>
        public ApiResponse CheckTeacherCanSay(string mainTeacherId, string studentId, string studentNimId, string studentNick, bool isReceive)
        {
            // Uses TeacherMainUserId and Accept* field names instead of the MainTeacherUserId and
            // Student* names of the other calls. isReceive is passed through unchanged.
            return _apiService.GetResponse(ApiType.YYMessage, "Api/Teacher/SameGroupSingleChat", new
            {
                TeacherMainUserId = mainTeacherId,
                AcceptUserId = studentId,
                AcceptNimId = studentNimId,
                AcceptNick = studentNick,
                IsReceive = isReceive
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 学生转交
        /// </summary>
        /// <param name="studentId"></param>
        /// <param name="studentNimId"></param>
        /// <param name="studentNick"></param>
        /// <param name="sendNick"></param>
        /// <param name="receiveId"></param>
        /// <param name="sendMainId"></param>
        /// <param name="receiveNimId"></param>
        /// <param name="receiveMainId"></param>
        /// <param name="receiveNick"></param>
        /// <param name="content"></param>
        /// <param name="transferType"></param>
        /// <returns></returns>
        public ApiResponse TransferStudent(string studentId, string studentNimId, string studentNick, string sendNick, string sendMainId, string receiveId, string receiveNimId, string receiveMainId, string receiveNick, string content, TransferType transferType)
        {
            // transferType is cast to int before sending. The sending teacher is given by main ID
            // and nick only, while the receiver is given by ID, NIM ID, main ID and nick.
            return _apiService.GetResponse(ApiType.YYMessage, "Api/Teacher/TeacherQueueTransfer", new
            {
                StudentId = studentId,
                StudentNimId = studentNimId,
                StudentNick = studentNick,
                SendTeacherNick = sendNick,
                SendTeacherMainId = sendMainId,
                ReceiveTeacherId = receiveId,
                ReceiveTeacherNimId = receiveNimId,
                ReceiveTeacherMainId = receiveMainId,
                ReceiveTeacherNick = receiveNick,
                Content = content,
                TransferType = (int)transferType
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 发送未接通消息
        /// </summary>
        /// <param name="mainTeacherId"></param>
        /// <param name="mainTeacherNimId"></param>
        /// <param name="mainTeacherNick"></param>
        /// <param name="talkId"></param>
        /// <param name="studentId"></param>
        /// <param name="studentNick"></param>
        /// <param name="studentSchoolIdList"></param>
        /// <param name="content"></param>
        /// <param name="isContainsImage"></param>
        /// <returns></returns>
        public ApiResponse SendNoAcceptMessage(string mainTeacherId, string mainTeacherNimId, string mainTeacherNick, string talkId, string studentId, string studentNick, IList<string> studentSchoolIdList, string content, bool isContainsImage)
        {
            // mainTeacherNimId and mainTeacherNick go out as ReceiveTeacherNimId and
            // ReceiveTeacherNick. The message text is wrapped in a one-item NotReceiveList.
            return _apiService.GetResponse(ApiType.YYMessage, "Api/Teacher/AddTeacherQueueAndSendNotReceivedMessage", new
            {
                TeacherMainUserId = mainTeacherId,
                StudentUserId = studentId,
                StudentQueueUserIdList = studentSchoolIdList,
                StudentNick = studentNick,
                ReceiveTeacherNimId = mainTeacherNimId,
                ReceiveTeacherNick = mainTeacherNick,
                TalkId = talkId,
                NotReceiveList = new List<object>() {
                    new {
                         // SendType is 1 when isContainsImage is true, otherwise 0. LogTime is
                         // DateTime.Now, the local clock at call time, not a value the caller
                         // supplies.
                         SendType = isContainsImage ? 1 : 0,
                         LogContent = content,
                         LogTime = System.DateTime.Now
                    }
                }
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 获取学生队列
        /// </summary>
        /// <param name="mainTeacherId"></param>
        /// <param name="teacherId"></param>
        /// <param name="teacherSchoolIdList"></param>
        /// <returns></returns>
        public ApiResponse<IList<Api_StudentQueue>> GetStudentQueue(string mainTeacherId, string teacherId, IList<string> teacherSchoolIdList)
        {
            // This body names its list field teacherQueueUserIdList with a lower-case first
            // letter, and it carries the teacher's IDs rather than a student's.
            return _apiService.GetResponse<IList<Api_StudentQueue>>(ApiType.YYMessage, "Api/Teacher/GetTeacherListQueue", new
            {
                MainTeacherUserId = mainTeacherId,
                UserId = teacherId,
                teacherQueueUserIdList = teacherSchoolIdList
            }, HttpMethod.Post, "application/json");
        }

        /// <summary>
        /// 移除学生队列
        /// </summary>
        /// <param name="mainTeacherId"></param>
        /// <param name="studentId"></param>
        /// <param name="studentSchoolIdList"></param>
        /// <returns></returns>
        public ApiResponse RemoveStudentQueue(string mainTeacherId, string studentId, IList<string> studentSchoolIdList)
        {
            // Removes one student's queue entry. The student goes out as StudentId here, but as
            // StudentUserId in StartConsultation.
            return _apiService.GetResponse(ApiType.YYMessage, "Api/Teacher/DeleteTeacherQueueItem", new
            {
                MainTeacherUserId = mainTeacherId,
                StudentId = studentId,
                StudentQueueUserIdList = studentSchoolIdList
            }, HttpMethod.Post, "application/json");
        }
    }
}
