/*
 * Keeps group notices per BelongId in a separate SQLite file, GroupCache.db3, in the same QL
 * folder as ActiveRecordCache. CheckDB must run first. On a new file it creates the GroupNotice
 * table. On an existing file it calls CheckDBColmns, which adds the SenderName column if that
 * column is missing. Notices are identified by the pair Id and BelongId: adding skips a pair that
 * is already present, updating and removing match on the pair, and listing returns every notice
 * for one BelongId. Each call opens its own connection, and errors are printed in red and
 * swallowed.
 */
using Dapper;

using FENVEVEX.QL.Model;

using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace FENVEVEX.QL.Cache {
    public class GroupCache {
        private static readonly string dbFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QL");
        private static readonly string dbPath = Path.Combine(dbFolderPath, "GroupCache.db3");
        private static readonly string connectionString = "Data Source=" + dbPath;

        /// <summary>
        /// Each access returns a new, unopened connection that the caller must dispose.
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
                if (fi.Exists && fi.Length > 0)
                    return CheckDBColmns(out errorMsg);
                SQLiteConnection.CreateFile(dbPath);
                using (var sqlCon = SQLiteCon)
                    sqlCon.Execute(@"create table GroupNotice(
                                    Id nvarchar,
                                    GroupId nvarchar,
                                    GroupNimId nvarchar,
                                    NoticeContent nvarchar,
                                    SenderName nvarchar,
                                    SenderId nvarchar,
                                    SendTime nvarchar,
                                    BelongId nvarchar,
                                    IsRead int)");
                return true;
            } catch (Exception ex) {
                errorMsg = ex.Message;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("检查最新群聊数据库文件 " + ex.Message);
                Console.ResetColor();
                return false;
            }
        }

        /// <summary>
        /// 检查数据库字段是否缺失
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private bool CheckDBColmns(out string errorMsg) {
            errorMsg = string.Empty;
            try {
                using (var sqlCon = SQLiteCon) {
                    string sql = @"PRAGMA table_info('GroupNotice')";
                    var columns = sqlCon.Query<SqliteDbColumnsModel>(sql).ToList();
                    if (columns.FirstOrDefault(w => w.Name == "SenderName") == null) {
                        // A table that lacks SenderName gains it here, so the insert and update
                        // statements below, which name that column, can run; existing rows get
                        // NULL in it.
                        sql = "ALTER TABLE GroupNotice ADD COLUMN SenderName nvarchar";
                        sqlCon.Execute(sql);
                    }
                }
                return true;
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("检查最新群聊数据库表文件字段异常 " + ex.Message);
                // Unlike CheckDB, errorMsg here gets fixed text rather than the exception message.
                errorMsg = "检查最新群聊数据库表文件字段异常";
                Console.ResetColor();
                return false;
            }
        }

        /// <summary>
        /// 添加公告记录
        /// </summary>
        /// <param name="groupCache"></param>
        public void AddGroupNotice(GroupCacheModel groupCache) {
            try {
                using (var sqlCon = SQLiteCon)
                    if (sqlCon.QueryFirst<int>("select count(1) from GroupNotice where Id=@Id and BelongId=@BelongId", groupCache) == 0)
                        sqlCon.Execute("insert into GroupNotice(Id,GroupId,GroupNimId,NoticeContent,SenderName,SenderId,SendTime,BelongId,IsRead) values(@Id,@GroupId,@GroupNimId,@NoticeContent,@SenderName,@SenderId,@SendTime,@BelongId,@IsRead)", groupCache);
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("添加公告记录 AddGroupNotice " + ex.Message);
                Console.ResetColor();
            }
        }

        /// <summary>
        /// 更新群聊公告
        /// </summary>
        /// <param name="groupCache"></param>
        public void UpdateGroupNotice(GroupCacheModel groupCache) {
            try {
                using (var sqlCon = SQLiteCon)
                    sqlCon.Execute("Update GroupNotice set NoticeContent=@NoticeContent,SenderName=@SenderName,SenderId=@SenderId,SendTime=@SendTime,IsRead=@IsRead where Id=@Id and BelongId=@BelongId", groupCache);
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("更新群聊公告 UpdateGroupNotice " + ex.Message);
                Console.ResetColor();
            }
        }

        /// <summary>
        /// 移除群公告
        /// </summary>
        /// <param name="groupCache"></param>
        public void RemoveGroupNotice(GroupCacheModel groupCache) {
            try {
                using (var sqlCon = SQLiteCon) {
                    // The connection from SQLiteCon is new, so this opens it. It stays open for
                    // the delete and closes when it is disposed.
                    if (sqlCon.State != System.Data.ConnectionState.Open)
                        sqlCon.Open();
                    sqlCon.Execute("delete from GroupNotice where Id = @Id and BelongId=@BelongId", groupCache);
                }
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("移除群公告 RemoveGroupNotice " + ex.Message);
                Console.ResetColor();
            }
        }

        /// <summary>
        /// 获取群公告
        /// </summary>
        /// <returns></returns>
        public IList<GroupCacheModel> GetGroupNoticeList(string belongId) {
            try {
                using (var sqlCon = SQLiteCon)
                    return sqlCon.Query<GroupCacheModel>("select Id,GroupId,GroupNimId,NoticeContent,SenderName,SenderId,SendTime,BelongId,IsRead from GroupNotice where BelongId=@BelongId", new { BelongId = belongId }).ToList();
            } catch (Exception ex) {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("获取群公告 GetGroupNoticeList " + ex.Message);
                Console.ResetColor();
                return null;
            }
        }
    }
}
