using System.Reflection;

namespace Ui.Kiosk
{
    /// <summary>
    /// Copies the on-screen keyboard's entry into the form property the message names, as the
    /// forms' own keyboard handlers do.
    /// </summary>
    public static class KeyboardEntry
    {
        public static void Apply(object viewModel, KeyboardWindowMessage m)
        {
            if (m.isKeyboardOpen && !string.IsNullOrEmpty(m.TextBoxName))
            {
                var property = viewModel.GetType().GetProperty(m.TextBoxName, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.PropertyType == typeof(string) && property.CanWrite)
                {
                    property.SetValue(viewModel, m.AllUserEntry);
                }
            }
        }
    }
}
