/*
 * Holds bindable values for one temperature monitor: its areas, an id, a decimal maximum, and
 * integer offset and shutdown values, with no behaviour beyond change notification.
 */
using Service.Language;

namespace Ui.Kiosk
{
    public class TemperatureMonitorViewModel:CommunityToolkit.Mvvm.ComponentModel.ObservableObject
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
                // Each setter in this class compares against the current value and raises
                // PropertyChanged only on a real change. Strings compare by content, so assigning
                // an equal string does not notify.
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

        
        /// <summary>
        /// Leaves the strings null and the numbers zero until they are assigned.
        /// </summary>
        public TemperatureMonitorViewModel()
            {
        }
            
        
    }
    
}
