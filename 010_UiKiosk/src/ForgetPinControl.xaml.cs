/*
 * Hosts the ForgetPinViewModel screen and toggles an on-screen keyboard area in response to
 * KeyboardWindowMessage. The view model comes from the service container at construction. The
 * Loadded handler subscribes on the default weak-reference messenger and UserControl_Unloaded
 * drops that subscription, so messages reach the control only while it is loaded.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;

namespace Ui.Kiosk
{
    public partial class ForgetPinControl : UserControl
    {
    

        public ForgetPinControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ForgetPinViewModel>();
        }

       

        /// <summary>
        /// The messenger throws when one recipient registers twice for the same message type, so
        /// each Loaded must be matched by an Unloaded before the next one.
        /// </summary>
        private void Loadded(object sender, RoutedEventArgs e)
        {
            IMessengerExtensions.Register<KeyboardWindowMessage>(WeakReferenceMessenger.Default, this, (r, m) =>
            {
                KeyboardMessage(m);
            });

        }

        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            OpenKeyboard(m);
        }

        private void OpenKeyboard(KeyboardWindowMessage m)
        {
            System.Windows.Controls.TextBlock txt = new System.Windows.Controls.TextBlock();
            // A name that does not resolve to a NewTextBoxControl yields a new, unattached
            // instance, so the visibility change below then reaches nothing on screen.
            NewTextBoxControl textBox = FindName(m.TextBoxName) as NewTextBoxControl ?? new NewTextBoxControl() { Name = m.TextBoxName };
            System.Windows.Controls.Grid? grid = textBox.Content as System.Windows.Controls.Grid;
            if (grid != null)
            {
                txt = grid.Children[0] as System.Windows.Controls.TextBlock;
            }

            // When opened, KeyBoard gets a 1.5 star height; when closed, 0 stars. The text block's
            // visibility follows the same flag.
            if (m.isKeyboardOpen == true)
            {
                txt.Visibility = System.Windows.Visibility.Visible;
                KeyBoard.Height = new GridLength(1.5, GridUnitType.Star);
            }
            else
            {
                txt.Visibility = System.Windows.Visibility.Hidden;
                KeyBoard.Height = new GridLength(0, GridUnitType.Star);
            }
        }
        /// <summary>
        /// Unsubscribes so the weak-reference messenger stops delivering keyboard messages once the
        /// control leaves the tree.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            IMessengerExtensions.Unregister<KeyboardWindowMessage>(WeakReferenceMessenger.Default, this);
        }
    }
}
