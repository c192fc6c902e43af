/*
 * Extends ListBox for a chat-log style list that asks for more data when scrolled to the top. The
 * template supplies a ScrollViewer named scrollViewer and two ContentPresenters, cp_loadMoreTip
 * and cp_noMoreTip, which show a load-more or a no-more tip. Each ScrollChanged of the viewer
 * picks the visible tip from the scroll position and CanLoadMoreData. While loading is allowed,
 * every second change seen at the top raises the bubbling OnLoadMoreData event, and clicking the
 * load-more tip raises it at once. Setting CanLoadMoreData to false switches to the no-more tip.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// 可滚动加载的ListBox,ScrollViewer 滚动到底部可加载数据
    /// 可如以下方式设置显示内容是ContentPresenter、显示背景、显示顶部、底部边框和分割线等。只限适合做聊天记录日志。如果用于通用滚动控制是静止的
    ///<Style TargetType="controls:ScrollLoadListBox">
    ///< Setter Property = "VerticalContentAlignment" Value="Bottom" />
    ///< Setter Property = "VerticalAlignment" Value="Bottom" />
    ///< Setter Property = "Template">
    ///< Setter.Value >
    ///< ControlTemplate TargetType="controls:ScrollLoadListBox">
    ///< Border BorderBrush = "Transparent" BorderThickness="0">
    ///< Grid >
    ///< Grid.Background >
    ///< ImageBrush ImageSource="/QLControlV3;component/Images/QLScrollLoadListBacklog.png" />
    ///</ Grid.Background >
    ///< Grid.RowDefinitions >
    ///< RowDefinition />
    ///< RowDefinition Height="2" />
    ///</ Grid.RowDefinitions >
    ///< ScrollViewer x:Name="scrollViewer" CanContentScroll="False" Grid.Row="0">
    ///< Grid >
    ///< Grid.RowDefinitions >
    ///< RowDefinition />
    ///< RowDefinition />
    ///< RowDefinition />
    ///</ Grid.RowDefinitions >
    ///< ContentPresenter Name = "cp_noMoreTip"
    ///ContentTemplate = "{TemplateBinding NoMoreToolipTemplate}"
    ///Content = "{TemplateBinding Tag}"
    ///Grid.Row = "0"
    ///IsHitTestVisible = "True"
    ///Visibility = "Visible" />
    ///< ContentPresenter Name = "cp_loadMoreTip"
    ///ContentTemplate = "{TemplateBinding LoadMoreToolipTemplate}"
    ///Content = "{TemplateBinding Tag}"
    ///Grid.Row = "1"
    ///IsHitTestVisible = "True"
    ///Visibility = "Visible" />
    ///< ItemsPresenter Grid.Row="2" />
    ///</ Grid >
    ///</ ScrollViewer >
    ///< Border Grid.Row = "1" BorderBrush = "{StaticResource ColorBorderSecond}" BorderThickness="1" />
    ///</ Grid >
    ///</ Border >
    ///</ ControlTemplate >
    ///</ Setter.Value >
    ///</ Setter >
    ///</ Style >
    /// </summary>
    [StyleTypedProperty(Property = "Style", StyleTargetType = typeof(ScrollLoadListBox))]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ListBoxItem))]
    public class ScrollLoadListBox : ListBox
    {
        /// <summary>
        /// 滚动到顶部，是否可加载更多数据
        /// </summary>
        public static readonly DependencyProperty CanLoadMoreDataProperty = DependencyProperty.Register("CanLoadMoreData", typeof(bool), typeof(ScrollLoadListBox), new PropertyMetadata(true, (s, e)=> { (s as ScrollLoadListBox).OnCanLoadMoreDataChanged(); }));
        /// <summary>
        /// True when the lower edge of the viewport reaches the end of the content: with
        /// VerticalOffset 300, ViewportHeight 200 and ExtentHeight 500, 300 + 200 &gt;= 500 holds.
        /// All three of these properties read scrollViewer, so they need the template applied.
        /// </summary>
        public bool IsScrollToBottom => this.scrollViewer.VerticalOffset + this.scrollViewer.ViewportHeight >= this.scrollViewer.ExtentHeight;

        /// <summary>
        /// Uses exact equality, so the top counts as reached only when the offset is exactly 0.
        /// </summary>
        public bool IsScrollToTop => scrollViewer.VerticalOffset == 0;

        /// <summary>
        /// ScrollableHeight is the extent minus the viewport, so it is 0 when all items fit.
        /// </summary>
        public bool IsDisplayVerticalScrollBar => this.scrollViewer.ScrollableHeight > 0;
        /// <summary>
        /// 滚动到顶部，是否可加载更多数据
        /// </summary>
        public bool CanLoadMoreData
        {
            get => (bool)GetValue(CanLoadMoreDataProperty);
            set => SetValue(CanLoadMoreDataProperty, value);
        }
        /// <summary>
        /// 是否可响应滚动变化事件
        /// </summary>
        public static readonly DependencyProperty CanResponseScrollChangedProperty = DependencyProperty.Register("CanResponseScrollChanged", typeof(bool), typeof(ScrollLoadListBox), new PropertyMetadata(true));
        /// <summary>
        /// 是否可响应滚动变化事件
        /// </summary>
        public bool CanResponseScrollChanged
        {
            // When false, reaching the top still updates the tips, but it neither changes
            // reachCount nor raises OnLoadMoreData. Defaults to true.
            get => (bool)GetValue(CanResponseScrollChangedProperty);
            set => SetValue(CanResponseScrollChangedProperty, value);
        }
        /// <summary>
        /// 无更多数据提示模板
        /// </summary>
        public static readonly DependencyProperty NoMoreToolipTemplateProperty = DependencyProperty.Register("NoMoreToolipTemplate", typeof(DataTemplate), typeof(ScrollLoadListBox));
        /// <summary>
        /// 无更多数据提示模板
        /// </summary>
        public DataTemplate NoMoreToolipTemplate
        {
            get => GetValue(NoMoreToolipTemplateProperty) as DataTemplate;
            set => SetValue(NoMoreToolipTemplateProperty, value);
        }
        /// <summary>
        /// 加载更多数据提示模板
        /// </summary>
        public static readonly DependencyProperty LoadMoreToolipTemplateProperty = DependencyProperty.Register("LoadMoreToolipTemplate", typeof(DataTemplate), typeof(ScrollLoadListBox));
        /// <summary>
        /// 加载更多数据提示模板
        /// </summary>
        public DataTemplate LoadMoreToolipTemplate
        {
            get => GetValue(LoadMoreToolipTemplateProperty) as DataTemplate;
            set => SetValue(LoadMoreToolipTemplateProperty, value);
        }

        /// <summary>
        /// 滚动时加载更多数据事件
        /// </summary>
        public static readonly RoutedEvent OnLoadMoreDataEvent = EventManager.RegisterRoutedEvent(
     "OnLoadMoreData", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ScrollLoadListBox));
        /// <summary>
        /// 滚动时加载更多数据事件
        /// </summary>
        public event RoutedEventHandler OnLoadMoreData
        {
            // Bubbling routed event, so handlers on ancestor elements also receive it; this
            // control is the source.
            add => AddHandler(OnLoadMoreDataEvent, value);
            remove => RemoveHandler(OnLoadMoreDataEvent, value);
        }

        /// <summary>
        /// Template parts set in OnApplyTemplate. The tips are shown or hidden through Visibility,
        /// and Hidden keeps their layout space.
        /// </summary>
        ContentPresenter loadMoreTipControl;
        ContentPresenter noMoreTipControl;
        ScrollViewer scrollViewer;
        /// <summary>
        /// Counts ScrollChanged events seen at the top while loading is allowed; the event fires
        /// once the count passes 1, then the count restarts at 0.
        /// </summary>
        int reachCount;
        static ScrollLoadListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScrollLoadListBox), new FrameworkPropertyMetadata(typeof(ScrollLoadListBox)));
        }

        public override void OnApplyTemplate()
        {
            // Each named part must exist with the given type, because the next lines use it
            // directly.
            this.loadMoreTipControl = this.GetTemplateChild("cp_loadMoreTip") as ContentPresenter;
            this.loadMoreTipControl.MouseLeftButtonDown += LoadMoreTipControl_MouseLeftButtonDown;
            this.noMoreTipControl = this.GetTemplateChild("cp_noMoreTip") as ContentPresenter;
            this.scrollViewer = this.GetTemplateChild("scrollViewer") as ScrollViewer;
            this.scrollViewer.ScrollChanged += this.ScrollViewer_ScrollChanged;
            base.OnApplyTemplate();

        }

        /// <summary>
        /// 鼠标左键点击加载更多控件时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadMoreTipControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The event is raised without checking CanLoadMoreData, and resetting the count means
            // the next automatic load again needs two changes at the top.
            this.reachCount = 0;
            this.RaiseEvent(new RoutedEventArgs(ScrollLoadListBox.OnLoadMoreDataEvent, this));
        }

        /// <summary>
        /// 当滚动条滚动时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Content that fits without scrolling is never scrolled to the top, so the tips follow
            // CanLoadMoreData alone and no load is triggered.
            if (!this.IsDisplayVerticalScrollBar)
            {
                this.RefreshTip();
                Console.WriteLine("return by IsDisplayVerticalScrollBar");
                return;
            }
            // Away from the top both tips are hidden. The Console.WriteLine calls only write a
            // trace line naming the branch taken.
            if (!this.IsScrollToTop)
            {
                this.loadMoreTipControl.Visibility = this.noMoreTipControl.Visibility = Visibility.Hidden;
                Console.WriteLine("return by IsScrollToTop");
                return;
            }
            // At the top the tips are first set from CanLoadMoreData; the branches below repeat
            // the same choice before deciding on the event.
            this.RefreshTip();
            if (!this.CanResponseScrollChanged)
            {
                Console.WriteLine("return by CanResponseScrollChanged");
                return;
            }
            if (!this.CanLoadMoreData)
            {
                this.loadMoreTipControl.Visibility = Visibility.Hidden;
                this.noMoreTipControl.Visibility = Visibility.Visible;
                Console.WriteLine("return by CanLoadMoreData");
                return;
            }
            this.loadMoreTipControl.Visibility = Visibility.Visible;
            this.noMoreTipControl.Visibility = Visibility.Hidden;
            // ScrollChanged fires for offset, extent and viewport changes alike, so this counts
            // events, not scroll gestures. Example: the first event at the top sets reachCount to
            // 1 and only shows the tip; the second makes it 2, raises OnLoadMoreData and resets it
            // to 0.
            this.reachCount++;
            if (this.reachCount > 1)
            {
                this.RaiseEvent(new RoutedEventArgs(ScrollLoadListBox.OnLoadMoreDataEvent, this));
                this.reachCount = 0;
            }
        }

        /// <summary>
        /// 刷新提示栏状态
        /// </summary>
        private void RefreshTip()
        {
            if (this.CanLoadMoreData)
            {
                this.loadMoreTipControl.Visibility = Visibility.Visible;
                this.noMoreTipControl.Visibility = Visibility.Hidden;
            }
            else
            {
                this.loadMoreTipControl.Visibility = Visibility.Hidden;
                this.noMoreTipControl.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 加载更多数据控件属性变化时
        /// </summary>
        private void OnCanLoadMoreDataChanged()
        {
            // The property can change before OnApplyTemplate has found the tips, for example when
            // it is set in XAML, and in that case the update is skipped.
            if (this.loadMoreTipControl == null || this.noMoreTipControl == null)
                return;
            this.RefreshTip();
        }

        /// <summary>
        /// ScrollToEnd
        ///</summary>
        public void ScrollToEnd()
        {
            // Passes straight to the template's ScrollViewer, so it can be called only after
            // OnApplyTemplate.
            this.scrollViewer.ScrollToEnd();
        }

        /// <summary>
        /// CanContentScroll
        ///</summary>
        public void CanContentScroll(bool scrollByContent)
        {
            // True scrolls by item instead of by pixel; the template in the class summary sets it
            // to False.
            this.scrollViewer.CanContentScroll = scrollByContent;
        }
    }
}
