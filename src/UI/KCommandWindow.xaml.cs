/*
 * Runs a small command window that a global hotkey brings forward and that starts programs by
 * typed shortcut. On load it shows a companion mascot window, binds the view data, registers the
 * hotkey from the Key and ModKey settings, and hooks the thread's message preprocessing. A
 * WM_HOTKEY message shows both windows and focuses the text box. Enter runs the typed command:
 * kend closes, klist opens the list dialog, and anything else is looked up in the user config and
 * launched. Escape or a finished launch hides both windows, and closing unregisters the hotkey and
 * detaches the hook.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using KLauncherWPF.Library;
using Zero.ZeroLibrary.ZeroExtension;
using ZeroWPF;
using static Zero.ZeroEntity.ZeroGlobals;

namespace KLauncher.UI
{
    /// <summary>
    /// KCommandWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class KCommandWindow : ZeroBaseWindow
    {
        #region 定数

        /// <summary>
        /// ホットキーをシステムへ登録するID
        /// </summary>
        const int HOTKEY_ID = 0x1;

        /// <summary>
        /// ホットキーのメッセージを受け取るメッセージ定数
        /// </summary>
        const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// ALTキー(MOD_ALT)
        /// CTRLキー(MOD_CONTROL)
        /// SHIFTキー(MOD_SHIFT)
        /// Windowsキー(MOD_WIN)
        /// ※どれか1つだけしか指定できない
        /// ※「+」で連結して複数指定は不可能
        /// </summary>
        const uint MOD_ALT = 0x0001;

        /// <summary>
        /// Each modifier is a separate bit for RegisterHotKey; Register puts exactly one of them,
        /// or none, into _hotKeyModifiers.
        /// </summary>
        const uint MOD_CONTROL = 0x0002;

        const uint MOD_SHIFT = 0x0004;

        const uint MOD_WIN = 0x0008;

        /// <summary>
        /// 「+」で連結して複数指定可能
        /// </summary>
        const uint MOD_NOREPEAT = 0x4000;

        #endregion

        #region 非公開フィールド

        /// <summary>
        /// ホットキー修飾子
        /// </summary>
        private int _hotKeyModifiers;

        /// <summary>
        /// ホットキーのキー
        /// </summary>
        private int _hotKeyKey;

        /// <summary>
        /// マスコットWindow
        /// </summary>
        private KMascotWindow? _window;

        #endregion

        #region Win32API

        /// <summary>
        /// ホットキー登録
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="id"></param>
        /// <param name="modKey"></param>
        /// <param name="vKey"></param>
        [DllImport(@"user32.dll")]
        private static extern int RegisterHotKey(nint hWnd, int id, int modKey, int vKey);

        /// <summary>
        /// ホットキー登録解除
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="id"></param>
        [DllImport(@"user32.dll")]
        private static extern int UnregisterHotKey(nint hWnd, int id);

        #endregion

        #region ViewData

        /// <summary>
        /// ビューデータ
        /// </summary>
        private KCommandWindowViewData.ViewData _viewData = new();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public KCommandWindow()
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
            // The reference is kept so that the hotkey, Escape and Enter can show or hide the
            // mascot, and ClosedAction can close it.
            _window = new KMascotWindow();
            _window.Show();
            DataContext = _viewData;
            // Registration passes this window's handle, so the hotkey is tied to this window; the
            // return value is not checked.
            Register();
            // Subscribed after registration and removed again in ClosedAction, so the handler sees
            // WM_HOTKEY messages only while this window is open.
            ComponentDispatcher.ThreadPreprocessMessage += ComponentDispatcher_ThreadPreprocessMessage;
            base.LoadAction();
        }

        /// <summary>
        /// キー入力を監視し、判断する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            Execute(() =>
            {
                if (e.Key == Key.Escape)
                {
                    // The window is hidden rather than closed, so the registered hotkey can bring
                    // it back with an empty text box.
                    SaveBoth(this);
                    _viewData.ShortcutKey = @"";
                    Visibility = Visibility.Hidden;
                    if (_window.IsNotNull())
                    {
                        _window.Visibility = Visibility.Hidden;
                    }
                }
                else if (e.Key == Key.Enter)
                {
                    // The reserved words are checked before the config lookup, so a launcher entry
                    // with the shortcut kend or klist is never started.
                    if (_viewData.ShortcutKey == @"kend")
                    {
                        // Closing runs ClosedAction, which also closes the mascot and unregisters
                        // the hotkey.
                        Close();
                    }
                    else if (_viewData.ShortcutKey == @"klist")
                    {
                        // The text is cleared before ShowDialog, which blocks until the list
                        // window is closed; this window stays visible meanwhile.
                        _viewData.ShortcutKey = @"";
                        var listWindow = new KListWindow();
                        listWindow.ShowDialog();
                    }
                    else
                    {
                        // The config file is read again on every Enter, so entries changed in the
                        // file take effect without a restart.
                        using var config = new UserConfigData(true);
                        // If several entries share the typed shortcut, only the first in list
                        // order is started.
                        var datum = config.LauncherDataList.Where(x => x.ShortcutKey == _viewData.ShortcutKey);
                        if (datum.Any())
                        {
                            var data = datum.FirstOrDefault();
                            Process ps = new Process();
                            ps.StartInfo.FileName = data!.Path;
                            if (data.Parameter.IsNotNullOrEmpty())
                            {
                                ps.StartInfo.Arguments = data.Parameter;
                            }
                            ps.StartInfo.CreateNoWindow = true;
                            // With shell execute, Path may also be a document opened by its
                            // associated program, and the RunAs verb below can request elevation.
                            ps.StartInfo.UseShellExecute = true;
                            if (data.WorkingPath.IsNotNullOrEmpty())
                            {
                                ps.StartInfo.WorkingDirectory = data.WorkingPath;
                            }
                            if (data.IsAdmin)
                            {
                                ps.StartInfo.Verb = @"RunAs";
                            }
                            ps.Start();
                        }
                        // These steps run whether or not a match was found, so an unknown shortcut
                        // just clears and hides the windows.
                        _viewData.ShortcutKey = @"";
                        Visibility = Visibility.Hidden;
                        if (_window.IsNotNull())
                        {
                            _window.Visibility = Visibility.Hidden;
                        }
                    }
                }
                return;
            }, new ExecuteOptions()
            {
                IsWriteEventLog = false
            });
        }

        /// <summary>
        /// ウィンドウクローズ処理
        /// </summary>
        protected override void ClosedAction()
        {
            if (_window.IsNotNull())
            {
                _window.Close();
            }
            Unregister();
            ComponentDispatcher.ThreadPreprocessMessage -= ComponentDispatcher_ThreadPreprocessMessage;
            base.ClosedAction();
        }

        #endregion

        #region イベント

        /// <summary>
        /// MouseLeftButtonDownイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KCommand_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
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
        private void KCommand_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Execute(() =>
            {
                SaveLocation(this);
                return;
            });
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ホットキー登録
        /// </summary>
        /// <returns></returns>
        private int Register()
        {
            //WindowからWindowハンドルを取得する
            WindowInteropHelper wih = new WindowInteropHelper(this);

            // Maps the setting text to one modifier flag, e.g. MOD_CONTROL gives 0x0002; a null or
            // unrecognised value gives 0, which registers the bare key with no modifier.
            switch (ConfigUtil.ModKey)
            {
                case @"MOD_ALT":
                    _hotKeyModifiers = (int)MOD_ALT;
                    break;
                case @"MOD_CONTROL":
                    _hotKeyModifiers = (int)MOD_CONTROL;
                    break;
                case @"MOD_SHIFT":
                    _hotKeyModifiers = (int)MOD_SHIFT;
                    break;
                case @"MOD_WIN":
                    _hotKeyModifiers = (int)MOD_WIN;
                    break;
                default:
                    _hotKeyModifiers = 0x0;
                    break;
            }
            // The Key setting is a WPF Key enum number converted to a Win32 virtual key, e.g. 44
            // (Key.A) becomes 0x41.
            _hotKeyKey = KeyInterop.VirtualKeyFromKey((Key)ConfigUtil.Key);

            //戻り値：成功=>0以外 失敗=>0
            return RegisterHotKey(wih.Handle, HOTKEY_ID, _hotKeyModifiers, _hotKeyKey);
        }

        /// <summary>
        /// ホットキー登録解除
        /// </summary>
        /// <returns></returns>
        private int Unregister()
        {
            // Uses the same window handle and HOTKEY_ID as Register, which is what identifies the
            // registration to remove.
            WindowInteropHelper wih = new WindowInteropHelper(this);

            //戻り値：成功=>0以外 失敗=>0
            return UnregisterHotKey(wih.Handle, HOTKEY_ID);
        }

        /// <summary>
        /// スレッド前処理
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="handled"></param>
        private void ComponentDispatcher_ThreadPreprocessMessage(ref MSG msg, ref Boolean handled)
        {
            // Every message of the thread passes through here; other messages return without
            // setting handled, so normal processing continues.
            if (msg.message != WM_HOTKEY) return;
            // wParam carries the id given to RegisterHotKey, so only this window's hotkey reacts.
            if (msg.wParam.ToInt32() == HOTKEY_ID)
            {
                if (_window.IsNotNull())
                {
                    _window.Show();
                }
                Visibility = Visibility.Visible;
                // Activation brings the window to the foreground, so the following Focus call can
                // put keyboard input into the text box.
                Activate();
                ShortcutKeyTextBox.Focus();
            }
        }

        #endregion
    }
}
