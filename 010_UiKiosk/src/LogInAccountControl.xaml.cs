/*
 * Hosts the account login screen, whose view model comes from the service container. For each
 * KeyboardWindowMessage received while the control is loaded, it resizes an on-screen keyboard
 * area and shows or hides a text block in the named text box. Subscription happens in Loadded and
 * is removed in UserControl_Unloaded.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for LogInAccountControl.xaml
    /// </summary>
    public partial class LogInAccountControl : UserControl
    {

        public int intEntry = 0;
        public LogInAccountControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<LogInAccountViewModel>();
        }

      

        private void Loadded(object sender, RoutedEventArgs e)
        {
            // The lambda ignores its recipient argument and forwards the message to
            // KeyboardMessage, which only calls OpenKeyboard.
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
            // A name that is not a NewTextBoxControl leaves textBox null. The null-conditional
            // then gives a null grid and txt stays the detached TextBlock, so only the keyboard
            // height changes.
            NewTextBoxControl? textBox = FindName(m.TextBoxName) as NewTextBoxControl;
            System.Windows.Controls.Grid? grid = textBox?.Content as System.Windows.Controls.Grid;
            if (grid != null)
            {
                txt = grid.Children[0] as System.Windows.Controls.TextBlock;
            }

            // Open gives KeyBoard a 1.5 star share and shows the text block; closed sets 0 stars,
            // collapsing it, and hides the text block.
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
        /// Pairs with the registration in Loadded, so a later load can register again without the
        /// messenger throwing for a duplicate recipient.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            IMessengerExtensions.Unregister<KeyboardWindowMessage>(WeakReferenceMessenger.Default, this);

        }
    }
}
