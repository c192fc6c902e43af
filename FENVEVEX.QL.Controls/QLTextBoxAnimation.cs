/*
 * Adds a floating watermark label to the QLTextBox. A template TextBlock named txtRemark sits in
 * the text area in the Normal state and shrinks and moves up in the Top state. Focus, text changes
 * and the Loaded event decide the state, and each change of WaterRemarkState runs a 200 ms eased
 * storyboard on the label. Text changes before Loaded are ignored, so Loaded alone sets the
 * starting state for text that is already present.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FENVEVEX.QL.Controls
{
    [StyleTypedProperty(Property = "Style", StyleTargetType = typeof(QLTextBoxAnimation))]
    public class QLTextBoxAnimation : QLTextBox
    {
        /// <summary>
        /// 水印顶部状态时的颜色
        /// </summary>
        public static readonly DependencyProperty WaterRemarkTopStateColorProperty = DependencyProperty.Register("WaterRemarkTopStateColor", typeof(Brush), typeof(QLTextBoxAnimation));
        /// <summary>
        ///  顶部状态时的颜色
        /// </summary>

        public Brush WaterRemarkTopStateColor
        {
            get { return GetValue(WaterRemarkTopStateColorProperty) as Brush; }
            set { SetValue(WaterRemarkTopStateColorProperty, value); }
        }
        /// <summary>
        /// 水印文本内心状态：顶部或正常
        /// </summary>
        public static readonly DependencyProperty WaterRemarkStateProperty = DependencyProperty.Register("WaterRemarkState", typeof(WaterRemarkState), typeof(QLTextBoxAnimation), new PropertyMetadata(WaterRemarkState.Normal, (d, e) =>
        {
            if (e.OldValue != e.NewValue)
            {
                (d as QLTextBoxAnimation).PlayWaterRemarkAnimation();
            }
        }));
        /// <summary>
        /// 水印文本内心状态：顶部或正常
        /// </summary>
        public WaterRemarkState WaterRemarkState
        {
            get { return (WaterRemarkState)GetValue(WaterRemarkStateProperty); }
            set { SetValue(WaterRemarkStateProperty, value); }
        }

        /// <summary>
        /// Label found in the template by the name txtRemark; both animations target it, so the
        /// template must supply it as a TextBlock.
        /// </summary>
        TextBlock txtRemark;
        /// <summary>
        /// Duration and easing are shared by both key frames, so the font size and row changes
        /// finish together.
        /// </summary>
        TimeSpan animationTimeSpan;
        IEasingFunction animationEasingFunction;

        static QLTextBoxAnimation()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QLTextBoxAnimation), new FrameworkPropertyMetadata(typeof(QLTextBoxAnimation)));
        }

        public QLTextBoxAnimation()
        {
            this.animationTimeSpan = new TimeSpan(0, 0, 0, 0, 200);
            this.animationEasingFunction = new PowerEase() { EasingMode = EasingMode.EaseOut };
            // Loaded is hooked because OnTextChanged does nothing until IsLoaded is true, so text
            // set before loading lifts the label only through this handler.
            this.Loaded += this.QLTextBoxAnimation_Loaded;
        }

        public override void OnApplyTemplate()
        {
            this.txtRemark = this.GetTemplateChild("txtRemark") as TextBlock;
            base.OnApplyTemplate();
        }

        private void QLTextBoxAnimation_Loaded(object sender, RoutedEventArgs e)
        {
            // Only lifts the label; an empty box keeps the Normal default without running an
            // animation.
            if (!string.IsNullOrEmpty(this.Text))
            {
                this.WaterRemarkState = WaterRemarkState.Top;
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (!this.IsLoaded)
                return;

            // An emptied field keeps the label up while it has focus, as OnGotFocus lifts it.
            if (string.IsNullOrEmpty(this.Text) && !this.IsFocused)
            {
                this.WaterRemarkState = WaterRemarkState.Normal;
            }
            else
            {
                this.WaterRemarkState = WaterRemarkState.Top;
            }
        }

        /// <summary>
        /// 获得焦点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.WaterRemarkState = WaterRemarkState.Top;
        }

        /// <summary>
        /// 失去焦点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Non-empty text leaves the label in Top, where focus or typing has already put it.
            if (string.IsNullOrEmpty(this.Text))
            {
                //恢复到无文本时的状态
                this.WaterRemarkState = WaterRemarkState.Normal;
            }
        }

        /// <summary>
        /// 播放水印Label的动画效果，给用户一个比较清晰的引导效果
        /// </summary>
        private void PlayWaterRemarkAnimation()
        {
            // Example: with FontSize 14, Normal animates the label to 14 in row 1, and Top
            // animates it to 10.5 in row 0.
            var fontSize = this.WaterRemarkState == WaterRemarkState.Normal ? this.FontSize : 10.5;
            var gridRow = this.WaterRemarkState == WaterRemarkState.Normal ? 1 : 0;
            // A new storyboard is built on each state change, and its default fill behavior holds
            // the final values, so the label stays where the animation ends.
            Storyboard sb = new Storyboard();
            var fontSizeAnimation = new DoubleAnimationUsingKeyFrames();
            fontSizeAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(fontSize, this.animationTimeSpan, this.animationEasingFunction));
            Storyboard.SetTargetProperty(fontSizeAnimation, new PropertyPath("(TextBlock.FontSize)"));
            Storyboard.SetTarget(fontSizeAnimation, this.txtRemark);
            sb.Children.Add(fontSizeAnimation);

            // Grid.Row is an attached property, so this moves the label between rows of its parent
            // grid, using the parenthesized attached-property path form.
            var gridRowAnimation = new Int32AnimationUsingKeyFrames();
            gridRowAnimation.KeyFrames.Add(new EasingInt32KeyFrame(gridRow, this.animationTimeSpan, this.animationEasingFunction));
            Storyboard.SetTargetProperty(gridRowAnimation, new PropertyPath("(Grid.Row)"));
            Storyboard.SetTarget(gridRowAnimation, this.txtRemark);
            sb.Children.Add(gridRowAnimation);

            sb.Begin();
        }
    }
}
