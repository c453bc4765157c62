// Stand-in for Intersoft ClientUI (commercial, not available here): the tab control and its items.
using System.Windows.Controls;
using Intersoft.Client.Framework;

namespace Intersoft.Client.UI.Navigation
{
    public class UXTabControl : TabControl, ISSelectionControl
    {
        public new event Framework.SelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new Framework.SelectionChangedEventArgs(e));
        }
    }

    public class UXTabItem : TabItem { }
}
