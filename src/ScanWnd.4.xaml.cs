using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelraTro
{

    public partial class ScanWnd
    {
        private void GP_PICTURE_Click(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int settingId = 29;
            if (GP_Picture.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(settingId, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(settingId, 0);
            }

            _Busy = false;
        }

        private void cbxFoamExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            if (!_bInit)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int selectedIndex = cbxFoamExp.SelectedIndex;
            int presetId = 41;
            App.mylsrSdk.SetSetting(presetId, selectedIndex);

            int settingId = 32;
            int value = 0;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FoamLaserExpAllowSlider.Value = value;

            settingId = 33;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FoamColorExpAllowSlider.Value = value;

            _Busy = false;
        }

        private void FoamLaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FoamLaserExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(32, value);
        }

        private void FoamColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FoamColorExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(33, value);
        }

        private void cbxFootShapeExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            if (!_bInit)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int selectedIndex = cbxFootShapeExp.SelectedIndex;
            int presetId = 42;
            App.mylsrSdk.SetSetting(presetId, selectedIndex);

            int settingId = 34;
            int value = 0;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FootShapeLaserExpAllowSlider.Value = value;

            settingId = 35;
            App.mylsrSdk.GetSetting(0, settingId, out value);
            FootShapeColorExpAllowSlider.Value = value;

            _Busy = false;
        }

        private void FootShapeLaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FootShapeLaserExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(34, value);
        }

        private void FootShapeColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_bInit)
                return;

            int value = (int)FootShapeColorExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(35, value);
        }

        private void BtnHeelLaser_Click(object sender, RoutedEventArgs e)
        {
            int onOff = 0;
            if (BtnHeelLaser.CheckedState == true)
            {
                onOff = 1;
            }

            App.mylsrSdk.HeelLaserOnOff(onOff);
            App.mylsrSdk.ForeFootLaserOnOff(onOff);
        }

        private void GP_PositiveModel_Clicked(object sender, RoutedEventArgs e)
        {
            if (!_bInit)
                return;

            int value = 0;
            if (GP_PositiveModel.CheckedState == true)
            {
                value = 1;
            }

            App.mylsrSdk.SetSetting(5, value);
        }

        private void HeightWeightUnit_Click(object sender, RoutedEventArgs e)
        {
            if (HeightWeightUnit_Metric.CheckedState == true)
            {
                MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(98);
                MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(96);
                return;
            }

            MB_HeightUnit.Text = MainWindow.LanguageConverter.Convert(86);
            MB_WeightUnit.Text = MainWindow.LanguageConverter.Convert(97);
        }

        private void Process_MouseLeftButtonDown(MouseButtonEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            IInputElement element = e.Source as IInputElement;
            if (element == null)
                return;

            Canvas canvas = GetCanvas(nFootIndex, 0);
            for (int i = 0; i < canvas.Children.Count; i++)
            {
                bool isTarget = element.Equals(canvas.Children[i]);
                if (isTarget && i <= 2)
                {
                    targetIndex = i;
                    targetPoint = e.GetPosition(element);
                    element.CaptureMouse();
                    return;
                }
            }
        }

        private void Process_MouseLeftButtonUp(MouseButtonEventArgs e, int nFootIndex)
        {
            if (_HeelAnalyzeExist[nFootIndex] == 0)
                return;

            UIElement captured = Mouse.Captured as UIElement;
            if (captured == null)
                return;

            Mouse.Capture(null);

            if (_isMovingCurve)
            {
                _isMovingCurve = false;
            }
        }

        private void LeftHeelCanvas_A_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseLeftButtonDown(e, nFootIndex);
        }

        private void LeftHeelCanvas_A_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseLeftButtonUp(e, nFootIndex);
        }

        private void LeftHeelCanvas_A_MouseMove(object sender, MouseEventArgs e)
        {
            int nFootIndex = 0;
            Process_MouseMove(e, nFootIndex);
        }

        private void RightHeelCanvas_A_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseLeftButtonDown(e, nFootIndex);
        }

        private void RightHeelCanvas_A_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseLeftButtonUp(e, nFootIndex);
        }

        private void RightHeelCanvas_A_MouseMove(object sender, MouseEventArgs e)
        {
            int nFootIndex = 1;
            Process_MouseMove(e, nFootIndex);
        }

        private void MyTab_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            AllBtnEnable.DUO_BTN_VISIBLE = MyTab.SelectedIndex == 0;
        }
    }
}
