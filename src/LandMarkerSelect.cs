/*
 * A bindable item with a fixed name and an image that switches between two shared bitmaps, plain
 * and selected. It raises PropertyChanged when the image changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace WelraTro
{
    public class LandMarkerSelect : INotifyPropertyChanged
    {
        /// <summary>
        /// Built once from application resources and shared by every instance.
        /// </summary>
        static readonly BitmapImage[] LandMarkerImages =
        {
            new BitmapImage(new Uri("pack://application:,,,/WelraTro;component/image/landmarker.png")),
            new BitmapImage(new Uri("pack://application:,,,/WelraTro;component/image/landmarker_select.png"))
        };

        BitmapImage _landMarkerImage = LandMarkerImages[0];

        public LandMarkerSelect(string name)
        {
            LandMarkerName = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string LandMarkerName { get; private set; }

        public BitmapImage LandMarkerImage
        {
            get { return _landMarkerImage; }
            set
            {
                // Compares references, so choosing the state that is already shown raises no
                // event, because both states reuse the same shared instances.
                if (_landMarkerImage == value)
                    return;
                _landMarkerImage = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LandMarkerImage"));
            }
        }

        public void SetLandMarkerImageByState(int nState)
        {
            // Zero selects the first image; any other value, negative ones included, selects the
            // second.
            LandMarkerImage = LandMarkerImages[nState == 0 ? 0 : 1];
        }
    }
}
