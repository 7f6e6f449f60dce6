/*
 * Copies a WPF application resource, given by a relative URI, into a byte array sized to its
 * stream's Length, returning null when there is no stream.
 */
using System;
using System.Windows;
using System.Windows.Resources;

namespace Ui.Kiosk
{
    public static class ResourceExtension
    {
        public static byte[] ExtractResource(string filename)
        {
            byte[] result = null;
            StreamResourceInfo info = Application.GetResourceStream(new Uri(filename, UriKind.Relative));
            if (info.Stream != null)
            {
                result = new byte[info.Stream.Length];
                info.Stream.Read(result, 0, result.Length);
            }

            return result;
        }
    }
}
