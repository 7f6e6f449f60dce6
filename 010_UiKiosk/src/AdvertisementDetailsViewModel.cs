/*
 * Shows the tapped advertisement's picture by decoding its DataFile bytes into a new bitmap each
 * time PromoImage is read. Close sends CloseDialog on the default messenger.
 */
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DataModel;

namespace Ui.Kiosk
{
    /// <summary>
    /// Details of the advertisement tapped on the home screen.
    /// </summary>
    public class AdvertisementDetailsViewModel : ObservableObject
    {
        private Advertisement promo;
        public Advertisement Promo
        {
            get => promo;
            // PromoImage has no setter and is computed from Promo, so its change notice is raised
            // here as well.
            set { SetProperty(ref promo, value); OnPropertyChanged(nameof(PromoImage)); }
        }

        public ImageSource PromoImage
        {
            get
            {
                if (Promo?.DataFile?.Data == null)
                {
                    return null;
                }
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(Promo.DataFile.Data);
                // With OnLoad, the whole stream is decoded during EndInit, so the bitmap no longer
                // reads from the memory stream afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                return image;
            }
        }

        public ICommand CloseCommand { get; } = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new DialogWindowMessage { Notification = "CloseDialog" }));
    }
}
