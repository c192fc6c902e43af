/*
 * Provides a wait indicator that turns five elements, g1 to g5, through two full turns in a
 * repeating storyboard. Each element starts 200 ms after the previous one. Changes to the Play
 * dependency property call Start or Stop, and the control shows itself only while playing.
 * InitAnimationData fills three shared keyframe lists. Start reads those lists for each element
 * and then shifts them in place, so Stop must call InitAnimationData again before the next Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FENVEVEX.Upgrade.Client.Controls
{
    public partial class RoundWaitProgress : UserControl
    {
        /// <summary>
        /// Targets the Angle of the element's RenderTransform, so each animated element must carry
        /// a RotateTransform.
        /// </summary>
        public static readonly string AnglePropertyPath = "(UIElement.RenderTransform).(RotateTransform.Angle)";
        public static readonly string OpacityPropertyPath = "(UIElement.Opacity)";
        /// <summary>
        /// Delay between neighbouring elements. Over five elements the last one starts 800 ms after
        /// the first.
        /// </summary>
        public static readonly TimeSpan IntervalTimeSpan = new TimeSpan(0, 0, 0, 0, 200);
        #region DependencyProperty
        /// <summary>
        /// 动画文字
        /// </summary>
        public static readonly DependencyProperty WaitTextProperty = DependencyProperty.Register("WaitText", typeof(string), typeof(RoundWaitProgress), new PropertyMetadata("正在加载数据"));
        /// <summary>
        /// 动画颜色
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Brush), typeof(RoundWaitProgress), new PropertyMetadata(new SolidColorBrush(Colors.Black)));//解决null的情况
        /// <summary>
        /// 动画大小
        /// </summary>
        public static readonly DependencyProperty AnimationSizeProperty = DependencyProperty.Register("AnimationSize", typeof(double), typeof(RoundWaitProgress), new PropertyMetadata(80d));
        /// <summary>
        /// 播放或停止动画
        /// <para>true:播放</para>
        /// <para>false:停止</para>
        /// </summary>
        public static readonly DependencyProperty PlayProperty = DependencyProperty.Register("Play", typeof(bool), typeof(RoundWaitProgress), new PropertyMetadata(false, (s, e) =>
        {
            // The callback only fires when the value actually changes, so Start and Stop
            // alternate. Stop is never reached before a Start has created _Storyboard.
            RoundWaitProgress self = s as RoundWaitProgress;
            if (self.Play)
            {
                self.Start();
            }
            else
            {
                self.Stop();
            }
        }));
        #endregion
        /// <summary>
        /// Holds the angle keyframe template. Start moves its times forward after building each
        /// element's animation.
        /// </summary>
        IList<BaseKeyFrame> AngleAnimationParamList;
        IList<BaseKeyFrame> BeginOpacityAnimationParamList;
        IList<BaseKeyFrame> EndOpacityAnimationParamList;
        /// <summary>
        /// Lists the elements animated by Start, taken from the named parts of the control's XAML.
        /// </summary>
        IList<FrameworkElement> ControlList;
        Storyboard _Storyboard;
        bool IsPlaying = false;
        public RoundWaitProgress()
        {
            InitializeComponent();
            this.Loaded += RoundWaitProgress_Loaded;
            InitAnimationData();
        }
        /// <summary>
        /// The constructor leaves the control visible, so it is hidden here on load unless Start
        /// has already run.
        /// </summary>
        private void RoundWaitProgress_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsPlaying)
            {
                Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// Rebuilds the keyframe lists from their base times, undoing the shifts made by Start. It
        /// keeps the list objects when they already exist.
        /// </summary>
        void InitAnimationData()
        {
            if (ControlList == null)
            {
                ControlList = new List<FrameworkElement>()
                {
                    g1,
                    g2,
                    g3,
                    g4,
                    g5
                };
            }
            if (AngleAnimationParamList == null)
            {
                AngleAnimationParamList = new List<BaseKeyFrame>();
            }
            if (BeginOpacityAnimationParamList == null)
            {
                BeginOpacityAnimationParamList = new List<BaseKeyFrame>();
            }
            if (EndOpacityAnimationParamList == null)
            {
                EndOpacityAnimationParamList = new List<BaseKeyFrame>();
            }

            AngleAnimationParamList.Clear();
            BeginOpacityAnimationParamList.Clear();
            EndOpacityAnimationParamList.Clear();
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 0) });//from 0                     
            // The angle reaches 720 degrees at 3500 ms, which is two full turns for the first
            // element.
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 112, _KeyTime = new TimeSpan(0, 0, 0, 0, 400) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 202, _KeyTime = new TimeSpan(0, 0, 0, 0, 1500) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 472, _KeyTime = new TimeSpan(0, 0, 0, 0, 2200) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 562, _KeyTime = new TimeSpan(0, 0, 0, 0, 3100) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 720, _KeyTime = new TimeSpan(0, 0, 0, 0, 3500) });
            BeginOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 0) });
            // Opacity jumps from 0 to 1 one millisecond after the element's own start, so each arc
            // appears almost at once.
            BeginOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 1, _KeyTime = new TimeSpan(0, 0, 0, 0, 1) });
            //到圆弧封闭时改变透明度为0
            EndOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 1, _KeyTime = new TimeSpan(0, 0, 0, 0, 3499) });
            // The 1-millisecond step from 3499 to 3500 ms makes the fade an instant cut at the
            // moment the rotation ends. The next keyframe holds 0 until 4500 ms.
            EndOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 3500) });
                                                                                                                          //重设透明度
            EndOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 4500) });
        }
        public string WaitText
        {
            get { return this.GetValue(WaitTextProperty).ToString(); }
            set { this.SetValue(WaitTextProperty, value); }
        }
        public Brush Color
        {
            get { return this.GetValue(ColorProperty) as Brush; }
            set { this.SetValue(ColorProperty, value); }
        }
        /// <summary>
        /// 动画大小
        /// </summary>
        public double AnimationSize
        {
            get { return Convert.ToDouble(this.GetValue(AnimationSizeProperty)); }
            set { this.SetValue(AnimationSizeProperty, value); }
        }
        /// <summary>
        /// 播放或停止动画
        /// <para>true:播放,false:停止</para>
        /// </summary>
        public bool Play
        {
            get { return (bool)this.GetValue(PlayProperty); }
            set { this.SetValue(PlayProperty, value); }
        }
        /// <summary>
        /// Builds one storyboard holding a rotation and an opacity animation for every element in
        /// ControlList, then starts it.
        /// </summary>
        void Start()
        {
            IsPlaying = true;
            Visibility = System.Windows.Visibility.Visible;
            _Storyboard = new Storyboard();
            foreach (var item in ControlList)
            {
                (item.RenderTransform as RotateTransform).Angle = 0;
                // Angle keyframes are copied into new EasingDoubleKeyFrame objects, so the later
                // shift does not change animations already added.
                var doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
                foreach (var keyframe in AngleAnimationParamList)
                {
                    doubleAnimationUsingKeyFrames.KeyFrames.Add(new EasingDoubleKeyFrame(Convert.ToDouble(keyframe.Value), keyframe._KeyTime));
                }
                Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath(AnglePropertyPath));
                Storyboard.SetTarget(doubleAnimationUsingKeyFrames, item);
                _Storyboard.Children.Add(doubleAnimationUsingKeyFrames);

                //透明度动画
                var opacityAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
                foreach (var keyframe in BeginOpacityAnimationParamList)
                {
                    opacityAnimationUsingKeyFrames.KeyFrames.Add(new EasingDoubleKeyFrame(Convert.ToDouble(keyframe.Value), keyframe._KeyTime));
                }
                // The end keyframes follow the begin keyframes in the same animation, so opacity
                // stays 1 from the element's start plus 1 ms until its start plus 3499 ms.
                foreach (var keyframe in EndOpacityAnimationParamList)
                {
                    opacityAnimationUsingKeyFrames.KeyFrames.Add(new EasingDoubleKeyFrame(Convert.ToDouble(keyframe.Value), keyframe._KeyTime));
                }
                Storyboard.SetTargetProperty(opacityAnimationUsingKeyFrames, new PropertyPath(OpacityPropertyPath));
                Storyboard.SetTarget(opacityAnimationUsingKeyFrames, item);
                _Storyboard.Children.Add(opacityAnimationUsingKeyFrames);

                // Shifts every template time by 200 ms for the next element. For g3, which is
                // shifted twice, the angle keyframes run from 400 to 3900 ms.
                for (int i = 0; i < AngleAnimationParamList.Count; i++)
                {
                    var keyframe = AngleAnimationParamList[i];
                    keyframe._KeyTime = keyframe._KeyTime.Add(IntervalTimeSpan);
                }

                foreach (var keyframe in BeginOpacityAnimationParamList)
                {
                    keyframe._KeyTime = keyframe._KeyTime.Add(IntervalTimeSpan);
                }

                foreach (var keyframe in EndOpacityAnimationParamList)
                {
                    keyframe._KeyTime = keyframe._KeyTime.Add(IntervalTimeSpan);
                }

                // The storyboard lasts as long as its longest child, g5's final opacity keyframe
                // at 4500 + 800 = 5300 ms. The whole cycle therefore repeats every 5.3 seconds.
                _Storyboard.RepeatBehavior = RepeatBehavior.Forever;
            }
            _Storyboard.Begin();
        }
        void Stop()
        {
            // After Start the templates have been shifted five times, so their first angle
            // keyframe sits at 1000 ms. InitAnimationData below restores them.
            _Storyboard.Stop();
            _Storyboard.Children.Clear();
            _Storyboard = null;
            IsPlaying = false;
            InitAnimationData();
            Visibility = System.Windows.Visibility.Hidden;
        }
    }

    /// <summary>
    /// Must stay a class. Start changes _KeyTime through the list's references inside foreach,
    /// which a struct would not allow.
    /// </summary>
    public class BaseKeyFrame
    {
        public TimeSpan _KeyTime;
        public object Value;
        public IEasingFunction EasingFunction;
    }
}
