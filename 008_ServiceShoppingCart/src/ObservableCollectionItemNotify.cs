/*
 * Extends ObservableCollection so that a property change on any contained item is raised as a
 * collection Reset, letting collection listeners react to item edits as well as to adds and
 * removes. The collection subscribes to its own CollectionChanged to attach the item handler to
 * incoming items and detach it from outgoing ones.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
namespace Service.ShoppingCart
{
    public class ObservableCollectionItemNotify<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public ObservableCollectionItemNotify()
        {
            CollectionChanged += items_CollectionChanged;
        }

        public ObservableCollectionItemNotify(IEnumerable<T> collection)
            : base(collection)
        {
            CollectionChanged += items_CollectionChanged;
            // The base constructor copies the items without raising CollectionChanged, so the
            // handlers are attached here directly.
            foreach (var item in collection)
            {
                item.PropertyChanged += item_PropertyChanged;
            }
        }

        private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e != null)
            {
                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        ((INotifyPropertyChanged)item).PropertyChanged -= item_PropertyChanged;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (T item in e.NewItems)
                    {
                        ((INotifyPropertyChanged)item).PropertyChanged += item_PropertyChanged;
                    }
                }
            }
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reset carries no OldItems or NewItems, so items_CollectionChanged, which also
            // receives this event, leaves subscriptions unchanged.
            NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(args);
        }
    }
}
