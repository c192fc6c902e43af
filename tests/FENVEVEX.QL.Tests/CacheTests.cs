/*
 * Exercises the SQLite-backed caches against a per-run folder. A module initializer creates a
 * unique temp directory and points XDG_CONFIG_HOME at it before any test runs, so the caches
 * resolve ApplicationData there. The active-record test checks counts keyed by user, room and
 * school, and deletion of exactly one such triple. The group test first writes a GroupCache.db3
 * whose table lacks SenderName, then relies on CheckDB to prepare it before notices are added,
 * updated and removed.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Dapper;
using FENVEVEX.QL.Cache;
using FENVEVEX.QL.Model;
using Xunit;

namespace FENVEVEX.QL.Tests
{
    public static class TestEnvironment
    {
        /// <summary>
        /// The caches keep their files in the application-data folder, which on Linux follows
        /// XDG_CONFIG_HOME: point it at a temporary folder before any cache class is touched.
        /// </summary>
        public static readonly string AppData = Path.Combine(Path.GetTempPath(), "ql-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// ModuleInitializer runs once when the assembly loads, before any test or other code in
        /// the module, so the variable is set before ApplicationData is first looked up.
        /// </summary>
        [ModuleInitializer]
        internal static void Init()
        {
            // On Linux the folder is only reported once it exists.
            Directory.CreateDirectory(AppData);
            // SetEnvironmentVariable changes only this process, so the redirect does not touch the
            // real configuration folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
        }
    }

    public class CacheTests
    {
        [Fact]
        public void ActiveRecordCache_CountsRecordsOfUserRoomAndSchoolUntilDeleted()
        {
            var cache = new ActiveRecordCache();
            // CheckDB reports its problem through the out parameter, and using it as the assertion
            // message shows why preparation failed.
            Assert.True(cache.CheckDB(out string error), error);
            // Confirms the redirect took effect, so the writes below land in the temporary folder.
            Assert.StartsWith(TestEnvironment.AppData, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

            cache.AddActiveRecord("u1", "room1", "7");
            // The same triple is added twice; the count of 2 below shows duplicates are stored,
            // not merged, while rows differing in room, school or user stay separate.
            cache.AddActiveRecord("u1", "room1", "7");
            cache.AddActiveRecord("u1", "room2", "7");
            cache.AddActiveRecord("u1", "room1", "8");
            cache.AddActiveRecord("u2", "room1", "7");

            Assert.Equal(2, cache.GetActiveRecordCount("u1", "room1", "7"));
            // Deletion removes every row matching the full triple (both duplicates, giving 0) and
            // keeps rows differing in one key.
            cache.DeleteActiveRecord("u1", "room1", "7");
            Assert.Equal(0, cache.GetActiveRecordCount("u1", "room1", "7"));
            Assert.Equal(1, cache.GetActiveRecordCount("u1", "room2", "7"));
            Assert.Equal(1, cache.GetActiveRecordCount("u1", "room1", "8"));
            Assert.True(cache.CheckDB(out _));
        }

        [Fact]
        public void GroupCache_AddsColumnToOlderFileAndKeepsNoticesPerOwner()
        {
            string file = Path.Combine(TestEnvironment.AppData, "QL", "GroupCache.db3");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            SQLiteConnection.CreateFile(file);
            using (var con = new SQLiteConnection("Data Source=" + file))
            {
                // This schema has no SenderName column; the SenderName assertion below passes only
                // if CheckDB adds it.
                con.Execute("create table GroupNotice(Id nvarchar, GroupId nvarchar, GroupNimId nvarchar, NoticeContent nvarchar, SenderId nvarchar, SendTime nvarchar, BelongId nvarchar, IsRead int)");
            }

            var cache = new GroupCache();
            Assert.True(cache.CheckDB(out string error), error);

            var notice = new GroupCacheModel { Id = "n1", GroupId = "g1", GroupNimId = "nim1", NoticeContent = "first", SenderName = "Teacher", SenderId = "s1", SendTime = "2026-01-01", BelongId = "me", IsRead = 0 };
            cache.AddGroupNotice(notice);
            // Same Id and BelongId as the first notice: the list stays single with content
            // "first", so the duplicate does not overwrite.
            cache.AddGroupNotice(new GroupCacheModel { Id = "n1", BelongId = "me", NoticeContent = "duplicate" });
            // Same Id under another BelongId is a separate row, which the final assertion on
            // "other" relies on.
            cache.AddGroupNotice(new GroupCacheModel { Id = "n1", BelongId = "other", NoticeContent = "other's" });

            var list = cache.GetGroupNoticeList("me");
            var stored = Assert.Single(list);
            Assert.Equal("first", stored.NoticeContent);
            Assert.Equal("Teacher", stored.SenderName);

            notice.NoticeContent = "changed";
            notice.IsRead = 1;
            cache.UpdateGroupNotice(notice);
            stored = cache.GetGroupNoticeList("me").Single();
            Assert.Equal("changed", stored.NoticeContent);
            Assert.Equal(1, stored.IsRead);

            // Removal is scoped to the owner: "me" empties while the row with the same Id under
            // "other" survives.
            cache.RemoveGroupNotice(notice);
            Assert.Empty(cache.GetGroupNoticeList("me"));
            Assert.Single(cache.GetGroupNoticeList("other"));
        }
    }
}
