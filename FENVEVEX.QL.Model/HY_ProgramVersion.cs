/*
 * Describes one released program version. Only UpgradeContent and Version raise change
 * notifications. The nullable Guid ids, upgrade time, publisher, validity flag and file count are
 * plain properties.
 */
using System;

namespace FENVEVEX.QL.Model
{
    public class HY_ProgramVersion : NotifyObject
    {
        public Guid? Id { get; set; }
        public Guid? ProgramId { get; set; }
        public DateTime? UpgradeTime { get; set; }
        public string Publisher { get; set; }

        private string upgradeContent;
        public string UpgradeContent
        {
            get { return upgradeContent; }
            set { this.Set(ref upgradeContent, value); }
        }
        public bool IsValid { get; set; }
        public int FileCount { get; set; }

        private string version;
        public string Version
        {
            get { return version; }
            set { this.Set(ref version, value); }
        }
    }
}
