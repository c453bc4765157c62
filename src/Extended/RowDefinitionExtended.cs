/*
 * Gives grid rows the same behaviour as the column version: Visible false coerces Height to zero,
 * and setting Visible back to true restores the stored height. The default height is one star.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelraTro.Extended
{
    public class RowDefinitionExtended : RowDefinition
    {
        /// <summary>
        /// Coercion runs only when Height itself changes, so this change callback forces Height to
        /// be re-evaluated whenever Visible flips.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(RowDefinitionExtended),
            new PropertyMetadata(true, (d, e) => d.CoerceValue(HeightProperty)));

        static RowDefinitionExtended()
        {
            HeightProperty.OverrideMetadata(typeof(RowDefinitionExtended),
                new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), null, (d, v) => ((RowDefinitionExtended)d).Visible ? v : new GridLength(0)));
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }
    }
}
