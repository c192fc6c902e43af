/*
 * Gives each tool or resource an AppsType category, set by subclass constructors.
 */
namespace FENVEVEX.QL.Model
{
    public class AppsBase:NotifyObject
    {
        public Enums.ToolsType AppsType { get; set; }
    }
}
