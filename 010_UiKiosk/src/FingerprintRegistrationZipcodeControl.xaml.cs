/*
 * Code-behind for the zip code step of fingerprint registration, bound to
 * FingerprintRegistrationViewModel. Its load handler registers for KeyboardWindowMessage on the
 * default weak-reference messenger, and its unload handler removes that registration. Each
 * message's isKeyboardOpen flag shows or hides the keyboard row together with the first TextBlock
 * inside the ZipCode content.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    /// <summary>
    /// Interaction logic for FingerprintRegistrationZipcodeControl.xaml
    /// </summary>
    public partial class FingerprintRegistrationZipcodeControl : UserControl
    {
        private bool gridStyle = App.Current.Resources["CIRCLE_PROCESSING"]?.ToString() == "True";

        public FingerprintRegistrationZipcodeControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<FingerprintRegistrationViewModel>();
        }

        private void Loadded(object sender, RoutedEventArgs e)
        {
            WeakReferenceMessenger.Default.Register<KeyboardWindowMessage>(this, (r, m) =>
            {
                KeyboardMessage(m);
            });
        }

        private void KeyboardMessage(KeyboardWindowMessage m)
        {
            OpenKeyboard(m.isKeyboardOpen);
        }

        private void OpenKeyboard(bool isKeyboardOpen)
        {
            TextBlock tb = new TextBlock();
            // When ZipCode's content is a Grid, its first child is used as the TextBlock to
            // toggle. Otherwise the new, detached TextBlock is kept, so toggling it changes
            // nothing on screen.
            if (ZipCode.Content is Grid g)
            {
                tb = g.Children[0] as TextBlock;
            }
            if (isKeyboardOpen)
            {
                tb.Visibility = Visibility.Visible;
                // An open keyboard row takes 1.5 star shares of the grid height; a closed one
                // takes zero, which removes it from the layout.
                KeyBoard.Height = new GridLength(1.5, GridUnitType.Star);
            }
            else
            {
                tb.Visibility = Visibility.Collapsed;
                KeyBoard.Height = new GridLength(0, GridUnitType.Star);
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            WeakReferenceMessenger.Default.Unregister<KeyboardWindowMessage>(this);
        }
    }
}
