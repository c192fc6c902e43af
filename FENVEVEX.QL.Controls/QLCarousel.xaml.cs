/*
 * Lays out a list of pictures side by side in grid_pics and slides them left one image width at a
 * time, using one storyboard that repeats forever and plays forward and then in reverse.
 * Everything is built on the first Loaded event that finds a non-empty Pictures list. Missing
 * timing values get defaults, Init creates one Image per picture offset by the control's
 * ActualWidth, and InitAnimation builds one key-frame animation per image. Positions come from
 * ActualWidth at that moment, so the layout does not follow later size changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// QLCarousel.xaml 的交互逻辑
    /// </summary>
    public partial class QLCarousel : UserControl
    {
        #region 图片集合

        /// <summary>
        /// Read only when the carousel is built; items added to the list afterwards are not shown.
        /// </summary>
        public static readonly DependencyProperty PicturesProperty = DependencyProperty.Register("Pictures", typeof(IList<CarouselModel>), typeof(QLCarousel), new PropertyMetadata());
        public IList<CarouselModel> Pictures
        {
            get { return (IList<CarouselModel>)GetValue(PicturesProperty); }
            set { SetValue(PicturesProperty, value); }
        }

        #endregion

        #region 轮播显示时间

        /// <summary>
        /// Milliseconds before the first slide begins; a value of 0 or less becomes 2400 at load.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register("Interval", typeof(int), typeof(QLCarousel), new PropertyMetadata(default(int)));

        public int Interval
        {
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        #endregion

        #region 每张图滚动时间

        /// <summary>
        /// Milliseconds per step: each slide after the first spans two of these and each pause
        /// spans one. A value of 0 or less becomes 2000 at load.
        /// </summary>
        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register("Duration", typeof(int), typeof(QLCarousel), new PropertyMetadata(default(int)));

        public int Duration
        {
            get { return (int)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        #endregion

        private Color mPointSelected = (Color)ColorConverter.ConvertFromString("#ADC6FF");
        private Color mPointNotSelected = (Color)ColorConverter.ConvertFromString("#DBDBDB");

        private IEasingFunction powerEase;
        private PropertyPath propertyPath;

        private TimeSpan timeSpan;
        private TimeSpan timeSpanInterval;

        public QLCarousel()
        {
            InitializeComponent();
            Loaded += QLCarousel_Loaded;
        }

        private void QLCarousel_Loaded(object sender, RoutedEventArgs e)
        {
            // With no pictures nothing is built, and a later Loaded event can still build once
            // Pictures is set.
            if (Pictures == null || Pictures.Count < 1)
            {
                return;
            }

            if (Duration <= 0)
            {
                Duration = 2000;
            }

            if (Interval <= 0)
            {
                Interval = 2400;
            }

            powerEase = new PowerEase() {EasingMode = EasingMode.EaseInOut, Power = 4};
            propertyPath = new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)");
            timeSpan = new TimeSpan(0, 0, 0, 0, 1400);
            timeSpanInterval = new TimeSpan(0, 0, 0, 0, 3000);
            // Loaded can fire again when the control re-enters the visual tree; the check on
            // mHTImages keeps images and animations from being added twice.
            if (mHTImages == null || mHTImages.Count < 1)
            {
                Init();
                InitAnimation();
            }
        }

        private Hashtable mHTImages;
        private Hashtable mHTPoints;

        private void Init()
        {
            if (mHTImages == null)
            {
                mHTImages = new Hashtable();
            }

            if (mHTPoints == null)
            {
                mHTPoints = new Hashtable();
            }

            // Image i starts at i times ActualWidth, e.g. 0, 800 and 1600 for three images in a
            // control 800 wide; if the width is still 0, all images overlap.
            double moveLeft = 0;
            int i = 0;
            foreach (CarouselModel picture in Pictures)
            {
                Image image = new Image();
                // PicPath must be an absolute URI string, otherwise the Uri constructor throws.
                image.Source = new BitmapImage(new Uri(picture.PicPath));
                image.RenderTransform = new TranslateTransform(moveLeft, 0);
                Panel.SetZIndex(image, 1);
                grid_pics.Children.Add(image);
                moveLeft += this.ActualWidth;
                // Keyed by position in Pictures, starting at 0.
                mHTImages.Add(i, image);
                i++;
            }
        }

        private void InitAnimation()
        {
            Storyboard storyboard = new Storyboard();
            // Walks every child of grid_pics, so any element placed there must carry a
            // TranslateTransform, or reading X fails after the cast.
            foreach (UIElement item in grid_pics.Children)
            {
                DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
                // With AutoReverse the whole sequence then plays backwards to the start, so the
                // slides run back toward the first picture instead of wrapping around.
                animation.AutoReverse = true;
                animation.RepeatBehavior = RepeatBehavior.Forever;
                double baseLeft = (item.RenderTransform as TranslateTransform).X;
                int elapsed = Interval;
                // For n images there are n-1 steps, each adding an arrival frame and a holding
                // frame at the same position. With three images, a width of 800, Interval 2400 and
                // Duration 2000, image 0 eases from 0 to -800 by 4400 ms, holds until 6400, eases
                // to -1600 by 10400 and holds until 12400. Every image shifts by the same amounts
                // from its own start.
                for (int i = 1; i <= grid_pics.Children.Count - 1; i++)
                {
                    elapsed += Duration;
                    animation.KeyFrames.Add(new EasingDoubleKeyFrame(baseLeft - this.ActualWidth * i
                        , KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, elapsed))
                        , powerEase));

                    elapsed += Duration;
                    animation.KeyFrames.Add(new EasingDoubleKeyFrame(baseLeft - this.ActualWidth * i
                        , KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, elapsed))
                        , powerEase));
                    elapsed += Duration;
                }

                Storyboard.SetTargetProperty(animation, propertyPath);
                Storyboard.SetTarget(animation, item);
                storyboard.Children.Add(animation);
            }

            // All animations share one storyboard so they stay in step.
            storyboard.Begin();
        }
    }

    /// <summary>
    /// Describes one carousel entry; Init reads PicPath from it.
    /// </summary>
    public class CarouselModel
    {
        public string PicPath { get; set; }

        public double Left { get; set; }
    }
}
