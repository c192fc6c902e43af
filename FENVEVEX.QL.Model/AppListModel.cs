/*
 * Holds one entry of a left-side app list: its name, icon, link, sort order, open and checked
 * flags, and its list of tool categories. Assigning true to IsChecked raises SelectedFeatureEvent,
 * and assigning a non-null SelectedApp raises SelectedToolsEvent. Both events pass this whole
 * model to subscribers, who then read the property that changed.
 */
using System.Collections.Generic;

namespace FENVEVEX.QL.Model
{
    public class AppListModel : NotifyObject
    {
        private bool mIsChecked;
        /// <summary>
        /// 选择左侧工具集
        /// </summary>
        public event SelectedTools SelectedToolsEvent;

        /// <summary>
        /// Handlers receive the entry itself, not the chosen category, and read SelectedApp or
        /// IsChecked from it.
        /// </summary>
        public delegate void SelectedTools(AppListModel model);

        /// <summary>
        /// 特色工具和资源
        /// </summary>
        public event SelectedTools SelectedFeatureEvent;

        public string AppName { get; set; }

        public string IconPath { get; set; }

        public string Link { get; set; }

        public int Sort { get; set; }
        public bool IsChecked
        {
            get
            {
                return mIsChecked;
            }

            set
            {
                this.Set(ref this.mIsChecked, value);
                // The event fires on every assignment of true, even one that repeats the stored
                // value; assigning false raises nothing.
                if (value)
                {
                    //通知
                    SelectedFeatureEvent?.Invoke(this);
                }
            }
        }
        private bool mIsOpen;
        public bool IsOpen
        {
            get
            {
                return mIsOpen;
            }

            set
            {
                this.Set(ref this.mIsOpen, value);
            }
        }

        private IList<ToolsCats> mTools;
        /// <summary>
        /// 工具集列表
        /// </summary>
        public IList<ToolsCats> Tools
        {
            get
            {
                return mTools;
            }

            set
            {
                this.Set(ref this.mTools, value);

            }
        }

        private ToolsCats mSelectedApp;
        /// <summary>
        /// 已选择工具
        /// </summary>
        public ToolsCats SelectedApp
        {
            get
            {
                return mSelectedApp;
            }

            set
            {
                this.Set(ref this.mSelectedApp, value);
                // Clearing the selection to null stores it without raising SelectedToolsEvent.
                if (value != null)
                {
                    //通知
                    SelectedToolsEvent?.Invoke(this);
                }
            }
        }
    }
}
