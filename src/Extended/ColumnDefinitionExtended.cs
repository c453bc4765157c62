/*
 * Adds a Visible flag to a grid column. Changing the flag re-coerces Width, and the coercion
 * returns zero while Visible is false and the stored width otherwise, so that width comes back
 * when the column is shown again. Visibility maps onto the same flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelraTro.Extended
{
    public class ColumnDefinitionExtended : ColumnDefinition
    {
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnDefinitionExtended),
            new PropertyMetadata(true, (d, e) => d.CoerceValue(WidthProperty)));

        static ColumnDefinitionExtended()
        {
            // Also sets one star as the default width for this type.
            WidthProperty.OverrideMetadata(typeof(ColumnDefinitionExtended),
                new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), null, (d, v) => ((ColumnDefinitionExtended)d).Visible ? v : new GridLength(0)));
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public Visibility Visibility
        {
            get { return Visible ? Visibility.Visible : Visibility.Collapsed; }
            // Hidden and Collapsed both set Visible to false.
            set { Visible = value == Visibility.Visible; }
        }
    }
}
