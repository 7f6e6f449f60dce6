/*
 * Code-behind for the hot button strip, bound to HotButtonsViewModel. When loaded, it shows either
 * a horizontal or a vertical button list depending on the screen work area's orientation. It then
 * keeps the left and right arrow buttons in step with ScrollViewer's horizontal position. Four
 * click handlers page ScrollViewer left or right and ScrollViewerRec up or down.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for HotButtonControl.xaml
    /// </summary>
    public partial class HotButtonControl : UserControl
    {
        public HotButtonControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<HotButtonsViewModel>();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A work area narrower than it is tall (portrait) gets the horizontal list; a
            // landscape or square one gets the vertical list.
            if (SystemParameters.WorkArea.Width < SystemParameters.WorkArea.Height)
            {
                VerticalHotButtons.Visibility = Visibility.Collapsed;
                HorizontalHotButtons.Visibility = Visibility.Visible;
            }
            else
            {
                VerticalHotButtons.Visibility = Visibility.Visible;
                HorizontalHotButtons.Visibility = Visibility.Collapsed;
            }

            ScrollViewer.ScrollChanged += new ScrollChangedEventHandler(ScrollViewerRec_ScrollChanged);
            // Calling this once after subscribing sets the arrow state before the user scrolls at
            // all.
            Horizontal_Scroll(ScrollViewer);
        }
        void Horizontal_Scroll(ScrollViewer scrollViewer)
        {
            // At the start only the right arrow shows, at the end only the left, and in between
            // both. A viewer with nothing to scroll has offset 0, so it matches the first case and
            // still shows the right arrow.
            if (scrollViewer.HorizontalOffset == 0)
            {
                Left_Button.Visibility = Visibility.Hidden;
                Right_Button.Visibility = Visibility.Visible;
            }
            else if (scrollViewer.HorizontalOffset == scrollViewer.ScrollableWidth)
            {
                Left_Button.Visibility = Visibility.Visible;
                Right_Button.Visibility = Visibility.Hidden;
            }
            else
            {
                Left_Button.Visibility = Visibility.Visible;
                Right_Button.Visibility = Visibility.Visible;
            }
        }
        void ScrollViewerRec_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var s = (ScrollViewer)sender;
            Horizontal_Scroll(s);
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ScrollViewer.PageLeft();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ScrollViewer.PageRight();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            ScrollViewerRec.PageUp();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            ScrollViewerRec.PageDown();
        }
    }
}
