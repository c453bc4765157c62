/*
 * A bindable row holding a name, plus text, a brush and two visibility flags for each of the left
 * and right sides. Every property setter goes through Set, which raises PropertyChanged with the
 * property's name, but only when the new value differs from the old one.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace WelraTro
{
    public class CAnalyzeData : INotifyPropertyChanged
    {
        string _itemName;
        string _itemLeft = "";
        string _itemRight = "";
        /// <summary>
        /// Text starts empty, brushes start black and the See flags start true, while the two
        /// SeeVisibility flags start false.
        /// </summary>
        SolidColorBrush _itemColorLeft = Brushes.Black;
        SolidColorBrush _itemColorRight = Brushes.Black;
        bool _itemLeftSee = true;
        bool _itemRightSee = true;
        bool _itemLeftSeeVisibility;
        bool _itemRightSeeVisibility;

        public CAnalyzeData(string name)
        {
            _itemName = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compares with object.Equals, so assigning an equal string, or the same brush instance,
        /// raises no event.
        /// </summary>
        void Set<T>(ref T field, T value, string name)
        {
            if (Equals(field, value))
                return;
            field = value;
            // Raised after the field is stored, so handlers that read the property get the new
            // value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public string ItemName { get { return _itemName; } set { Set(ref _itemName, value, "ItemName"); } }
        public string ItemLeft { get { return _itemLeft; } set { Set(ref _itemLeft, value, "ItemLeft"); } }
        public string ItemRight { get { return _itemRight; } set { Set(ref _itemRight, value, "ItemRight"); } }
        public SolidColorBrush ItemColorLeft { get { return _itemColorLeft; } set { Set(ref _itemColorLeft, value, "ItemColorLeft"); } }
        public SolidColorBrush ItemColorRight { get { return _itemColorRight; } set { Set(ref _itemColorRight, value, "ItemColorRight"); } }
        public bool ItemLeftSee { get { return _itemLeftSee; } set { Set(ref _itemLeftSee, value, "ItemLeftSee"); } }
        public bool ItemRightSee { get { return _itemRightSee; } set { Set(ref _itemRightSee, value, "ItemRightSee"); } }
        public bool ItemLeftSeeVisibility { get { return _itemLeftSeeVisibility; } set { Set(ref _itemLeftSeeVisibility, value, "ItemLeftSeeVisibility"); } }
        public bool ItemRightSeeVisibility { get { return _itemRightSeeVisibility; } set { Set(ref _itemRightSeeVisibility, value, "ItemRightSeeVisibility"); } }
    }
}
