/*
 * A templated volume control that opens its popup when the mouse moves over it. OnApplyTemplate
 * looks up the template parts named btn_volume and popup_volume. The handlers use both without
 * null checks, so the template must supply them. Setting StaysOpen to false lets the popup close
 * when the user clicks outside it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace FENVEVEX.QL.Controls
{
    // 音量滚动条
    public class VoiceSlider : System.Windows.Controls.Control
    {
        private QLButton qlbtn;
        private Popup popup_volume;

        static VoiceSlider()
        {
            // Points the default style key at this type, so the control takes its template from
            // the matching theme style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VoiceSlider), new FrameworkPropertyMetadata(typeof(VoiceSlider)));
        }

        public VoiceSlider()
        {

        }

        public override void OnApplyTemplate()
        {
            var qlbtn = this.GetTemplateChild("btn_volume") as QLButton;
            popup_volume = this.GetTemplateChild("popup_volume") as Popup;
            qlbtn.Click += Qlbtn_Click;
            base.OnApplyTemplate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {

            Console.WriteLine("OnMouseMove");
            // Opens the popup only when it is closed, so repeated mouse moves do not reset it.
            if (!popup_volume.IsOpen)
            {
                popup_volume.IsOpen = true;
                popup_volume.StaysOpen = false;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            Console.WriteLine("OnMouseLeave");
            base.OnMouseLeave(e);
        }

        private void Qlbtn_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
