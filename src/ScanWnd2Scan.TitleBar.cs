using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WelraTro
{
    public partial class ScanWnd2Scan : Window
    {
        private Storyboard board = null;

        private void Storyboard_Completed(object sender, EventArgs e)
        {

        }

        private void PopupStoryboard_Completed(object sender, EventArgs e)
        {

        }


        #region Custom Title Bar

        /// <summary>
        /// MainWnd 제목바의 Logo나 Title Text를 마우스로 누르고 있으면 Main Windows가 해당 Mouse를 따라 이동하게 함.
        /// 이 Windows를 Floating 시키는 것
        /// </summary>
        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left mouse button is down, so this handler belongs on a
            // left-button press.
            DragMove();
        }

        /// <summary>
        /// MainWnd 제목바의 Minimizie(최소화) 버튼 눌렀을 때 MainWnd Program 최소화
        /// </summary>
        private void MiniWnd(object sender, RoutedEventArgs e)
        {
            board = this.FindResource("minimize") as Storyboard;
            board.Completed += new EventHandler(Storyboard_Completed);
            if (board != null)
                board.Begin(this);

            // The window minimizes at once; the storyboard is only started, not waited for.
            this.WindowState = WindowState.Minimized;

        }

        /// <summary>
        /// MainWnd 제목바의 Close(X) 버튼 눌렀을 때 MainWnd Program 종료
        /// </summary>
        private void CloseMainWnd(object sender, RoutedEventArgs e)
        {
            // The close button does nothing while _Busy is set or before _bInit is set.
            if (_Busy)
                return;
            if (!_bInit)
                return;
            board = this.FindResource("close") as Storyboard;
            board.Completed += new EventHandler(Storyboard_Completed);
            if (board != null)
                board.Begin(this);
            Close();
        }

        #endregion
    }
}
