/*
 * Holds five bindable temperature-monitor settings (areas, id, maximum, offset and shutdown) for
 * display. Each setter stores the value and raises PropertyChanged only when the new value differs
 * from the stored one, so assigning an equal value causes no UI refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using NLog;
using Service.Configuration;
using Service.Configuration.Enums;
using Service.Device;
using Service.TemperatureMonitor;

namespace Ui.Kiosk
{
    public class TemperatureMonitorViewModel : ObservableObject
    {
        private string areas;
        public string Areas
        {
            get
            {
                return areas;
            }
            set
            {
                // String == compares contents, so assigning an equal string from another instance
                // changes nothing and raises no notification.
                if (value != areas)
                {
                    areas = value;
                    OnPropertyChanged("Areas");
                }
            }
        }

        private string id;
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                if (value != id)
                {
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        private decimal max;
        public decimal Max
        {
            get
            {
                return max;
            }
            set
            {
                // Decimal equality ignores scale: with 1.0M stored, setting 1.00M counts as equal,
                // so the stored value keeps scale 1 and no notification fires.
                if (value != max)
                {
                    max = value;
                    OnPropertyChanged("Max");
                }
            }
        }

        private int offset;
        public int Offset
        {
            get
            {
                return offset;
            }
            set
            {
                if (value != offset)
                {
                    offset = value;
                    OnPropertyChanged("Offset");
                }
            }
        }

        private int shutdown;
        public int Shutdown
        {
            get
            {
                return shutdown;
            }
            set
            {
                if (value != shutdown)
                {
                    shutdown = value;
                    OnPropertyChanged("Shutdown");
                }
            }
        }
    }
}
