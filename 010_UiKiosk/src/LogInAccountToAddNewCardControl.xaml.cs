/*
 * Hosts the login step for adding a new card, with its view model resolved from the service
 * container. While the control is loaded, each KeyboardWindowMessage toggles a text block inside
 * the named NewTextBoxControl and sets the KeyBoard height. Loadded subscribes on the default
 * weak-reference messenger and UserControl_Unloaded unsubscribes.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for LogInAccountToAddNewCardControl.xaml
    /// </summary>
    public partial class LogInAccountToAddNewCardControl : UserControl
    {

        public int intEntry = 0;

        public LogInAccountToAddNewCardControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<LogInAccountToAddNewCardViewModel>();
        }

        /// <summary>
        /// The registration lives on the shared default messenger, and registering the same
        /// recipient twice for one message type throws, so it must be removed on unload before the
        /// control loads again.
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
            // When the name does not match a NewTextBoxControl, a fresh instance carrying that
            // name stands in. It is never attached to this control, so its text block changes are
            // invisible and only the keyboard height takes effect.
            NewTextBoxControl textBox = FindName(m.TextBoxName) as NewTextBoxControl ?? new NewTextBoxControl() { Name = m.TextBoxName };
            System.Windows.Controls.Grid? grid = textBox.Content as System.Windows.Controls.Grid;
            if (grid != null)
            {
                // Only the first child of the content grid is used as the text block.
                txt = grid.Children[0] as System.Windows.Controls.TextBlock;
            }


            // Heights are star shares: 1.5 makes room for the keyboard relative to the other
            // star-sized parts, and 0 removes it.
            if (m.isKeyboardOpen == true)
            {
                txt.Visibility= System.Windows.Visibility.Visible;
                KeyBoard.Height = new GridLength(1.5, GridUnitType.Star);
            }
            else
            {
                txt.Visibility = System.Windows.Visibility.Hidden;
                KeyBoard.Height = new GridLength(0, GridUnitType.Star);
            }
        }
        /// <summary>
        /// Without this, the messenger keeps the registration until the control is collected, and a
        /// second Loaded would throw for a duplicate recipient.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            IMessengerExtensions.Unregister<KeyboardWindowMessage>(WeakReferenceMessenger.Default, this);

        }
    }
}
