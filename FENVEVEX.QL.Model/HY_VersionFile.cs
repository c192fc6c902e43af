/*
 * One file of a program version, with its download url. FileName and SavePath raise change
 * notifications so bound views follow updates; the ids, Url and Version do not.
 */
using System;

namespace FENVEVEX.QL.Model
{
    public class HY_VersionFile : NotifyObject
    {
        public Guid? Id { get; set; }
        public Guid? VersionId { get; set; }
        public string Url { get; set; }
        public string Version { get; set; }

        private string fileName;
        public string FileName
        {
            get { return fileName; }
            set { this.Set(ref fileName, value); }
        }

        private string savePath;
        public string SavePath
        {
            get { return savePath; }
            set { this.Set(ref savePath, value); }
        }
    }
}
