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
using Intersoft.Client.Framework.Controls;
using Intersoft.Client.UI.Controls;
using Intersoft.Client.UI.Input;
using Intersoft.Client.UI.Layout;
using SrPanel;

namespace WelraTro
{
    /// <summary>
    /// ScanWnd2Scan.xaml 的互動邏輯
    /// </summary>
    public partial class ScanWnd2Scan : Window
    {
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

            _Busy = false;
        }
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
            _Busy = false;
        }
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
            _Busy = false;
        }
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
            _Busy = false;
        }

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
            _Busy = false;
        }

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
            _Busy = false;
        }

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
            _Busy = false;
        }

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
            _Busy = false;
        }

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
            _Busy = false;
        }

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
            _Busy = false;
        }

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

            _Busy = false;
        }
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
        }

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
        private void HeightWeightUnit_Click(object sender, RoutedEventArgs e)
        {
            if (HeightWeightUnit_Metric.CheckedState == true)
            {
                MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(98);
                MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(96);
            }
            else
            {
                MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(86);
                MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(97);
            }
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
