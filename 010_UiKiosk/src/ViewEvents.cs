/*
 * Reference-counts views per view model. Each element gets its Loaded and Unloaded handlers
 * attached once. On load it records its DataContext in the private Shown property and raises a
 * per-view-model counter held in a ConditionalWeakTable. The load command runs only when the count
 * goes from 0 to 1, and the unload command only when it drops back to 0. Unloaded uses the
 * recorded view model, not the current DataContext. The weak table lets view models that are no
 * longer referenced be collected along with their counters.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Ui.Kiosk
{
    /// <summary>
    /// Runs a view model's ViewLoadedCommand/ViewUnloadedCommand on the view's Loaded/Unloaded:
    /// local:ViewEvents.Loaded="{Binding ViewLoadedCommand}". The view models are singletons and
    /// register messenger recipients on load, so one shown by two views at once loads once and
    /// unloads when the last of them goes.
    /// </summary>
    public static class ViewEvents
    {
        public static readonly DependencyProperty LoadedProperty = DependencyProperty.RegisterAttached(
            "Loaded", typeof(ICommand), typeof(ViewEvents), new PropertyMetadata(null, Attach));

        public static readonly DependencyProperty UnloadedProperty = DependencyProperty.RegisterAttached(
            "Unloaded", typeof(ICommand), typeof(ViewEvents), new PropertyMetadata(null, Attach));

        /// <summary>
        /// The view model an element was counted under. Null means not counted, which blocks a
        /// second count on load and an unmatched decrement on unload.
        /// </summary>
        private static readonly DependencyProperty ShownProperty = DependencyProperty.RegisterAttached(
            "Shown", typeof(object), typeof(ViewEvents));

        /// <summary>
        /// Marks elements whose events are already hooked, so setting both Loaded and Unloaded
        /// subscribes only once.
        /// </summary>
        private static readonly DependencyProperty AttachedProperty = DependencyProperty.RegisterAttached(
            "Attached", typeof(bool), typeof(ViewEvents));

        /// <summary>
        /// Counts currently loaded views per view model, keyed by reference identity.
        /// </summary>
        private static readonly ConditionalWeakTable<object, StrongBox<int>> views = new ConditionalWeakTable<object, StrongBox<int>>();

        public static ICommand GetLoaded(DependencyObject d) => (ICommand)d.GetValue(LoadedProperty);
        public static void SetLoaded(DependencyObject d, ICommand value) => d.SetValue(LoadedProperty, value);
        public static ICommand GetUnloaded(DependencyObject d) => (ICommand)d.GetValue(UnloadedProperty);
        public static void SetUnloaded(DependencyObject d, ICommand value) => d.SetValue(UnloadedProperty, value);

        /// <summary>
        /// Runs whenever either attached property changes value, including when a binding later
        /// updates it.
        /// </summary>
        private static void Attach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element && !(bool)element.GetValue(AttachedProperty))
            {
                element.SetValue(AttachedProperty, true);
                element.Loaded += Element_Loaded;
                element.Unloaded += Element_Unloaded;
                // The binding often resolves after Loaded (DataContext set late).
                if (element.IsLoaded)
                {
                    Element_Loaded(element, null);
                }
            }
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            object viewModel = element.DataContext;
            ICommand command = GetLoaded(element);
            // Returns without counting while DataContext or the command is missing, or when this
            // element is already counted.
            if (viewModel == null || command == null || element.GetValue(ShownProperty) != null)
            {
                return;
            }
            element.SetValue(ShownProperty, viewModel);
            // The post-increment compares the old count. The first view sees 0 and runs the
            // command (count becomes 1). A second view sees 1 and only counts (count becomes 2).
            if (views.GetOrCreateValue(viewModel).Value++ == 0 && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private static void Element_Unloaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            // Uses the view model stored at load, so a DataContext change while loaded still
            // decrements the right counter.
            object viewModel = element.GetValue(ShownProperty);
            if (viewModel == null)
            {
                return;
            }
            element.ClearValue(ShownProperty);
            ICommand command = GetUnloaded(element);
            // Decrements even when no unload command is bound. With two views, the first unload
            // leaves 1 and the second reaches 0 and runs the command.
            if (--views.GetOrCreateValue(viewModel).Value == 0 && command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
