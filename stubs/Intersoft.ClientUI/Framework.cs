// Stand-in for Intersoft ClientUI (commercial, not available here): the framework's routed event and selection types.
using System.Windows;

namespace Intersoft.Client.Framework
{
    public delegate void ISRoutedEventHandler(object sender, ISRoutedEventArgs e);

    public class ISRoutedEventArgs : RoutedEventArgs
    {
        public ISRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : System.Windows.Controls.SelectionChangedEventArgs
    {
        public SelectionChangedEventArgs(System.Windows.Controls.SelectionChangedEventArgs e) : base(e.RoutedEvent, e.RemovedItems, e.AddedItems) { }
    }

    public interface ISSelectionControl
    {
        event SelectionChangedEventHandler SelectionChanged;
    }
}
