namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 学校
    /// </summary>
    public class School
    {
        public string Id { get; set; }
    }
}
