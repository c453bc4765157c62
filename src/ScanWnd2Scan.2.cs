using System;
using System.Text;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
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
            if (!_bInit)
            {
                return;
            }
            if (_Busy)
            {
                return;
            }
            _Busy = true;

            int ExpType = cbxPlasterCastExp.SelectedIndex;

            int nKEY = 40;
            App.mylsrSdk.SetSetting(nKEY, ExpType);

            nKEY = 30;
            int nValue = 0;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            PlasterCastLaserExpAllowSlider.Value = nValue;

            nKEY = 31;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            PlasterCastColorExpAllowSlider.Value = nValue;

            if (cbxPlasterCastExp.SelectedIndex == 0)
                PlasterCastLaserExpAllowSlider.Value = 3;
            else if (cbxPlasterCastExp.SelectedIndex == 1)
                PlasterCastLaserExpAllowSlider.Value = 18;
            else if (cbxPlasterCastExp.SelectedIndex == 2)
                PlasterCastLaserExpAllowSlider.Value = 10;
            else
                PlasterCastLaserExpAllowSlider.Value = 10;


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

            nKEY = 18;
            //1 : 선택, 0 : 선택안됨
            if (OptionalSelect1.CheckedState == true)
               value = 1;
            else
               value = 0;
            App.mylsrSdk.SetSetting(nKEY, value);

            Vis1.Visibility = OptionalSelect1.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;
            last_baseshoe = FootSettingInfo.GP_OPTION_BASESHOE;

            if (OptionalSelect1.IsChecked == true)
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x01);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfE);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x02);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfd);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x04);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xfb);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x08);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xf7);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x10);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xef);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x20);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xdf);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x40);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xbf);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x80);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0x7f);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x100);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0xef);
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
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE | 0x200);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }
            else
            {
                FootSettingInfo.GP_OPTION_BASESHOE = (byte)(FootSettingInfo.GP_OPTION_BASESHOE & 0x0fd);
                GP_OptionalSetlect.Header = GP_OptionalSetlect.Content;
            }

            _Busy = false;
        }
        private void HighSpeedSelect_Click(object sender, ISRoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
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

            int nKEY = 41;
            App.mylsrSdk.SetSetting(nKEY, ExpType);

            nKEY = 32;
            int nValue = 0;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FoamLaserExpAllowSlider.Value = nValue;

            nKEY = 33;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FoamColorExpAllowSlider.Value = nValue;

            if (cbxFoamExp.SelectedIndex == 0)
                FoamLaserExpAllowSlider.Value = 3;
            else if (cbxFoamExp.SelectedIndex == 1)
                FoamLaserExpAllowSlider.Value = 18;
            else if (cbxFoamExp.SelectedIndex == 2)
                FoamLaserExpAllowSlider.Value = 10;
            else
                FoamLaserExpAllowSlider.Value = 10;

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
            int nValue = (int)FoamLaserExpAllowSlider.Value;
            int nKEY = 32;
            App.mylsrSdk.SetSetting(nKEY, nValue);

            FootSettingInfo.FoamLaserPO = FoamLaserExpAllowSlider.Value;
        }

        private void FoamColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
            {
                return;
            }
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

            int nKEY = 42;
            App.mylsrSdk.SetSetting(nKEY, ExpType);

            nKEY = 34;
            int nValue = 0;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FootShapeLaserExpAllowSlider.Value = nValue;

            nKEY = 35;
            App.mylsrSdk.GetSetting(0, nKEY, out nValue);
            FootShapeColorExpAllowSlider.Value = nValue;

            if (cbxFootShapeExp.SelectedIndex == 0)
                FootShapeLaserExpAllowSlider.Value = 3;
            else if (cbxFootShapeExp.SelectedIndex == 1)
                FootShapeLaserExpAllowSlider.Value = 18;
            else if (cbxFootShapeExp.SelectedIndex == 2)
                FootShapeLaserExpAllowSlider.Value = 18;
            else
                FootShapeLaserExpAllowSlider.Value = 10;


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
            int nValue = (int)FootShapeColorExpAllowSlider.Value;
            int nKEY = 35;
            App.mylsrSdk.SetSetting(nKEY, nValue);

            FootSettingInfo.FootShapeColorPO = FootShapeColorExpAllowSlider.Value;
        }
        private void BtnHeelLaser_Click(object sender, RoutedEventArgs e)
        {
            int value = 0;
            if (BtnHeelLaser.CheckedState == true)
            {
                value = 1;
            }

            App.mylsrSdk.HeelLaserOnOff(value);
            App.mylsrSdk.ForeFootLaserOnOff(value);
        }
        private void GP_PositiveModel_Clicked(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
            {
                return;
            }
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

            Paint3DPointCloud.PD_LeftFootGraph.SetMeasuringUnit(FootSettingInfo.GP_OPTION_UNIT);
            Paint3DPointCloud.PD_RightFootGraph.SetMeasuringUnit(FootSettingInfo.GP_OPTION_UNIT);
        }

        /* 左の二次元画像を動かすためのイベント*/
        private void Process_MouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            IInputElement clickedElement = e.Source as IInputElement;

            if (clickedElement != null)
            {
                var canvasElement = GetCanvas(nFootIndex, 0);
                for (int i = 0; i < canvasElement.Children.Count; i++)
                {
                    bool isEqual = clickedElement.Equals(canvasElement.Children[i]);

                    if (isEqual && (i <= 2))
                    {
                        targetIndex = i;
                        targetPoint = e.GetPosition(clickedElement);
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

            UIElement capturedElement = Mouse.Captured as UIElement;

            if (capturedElement == null)
                return;

            Mouse.Capture(null);

            if (_isMovingCurve == true)
            {
                _isMovingCurve = false;
            }
        }
        private void LeftHeelCanvas_A_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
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
            if (MyTab.SelectedIndex == 0)
            {
                _ScanTaskIndex = 0;

                if (!hScanWnd.AllBtnEnable.Has3DFileC2_PURE_L)
                    FlushHeelImage(1, true);
                
                if (!hScanWnd.AllBtnEnable.Has3DFileC2_PURE_R)
                    FlushHeelImage(1, false);

                GP_FootShape.IsEnabled = true;
                App.mylsrSdk.SetSetting(4, 1);

                App.mylsrSdk.SetScanTask(0, 0, 0);

                System.Threading.Thread.Sleep(500);
                UpdateModeSelection();
            }
            else
            {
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
                _ScanTaskIndex = 1;

                if (!hScanWnd.AllBtnEnable.Has3DFileC_PURE_L)
                    FlushHeelImage(0, true);

                if (!hScanWnd.AllBtnEnable.Has3DFileC_PURE_R)
                    FlushHeelImage(0, false);

                GP_FootShape.IsEnabled = true;

                App.mylsrSdk.SetSetting(4, 1);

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

            for (int nFoot = 0; nFoot < 2; nFoot++)
                FreshHeelImage();

            App.mylsrSdk.SaveResult(300, 1, 1);

            CompareAnotateWnd wnd = new CompareAnotateWnd();
            wnd.SetFather(0);
            wnd.ShowDialog();

            _Busy = false;
        }
    }
}
