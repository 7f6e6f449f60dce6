/*
 * Hosts the PIN entry screen for converting a card. It has a circular or rectangular frame, chosen
 * by the same CIRCLE_PROCESSING resource flag, and an on-screen keyboard area. While the control
 * is loaded it listens for KeyboardWindowMessage on the default weak-reference messenger. Each
 * message shows or hides a text block inside the named text box and grows or collapses the
 * KeyBoard height, and unloading removes the listener.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    public partial class ConvertCardToVeCashCardPinControl : UserControl
    {
        /// <summary>
        /// Evaluated at construction; it is true only when the CIRCLE_PROCESSING resource reads
        /// exactly "True".
        /// </summary>
        bool gridStyle = System.Windows.Application.Current.Resources["CIRCLE_PROCESSING"]?.ToString() == "True";
        public ConvertCardToVeCashCardPinControl()
        {
            InitializeComponent();
            DataContext = App.Current.Services.GetService<ConvertCardToVeCashCardPinViewModel>();

        }

        /// <summary>
        /// Uses the laid-out canvas size: the circular border becomes a square of the smaller side,
        /// centered vertically when the canvas is taller than it is wide.
        /// </summary>
        private void Loadded(object sender, RoutedEventArgs e)
        {
            if (gridStyle)
            {
                this.CanvasOut.Visibility = Visibility.Visible;
                this.RectangeleGrid.Visibility = Visibility.Hidden;
                double h = this.CanvasOut.ActualHeight;
                double w = this.CanvasOut.ActualWidth;
           
                if (h > w)
                {
                    this.CircularBorder.Width = w;
                    this.CircularBorder.Height = w;
                    this.CanvasOut.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                }
                else
                {
                    this.CircularBorder.Width = h;
                    this.CircularBorder.Height = h;
                }
            }
            else
            {
                this.CanvasOut.Visibility = Visibility.Hidden;
                this.RectangeleGrid.Visibility = Visibility.Visible;
            }
            // Registers this control as a recipient, and the lambda hands each message to
            // KeyboardMessage. The messenger throws if the same recipient registers twice for one
            // message type, so this depends on the Unregister in UserControl_Unloaded running
            // before the next Loaded.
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
            // If the name does not resolve to a NewTextBoxControl, a new instance with that name
            // is made so the lookup always yields an object. That instance is never added to the
            // control, so changes made through it are not shown.
            NewTextBoxControl textBox = FindName(m.TextBoxName) as NewTextBoxControl ?? new NewTextBoxControl() { Name = m.TextBoxName };
            System.Windows.Controls.Grid? grid = textBox.Content as System.Windows.Controls.Grid;
            if (grid != null)
            {
                // The text block is taken as the first child of the text box's content grid; when
                // there is no grid, txt stays the unattached TextBlock created above.
                txt = grid.Children[0] as System.Windows.Controls.TextBlock;
            }

            // Open gives KeyBoard a 1.5 star share of the space and shows the text block; closed
            // sets 0 stars, so it takes no height, and hides the text block.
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
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
                        // Drops the registration made in Loadded, so a later load can register
                        // again.
                        IMessengerExtensions.Unregister<KeyboardWindowMessage>(WeakReferenceMessenger.Default, this);

        }

    }
}
