/*
 * Points summary for one school area: a name, a visibility flag and four IntegralsDetail
 * categories. Replacing a category object notifies bound views through Set, while edits inside a
 * category notify from that IntegralsDetail itself.
 */
namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 校区积分
    /// </summary>
    public class SchoolIntegrals : NotifyObject
    {
        /// <summary>
        /// 构造
        /// </summary>
        public SchoolIntegrals()
        {
            
        }
        /// <summary>
        /// 校区Id
        /// </summary>
       public string SchoolId;

        /// <summary>
        /// SchoolId above is a public field, not a property, so it raises no change notification.
        /// </summary>
        private string mSchoolName;
        /// <summary>
        /// 校区名称
        /// </summary>
        public string  SchoolName
        {
            get { return mSchoolName; }
            set { Set(ref mSchoolName, value); }
        }

        private bool mIsShowSchool;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShowSchool
        {
            get { return mIsShowSchool; }
            set { Set(ref mIsShowSchool, value); }
        }

        /// <summary>
        /// The empty constructor sets nothing, so all four categories start null. Each must be
        /// assigned before its values are read.
        /// </summary>
        private IntegralsDetail mHotHeart;
        /// <summary>
        /// 热度
        /// </summary>
        public IntegralsDetail HotHeart
        {
            get { return mHotHeart; }
            set { Set(ref mHotHeart, value); }
        }

        private IntegralsDetail mActive;
        /// <summary>
        /// 活跃
        /// </summary>
        public IntegralsDetail Active
        {
            get { return mActive; }
            set { Set(ref mActive, value); }
        }

        private IntegralsDetail mStudious;
        /// <summary>
        /// 学识
        /// </summary>
        public IntegralsDetail Studious
        {
            get { return mStudious; }
            set { Set(ref mStudious, value); }
        }

        private IntegralsDetail mTalent;
        /// <summary>
        /// 天赋
        /// </summary>
        public IntegralsDetail Talent
        {
            get { return mTalent; }
            set { Set(ref mTalent, value); }
        }
    }
}
