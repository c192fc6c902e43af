namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// PRAGMA table_info 返回的列信息
    /// </summary>
    public class SqliteDbColumnsModel
    {
        public string Name { get; set; }
    }
}
