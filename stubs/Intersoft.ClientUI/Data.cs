// Stand-in for Intersoft ClientUI (commercial, not available here): the grid view, its columns and the data combo box.
using System.Windows.Controls;
using Intersoft.Client.Framework;

namespace Intersoft.Client.UI.Data
{
    public delegate void UXGridViewSelectionChangedEventHandler(object sender, UXGridViewSelectionChangedEventArgs e);

    public class UXGridViewSelectionChangedEventArgs : System.Windows.Controls.SelectionChangedEventArgs
    {
        public UXGridViewSelectionChangedEventArgs(System.Windows.Controls.SelectionChangedEventArgs e) : base(e.RoutedEvent, e.RemovedItems, e.AddedItems) { }
    }

    public class UXGridView : DataGrid
    {
        public new event UXGridViewSelectionChangedEventHandler SelectionChanged;

        static UXGridView()
        {
            CanUserAddRowsProperty.OverrideMetadata(typeof(UXGridView), new System.Windows.FrameworkPropertyMetadata(false));
        }

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new UXGridViewSelectionChangedEventArgs(e));
        }
    }

    public class UXGridViewTextColumn : DataGridTextColumn { }

    public class UXGridViewCheckBoxColumn : DataGridCheckBoxColumn { }

    public class UXGridViewTemplateColumn : DataGridTemplateColumn { }

    public class UXDataComboBox : ComboBox, ISSelectionControl
    {
        public new event Framework.SelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new Framework.SelectionChangedEventArgs(e));
        }
    }
}
