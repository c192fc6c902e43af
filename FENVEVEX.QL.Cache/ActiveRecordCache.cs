/*
 * Stores timestamped rows for a user, chatroom and school triple in a SQLite file in the user's
 * application data folder, using Dapper for the SQL. CheckDB must run first to create the folder,
 * the file and the ActiveTime table; the other methods assume that table exists. Rows are added
 * one per call, counted by the triple, and deleted by the same triple. Each public method catches
 * its exceptions, prints them in red to the console and returns false, 0 or nothing instead of
 * throwing.
 */
using Dapper;

using FENVEVEX.QL.Model;

using System;
using System.Data.SQLite;
using System.IO;

namespace FENVEVEX.QL.Cache {
    public class ActiveRecordCache {
        /// <summary>
        /// This is the same QL folder that GroupCache uses; the three paths are computed once per
        /// process.
        /// </summary>
        private static readonly string dbFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QL");
        private static readonly string dbPath = Path.Combine(dbFolderPath, "ActiveRecord.db3");
        private static readonly string connectionString = "Data Source=" + dbPath;

        /// <summary>
        /// Each access returns a new, unopened connection, so every caller owns and disposes its
        /// own; Dapper opens and closes a closed connection around each command.
        /// </summary>
        private SQLiteConnection SQLiteCon {
            get {
                return new SQLiteConnection(connectionString);
            }
        }

        public bool CheckDB(out string errorMsg) {
            errorMsg = string.Empty;
            try {
                if (!Directory.Exists(dbFolderPath)) {
                    Directory.CreateDirectory(dbFolderPath);
                }
                var fi = new FileInfo(dbPath);
                // Any existing non-empty file counts as already set up and its table is not
                // inspected; a missing or zero-length file is recreated and gets the table.
                if (fi.Exists && fi.Length > 0)
                    return true;
                SQLiteConnection.CreateFile(dbPath);
                using (var sqlCon = SQLiteCon)
                    sqlCon.Execute(@"CREATE TABLE ActiveTime (
                        Id    TEXT NOT NULL PRIMARY KEY,
                        UserId   TEXT NOT NULL,
                        ChatroomId    TEXT,
                        SchoolId  INTEGER,
                        RecordTime    TEXT
                    )");
                return true;
            } catch (Exception ex) {
                // The caller gets the message through errorMsg while the false return signals
                // failure.
                errorMsg = ex.Message;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine(ex.Message ?? "");
                Console.ResetColor();
                return false;
            }
        }

        /// <summary>
        /// 添加挂机记录
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="chatroomId"></param>
        /// <param name="schoolId"></param>
        public void AddActiveRecord(string userId, string chatroomId, string schoolId) {
            try {
                // A fresh GUID key means repeated calls for the same triple each add a row. The
                // time is local time stored as text.
                var record = new {
                    id = Guid.NewGuid().ToString(),
                    userId,
                    chatroomId,
                    schoolId,
                    recordTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };
                using (var sqlCon = SQLiteCon)
                    sqlCon.Execute("insert into ActiveTime values(@id,@userId,@chatroomId,@schoolId,@recordTime)", record);
                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("聊天室挂机记录添加成功！ " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                Console.ResetColor();
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("添加挂机记录 AddActiveRecord " + ex.Message);
                Console.ResetColor();
            }
        }

        /// <summary>
        /// 获取在当前聊天室下挂机记录次数
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="chatroomId"></param>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public int GetActiveRecordCount(string userId, string chatroomId, string schoolId) {
            try {
                var parameters = new {
                    userId,
                    chatroomId,
                    schoolId
                };
                using (var sqlCon = SQLiteCon) {
                    // With SQL equality a null argument matches no row, so a null chatroomId
                    // yields 0.
                    int count = sqlCon.QueryFirst<int>("select count(1) from ActiveTime where UserId=@userId and ChatroomId=@chatroomId and SchoolId=@schoolId", parameters);
                    Console.ForegroundColor = ConsoleColor.Green;
                    // The printed figure is count times 5, for example 12 rows print 60.
                    Console.WriteLine(string.Format("当前一挂时长：{0}分钟", count * 5));
                    Console.ResetColor();
                    return count;
                }
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("获取在当前聊天室下挂机记录次数 GetActiveRecordCount " + ex.Message);
                Console.ResetColor();
                // On failure this returns 0, the same value as when no rows match, so callers
                // cannot tell the two apart.
                return 0;
            }
        }

        /// <summary>
        /// 删除该聊天室中的挂机信息
        /// </summary>
        public void DeleteActiveRecord(string userId, string chatroomId, string schoolId) {
            try {
                using (var sqlCon = SQLiteCon)
                    sqlCon.Execute("delete from ActiveTime where UserId=@userId and ChatroomId=@chatroomId and SchoolId=@schoolId", new { userId, chatroomId, schoolId });
                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("挂机时长已满一小时，清空记录！");
                Console.ResetColor();
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("删除该聊天室中的挂机信息 DeleteActiveRecord " + ex.Message);
                Console.ResetColor();
            }
        }
    }
}
