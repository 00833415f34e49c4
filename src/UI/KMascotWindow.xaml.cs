/*
 * Shows a draggable mascot image loaded from Files\mascot.png beside the entry assembly, sized so
 * that one image pixel fills one screen pixel. If the image file is missing, the window hides
 * itself. GetDpiScaleFactor reads the display scale from this window's presentation source, and
 * the mouse handlers drag the window and then save its location.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZeroWPF;
using static Zero.ZeroEntity.ZeroGlobals;

namespace KLauncher.UI
{
    /// <summary>
    /// KMascotWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class KMascotWindow : ZeroBaseWindow
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public KMascotWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region ウィンドウの処理

        /// <summary>
        /// ウィンドウ読み込み処理
        /// </summary>
        protected override void LoadAction()
        {
            UserConfigSaveRootDirectoryType = UserConfigSaveRootDirectoryType.FileDirectoryName;
            var appFullPath = Assembly.GetEntryAssembly()!.Location;
            var appDirectoryName = Path.GetDirectoryName(appFullPath);
            // The image is looked up next to the executable, in the same Files folder that holds
            // the user config file.
            var filePath = Path.Combine(appDirectoryName!, "Files", "mascot.png");
            if (File.Exists(filePath))
            {
                var img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri(filePath);
                img.EndInit();
                mascot.Source = img;
                // Needs this window's presentation source, so it is called from LoadAction rather
                // than the constructor.
                var dpi = GetDpiScaleFactor();
                // BitmapImage.Width is in device-independent units, so dividing by the scale gives
                // one screen pixel per image pixel, e.g. a 300-pixel, 96-DPI image at 150% scaling
                // becomes a 200-unit window drawn 300 pixels wide.
                Width = img.Width / dpi.X;
                Height = img.Height / dpi.Y;
            }
            else
            {
                // Without an image the window has nothing to show, so it is hidden but stays open.
                Visibility = Visibility.Hidden;
            }
            base.LoadAction();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 画面のDpi率を求める
        /// </summary>
        /// <returns></returns>
        public Point GetDpiScaleFactor()
        {
            // FromVisual returns null while the window has no presentation source; the method then
            // falls back to a scale of 1, meaning no scaling.
            var source = PresentationSource.FromVisual(this);
            if (source != null && source.CompositionTarget != null)
            {
                var m = source.CompositionTarget.TransformToDevice;
                // M11 and M22 are the horizontal and vertical device scale factors, e.g. 1.25 on a
                // 120-DPI display.
                return new Point(m.M11, m.M22);
            }
            else
            {
                return new Point(1, 1);
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// MouseLeftButtonDownイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mascotWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Execute(() =>
            {
                DragMove();
                return;
            });
        }

        /// <summary>
        /// MouseLeftButtonUpイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mascotWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Execute(() =>
            {
                // Runs after the left button is released, so the position reached by DragMove is
                // stored.
                SaveLocation(this);
                return;
            });
        }

        #endregion
    }
}
