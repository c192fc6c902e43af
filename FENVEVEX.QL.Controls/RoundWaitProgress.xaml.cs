/*
 * Plays a looping wait animation over five template elements, g1 to g5, spinning each through its
 * RotateTransform and fading it in and out, and hides the control while idle. Setting the Play
 * dependency property calls Start or Stop. Start builds one storyboard with an angle and an
 * opacity keyframe animation per element. After each element it shifts the shared keyframe times
 * by 200 ms, so the elements trail one another. Because that shift changes the stored keyframes,
 * Stop calls InitAnimationData to restore the base times before the next Start.
 */
using FENVEVEX.QL.Controls.Helper;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FENVEVEX.QL.Controls
{
    /// <summary>
    /// RoundWaitProgress.xaml 的交互逻辑
    /// </summary>
    public partial class RoundWaitProgress : UserControl
    {
        /// <summary>
        /// Both paths resolve against each target element; the angle path requires its
        /// RenderTransform to be a RotateTransform.
        /// </summary>
        public static readonly string AnglePropertyPath = "(UIElement.RenderTransform).(RotateTransform.Angle)";
        public static readonly string OpacityPropertyPath = "(UIElement.Opacity)";
        /// <summary>
        /// The delay between consecutive elements; with five elements, the last starts 800 ms after
        /// the first.
        /// </summary>
        public static readonly TimeSpan IntervalTimeSpan = new TimeSpan(0, 0, 0, 0, 200);
        /// <summary>
        /// 角度动画参数集合
        /// </summary>
        private IList<BaseKeyFrame> AngleAnimationParamList = null;
        /// <summary>
        /// 透明度动画的数据集合
        /// </summary>
        private IList<BaseKeyFrame> BeginOpacityAnimationParamList = null;
        /// <summary>
        /// 透明度动画参数集合
        /// </summary>
        private IList<BaseKeyFrame> EndOpacityAnimationParamList = null;
        /// <summary>
        /// The animated elements in order; an element's position fixes its delay, and the first
        /// gets none.
        /// </summary>
        private IList<FrameworkElement> ControlList = null;
        /// <summary>
        /// Exists only between Start and Stop; each Start builds a new one.
        /// </summary>
        private Storyboard _Storyboard = null;

        private bool IsPlaying = false;

        public RoundWaitProgress()
        {
            InitializeComponent();
            this.Loaded += RoundWaitProgress_Loaded;
            //初始化动画数据
            InitAnimationData();
        }

        /// <summary>
        /// 控件加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoundWaitProgress_Loaded(object sender, RoutedEventArgs e)
        {
            // Play may already be true when Loaded fires; the flag keeps a running animation
            // visible, and otherwise the idle control starts hidden.
            if (!IsPlaying)
            {
                this.Visibility = Visibility.Hidden;
            }
        }

        #region 动画数据初始化方法
        /// <summary>
        /// 初始化动画数据
        /// </summary>
        private void InitAnimationData()
        {

            // ControlList is built once; the three parameter lists are reused but cleared, because
            // Start moves their key times in place.
            if (ControlList == null)
            {
                ControlList = new List<FrameworkElement>() { g1, g2, g3, g4, g5 };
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

            //角度变化
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 0) });
            // Over one element's 3.5 s: 112 degrees in 0.4 s, 90 over 1.1 s, 270 over 0.7 s, 90
            // over 0.9 s, then 158 in 0.4 s, ending at 720, or two full turns.
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 112, _KeyTime = new TimeSpan(0, 0, 0, 0, 400) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 202, _KeyTime = new TimeSpan(0, 0, 0, 0, 1500) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 472, _KeyTime = new TimeSpan(0, 0, 0, 0, 2200) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 562, _KeyTime = new TimeSpan(0, 0, 0, 0, 3100) });
            AngleAnimationParamList.Add(new BaseKeyFrame() { Value = 720, _KeyTime = new TimeSpan(0, 0, 0, 0, 3500) });

            //开始位置从透明到不透明
            BeginOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 0) });
            // The element becomes fully opaque 1 ms after its start.
            BeginOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 1, _KeyTime = new TimeSpan(0, 0, 0, 0, 1) });

            //结束位置从不透明到透明，完成后为空1秒
            EndOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 1, _KeyTime = new TimeSpan(0, 0, 0, 0, 3499) });
            // The element disappears between 3499 and 3500 ms, just as its spin ends; with the
            // hold until 4500 ms, each unshifted opacity timeline lasts 4.5 s.
            EndOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 3500) });
            EndOpacityAnimationParamList.Add(new BaseKeyFrame() { Value = 0, _KeyTime = new TimeSpan(0, 0, 0, 0, 4500) });
        }
        #endregion
        /// <summary>
        /// 等待提示语
        /// </summary>
        public string WaitText
        {
            get { return GetValue(WaitTextProperty).ToString(); }
            set { SetValue(WaitTextProperty, value); }
        }

        public static readonly DependencyProperty WaitTextProperty =
            DependencyProperty.Register("WaitText", typeof(string), typeof(RoundWaitProgress), new PropertyMetadata("正在加载数据"));

        /// <summary>
        /// 动画的填充色
        /// </summary>
        public Brush Color
        {
            get { return GetValue(ColorProperty) as Brush; }
            set { SetValue(ColorProperty, value); }
        }

        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Brush), typeof(RoundWaitProgress)
                , new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// 动画的大小
        /// </summary>
        public double AnimationSize
        {
            get { return Convert.ToDouble(GetValue(AnimationSizeProperty)); }
            set { SetValue(AnimationSizeProperty, value); }
        }

        public static readonly DependencyProperty AnimationSizeProperty =
            DependencyProperty.Register("AnimationSize", typeof(double), typeof(RoundWaitProgress), new PropertyMetadata(80D));
        /// <summary>
        /// 是否开启动画
        /// </summary>
        public bool Play
        {
            get { return (bool)GetValue(PlayProperty); }
            set { SetValue(PlayProperty, value); }
        }

        public static readonly DependencyProperty PlayProperty =
            DependencyProperty.Register("Play", typeof(bool), typeof(RoundWaitProgress), new PropertyMetadata(false, (s, e) =>
            {
                // The callback runs only when the value changes, so setting Play to its current
                // value neither restarts nor stops the animation.
                var c = s as RoundWaitProgress;
                if (c.Play)
                {
                    c.Start();
                }
                else
                {
                    c.Stop();
                }
            }));
        #region 启动动画
        /// <summary>
        /// 启动动画
        /// </summary>
        private void Start()
        {

            IsPlaying = true;
            // Made visible before the storyboard begins, undoing the hidden state set while idle.
            this.Visibility = Visibility.Visible;
            // A new storyboard is made for each Start and repeats forever. Its cycle lasts as long
            // as its longest child, 5300 ms for g5's opacity, so all five elements restart
            // together each cycle.
            _Storyboard = new Storyboard();
            foreach (FrameworkElement item in ControlList)
            {
                //设置RotateTransform.Angle属性
                (item.RenderTransform as RotateTransform).Angle = 0;

                //旋转动画
                DoubleAnimationUsingKeyFrames angleAnimation = new DoubleAnimationUsingKeyFrames();

                foreach (var animationParam in AngleAnimationParamList)
                {
                    // An EasingDoubleKeyFrame without an easing function interpolates linearly
                    // between frames.
                    angleAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(Convert.ToDouble(animationParam.Value), animationParam._KeyTime));
                }
                //设置动画
                Storyboard.SetTargetProperty(angleAnimation, new PropertyPath(AnglePropertyPath));
                // The animation targets the element object directly, so no name scope lookup is
                // needed.
                Storyboard.SetTarget(angleAnimation, item);
                //添加到集合
                _Storyboard.Children.Add(angleAnimation);

                //透明度动画
                DoubleAnimationUsingKeyFrames opacityAnimation = new DoubleAnimationUsingKeyFrames();

                //开始位置从透明到不透明
                foreach (var animationParam in BeginOpacityAnimationParamList)
                {
                    opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(Convert.ToDouble(animationParam.Value), animationParam._KeyTime));
                }

                //结束位置从不透明到透明，完成后为空1秒
                foreach (var animationParam in EndOpacityAnimationParamList)
                {
                    opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(Convert.ToDouble(animationParam.Value), animationParam._KeyTime));
                }

                //设置动画
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(OpacityPropertyPath));
                Storyboard.SetTarget(opacityAnimation, item);
                //添加到集合
                _Storyboard.Children.Add(opacityAnimation);

                // Shifting the shared lists after each element delays the next one. g1 uses the
                // base times, g2 gets +200 ms and g5 gets +800 ms, so g5's spin ends at 4300 ms
                // and its opacity timeline at 5300 ms.
                for (int i = 0; i < AngleAnimationParamList.Count; i++)
                {
                    var animationParam = AngleAnimationParamList[i];
                    animationParam._KeyTime = animationParam._KeyTime.Add(IntervalTimeSpan);
                }

                foreach (var animationParam in BeginOpacityAnimationParamList)
                {
                    animationParam._KeyTime = animationParam._KeyTime.Add(IntervalTimeSpan);
                }

                foreach (var animationParam in EndOpacityAnimationParamList)
                {
                    animationParam._KeyTime = animationParam._KeyTime.Add(IntervalTimeSpan);
                }

                //重复次数
                _Storyboard.RepeatBehavior = RepeatBehavior.Forever;
            }


            //启动
            _Storyboard.Begin();
        }
        #endregion
        #region 停止动画
        /// <summary>
        /// 停止动画
        /// </summary>
        private void Stop()
        {
            // Stopping and clearing the children releases the animations before the storyboard is
            // dropped.
            _Storyboard.Stop();
            _Storyboard.Children.Clear();
            _Storyboard = null;
            // InitAnimationData then discards the shifted key times, so the next Start again
            // begins g1 at 0 ms.
            IsPlaying = false;
            //初始化动画数据
            InitAnimationData();
            this.Visibility = Visibility.Hidden;
        }
        #endregion
    }
}
