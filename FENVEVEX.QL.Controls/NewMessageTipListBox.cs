/*
 * Extends ListBox into a chat-style message list that follows new items while the user is at the
 * bottom and otherwise shows a tip. When the template is applied, it finds a content presenter
 * part and a scroll viewer part, hooks their events and switches the viewer to pixel scrolling.
 * Each added item either scrolls the list to the end or makes the tip visible. The scroll handler
 * collapses the tip once the bottom is reached, and clicking the tip scrolls there. The scrolling
 * logic stays idle until OnApplyTemplate has found both parts.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FENVEVEX.QL.Controls
{
    [StyleTypedProperty(Property = "Style", StyleTargetType = typeof(NewMessageTipListBox))]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ListBoxItem))]
    public class NewMessageTipListBox : ListBox
    {
        #region 字段
        /// <summary>
        /// Template part named "scrollViewer"; it stays null until OnApplyTemplate assigns it, and
        /// the null checks in OnItemsChanged and ScrollToEnd rely on that.
        /// </summary>
        private ScrollViewer scrollViewer;
        /// <summary>
        /// Template part named "cp_newMessageTip"; OnItemsChanged makes it visible and the scroll
        /// handler collapses it.
        /// </summary>
        private ContentPresenter newMessageTipControl;
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty CanLoadMoreDataProperty = DependencyProperty.Register("CanLoadMoreData", typeof(bool), typeof(NewMessageTipListBox), new PropertyMetadata(true));
        public static readonly DependencyProperty NoMoreToolipTemplateProperty = DependencyProperty.Register("NoMoreToolipTemplate", typeof(DataTemplate), typeof(NewMessageTipListBox));
        public static readonly DependencyProperty TopToolipTemplateProperty = DependencyProperty.Register("TopToolipTemplate", typeof(DataTemplate), typeof(NewMessageTipListBox));
        public static readonly DependencyProperty NewMessageTipTemplateProperty = DependencyProperty.Register("NewMessageTipTemplate", typeof(DataTemplate), typeof(NewMessageTipListBox));
        #endregion 字段

        #region 属性
        /// <summary>
        /// 列表是否滚动到了底部
        /// </summary>
        public bool IsScrollToBottom
        {
            // Compares pixel values because OnApplyTemplate turns off item-based scrolling.
            // Example: an offset of 400 plus a viewport of 200 gives 600, so this is true with an
            // extent of 600 and false with 650. It reads scrollViewer directly, so the template
            // must already be applied.
            get
            {
                // 可查看内容的高度加上垂直滚动偏移量 >= 整个可滚动区域高度
                return scrollViewer.VerticalOffset + scrollViewer.ViewportHeight >= scrollViewer.ExtentHeight;
            }
        }
        /// <summary>
        /// 是否可以加载更多数据
        /// </summary>
        public bool CanLoadMoreData
        {
            get
            {
                return (bool)GetValue(CanLoadMoreDataProperty);
            }
            set
            {
                SetValue(CanLoadMoreDataProperty, value);
            }
        }
        /// <summary>
        /// 获取或者设置加载完成模板
        /// </summary>
        public DataTemplate NoMoreToolipTemplate
        {
            get
            {
                return GetValue(NoMoreToolipTemplateProperty) as DataTemplate;
            }
            set
            {
                SetValue(NoMoreToolipTemplateProperty, value);
            }
        }
        /// <summary>
        /// 获取或设置是否可以向上滚动加载更多的通知模板
        /// </summary>
        public DataTemplate TopToolipTemplate
        {
            get
            {
                return GetValue(TopToolipTemplateProperty) as DataTemplate;
            }
            set
            {
                SetValue(TopToolipTemplateProperty, value);
            }
        }
        /// <summary>
        /// 获取或设置新消息通知的模板
        /// </summary>
        public DataTemplate NewMessageTipTemplate
        {
            get
            {
                return GetValue(NewMessageTipTemplateProperty) as DataTemplate;
            }
            set
            {
                SetValue(NewMessageTipTemplateProperty, value);
            }
        }
        #endregion 属性

        #region 方法
        static NewMessageTipListBox()
        {
            // Points the default style key at this type, so the theme style for
            // NewMessageTipListBox, rather than the ListBox one, supplies the template with the
            // named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NewMessageTipListBox), new FrameworkPropertyMetadata(typeof(NewMessageTipListBox)));
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // Items can change before the template is applied. Until then there is no
            // ScrollViewer, so the change only goes to base.
            if (scrollViewer == null)
            {
                base.OnItemsChanged(e);
                return;
            }

            // Only additions matter; removals, resets and moves go straight to base without
            // touching the tip or the scroll position.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Checked before base.OnItemsChanged, so the bottom test uses the scroll position
                // from before the new item was added.
                if (IsScrollToBottom)
                {
                    //如果已经滚到底部，就自动滚到底
                    scrollViewer.ScrollToEnd();
                }
                else
                {
                    //否则显示新消息
                    newMessageTipControl.Visibility = Visibility.Visible;
                }
            }

            base.OnItemsChanged(e);
        }
        public override void OnApplyTemplate()
        {
            newMessageTipControl = GetTemplateChild("cp_newMessageTip") as ContentPresenter;

            // Without the tip part, the method stops here: the scroll viewer is never looked up,
            // scrollViewer stays null and the base call below is skipped.
            if (newMessageTipControl == null)
            {
                return;
            }

            newMessageTipControl.MouseLeftButtonDown += NewMessageTipControl_MouseLeftButtonDown;

            scrollViewer = GetTemplateChild("scrollViewer") as ScrollViewer;
            scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            // Physical scrolling makes VerticalOffset, ViewportHeight and ExtentHeight pixel
            // values rather than item counts, which IsScrollToBottom depends on.
            scrollViewer.CanContentScroll = false;

            base.OnApplyTemplate();
        }
        private void NewMessageTipControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reaching the end raises ScrollChanged, and that handler then collapses the tip.
            scrollViewer.ScrollToEnd();
        }
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // This handler only hides the tip; scrolling back up never shows it again, only a
            // newly added item does.
            if (IsScrollToBottom)
            {
                //滚动到底，不显示新消息
                newMessageTipControl.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 滚动到底
        /// </summary>
        public void ScrollToEnd()
        {
            // Lets callers request this before the template is applied without an error.
            if (scrollViewer == null)
            {
                return;
            }
            scrollViewer.ScrollToEnd();
        }
        #endregion 方法
    }
}
