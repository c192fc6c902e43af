/*
 * Pairs one version record with the list of files that belong to it.
 */
using System.Collections.Generic;

namespace FENVEVEX.QL.Model
{
    public class HY_ProgramVersion_Detail
    {
        public HY_ProgramVersion VersionInfo { get; set; }
        public IList<HY_VersionFile> FileList { get; set; }
    }
}
