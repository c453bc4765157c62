/*
 * Handles the analysis and optional-settings controls of the scan window, passing each user action
 * to the shared App.mylsrSdk object and mirroring the result in the window's controls. Measurement
 * visibility and highlight calls use one flat index across four grids: L rows take 0-6, W rows
 * 7-10, the H row 11 and the A row 12, while a side argument of 0 or 1 picks the left or right
 * foot. Many handlers share the _Busy flag so a handler is not re-entered by events its own
 * changes raise. Most option handlers also wait for _bInit, so nothing reaches the SDK while the
 * window is still being set up.
 */
#region using...

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using Intersoft.Client.UI.Controls;
using WelraTro.Extended;
using Intersoft.Client.Framework;
using Intersoft.Client.UI.Aqua;
#endregion

namespace WelraTro
{
    /// <summary>
    /// ScanWnd.xaml 的互動邏輯
    /// </summary>
    public partial class ScanWnd : Window
    {


        /// <summary>
        /// Each scan button casts its Analyze_Orientation member to int, because the SDK takes the
        /// view as a plain integer.
        /// </summary>
        void ScanLateral_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.lateral);
        }

        void ScanToe_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.front);
        }

        void ScanHeel_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.back);
        }

        void ScanMed45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.med45);
        }

        void ScanLat45_Click(object sender, ISRoutedEventArgs e)
        {
            App.mylsrSdk.Scan3DViews((int)Analyze_Orientation.lat45);
        }

        /// <summary>
        /// _Busy is raised before the modal report window opens. Any handler that checks the flag
        /// then ignores clicks until ShowDialog returns and the flag is cleared.
        /// </summary>
        private void BtnReport_Click(object sender, RoutedEventArgs e)
        {
            //本來有要用Lock function應該會比較好，可是在test time的時候，
            //他不會回來會Lock住
            if (_Busy)
                return;

            _Busy = true;
            // The result is saved before the report window is built, so that window is created
            // only after the SDK call has returned.
            App.mylsrSdk.SaveResult(101, 1, 1);

            ReportWnd hReportWnd = new ReportWnd();
            // SetFather receives 0 here. The meaning of the value belongs to ReportWnd.
            hReportWnd.SetFather(0);
            hReportWnd.ShowDialog();
            _Busy = false;
        }

        /// <summary>
        /// Toggles the single-foot measurement view for the left foot. Checking hides every
        /// right-foot control, and unchecking restores them. While checked, BtnMeasureRight is
        /// collapsed, so only this same button can leave the mode.
        /// </summary>
        private void BtnMeasureLeft_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;

            _Busy = true;
            // CheckedState is nullable, so the null test comes before the cast. A null state falls
            // into the else branch, the same as unchecked.
            if (BtnMeasureLeft.CheckedState != null && (bool)BtnMeasureLeft.CheckedState == true)
            {
                BtnAnnotate.IsEnabled = false;
                BtnReport.IsEnabled = false;
                // Has3DFileLR is forced to false while one foot is shown alone. The else branch
                // restores it from _bHasFootLR, so that field must still hold the value from
                // before the toggle.
                hScanWnd.AllBtnEnable.Has3DFileLR = false;
 				BtnMeasureRight.Visibility = Visibility.Collapsed;
                BtnRight_A.Visibility = Visibility.Collapsed;
                // The landmark list appears only when annotation is enabled. The right list is
                // always collapsed in this mode.
                if (hScanWnd.AllBtnEnable.AnnotateEnable)
                {
                    scrollviewLM_L.Visibility = Visibility.Visible;
                }
                else
                {
                    scrollviewLM_L.Visibility = Visibility.Collapsed;
                }
                scrollviewLM_R.Visibility = Visibility.Collapsed;
                D3ViewRight_A.Visibility = Visibility.Collapsed;
                //LeftSee_collection
                for (int i = 0; i < 4; i++) 
                    Foot_Visible_Left[i].ItemLeftSeeVisibility = true;
                //Left_see
                //Left_see

                for (int i = 0; i < Foot_Collection_L.Count; i++)
                    Foot_Collection_L[i].ItemLeftSeeVisibility = true;

                for (int i = 0; i < Foot_Collection_W.Count; i++)
                    Foot_Collection_W[i].ItemLeftSeeVisibility = true;

                for (int i = 0; i < Foot_Collection_H.Count; i++)
                    Foot_Collection_H[i].ItemLeftSeeVisibility = true;

                for (int i = 0; i < Foot_Collection_A.Count; i++)
                    Foot_Collection_A[i].ItemLeftSeeVisibility = true;

                //測量視圖右腳點雲視角關閉
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[3]).Visible = false;

                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;

                // The second argument is 0 on entering the single-foot view and 1 on leaving it.
                // The right-foot toggle uses the same pair.
                App.mylsrSdk.RefreshPos(1,0);
            }
            else
            {
                BtnAnnotate.IsEnabled = true;
                BtnReport.IsEnabled = true;
                hScanWnd.AllBtnEnable.Has3DFileLR = _bHasFootLR;
                BtnMeasureRight.Visibility = Visibility.Visible;
                BtnRight_A.Visibility = Visibility.Visible;
                scrollviewLM_L.Visibility = Visibility.Collapsed;
                scrollviewLM_R.Visibility = Visibility.Collapsed;
                D3ViewRight_A.Visibility = Visibility.Visible;

                for (int i = 0; i < 4; i++)
                    Foot_Visible_Left[i].ItemLeftSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_L.Count; i++)
                    Foot_Collection_L[i].ItemLeftSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_W.Count; i++)
                    Foot_Collection_W[i].ItemLeftSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_H.Count; i++)
                    Foot_Collection_H[i].ItemLeftSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_A.Count; i++)
                    Foot_Collection_A[i].ItemLeftSeeVisibility = false;

                //測量視圖右腳點雲視角開啟
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[3]).Visible = true;

                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = true;

                App.mylsrSdk.RefreshPos(1, 1);
            }
            _Busy = false;
        }

        /// <summary>
        /// Mirror of BtnMeasureRight's partner for the right foot. It collapses the left-foot
        /// controls and 3D column 1 instead of column 3, and it switches the ItemRightSee
        /// properties.
        /// </summary>
        private void BtnMeasureRight_Click(object sender, RoutedEventArgs e)
        {
            if (_Busy)
                return;

            _Busy = true;
            if (BtnMeasureRight.CheckedState != null && (bool)BtnMeasureRight.CheckedState == true)
            {
                BtnAnnotate.IsEnabled = false;
                BtnReport.IsEnabled = false;
                hScanWnd.AllBtnEnable.Has3DFileLR = false;
 				BtnMeasureLeft.Visibility = Visibility.Collapsed;
                BtnLeft_A.Visibility = Visibility.Collapsed;
                // As on the left side, the right landmark list appears only when annotation is
                // enabled. This branch leaves scrollviewLM_L as it is.
                if (hScanWnd.AllBtnEnable.AnnotateEnable)
                {
                    scrollviewLM_R.Visibility = Visibility.Visible;
                }
                else
                {
                    scrollviewLM_R.Visibility = Visibility.Collapsed;
                }
                D3ViewLeft_A.Visibility = Visibility.Collapsed;

                //測量視圖左腳點雲視角關閉
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[1]).Visible = false;

                // Foot_Visible_Right must also hold at least four items, one per measurement grid.
                for (int i = 0; i < 4; i++)
                    Foot_Visible_Right[i].ItemRightSeeVisibility = true;

                for (int i = 0; i < Foot_Collection_L.Count; i++)
                    Foot_Collection_L[i].ItemRightSeeVisibility = true;

                for (int i = 0; i < Foot_Collection_W.Count; i++)
                    Foot_Collection_W[i].ItemRightSeeVisibility = true;

                for (int i = 0; i < Foot_Collection_H.Count; i++)
                    Foot_Collection_H[i].ItemRightSeeVisibility = true;

                for (int i = 0; i < Foot_Collection_A.Count; i++)
                    Foot_Collection_A[i].ItemRightSeeVisibility = true;

                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = false;

                // Same RefreshPos pair as the left toggle: 0 when entering the single-foot view, 1
                // when leaving it.
                App.mylsrSdk.RefreshPos(1, 0);
            }
            else
            {
                BtnAnnotate.IsEnabled = true;
                BtnReport.IsEnabled = true;
                hScanWnd.AllBtnEnable.Has3DFileLR = _bHasFootLR;
                BtnMeasureLeft.Visibility = Visibility.Visible;
                BtnLeft_A.Visibility = Visibility.Visible;
                scrollviewLM_R.Visibility = Visibility.Collapsed;
                D3ViewLeft_A.Visibility = Visibility.Visible;

                //測量視圖左腳點雲視角開啟
                ((ColumnDefinitionExtended)ThreeDLayoutRoot.ColumnDefinitions[1]).Visible = true;

                for (int i = 0; i < 4; i++)
                    Foot_Visible_Right[i].ItemRightSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_L.Count; i++)
                    Foot_Collection_L[i].ItemRightSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_W.Count; i++)
                    Foot_Collection_W[i].ItemRightSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_H.Count; i++)
                    Foot_Collection_H[i].ItemRightSeeVisibility = false;

                for (int i = 0; i < Foot_Collection_A.Count; i++)
                    Foot_Collection_A[i].ItemRightSeeVisibility = false;

                ((RowDefinitionExtended)LayoutRoot.RowDefinitions[0]).Visible = true;

                App.mylsrSdk.RefreshPos(1, 1);
            }
            _Busy = false;
        }

        /// <summary>
        /// Keeps exactly one left landmark marked. Every image is reset to state 0, then only the
        /// selected row gets state 1, and the SDK highlights that landmark on side 0.
        /// </summary>
        private void gvLandmarker_L_SelectionChanged(object sender, Intersoft.Client.UI.Data.UXGridViewSelectionChangedEventArgs e)
        {
            var selectedIndex = gvLandmarker_L.SelectedIndex;
            // A cleared selection gives -1 and fails this check. The images and the SDK highlight
            // then keep their previous state.
            if (selectedIndex < 0 || selectedIndex > LandMarkerSelect_Collection_L.Count - 1)
                return;

            for (int i = 0; i < LandMarkerSelect_Collection_L.Count; i++)
            {
                LandMarkerSelect_Collection_L[i].SetLandMarkerImageByState(0);
            }
            LandMarkerSelect_Collection_L[selectedIndex].SetLandMarkerImageByState(1);
            App.mylsrSdk.SetLandMarkerHighlight(selectedIndex, 0);
        }

        /// <summary>
        /// Same as the left landmark grid, but for LandMarkerSelect_Collection_R and side 1.
        /// </summary>
        private void gvLandmarker_R_SelectionChanged(object sender, Intersoft.Client.UI.Data.UXGridViewSelectionChangedEventArgs e)
        {
            var selectedIndex = gvLandmarker_R.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex > LandMarkerSelect_Collection_R.Count - 1)
                return;

            for (int i = 0; i < LandMarkerSelect_Collection_R.Count; i++)
            {
                LandMarkerSelect_Collection_R[i].SetLandMarkerImageByState(0);
            }
            LandMarkerSelect_Collection_R[selectedIndex].SetLandMarkerImageByState(1);
            App.mylsrSdk.SetLandMarkerHighlight(selectedIndex, 1);
        }

        /// <summary>
        /// Applies the four group switches in Foot_Visible_Left to every left-foot row of the
        /// matching grid, then tells the SDK. For example, the W switch covers rows 0-3 of
        /// Foot_Collection_W, sent as flat indices 7-10.
        /// </summary>
        private void Foot_LeftSee_Clicked(object sender, RoutedEventArgs e)
        {

            {
                Boolean bSee = Foot_Visible_Left[0].ItemLeftSee;
                int nAllIndex = 0;
                // The counts 7, 4, 1 and 1 are fixed. Each collection must hold at least that many
                // items, or the indexer throws partway, after some rows have already changed.
                for (int i = 0; i < 7; i++)
                {
                    // The row checkbox is updated before the SDK call, so the grid and the 3D view
                    // agree.
                    Foot_Collection_L[i].ItemLeftSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);
                }

                nAllIndex = 7;
                bSee = Foot_Visible_Left[1].ItemLeftSee;
                for (int i = 0; i < 4; i++)
                {
                    Foot_Collection_W[i].ItemLeftSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);
                }
                nAllIndex = 11;

                bSee = Foot_Visible_Left[2].ItemLeftSee;
                for (int i = 0; i < 1; i++)
                {
                    Foot_Collection_H[i].ItemLeftSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);

                }
                nAllIndex = 12;

                bSee = Foot_Visible_Left[3].ItemLeftSee;
                for (int i = 0; i < 1; i++)
                {
                    Foot_Collection_A[i].ItemLeftSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    // Only the A group passes 1 as the last argument. All other groups pass 0.
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 1);
                }
                nAllIndex = 13;
            
            }

        }

        /// <summary>
        /// Right-foot twin of Foot_LeftSee_Clicked. It reads Foot_Visible_Right, writes
        /// ItemRightSee and passes side 1 to the SDK.
        /// </summary>
        private void Foot_RightSee_Clicked(object sender, RoutedEventArgs e)
        {

            {
                Boolean bSee = Foot_Visible_Right[0].ItemRightSee;
                int nAllIndex = 0;
                for (int i = 0; i < 7; i++)
                {
                    Foot_Collection_L[i].ItemRightSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
                }

                nAllIndex = 7;
                bSee = Foot_Visible_Right[1].ItemRightSee;
                for (int i = 0; i < 4; i++)
                {
                    Foot_Collection_W[i].ItemRightSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);

                }
                nAllIndex = 11;

                bSee = Foot_Visible_Right[2].ItemRightSee;
                for (int i = 0; i < 1; i++)
                {
                    Foot_Collection_H[i].ItemRightSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
                }
                nAllIndex = 12;

                bSee = Foot_Visible_Right[3].ItemRightSee;
                for (int i = 0; i < 1; i++)
                {
                    Foot_Collection_A[i].ItemRightSee = bSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    // As on the left, the A group alone passes 1 as the last argument.
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 1);
                }
                nAllIndex = 13;
            }
        }

        /// <summary>
        /// Row indices here already equal the flat measurement indices, because the L grid starts
        /// at 0. A cleared selection gives -1, which passes through unchanged as the clear value.
        /// </summary>
        private void gvFoot_L_SelectionChanged(object sender, Intersoft.Client.UI.Data.UXGridViewSelectionChangedEventArgs e)
        {
            var selectedIndex = gvFoot_L.SelectedIndex;
            App.mylsrSdk.SetMeasurementHighlight(selectedIndex);
        }

        private void gvFoot_W_SelectionChanged(object sender, Intersoft.Client.UI.Data.UXGridViewSelectionChangedEventArgs e)
        {
            var selectedIndex = gvFoot_W.SelectedIndex;
            // -1 is kept as -1 rather than offset. Otherwise -1 + 7 = 6 would highlight the last L
            // measurement. Row 1 maps to 1 + 7 = 8.
            App.mylsrSdk.SetMeasurementHighlight(selectedIndex < 0 ? -1 : selectedIndex + 7);
        }

        private void gvFoot_H_SelectionChanged(object sender, Intersoft.Client.UI.Data.UXGridViewSelectionChangedEventArgs e)
        {
            var selectedIndex = gvFoot_H.SelectedIndex;
            // The H grid starts at flat index 11, so its only row 0 maps to 11. A cleared
            // selection still sends -1.
            App.mylsrSdk.SetMeasurementHighlight(selectedIndex < 0 ? -1 : selectedIndex + 11);
        }

        private void gvFoot_A_SelectionChanged(object sender, Intersoft.Client.UI.Data.UXGridViewSelectionChangedEventArgs e)
        {
            var selectedIndex = gvFoot_A.SelectedIndex;
            // The A grid starts at flat index 12. A cleared selection still sends -1.
            App.mylsrSdk.SetMeasurementHighlight(selectedIndex < 0 ? -1 : selectedIndex + 12);
        }

        private void UXGridView_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving a measurement grid clears any highlight with -1, the same value the
            // selection handlers send for no selection.
            App.mylsrSdk.SetMeasurementHighlight(-1);
        }


        /// <summary>
        /// Resends the left-foot visibility of every row, not only the clicked one. The sender is
        /// not inspected, so the SDK always gets the full current state of all 13 measurements.
        /// </summary>
        private void ItemLeftSee_Clicked(object sender, RoutedEventArgs e)
        {

            {
                int nAllIndex = 0;
                // These fixed counts and flat offsets match Foot_LeftSee_Clicked. A row change
                // must be applied to both handlers.
                for (int i = 0; i < 7; i++)
                {
                    Boolean bSee = Foot_Collection_L[i].ItemLeftSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);
                }

                nAllIndex = 7;
                for (int i = 0; i < 4; i++)
                {
                    Boolean bSee = Foot_Collection_W[i].ItemLeftSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);

                }
                nAllIndex = 11;

                for (int i = 0; i < 1; i++)
                {
                    Boolean bSee = Foot_Collection_H[i].ItemLeftSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 0);
                }
                nAllIndex = 12;

                for (int i = 0; i < 1; i++)
                {
                    Boolean bSee = Foot_Collection_A[i].ItemLeftSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    // The A row again carries 1 as the last argument.
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 0, 1);
                }
                nAllIndex = 13;
            
            }

        }

        /// <summary>
        /// Right-foot twin of ItemLeftSee_Clicked, reading ItemRightSee and sending side 1 for all
        /// 13 measurements.
        /// </summary>
        private void ItemRightSee_Clicked(object sender, RoutedEventArgs e)
        {

            {

                int nAllIndex = 0;
                for (int i = 0; i < 7; i++)
                {
                    Boolean bSee = Foot_Collection_L[i].ItemRightSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
                }

                nAllIndex = 7;
                for (int i = 0; i < 4; i++)
                {
                    Boolean bSee = Foot_Collection_W[i].ItemRightSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
                }
                nAllIndex = 11;

                for (int i = 0; i < 1; i++)
                {
                    Boolean bSee = Foot_Collection_H[i].ItemRightSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 0);
                }
                nAllIndex = 12;

                for (int i = 0; i < 1; i++)
                {
                    Boolean bSee = Foot_Collection_A[i].ItemRightSee;
                    int nSee = (bSee == true) ? 1 : 0;
                    // As on the left, only the A row passes 1 as the last argument.
                    App.mylsrSdk.SetMeasurementVisible(nAllIndex + i, nSee, 1, 1);
                }
                nAllIndex = 13;
                
            }
        }


        /// <summary>
        /// The four size buttons step the shoe size by +1 or -1. The first argument follows the
        /// 0-left, 1-right pattern of the other SDK calls here.
        /// </summary>
        private void UpBtnLeft_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.ChangeShoeSizeDelta(0, 1);
        }

        private void DownBtnLeft_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.ChangeShoeSizeDelta(0, -1);
        }

        private void UpBtnRight_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.ChangeShoeSizeDelta(1, 1);
        }

        private void DownBtnRight_Click(object sender, RoutedEventArgs e)
        {
            App.mylsrSdk.ChangeShoeSizeDelta(1, -1);
        }


        /// <summary>
        /// Asks for confirmation before swapping the two feet. The dialog text and button captions
        /// come from LanguageConverter by numeric ID.
        /// </summary>
        private void BtnFlip_Click(object sender, RoutedEventArgs e)
        {
            MyDialogBox dlg = new MyDialogBox();
            dlg.Owner = this;
            dlg.WarnText.Text = MainWindow.LanguageConverter.Convert(46);
            dlg.BtnOk.Content = MainWindow.LanguageConverter.Convert(116);
            dlg.BtnCancel.Content = MainWindow.LanguageConverter.Convert(117);
            // Only an explicit false aborts. ShowDialog returns a nullable bool, and a null result
            // does not equal false, so the flip goes ahead.
            if (dlg.ShowDialog() == false)
                return;

            
            // The two Load calls run after FlipLRFoot, so they act on the state the flip leaves
            // behind.
            App.mylsrSdk.FlipLRFoot(1);
            LoadHeelPoint();
            LoadFrontalPoint2D();

        }

        /// <summary>
        /// Opens or closes the options popup. The click is ignored until _bInit is set.
        /// </summary>
        private void BtnOptional_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;

            OptionalDlg.IsOpen = !OptionalDlg.IsOpen;
        }

        private void OptionalClosePopup_Click(object sender, RoutedEventArgs e)
        {
            OptionalDlg.IsOpen = false;
        }

        /// <summary>
        /// Events raised while the window is set up are ignored through _bInit. After that, each
        /// change writes setting 30.
        /// </summary>
        private void LaserExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_bInit == false)
                return;

            // The cast truncates toward zero, so a slider value of 12.7 is sent as 12.
            int nVal = (int)PlasterCastLaserExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(30, nVal);
        }

        /// <summary>
        /// Same as the laser slider, but writes setting 31.
        /// </summary>
        private void ColorExpAllowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_bInit == false)
                return;

            int nVal = (int)PlasterCastColorExpAllowSlider.Value;
            App.mylsrSdk.SetSetting(31, nVal);
        }

        /// <summary>
        /// Writes the combo index as setting 40, then reads settings 30 and 31 back into the two
        /// sliders. This suggests the SDK may change both after a new selection.
        /// </summary>
        private void cbxObjectExp_SelectionChanged(object sender, Intersoft.Client.Framework.SelectionChangedEventArgs e)
        {
            if (_bInit == false)
                return;

            if (_Busy)
                return;
            // _Busy guards the other option handlers only. The two slider handlers do not check
            // it, so setting their Value below raises ValueChanged, which writes 30 and 31
            // straight back with the values just read.
            _Busy = true;

            int nVal = cbxPlasterCastExp.SelectedIndex;
            int nType = 40;
            App.mylsrSdk.SetSetting(nType, nVal);

            int nID = 30;
            int nDefault = 0;
            // GetSetting fills nDefault through out, so its initial 0 is always overwritten before
            // use. The same variable is reused for ID 31.
            App.mylsrSdk.GetSetting(0, nID, out nDefault);
            PlasterCastLaserExpAllowSlider.Value = nDefault;

            nID = 31;
            App.mylsrSdk.GetSetting(0, nID, out nDefault);
            PlasterCastColorExpAllowSlider.Value = nDefault;

            _Busy = false;
        }

        /// <summary>
        /// OptionalSelect1 to OptionalSelect10 map to settings 18 through 27 in order. Each writes
        /// 1 when checked and 0 otherwise, then shows or hides its matching Vis panel.
        /// </summary>
        private void OptionalSelect1_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int nKEY = 18;
            // CheckedState is nullable, so a null state compares unequal to true and is written as
            // 0, the same as unchecked.
            if (OptionalSelect1.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
                
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            // The panel follows the same test as the setting, so the shown state and the stored
            // value stay in step.
            Vis1.Visibility = OptionalSelect1.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 2 maps to setting 19 and panel Vis2.
        /// </summary>
        private void OptionalSelect2_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int nKEY = 19;
            if (OptionalSelect2.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis2.Visibility = OptionalSelect2.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 3 maps to setting 20 and panel Vis3.
        /// </summary>
        private void OptionalSelect3_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;

            if (_Busy)
                return;

            _Busy = true;

            int nKEY = 20;
            if (OptionalSelect3.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis3.Visibility = OptionalSelect3.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 4 maps to setting 21 and panel Vis4.
        /// </summary>
        private void OptionalSelect4_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;
            if (_Busy)
                return;
            _Busy = true;

            int nKEY = 21;
            if (OptionalSelect4.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis4.Visibility = OptionalSelect4.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 5 maps to setting 22 and panel Vis5.
        /// </summary>
        private void OptionalSelect5_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;
            if (_Busy)
                return;
            _Busy = true;

            int nKEY = 22;
            if (OptionalSelect5.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis5.Visibility = OptionalSelect5.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 6 maps to setting 23 and panel Vis6.
        /// </summary>
        private void OptionalSelect6_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;
            if (_Busy)
                return;
            _Busy = true;

            int nKEY = 23;
            if (OptionalSelect6.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1); 
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis6.Visibility = OptionalSelect6.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 7 maps to setting 24 and panel Vis7.
        /// </summary>
        private void OptionalSelect7_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;
            if (_Busy)
                return;
            _Busy = true;

            int nKEY = 24;
            if (OptionalSelect7.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis7.Visibility = OptionalSelect7.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 8 maps to setting 25 and panel Vis8.
        /// </summary>
        private void OptionalSelect8_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;
            if (_Busy)
                return;
            _Busy = true;

            int nKEY = 25;
            if (OptionalSelect8.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis8.Visibility = OptionalSelect8.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 9 maps to setting 26 and panel Vis9.
        /// </summary>
        private void OptionalSelect9_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;
            if (_Busy)
                return;
            _Busy = true;

            int nKEY = 26;
            if (OptionalSelect9.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis9.Visibility = OptionalSelect9.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// Option 10 maps to setting 27, the last of the consecutive option keys, and panel Vis10.
        /// </summary>
        private void OptionalSelect10_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;
            if (_Busy)
                return;
            _Busy = true;

            int nKEY = 27;
            if (OptionalSelect10.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            Vis10.Visibility = OptionalSelect10.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }

        /// <summary>
        /// HighSpeedSelect_1 and HighSpeedSelect_2 share this handler. OriginalSource decides the
        /// value of setting 17: 1 for the second button, 0 for the first.
        /// </summary>
        private void HighSpeedSelect_Click(object sender, ISRoutedEventArgs e)
        {
            if (_bInit == false)
                return;

            // Unlike the option handlers, this one sets _Busy without checking it first, so it
            // runs even while another handler holds the flag.
            _Busy = true;
            int nKEY = 17;
            if (e.OriginalSource == HighSpeedSelect_2)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else if (e.OriginalSource == HighSpeedSelect_1)
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }

            _Busy = false;
        }

        /// <summary>
        /// Writes setting 28 as 1 when checked and 0 otherwise. GP_Nomina_Shoe follows the same
        /// test, so the panel is visible exactly when 1 was written.
        /// </summary>
        private void NominalShoeSize_Click(object sender, RoutedEventArgs e)
        {
            if (_bInit == false)
                return;

            if (_Busy)
                return;

            _Busy = true;
            int nKEY = 28;
            if (NominalShoeSize.CheckedState == true)
            {
                App.mylsrSdk.SetSetting(nKEY, 1);
            }
            else
            {
                App.mylsrSdk.SetSetting(nKEY, 0);
            }
            GP_Nomina_Shoe.Visibility = NominalShoeSize.CheckedState == true ? Visibility.Visible : Visibility.Collapsed;

            _Busy = false;
        }
    }
}
