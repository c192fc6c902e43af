/*
 * Points for one category: the current balance, the amount chosen to use and an enabled flag. The
 * setter clamps the amount to use.
 */
namespace FENVEVEX.QL.Model
{
    /// <summary>
    /// 单个类型积分
    /// </summary>
    public class IntegralsDetail : NotifyObject
    { 
        /// <summary>
        /// 构造方法
        /// </summary>
        public IntegralsDetail() { }

        /// <summary>
        /// IntergralNow is assigned before IntergralValue because the clamp reads it. In the
        /// reverse order the balance would still be 0, and any positive value would become 0.
        /// </summary>
        public IntegralsDetail(int intergralnow,int intergralvalue,bool isEnable)
        {
            IntergralNow = intergralnow;
            IntergralValue = intergralvalue;
            IsEnable = isEnable;
        }
        private bool mIsEnable;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnable
        {
            get { return mIsEnable; }
            set { Set(ref mIsEnable, value); }
        }

        private int mIntergralNow;
        /// <summary>
        /// 当前拥有积分
        /// </summary>
        public int IntergralNow
        {
            get { return mIntergralNow; }
            set { Set(ref mIntergralNow, value); }
        }

        private int mIntergralValue;
        /// <summary>
        /// 使用积分
        /// </summary>
        public int IntergralValue
        {
            get { return mIntergralValue; }
            set
            {
                // The upper bound is applied first, then the lower bound. With 50 points, 80
                // becomes 50 and -5 becomes 0, and a negative balance clamps every value to 0.
                // Changing IntergralNow later does not re-clamp.
                if (value > IntergralNow)
                {
                    value = IntergralNow;
                }
                if (value < 0)
                {
                    value = 0;
                }
                Set(ref mIntergralValue, value);
            }
        }
    }
   
}
