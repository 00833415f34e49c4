// Zeroフレームワーク(作者独自のライブラリで入手不可)の代替実装です。
// プロジェクトから呼ばれるメンバーのみを持ちます。
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Zero.ZeroLibrary.ZeroComponent;
using Zero.ZeroLibrary.ZeroException;
using static Zero.ZeroEntity.ZeroGlobals;

namespace ZeroWPF
{
    /// <summary>
    /// 実行オプション
    /// </summary>
    public class ExecuteOptions
    {
        /// <summary>
        /// 例外をトレースログに書き込むか否か
        /// </summary>
        public bool IsWriteEventLog { get; set; } = true;
    }

    /// <summary>
    /// ウィンドウの基底クラス
    /// </summary>
    public class ZeroBaseWindow : Window
    {
        #region プロパティ

        /// <summary>
        /// ウィンドウ位置ファイルの保存先
        /// </summary>
        public UserConfigSaveRootDirectoryType UserConfigSaveRootDirectoryType { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ZeroBaseWindow()
        {
            Loaded += (sender, e) => Execute(LoadAction);
            Closed += (sender, e) => Execute(ClosedAction);
        }

        #endregion

        #region ウィンドウの処理

        /// <summary>
        /// ウィンドウ読み込み処理(保存した位置とサイズに戻す)
        /// </summary>
        protected virtual void LoadAction()
        {
            var filePath = GetLocationFilePath(this);
            if (!File.Exists(filePath))
            {
                return;
            }
            var data = ReadLocation(filePath);
            Left = data.Left;
            Top = data.Top;
            if (data.Width.HasValue && data.Height.HasValue)
            {
                Width = data.Width.Value;
                Height = data.Height.Value;
            }
        }

        /// <summary>
        /// ウィンドウクローズ処理
        /// </summary>
        protected virtual void ClosedAction()
        {
        }

        /// <summary>
        /// 実行ボタン処理
        /// </summary>
        protected virtual void ExecuteAction()
        {
        }

        /// <summary>
        /// 追加ボタン処理
        /// </summary>
        protected virtual void AddAction()
        {
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 処理を実行し、例外をメッセージで表示する
        /// </summary>
        /// <param name="action">処理</param>
        protected void Execute(Action action) => Execute(action, new ExecuteOptions());

        /// <summary>
        /// 処理を実行し、例外をメッセージで表示する
        /// </summary>
        /// <param name="action">処理</param>
        /// <param name="options">実行オプション</param>
        protected void Execute(Action action, ExecuteOptions options)
        {
            try
            {
                action();
            }
            catch (ZeroValidatorException ex)
            {
                ShowMessage(ex.Message);
            }
            catch (Exception ex)
            {
                if (options.IsWriteEventLog)
                {
                    Trace.TraceError(ex.ToString());
                }
                MessageBox.Show(this, "エラーが発生しました。\r\n" + ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// メッセージを表示する
        /// </summary>
        /// <param name="message">メッセージ</param>
        protected void ShowMessage(string message)
        {
            MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// 確認メッセージを表示する
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <returns>「はい」ならTrue</returns>
        protected bool ShowConfirmMessage(string message)
        {
            return MessageBox.Show(this, message, Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// クリックされたコントロールのグリッド行データを取得する
        /// </summary>
        /// <typeparam name="T">行データの型</typeparam>
        /// <param name="sender">クリックされたコントロール</param>
        protected T GetRowData<T>(object sender)
        {
            return (T)((FrameworkElement)sender).DataContext;
        }

        /// <summary>
        /// ウィンドウの位置を保存する
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        protected void SaveLocation(Window window) => Save(window, false);

        /// <summary>
        /// ウィンドウの位置とサイズを保存する
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        protected void SaveBoth(Window window) => Save(window, true);

        /// <summary>
        /// ウィンドウの位置(isSizeがTrueならサイズも)を保存する
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        /// <param name="isSize">サイズも保存するか否か</param>
        private void Save(Window window, bool isSize)
        {
            var filePath = GetLocationFilePath(window);
            var data = File.Exists(filePath) ? ReadLocation(filePath) : new WindowLocationData();
            data.Left = window.Left;
            data.Top = window.Top;
            if (isSize)
            {
                data.Width = window.Width;
                data.Height = window.Height;
            }
            using var xml = new ZeroXmlComponent();
            xml.FilePath = filePath;
            xml.Serialize(data);
        }

        /// <summary>
        /// ウィンドウ位置ファイルを読み込む
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        private static WindowLocationData ReadLocation(string filePath)
        {
            using var xml = new ZeroXmlComponent();
            xml.FilePath = filePath;
            return xml.Deserialize<WindowLocationData>();
        }

        /// <summary>
        /// ウィンドウ名ごとのウィンドウ位置ファイルのパスを取得する
        /// </summary>
        /// <param name="window">ウィンドウ</param>
        private string GetLocationFilePath(Window window)
        {
            var directoryName = UserConfigSaveRootDirectoryType == UserConfigSaveRootDirectoryType.Exe
                ? AppContext.BaseDirectory
                : Path.Combine(AppContext.BaseDirectory, @"Files");
            return Path.Combine(directoryName, window.Name + @".xml");
        }

        #endregion

        #region イベント

        /// <summary>
        /// 実行ボタンクリックイベント
        /// </summary>
        protected void ZeroExecuteButton_Click(object sender, RoutedEventArgs e) => Execute(ExecuteAction);

        /// <summary>
        /// 追加ボタンクリックイベント
        /// </summary>
        protected void ZeroAddButton_Click(object sender, RoutedEventArgs e) => Execute(AddAction);

        /// <summary>
        /// 閉じるボタンクリックイベント
        /// </summary>
        protected void ZeroExitButton_Click(object sender, RoutedEventArgs e) => Close();

        #endregion

        /// <summary>
        /// ウィンドウ位置情報
        /// </summary>
        public class WindowLocationData
        {
            /// <summary>
            /// 左端
            /// </summary>
            public double Left { get; set; }

            /// <summary>
            /// 上端
            /// </summary>
            public double Top { get; set; }

            /// <summary>
            /// 幅(未保存ならnull)
            /// </summary>
            public double? Width { get; set; }

            /// <summary>
            /// 高さ(未保存ならnull)
            /// </summary>
            public double? Height { get; set; }
        }
    }
}
