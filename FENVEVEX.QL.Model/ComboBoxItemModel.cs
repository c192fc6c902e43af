/*
 * A key/text pair for list or combo-box choices. Both values are set through NotifyObject's Set,
 * called on the base explicitly.
 */
namespace FENVEVEX.QL.Model
{
    public class ComboBoxItemModel : NotifyObject
    {
        private int mKey;

        public int Key
        {
            get { return mKey; }
            set
            {
                base.Set(ref this.mKey, value);
            }
        }

        private string mText;

        public string Text
        {
            get { return mText; }
            set
            {
                base.Set(ref this.mText, value);
            }
        }
    }
}
