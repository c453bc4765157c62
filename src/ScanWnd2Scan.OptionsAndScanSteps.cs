/*
 * Event handlers for a scan window's option popups, heel-point editing and step navigation. The
 * option handlers write each choice to the scan SDK under a numeric key and mirror it into
 * FootSettingInfo. The drag handlers let the user move three heel markers per foot, keeping
 * _HeelPoint and the SDK in step. The navigation code moves m_nSelectIndex between scan steps,
 * skips the result step when analysis is off, and saves or resets the scan. A _Busy flag, set and
 * cleared around each handler body, stops most handlers from running while another is in progress.
 * Dragging only works after LoadHeelPoint has filled _HeelAnalyzeExist and _HeelPoint for a foot.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using Intersoft.Client.Framework;
using Intersoft.Client.UI.Controls;
using Intersoft.Client.UI.Layout;

namespace WelraTro
{
    /// <summary>
    /// ScanWnd2Scan.xaml 的互動邏輯
    /// </summary>
    public partial class ScanWnd2Scan : Window
    {
        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 PlasterCast 선택시 SlideBar 보여줌
        /// </summary>
        private void cbxObjectExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            // Nothing is written to the SDK before _bInit is set. _Busy drops re-entrant calls,
            // such as one raised by a control change made inside a guarded handler, until the body
            // finishes and clears it.
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            // SelectedIndex is -1 when no item is selected, and that value is passed to key 40
            // unchanged.
            int ExpType = cbxPlasterCastExp.SelectedIndex;

            int nKEY = 40;
            App.mylsrSdk.SetSetting(nKEY, ExpType);

            nKEY = 30;
            int nValue = 0;
            // The key 30 and 31 values read back here reach the sliders only briefly, because the
            // presets below overwrite both sliders. The final values therefore depend only on the
            // selected index.
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            PlasterCastLaserExpAllowSlider.Value = nValue;

            nKEY = 31;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            PlasterCastColorExpAllowSlider.Value = nValue;

            // Laser preset by index: 0 gives 3, 1 gives 18, and 2 or any other value, including
            // -1, gives 10.
            if (cbxPlasterCastExp.SelectedIndex == 0)
                PlasterCastLaserExpAllowSlider.Value = 3;
            else if (cbxPlasterCastExp.SelectedIndex == 1)
                PlasterCastLaserExpAllowSlider.Value = 18;
            else if (cbxPlasterCastExp.SelectedIndex == 2)
                PlasterCastLaserExpAllowSlider.Value = 10;
            else
                PlasterCastLaserExpAllowSlider.Value = 10;


            // Color preset by index: 0 gives 30, 1 gives 60, 2 gives 50, and anything else gives
            // 30. Index 1, for example, ends with laser 18 and color 60.
            if (cbxPlasterCastExp.SelectedIndex == 0)
                PlasterCastColorExpAllowSlider.Value = 30;
            else if (cbxPlasterCastExp.SelectedIndex == 1)
                PlasterCastColorExpAllowSlider.Value = 60;
            else if (cbxPlasterCastExp.SelectedIndex == 2)
                PlasterCastColorExpAllowSlider.Value = 50;
            else
                PlasterCastColorExpAllowSlider.Value = 30;

            _Busy = false;
        }
        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Heel Height 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect1_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Keys 18 through 27 hold the check states of OptionalSelect1 through
            // OptionalSelect10, in that order, as 1 or 0.
            nKEY = 18;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect1.CheckedState == true)
               value = 1;
            else
               value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            // Vis1 follows CheckedState, while the bit below follows IsChecked.
            Vis1.Visibility = OptionalSelect1.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            // The mask is copied before the bit changes. last_baseshoe therefore holds the value
            // from just before the latest toggle of any of the ten options.
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect1.IsChecked == true)
            {
                // OptionalSelect1 owns bit 0x01. OR sets the bit, and AND with 0xfffE clears only
                // that bit, so 0x0005 becomes 0x0004. The ushort cast is needed because the
                // bitwise result is an int.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x01);
                // The header is refreshed from Content in both branches, so it is rebuilt after
                // every toggle.
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfffE);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }
        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Counter 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect2_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 19 is paired with bit 0x02 of the mask.
            nKEY = 19;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect2.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis2.Visibility = OptionalSelect2.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect2.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x02);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xfffd is the complement of 0x02, so 0x0003 becomes 0x0001 and the other
                // options' bits are kept.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfffd);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }
        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 ToeBaseLine 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect3_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 20 is paired with bit 0x04.
            nKEY = 20;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect3.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis3.Visibility = OptionalSelect3.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect3.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x04);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xfffb clears only bit 0x04, so 0x0007 becomes 0x0003.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfffb);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 MetaAngle 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect4_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 21 is paired with bit 0x08.
            nKEY = 21;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect4.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis4.Visibility = OptionalSelect4.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect4.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x08);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xfff7 clears only bit 0x08.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfff7);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Fifth Meta 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect5_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 22 is paired with bit 0x10.
            nKEY = 22;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect5.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis5.Visibility = OptionalSelect5.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect5.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x10);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xffef clears only bit 0x10, so 0x0030 becomes 0x0020.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xffef);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 FFB 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect6_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 23 is paired with bit 0x20.
            nKEY = 23;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect6.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis6.Visibility = OptionalSelect6.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect6.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x20);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xffdf clears only bit 0x20.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xffdf);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 FH Angle 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect7_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 24 is paired with bit 0x40.
            nKEY = 24;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect7.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis7.Visibility = OptionalSelect7.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect7.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x40);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xffbf clears only bit 0x40.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xffbf);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 HFV(Heel Angle) 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect8_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 25 is paired with bit 0x80.
            nKEY = 25;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect8.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis8.Visibility = OptionalSelect8.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect8.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x80);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xff7f clears only bit 0x80.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xff7f);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Arch 체크 박스 체크 여부 (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect9_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 26 is paired with bit 0x100, the first bit above the low byte.
            nKEY = 26;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect9.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis9.Visibility = OptionalSelect9.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect9.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x100);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                // 0xfeff clears only bit 0x100, so 0x0180 becomes 0x0080.
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfeff);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 HAV(Hallux Angle) 체크 박스 체크 여부
        /// (Visible로 봐야하는데 Check 여부로 보이는 것 같음)
        /// </summary>
        private void OptionalSelect10_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int value;
            int nKEY;

            // Key 27 is paired with bit 0x200. This is the highest of the ten option bits, so bits
            // above 0x200 are never touched by these handlers.
            nKEY = 27;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect10.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis10.Visibility = OptionalSelect10.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect10.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE | 0x200);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (ushort)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfdff);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }
        /// <summary>
        /// Both high-speed buttons share this handler, and the clicked button is found from
        /// e.OriginalSource. A source other than the two buttons writes nothing to key 17.
        /// </summary>
        private void HighSpeedSelect_Click(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            // Unlike the other option handlers, this one sets _Busy without testing it first. It
            // runs even while the flag is held and leaves it false on return.
            _Busy = true;
            int nKEY = 17;
            if (e.OriginalSource == HighSpeedSelect_2)
            {
                //빠르게 - 선택
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else if (e.OriginalSource == HighSpeedSelect_1)
            {
                //정밀하게 - 선택
                App.mylsrSdk.SetSetting(nKEY, 0);
            }
            _Busy = false;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Shoe_Size 체크 박스 체크 여부 (UI 변경)
        /// </summary>
        private void NominalShoeSize_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;
            int value;
            int nKEY;

            // Key 28 receives the check state, and GP_Nomina_Shoe's visibility and
            // FootSettingInfo.GP_NOMINALSHOESIZEFLAG follow it as 1 or 0.
            nKEY = 28;
            //1 : 선택, 0 : 선택안됨
            if (NominalShoeSize.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);
            GP_Nomina_Shoe.Visibility = NominalShoeSize.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            if (NominalShoeSize.IsChecked == true)
            {
                FootSettingInfo.GP_NOMINALSHOESIZEFLAG = 1;
                GP_Nomina_Shoe.Header = GP_Nomina_Shoe.Content;
            }
            else
            {
                FootSettingInfo.GP_NOMINALSHOESIZEFLAG = 0;
                GP_Nomina_Shoe.Header = GP_Nomina_Shoe.Content;
            }

            _Busy = false;
        }
        private void GP_PICTURE_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;
            int value;
            int nKEY;

            // Key 29 and FootSettingInfo.GP_PICTURE hold the same 1 or 0, without any visibility
            // change.
            nKEY = 29;
            //1 : 선택, 0 : 선택안됨
            if (GP_Picture.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            if (GP_Picture.IsChecked == true)
            {
                FootSettingInfo.GP_PICTURE = 1;
            }
            else
            {
                FootSettingInfo.GP_PICTURE = 0;
            }

            _Busy = false;
        }
        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Foam 선택시 SlideBar 보여줌
        /// </summary>
        private void cbxFoamExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int ExpType = cbxFoamExp.SelectedIndex;

            // Key 41 stores the foam exposure type. The foam sliders use keys 32 and 33, the same
            // keys their ValueChanged handlers below write.
            int nKEY = 41;
            App.mylsrSdk.SetSetting(nKEY, ExpType);

            nKEY = 32;
            int nValue = 0;
            // These read-back values are replaced by the presets below. Each assignment that
            // changes a slider's value raises ValueChanged, so when those handlers are attached
            // the presets are also written to keys 32 and 33.
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FoamLaserExpAllowSlider.Value = nValue;

            nKEY = 33;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FoamColorExpAllowSlider.Value = nValue;

            // Foam laser presets are the same as the plaster-cast ones: 3, 18, 10, and 10 for any
            // other index.
            if (cbxFoamExp.SelectedIndex == 0)
                FoamLaserExpAllowSlider.Value = 3;
            else if (cbxFoamExp.SelectedIndex == 1)
                FoamLaserExpAllowSlider.Value = 18;
            else if (cbxFoamExp.SelectedIndex == 2)
                FoamLaserExpAllowSlider.Value = 10;
            else
                FoamLaserExpAllowSlider.Value = 10;

            // Foam color presets differ from plaster cast only at index 1, which gives 70 instead
            // of 60.
            if (cbxFoamExp.SelectedIndex == 0)
                FoamColorExpAllowSlider.Value = 30;
            else if (cbxFoamExp.SelectedIndex == 1)
                FoamColorExpAllowSlider.Value = 70;
            else if (cbxFoamExp.SelectedIndex == 2)
                FoamColorExpAllowSlider.Value = 50;
            else
                FoamColorExpAllowSlider.Value = 30;

            _Busy = false;
        }
        private void FoamLaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
            {
                return;
            }
            // The cast truncates toward zero, so a slider value of 17.8 reaches key 32 as 17.
            // FootSettingInfo.FoamLaserPO keeps the full double.
            int nValue = (int)FoamLaserExpAllowSlider.Value;
            int nKEY = 32;
            App.mylsrSdk.SetSetting(nKEY, nValue);

            // After a fractional slider value, the SDK setting and FootSettingInfo can differ by
            // less than one.
            FootSettingInfo.FoamLaserPO = FoamLaserExpAllowSlider.Value;
        }

        private void FoamColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
            {
                return;
            }
            // The same truncation applies here: 49.6 is stored under key 33 as 49, while
            // FoamColorPO keeps 49.6.
            int nValue = (int)FoamColorExpAllowSlider.Value;
            int nKEY = 33;
            App.mylsrSdk.SetSetting(nKEY, nValue);

            FootSettingInfo.FoamColorPO = FoamColorExpAllowSlider.Value;
        }

        /// <summary>
        /// 약식 탭 Setting 버튼 눌렀을 때 Popup의 pop-up window에서 Foot Shape 선택시 SlideBar 보여줌
        /// </summary>
        private void cbxFootShapeExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int ExpType = cbxFootShapeExp.SelectedIndex;

            // Key 42 stores the foot-shape exposure type, and the foot-shape sliders use keys 34
            // and 35.
            int nKEY = 42;
            App.mylsrSdk.SetSetting(nKEY, ExpType);

            nKEY = 34;
            int nValue = 0;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FootShapeLaserExpAllowSlider.Value = nValue;

            nKEY = 35;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FootShapeColorExpAllowSlider.Value = nValue;

            // Unlike the foam and plaster-cast tables, index 2 gives laser 18 here. Index 0 gives
            // 3, and any other index gives 10.
            if (cbxFootShapeExp.SelectedIndex == 0)
                FootShapeLaserExpAllowSlider.Value = 3;
            else if (cbxFootShapeExp.SelectedIndex == 1)
                FootShapeLaserExpAllowSlider.Value = 18;
            else if (cbxFootShapeExp.SelectedIndex == 2)
                FootShapeLaserExpAllowSlider.Value = 18;
            else
                FootShapeLaserExpAllowSlider.Value = 10;


            // The color presets are 30, 70 and 50 for indices 0 to 2, and 30 otherwise.
            if (cbxFootShapeExp.SelectedIndex == 0)
                FootShapeColorExpAllowSlider.Value = 30;
            else if (cbxFootShapeExp.SelectedIndex == 1)
                FootShapeColorExpAllowSlider.Value = 70;
            else if (cbxFootShapeExp.SelectedIndex == 2)
                FootShapeColorExpAllowSlider.Value = 50;
            else
                FootShapeColorExpAllowSlider.Value = 30;

            _Busy = false;
        }
        private void FootShapeLaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
            {
                return;
            }
            // The value is truncated to an int for key 34, while FootShapeLaserPO keeps the
            // double.
            int nValue = (int)FootShapeLaserExpAllowSlider.Value;
            int nKEY = 34;
            App.mylsrSdk.SetSetting(nKEY, nValue);

            FootSettingInfo.FootShapeLaserPO = FootShapeLaserExpAllowSlider.Value;
        }
        private void FootShapeColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
            {
                return;
            }
            // The value is truncated for key 35, while FootShapeColorPO keeps the double.
            int nValue = (int)FootShapeColorExpAllowSlider.Value;
            int nKEY = 35;
            App.mylsrSdk.SetSetting(nKEY, nValue);

            FootSettingInfo.FootShapeColorPO = FootShapeColorExpAllowSlider.Value;
        }
        /// <summary>
        /// This handler has no _bInit or _Busy guard, so it acts on every click.
        /// </summary>
        private void BtnHeelLaser_Click(object sender, RoutedEventArgs e)
        {
            int value = 0;
            if (BtnHeelLaser.CheckedState == true)
            {
                value = 1;
            }

            // The heel and forefoot lasers are always switched together, using the same 1 or 0.
            App.mylsrSdk.HeelLaserOnOff(value);
            App.mylsrSdk.ForeFootLaserOnOff(value);
        }
        private void GP_PositiveModel_Clicked(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
            // The positive-model option stays on only when LOCKAPP differs from EYESIGHT and
            // FVF_LICENSE is true. In either failing case the box is forced off and the enabler is
            // set to 0, whatever the user clicked.
            if (LicenseClass.Base.LOCKAPP != LicenseClass.Base.EYESIGHT)
            {
                if (LicenseClass.Base.FVF_LICENSE == true)
                {
                    if (GP_PositiveModel.IsChecked == true)
                    {
                        FootSettingInfo.GP_ScanVerifyPositiveEnabler = 1;
                    }
                    else
                    {
                        FootSettingInfo.GP_ScanVerifyPositiveEnabler = 0;
                    }
                }
                else
                {
                    GP_PositiveModel.IsChecked = false;
                    FootSettingInfo.GP_ScanVerifyPositiveEnabler = 0;
                }
            }
            else
            {
                GP_PositiveModel.IsChecked = false;
                FootSettingInfo.GP_ScanVerifyPositiveEnabler = 0;
            }

            int value = 0;
            int nKEY = 0;

            // Key 5 is written after the license check has had a chance to uncheck the box. The
            // value sent follows CheckedState.
            nKEY = 5;
            // Positive Model 1 : 선택, 0 : 선택안됨
            if (GP_PositiveModel.CheckedState == true)
                value = 1;
            else
                value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);
        }
        /// <summary>
        /// Height, Weight를 선택할 때 무게 단위를 UNIT_WEIGHT_Kg나 UNIT_WEIGHT_Lb로 변경하기 위해 사용
        /// </summary>
        private void HeightWeightUnit_Click(object sender, RoutedEventArgs e)
        {
            // The metric branch sets both unit fields to 0 and the other branch sets them to 1.
            // The unit labels come from LanguageConverter entries 98 and 96 for metric, or 86 and
            // 97 otherwise.
            if (HeightWeightUnit_Metric.CheckedState == true)
            {
                MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(98);
                MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(96);

                FootSettingInfo.GP_OPTION_UNIT_OF_WEIGHT = 0;
                FootSettingInfo.GP_OPTION_UNIT = 0;
            }
            else
            {
                MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(86);
                MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(97);

                FootSettingInfo.GP_OPTION_UNIT_OF_WEIGHT = 1;
                FootSettingInfo.GP_OPTION_UNIT = 1;
            }

            // Both foot graphs take GP_OPTION_UNIT, so the left and right graphs always share the
            // same measuring unit.
            Paint3DPointCloud.PD_LeftFootGraph.SetMeasuringUnit(FootSettingInfo.GP_OPTION_UNIT);
            Paint3DPointCloud.PD_RightFootGraph.SetMeasuringUnit(FootSettingInfo.GP_OPTION_UNIT);
        }

        /* 左の二次元画像を動かすためのイベント*/
        private void Process_MouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e, int nFootIndex)
        {
            // A foot whose heel analysis is missing, with _HeelAnalyzeExist at 0, ignores mouse
            // input. The flag is set by LoadHeelPoint.
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            // e.Source is the element under the click, and the loop below checks whether it is one
            // of the canvas children.
            IInputElement clickedElement = e.Source as IInputElement;

            if (clickedElement != null)
            {
                var canvasElement = GetCanvas(nFootIndex, 0);
                for (int i = 0; i < canvasElement.Children.Count; i++)
                {
                    bool isEqual = clickedElement.Equals(canvasElement.Children[i]);

                    // Only children 0 to 2, the three markers placed by PlacePoints, can be
                    // dragged. The connecting lines at indices 3 and 4 are skipped.
                    if (isEqual && (i <= 2))
                    {
                        targetIndex = i;
                        // targetPoint is the click offset inside the marker. Process_MouseMove
                        // subtracts it, so the marker does not jump to the cursor.
                        targetPoint = e.GetPosition(clickedElement);
                        // Capturing the mouse keeps move events arriving on this element even when
                        // the cursor leaves it. Process_MouseLeftButtonUp releases the capture.
                        clickedElement.CaptureMouse();
                        break;
                    }
                }
            }
        }
        private void Process_MouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            // Without a captured element no drag was started, so there is nothing to release.
            UIElement capturedElement = Mouse.Captured as UIElement;

            if (capturedElement == null)
                return;

            // Releasing the capture ends the drag. Later moves fail the captured check in
            // Process_MouseMove.
            Mouse.Capture(null);

            if (_isMovingCurve == true)
            {
                _isMovingCurve = false;
            }
        }
        private void LeftHeelCanvas_A_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Foot index 0 selects the left canvases and index 1 the right ones, as in GetCanvas.
            int nFootIndex = 0;
            Process_MouseLeftButtonDown(e, nFootIndex);
        }
        private void LeftHeelCanvas_A_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseLeftButtonUp(e, nFootIndex);
        }
        private void LeftHeelCanvas_A_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseMove(e, nFootIndex);
        }
        private void RightHeelCanvas_A_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseLeftButtonDown(e, nFootIndex);
        }
        private void RightHeelCanvas_A_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseLeftButtonUp(e, nFootIndex);
        }
        private void RightHeelCanvas_A_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseMove(e, nFootIndex);
        }

        private void MyTab_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            // The duo button is shown only on tab 0, and the task buttons on tabs 0 and 1.
            AllBtnEnable.DUO_BTN_VISIBLE = (MyTab.SelectedIndex == 0) ? true : false;
            AllBtnEnable.TASK_BTN_VISIBLE = (MyTab.SelectedIndex < 2) ? true : false;
        }

        private void BtnSanFoot_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
            {
                return;
            }
            _Busy = true;
            // On tab 0 the task choice starts a new scan setup. On any other tab the handler only
            // switches the SDK to the task's stored data and redraws the points.
            if (MyTab.SelectedIndex == 0)
            {
                // _ScanTaskIndex is later passed to SetScanTask by ScanFoot and GoToStep, so it
                // decides which task the next scan and analysis use.
                _ScanTaskIndex = 0;

                // Task 1 images are tied to the C2 flags, as in FreshHeelImage. Each foot of the
                // other task with no 3D result has its heel image cleared. The bool argument is
                // true for the left foot.
                if (!hScanWnd.AllBtnEnable.Has3DFileC2_PURE_L)
                    FlushHeelImage(1, true);
                
                if (!hScanWnd.AllBtnEnable.Has3DFileC2_PURE_R)
                    FlushHeelImage(1, false);

                GP_FootShape.IsEnabled = true;
                // The scan mode is set to 1 before SetScanTask(0, 0, 0). Scanning calls pass 0 as
                // the first argument, and analysis calls pass 1.
                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SCAN_MODE, 1);

                App.mylsrSdk.SetScanTask(0, 0, 0);

                // This blocks the UI thread for half a second before UpdateModeSelection reads the
                // new mode.
                System.Threading.Thread.Sleep(500);
                UpdateModeSelection();
            }
            else
            {
                // The first argument 1 is the same form GoToStep uses at the result step. The heel
                // and frontal points are then reloaded for task 0.
                App.mylsrSdk.SetScanTask(1, 0, 0);

                LoadHeelPoint();
                LoadFrontalPoint2D();
            }
            _Busy = false;
        }

        private void BtnSanElastic_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
            {
                return;
            }
            _Busy = true;
            if (MyTab.SelectedIndex == 0)
            {
                // This mirrors BtnSanFoot_Click with task index 1. Images of task 0, tied to the C
                // flags, are cleared for any foot without a 3D result.
                _ScanTaskIndex = 1;

                if (!hScanWnd.AllBtnEnable.Has3DFileC_PURE_L)
                    FlushHeelImage(0, true);

                if (!hScanWnd.AllBtnEnable.Has3DFileC_PURE_R)
                    FlushHeelImage(0, false);

                GP_FootShape.IsEnabled = true;

                App.mylsrSdk.SetSetting((int)EnSetting.IDX_SCAN_MODE, 1);

                App.mylsrSdk.SetScanTask(0, 1, 0);

                System.Threading.Thread.Sleep(500);
                UpdateModeSelection();
            }
            else
            {
                App.mylsrSdk.SetScanTask(1, 1, 0);

                LoadHeelPoint();
                LoadFrontalPoint2D();
            }
            _Busy = false;
        }

        private void BtnCompareAnnotate_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            // FreshHeelImage covers both tasks and both feet, so one call per pass clears every
            // image without a 3D result.
            for (int nFoot = 0; nFoot < 2; nFoot++)
                FreshHeelImage();

            // The result is saved with code 300 and both feet flags set to 1 before the comparison
            // window opens.
            App.mylsrSdk.SaveResult(300, 1, 1);

            // ShowDialog is modal, so _Busy stays true until the window closes and other guarded
            // handlers return early meanwhile.
            CompareAnotateWnd wnd = new CompareAnotateWnd();
            wnd.SetFather(0);
            wnd.ShowDialog();

            _Busy = false;
        }
    

        private void Process_MouseMove(System.Windows.Input.MouseEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            // Moves count only while a marker on this foot's heel canvas holds the mouse. A
            // capture on the other foot's canvas fails the Parent check.
            FrameworkElement captured = Mouse.Captured as FrameworkElement;
            Canvas canvas = GetCanvas(nFootIndex, 0);
            if (captured == null || captured.Parent != canvas)
                return;

            _isMovingCurve = true;
            Point position = e.GetPosition(canvas);
            // The new center is the cursor minus the grab offset plus half the marker size. For a
            // 10×10 marker grabbed at (3,4) with the cursor at (100,50), this gives (102,51).
            Point point = new Point(position.X - targetPoint.X + captured.Width / 2, position.Y - targetPoint.Y + captured.Height / 2);
            // _HeelPoint holds three points per foot, so foot 1 marker 2 is at index 5.
            _HeelPoint[nFootIndex * 3 + targetIndex] = point;
            PlacePoints(canvas, _HeelPoint, nFootIndex, true);
            // The SDK gets the same center on every move event, not only when the drag ends.
            App.mylsrSdk.SetHeelPoint(nFootIndex, targetIndex, point.X, point.Y);
        }

        private Canvas GetCanvas(int nFootIndex, int nType)
        {
            // nType 0 selects the heel canvases, and any other value selects the frontal ones.
            if (nType == 0)
                return nFootIndex == 0 ? LeftHeelCanvas_A : RightHeelCanvas_A;
            return nFootIndex == 0 ? LeftFrontalCanvas_A : RightFrontalCanvas_A;
        }

        private void LoadHeelPoint()
        {
            for (int nFootIndex = 0; nFootIndex < 2; nFootIndex++)
            {
                for (int i = 0; i < 3; i++)
                {
                    double x, y;
                    // Each of the three calls overwrites the foot's exist flag, so the result for
                    // point 2 decides whether the markers are shown and draggable.
                    _HeelAnalyzeExist[nFootIndex] = App.mylsrSdk.GetHeelPoint(nFootIndex, i, out x, out y);
                    _HeelPoint[nFootIndex * 3 + i] = new Point(x, y);
                }
                // Markers are placed even when analysis is missing, but they are hidden in that
                // case.
                PlacePoints(GetCanvas(nFootIndex, 0), _HeelPoint, nFootIndex, _HeelAnalyzeExist[nFootIndex] != 0);
            }
        }

        private void LoadFrontalPoint2D()
        {
            for (int nFootIndex = 0; nFootIndex < 2; nFootIndex++)
            {
                for (int i = 0; i < 3; i++)
                {
                    double x, y;
                    // As with the heel points, only the last call's return value is kept in
                    // _FrontalAnalyzeExist.
                    _FrontalAnalyzeExist[nFootIndex] = App.mylsrSdk.GetFrontalPoint(nFootIndex, i, out x, out y);
                    _FrontalPoint[nFootIndex * 3 + i] = new Point(x, y);
                }
                PlacePoints(GetCanvas(nFootIndex, 1), _FrontalPoint, nFootIndex, _FrontalAnalyzeExist[nFootIndex] != 0);
            }
        }

        /// <summary>
        /// The canvas must hold three FrameworkElement markers at children 0 to 2 and two Lines at
        /// 3 and 4. The casts rely on that order.
        /// </summary>
        private static void PlacePoints(Canvas canvas, Point[] points, int nFootIndex, bool bExist)
        {
            for (int i = 0; i < 3; i++)
            {
                FrameworkElement marker = (FrameworkElement)canvas.Children[i];
                // Canvas.SetLeft and SetTop set the top-left corner, so half the marker size is
                // subtracted to center it on the point. A 10-wide marker at x=102 gets Left 97.
                Canvas.SetLeft(marker, points[nFootIndex * 3 + i].X - marker.Width / 2);
                Canvas.SetTop(marker, points[nFootIndex * 3 + i].Y - marker.Height / 2);
                // Hidden keeps the markers in layout, unlike Collapsed, and only controls whether
                // they are drawn.
                marker.Visibility = bExist ? Visibility.Visible : Visibility.Hidden;
            }
            for (int i = 0; i < 2; i++)
            {
                System.Windows.Shapes.Line line = (System.Windows.Shapes.Line)canvas.Children[3 + i];
                line.X1 = points[nFootIndex * 3 + i].X;
                line.Y1 = points[nFootIndex * 3 + i].Y;
                line.X2 = points[nFootIndex * 3 + i + 1].X;
                line.Y2 = points[nFootIndex * 3 + i + 1].Y;
                line.Visibility = bExist ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// 두 Scan Task 중 3D 결과가 없는 발의 Heel Image를 빈 Image로 바꿈
        /// </summary>
        private void FreshHeelImage()
        {
            // The first FlushHeelImage argument is the task (0 for the C flags, 1 for the C2
            // flags), and the second picks the left foot when true.
            if (!AllBtnEnable.Has3DFileC_PURE_L)
                FlushHeelImage(0, true);
            if (!AllBtnEnable.Has3DFileC_PURE_R)
                FlushHeelImage(0, false);
            if (!AllBtnEnable.Has3DFileC2_PURE_L)
                FlushHeelImage(1, true);
            if (!AllBtnEnable.Has3DFileC2_PURE_R)
                FlushHeelImage(1, false);
        }

        private void BtnSanLeft_Click(object sender, RoutedEventArgs e)
        {
            // The arguments are left and right flags, so (1, 0) scans the left foot, (0, 1) the
            // right, and (1, 1) both.
            ScanFoot(1, 0);
        }

        private void BtnSanRight_Click(object sender, RoutedEventArgs e)
        {
            ScanFoot(0, 1);
        }

        private void BtnSanDuo_Click(object sender, RoutedEventArgs e)
        {
            ScanFoot(1, 1);
        }

        private void ScanFoot(int nLeft, int nRight)
        {
            if (_Busy)
                return;
            _Busy = true;

            // Both option popups are closed before the scan starts.
            SettingDlg.IsOpen = false;
            OptionalDlg.IsOpen = false;
            // Re-selecting the current task before ScanFoot ensures the scan goes to the task last
            // chosen with BtnSanFoot_Click or BtnSanElastic_Click.
            App.mylsrSdk.SetScanTask(0, _ScanTaskIndex, 0);
            App.mylsrSdk.ScanFoot(nLeft, nRight);
            // A new scan marks the data as unsaved until SaveScan or BtnNewScan_Click sets the
            // flag again.
            _bFileSaved = false;

            _Busy = false;
        }

        private void BtnBackLeft_Click(object sender, RoutedEventArgs e)
        {
            // The flags follow the same left and right order as ScanFoot.
            App.mylsrSdk.BackToPreview(1, 0);
        }

        private void BtnBackRight_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.BackToPreview(0, 1);
        }

        private void BtnBackDuo_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.BackToPreview(1, 1);
        }

        private void BtnForward_Click(object sender, RoutedEventArgs e)
        {
            // Moving forward needs a 3D result from the C flag, which other handlers keep up to
            // date.
            if (_Busy || !AllBtnEnable.Has3DFileC)
                return;
            _Busy = true;

            // n is the last step to visit. It is result when analysis is selected and check when
            // the Rx form is selected, with the Rx form winning if both are on. With neither
            // selected n stays 0, so Forward always saves.
            int n = 0;
            if (AnalyzeSelect.CheckedState == true)
                n = (int)Scan_Step.result;
            if (RxFormSelect.CheckedState == true)
                n = (int)Scan_Step.check;

            // Once the current step has reached the last selected step, Forward saves instead of
            // advancing.
            if (n <= m_nSelectIndex)
            {
                SaveScan();
            }
            else
            {
                m_nSelectIndex++;
                // With _nANALYZE at 0 the result step is skipped, so the index moves two places
                // from the step before it.
                if (m_nSelectIndex == (int)Scan_Step.result && _nANALYZE == 0)
                    m_nSelectIndex++;
                GoToStep();
            }
            _Busy = false;
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            // Step 0 is the lower bound, so Back does nothing there.
            if (_Busy || m_nSelectIndex == 0)
                return;
            _Busy = true;

            m_nSelectIndex--;
            // The result step is skipped in the same way when going back, landing one step further
            // down.
            if (m_nSelectIndex == (int)Scan_Step.result && _nANALYZE == 0)
                m_nSelectIndex--;
            GoToStep();

            _Busy = false;
        }

        private void GoToStep()
        {
            // Any skip past the end is clamped to m_nMaxIndex before the SDK and the tab are
            // updated.
            m_nSelectIndex = Math.Min(m_nSelectIndex, m_nMaxIndex);
            App.mylsrSdk.SetStep(m_nSelectIndex);
            // The tab index is set to the step index, so the tab order must match the Scan_Step
            // values.
            MyTab.SelectedIndex = m_nSelectIndex;

            if (m_nSelectIndex == (int)Scan_Step.result)
            {
                _bHasFootLR = AllBtnEnable.Has3DFileLR;
                // The 3D views are attached only once. UpdateLayout runs first so the host
                // controls have been laid out before their handles are passed to the SDK as views
                // 2 and 3.
                if (_bFirstInitAnalyze)
                {
                    UpdateLayout();
                    App.mylsrSdk.Set3DView(2, Control3DViewLeft_A.hwndHost);
                    App.mylsrSdk.Set3DView(3, Control3DViewRight_A.hwndHost);
                    App.mylsrSdk.RefreshPos(1, 1);
                    _bFirstInitAnalyze = false;
                }
                // Each visit to the result step reloads the current task's data and redraws both
                // point sets.
                App.mylsrSdk.SetScanTask(1, _ScanTaskIndex, 0);
                LoadHeelPoint();
                LoadFrontalPoint2D();
            }
            // The Rx form page is loaded from the application folder. _bFirstInitRxForm is cleared
            // only in RxForm_LoadCompleted, so later visits before that do navigate again.
            if (m_nSelectIndex == (int)Scan_Step.check && _bFirstInitRxForm)
                RxFormTabItem.Navigate(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Customize\RxForm\RxForm.html"));

            // UpdateAnalyzeState runs after every step change, whatever the step.
            UpdateAnalyzeState();
        }

        private void RxForm_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Clearing the flag here stops GoToStep from reloading the page. BtnNewScan_Click sets
            // it again.
            _bFirstInitRxForm = false;
            // The page's setPatient script receives the names, the optional text and both shoe
            // sizes from the first ShoeSize_Collection entry.
            RxFormTabItem.InvokeScript("setPatient", FirstName.Text, LastName.Text, Optional.Text, ShoeSize_Collection[0].ItemLeft, ShoeSize_Collection[0].ItemRight);
        }

        private void SaveScan()
        {
            App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.FIRST_NAME, 0, FirstName.Text);
            App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.LAST_NAME, 0, LastName.Text);
            App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.OPTIONAL_TEXT, 0, Optional.Text);

            // The array has 20 entries: CustomInfo0 to 14 at slots 0 to 14, gender as "M", "F" or
            // empty at 15, then dress, athletic, casual and heel height at 16 to 19. Male wins if
            // both gender boxes are checked.
            string[] customInfo = { CustomInfo0.Text, CustomInfo1.Text, CustomInfo2.Text, CustomInfo3.Text, CustomInfo4.Text, CustomInfo5.Text, CustomInfo6.Text, CustomInfo7.Text,
                CustomInfo8.Text, CustomInfo9.Text, CustomInfo10.Text, CustomInfo11.Text, CustomInfo12.Text, CustomInfo13.Text, CustomInfo14.Text,
                Male.IsChecked == true ? "M" : Female.IsChecked == true ? "F" : "", DressShoe.Text, Athletic.Text, txtCasual.Text, txtHeelHeight.Text };
            // Each entry is sent with its array position as the index, so reordering the array
            // changes which SDK slot a field lands in.
            for (int i = 0; i < customInfo.Length; i++)
                App.mylsrSdk.SetCustomInfo((int)CScanStateSink.AnalyzeData.CUSTOM_INFO, i, customInfo[i]);

            // Each foot's flag is 1 only when its 3D result exists.
            App.mylsrSdk.SaveResult(0, AllBtnEnable.Has3DFileC_L ? 1 : 0, AllBtnEnable.Has3DFileC_R ? 1 : 0);
            // After saving, the window title field shows the first and last name joined by one
            // space.
            _bFileSaved = true;
            filename.Text = FirstName.Text + " " + LastName.Text;
        }

        private void BtnNewScan_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy || _bInit == false)
                return;
            // Test_FileSave runs before _Busy is set. If it returns false the reset is abandoned
            // and nothing is cleared.
            if (!Test_FileSave())
                return;
            _Busy = true;

            App.mylsrSdk.NewScan();
            // The new empty scan has nothing to lose, so it is marked as saved.
            _bFileSaved = true;
            filename.Text = " ";
            FirstName.Text = "";
            LastName.Text = "";
            Optional.Text = "";
            Male.IsChecked = false;
            Female.IsChecked = false;
            // This list does not include CustomInfo0, which is cleared on its own just below.
            foreach (System.Windows.Controls.TextBox box in new System.Windows.Controls.TextBox[] { CustomInfo1, CustomInfo2, CustomInfo3, CustomInfo4, CustomInfo5, CustomInfo6, CustomInfo7,
                CustomInfo8, CustomInfo9, CustomInfo10, CustomInfo11, CustomInfo12, CustomInfo13, CustomInfo14, DressShoe, Athletic, txtCasual, txtHeelHeight })
                box.Text = "";
            CustomInfo0.Text = "";
            FillTables();
            // Heel images are cleared for both tasks and both feet, and then all eight 3D result
            // flags are reset.
            for (int nTask = 0; nTask < 2; nTask++)
            {
                FlushHeelImage(nTask, true);
                FlushHeelImage(nTask, false);
            }
            AllBtnEnable.Has3DFileC_L = AllBtnEnable.Has3DFileC_R = AllBtnEnable.Has3DFileC2_L = AllBtnEnable.Has3DFileC2_R = false;
            AllBtnEnable.Has3DFileC_PURE_L = AllBtnEnable.Has3DFileC_PURE_R = AllBtnEnable.Has3DFileC2_PURE_L = AllBtnEnable.Has3DFileC2_PURE_R = false;
            Main.isLoaded = Main.isanalyzed = false;
            // The Rx form will be reloaded on the next visit to the check step.
            _bFirstInitRxForm = true;

            // Returning to step 0 through GoToStep also updates the SDK step, the selected tab and
            // the analyze state.
            m_nSelectIndex = 0;
            GoToStep();

            _Busy = false;
        }
    }
}
