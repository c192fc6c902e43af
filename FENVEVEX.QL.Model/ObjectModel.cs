/*
 * A plain id, key and name triple with no change notification.
 */
namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 对象类，用于绑定combobox
    /// </summary>
    public class ObjectModel
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
    }
}
