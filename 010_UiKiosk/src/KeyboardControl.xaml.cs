using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Ui.Kiosk
{
    /// <summary>
    /// The on-screen keyboard of a form. Its view model opens on the field the form's view model
    /// names on load (KeyboardWindowMessageForOpeningKeyboard); a form whose view model names none
    /// gives it here (Field, Scope).
    /// </summary>
    public partial class KeyboardControl : UserControl
    {
        public string Field { get; set; }
        public string Scope { get; set; } = "Default";

        public KeyboardControl()
        {
            InitializeComponent();
            var keyboard = App.Current.Services.GetService<KeyboardViewModel>();
            // Attached before the DataContext (and so before ViewEvents' handler): it runs first,
            // ahead of the view model's ViewLoadedCommand, which opens on this message.
            Loaded += (s, e) =>
            {
                if (Field != null || keyboard.KeyboardWindowMessageForOpeningKeyboard == null)
                {
                    keyboard.KeyboardWindowMessageForOpeningKeyboard = new KeyboardWindowMessage { TextBoxName = Field, InputScope = Scope };
                    keyboard.UserEntry = string.Empty;
                }
            };
            DataContext = keyboard;
        }
    }
}
