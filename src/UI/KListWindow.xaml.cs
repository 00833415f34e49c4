/*
 * Edits the launcher's shortcut list. On load, it copies each entry of the user configuration into
 * an observable list of row objects, and that list becomes the window's data context. The add and
 * delete actions change only this in-memory list. The execute action asks for confirmation,
 * validates every row and writes the rows back through a second configuration object. Nothing
 * reaches the configuration until the execute action passes every check, and the nested view-data
 * classes raise change notifications only when a value actually differs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zero.ZeroEntity;
using Zero.ZeroLibrary.ZeroException;
using Zero.ZeroLibrary.ZeroExtension;

namespace KLauncher.UI
{
    /// <summary>
    /// KListWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class KListWindow : ZeroWPF.ZeroBaseWindow
    {

        /// <summary>
        /// View
        /// </summary>
        KListWindowViewData.ViewData _viewData = new KListWindowViewData.ViewData();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public KListWindow()
            : base()
        {

            InitializeComponent();
        }

        /// <summary>
        /// 初期データ取得処理
        /// </summary>
        protected override void LoadAction()
        {

            // 実行ファイルのディレクトリを基に情報ファイルのパスを用意
            this.UserConfigSaveRootDirectoryType = ZeroGlobals.UserConfigSaveRootDirectoryType.Exe;

            // 情報ファイルからデータを取得
            using (var userConfig = new KLauncherWPF.Library.UserConfigData(true))
            {

                // Each stored entry becomes one row with its five fields copied one by one. A
                // field added to the stored entry must also be copied here and in the save loop,
                // or it is lost on a load-and-save round trip.
                foreach (var detData in userConfig.LauncherDataList)
                {

                    KListWindowViewData.ViewDetData viewDetData = new KListWindowViewData.ViewDetData();
                    viewDetData.ShortcutKey = detData.ShortcutKey;
                    viewDetData.Path = detData.Path;
                    viewDetData.Parameter = detData.Parameter;
                    viewDetData.WorkingPath = detData.WorkingPath;
                    viewDetData.IsAdmin = detData.IsAdmin;
                    _viewData.DetDataList.Add(viewDetData);

                }

            }

            // Assigned after the list is filled, so bound controls show the loaded rows. The add
            // and delete actions later edit this same collection instance.
            this.DataContext = _viewData;
            base.LoadAction();

        }


        /// <summary>
        /// 実行ボタン処理
        /// </summary>
        protected override void ExecuteAction()
        {

            // 処理続行するか確認
            if (!ShowConfirmMessage("本当に保存しますか？")) return;

            // Grouping runs over all rows before any row is checked for blanks. Two rows whose
            // keys are both null fall into one group and are reported as a duplicate with an empty
            // key, rather than as unentered. Keys are compared with case-sensitive string
            // equality, so "a" and "A" do not clash.
            var duplicateCheck = _viewData.DetDataList.GroupBy(x => x.ShortcutKey);
            foreach (var dup in duplicateCheck)
            {
                if (dup.Count() > 1) throw new ZeroValidatorException(string.Format("ショートカットキー[{0}]が重複しています。", dup.Key));
            }

            using (var userConfig = new KLauncherWPF.Library.UserConfigData(false))
            {
                // 入力された内容を情報ファイルに保存
                foreach (var detData in _viewData.DetDataList)
                {

                    // The first failing row throws from inside the using block, so Save below is
                    // never reached and none of the rows are written, including those already
                    // added to the list.
                    if (detData.ShortcutKey.IsNullOrEmpty())
                    {
                        throw new ZeroValidatorException("ショートカットキーが未入力の行があります。");
                    }

                    if (detData.Path.IsNullOrEmpty())
                    {
                        throw new ZeroValidatorException("ファイルパス/フォルダパスが未入力の行があります。");
                    }

                    // Exact, case-sensitive comparison: "klist" is rejected but "KList" passes.
                    if (detData.ShortcutKey == "kend" || detData.ShortcutKey == "klist")
                    {
                        throw new ZeroValidatorException(string.Format("[{0}]はシステムで利用されているためショートカットキーとして利用できません。", detData.ShortcutKey));
                    }

                    var saveData = new KLauncherWPF.Library.UserConfigData.LauncherDataDetail();
                    saveData.ShortcutKey = detData.ShortcutKey;
                    saveData.Path = detData.Path;
                    saveData.Parameter = detData.Parameter;
                    saveData.WorkingPath = detData.WorkingPath;
                    saveData.IsAdmin = detData.IsAdmin;

                    userConfig.LauncherDataList.Add(saveData);

                }

                // Reached only when every row has passed all three checks, so the configuration is
                // written once with the full set of rows.
                userConfig.Save();
            }

            // 正常終了
            ShowMessage("保存しました。");
            // Runs only after a successful save, because any failed check has already thrown
            // before this point.
            base.ExecuteAction();

        }

        /// <summary>
        /// 行追加
        /// </summary>
        protected override void AddAction()
        {

            // The new row starts with null text fields and IsAdmin false. Saving fails validation
            // until its shortcut key and path are filled in.
            _viewData.DetDataList.Add(new KListWindowViewData.ViewDetData());

            base.AddAction();
        }

        /// <summary>
        /// 行削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {

            Execute(() =>
            {

                var row = GetRowData<KListWindowViewData.ViewDetData>(sender);

                var confirmMsg = "";
                // Picks the confirmation text by whether the row has a key. For example, a row
                // with key "mail" asks 「mail」を本当に削除しますか？, while a freshly added empty row gets the
                // generic question.
                if (row.ShortcutKey.IsNullOrEmpty())
                    confirmMsg = "本当に削除しますか？";
                else
                    confirmMsg = string.Format("「{0}」を本当に削除しますか？", row.ShortcutKey);

                // 処理続行するか確認
                if (!ShowConfirmMessage(confirmMsg)) return;

                // Removal touches only the bound collection. The stored entry stays in the
                // configuration until the next successful save, as the following message tells the
                // user.
                _viewData.DetDataList.Remove(row);

                ShowMessage("削除しました。\r\n削除を反映するには[保存]を実行してください。");

            });

        }

    }


    /// <summary>
    /// KListWindowViewData
    /// </summary>
    public class KListWindowViewData
    {
        #region ViewData

        public class ViewData : ZeroBaseViewData
        {
            /// <summary>
            /// ランチャーデータ情報リスト
            /// </summary>
            private ObservableCollection<ViewDetData> _detDataList = new ObservableCollection<ViewDetData>();
            public ObservableCollection<ViewDetData> DetDataList
            {
                get { return _detDataList; }
                set
                {
                    // Replacing the whole collection raises a change notification so bindings
                    // attach to the new instance. Adding or removing items notifies through the
                    // observable collection itself, without this setter.
                    if (_detDataList != value)
                    {
                        _detDataList = value;
                        NotifyPropertyChanged(this, o => DetDataList);
                    }
                }
            }

        }

        public class ViewDetData : ZeroBaseViewData
        {
            /// <summary>
            /// ショートカットキー
            /// </summary>
            private string _shortcutKey;
            public string ShortcutKey
            {
                get { return _shortcutKey; }
                set
                {
                    // Assigning the same text again raises no notification. Null and the empty
                    // string count as different values here, so switching between them does
                    // notify.
                    if (_shortcutKey != value)
                    {
                        _shortcutKey = value;
                        NotifyPropertyChanged(this, o => ShortcutKey);
                    }
                }
            }

            /// <summary>
            /// ファイル/フォルダパス
            /// </summary>
            private string _path;
            public string Path
            {
                get { return _path; }
                set
                {
                    if (_path != value)
                    {
                        _path = value;
                        NotifyPropertyChanged(this, o => Path);
                    }
                }
            }

            /// <summary>
            /// パラメータ
            /// </summary>
            private string _parameter;
            public string Parameter
            {
                get { return _parameter; }
                set
                {
                    if (_parameter != value)
                    {
                        _parameter = value;
                        NotifyPropertyChanged(this, o => Parameter);
                    }
                }
            }

            /// <summary>
            /// 作業パス
            /// </summary>
            private string _workingPath;
            public string WorkingPath
            {
                get { return _workingPath; }
                set
                {
                    if (_workingPath != value)
                    {
                        _workingPath = value;
                        NotifyPropertyChanged(this, o => WorkingPath);
                    }
                }
            }

            /// <summary>
            /// 管理者権限で起動するか
            /// </summary>
            private bool _isAdmin;
            public bool IsAdmin
            {
                get { return _isAdmin; }
                set
                {
                    // Same rule as the text properties: a notification is raised only when the
                    // flag actually flips.
                    if (_isAdmin != value)
                    {
                        _isAdmin = value;
                        NotifyPropertyChanged(this, o => IsAdmin);
                    }
                }
            }

        }
        #endregion ViewData

    }
}
