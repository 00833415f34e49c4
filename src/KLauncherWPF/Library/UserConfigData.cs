/*
 * Holds the launcher entries that map a typed shortcut to a program to start, and reads and writes
 * them as XML. Both constructors point XmlFilePath at the Files folder beside the entry assembly,
 * named after the running process. Only the bool constructor given true loads that file, copying
 * its LauncherDataList into the new instance. Save writes the whole instance back to the same
 * path, and the nested LauncherDataDetail type is stored once per entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Zero.ZeroEntity.ZeroUserConfig;
using Zero.ZeroLibrary.ZeroComponent;

namespace KLauncherWPF.Library;

/// <summary>
/// ユーザ設定ファイルデータクラス
/// </summary>
[Serializable]
public class UserConfigData : ZeroBaseUserConfigData
{
    #region フィールド情報

    /// <summary>
    /// ランチャーデータ一覧リスト
    /// </summary>
    private List<LauncherDataDetail> _launcherDataList = new List<LauncherDataDetail>();

    #endregion

    #region プロパティ情報

    /// <summary>
    /// ランチャーデータ一覧リスト
    /// </summary>
    [XmlElement("launcherData")]
    public List<LauncherDataDetail> LauncherDataList
    {
        get { return _launcherDataList; }
        set { _launcherDataList = value; }
    }
    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UserConfigData()
    {
        var appFullPath = Assembly.GetEntryAssembly()!.Location;
        var appDirectoryName = Path.GetDirectoryName(appFullPath);
        // No extension is added: for an executable at C:\App\KLauncher.exe running as process
        // KLauncher, the path becomes C:\App\Files\KLauncher.
        XmlFilePath = Path.Combine(appDirectoryName!, @"Files", Process.GetCurrentProcess().ProcessName);
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <remarks>
    /// 初期化実行の時はisInitializeにTrueを渡して下さい
    /// </remarks>
    public UserConfigData(bool isInitialize)
    {
        var appFullPath = Assembly.GetEntryAssembly()!.Location;
        var appDirectoryName = Path.GetDirectoryName(appFullPath);
        XmlFilePath = Path.Combine(appDirectoryName!, @"Files", Process.GetCurrentProcess().ProcessName);
        // With false the list keeps its empty initial value and nothing is read from disk, just as
        // with the parameterless constructor.
        if (isInitialize)
        {
            Initialize();
        }
    }

    #endregion

    #region 初期化処理

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <remarks>
    /// コンストラクタの引数にTRUEを渡すと呼び出し可能
    /// </remarks>
    private void Initialize()
    {
        // A missing file is not treated as an error; the instance simply keeps an empty launcher
        // list.
        if (!File.Exists(XmlFilePath))
        {
            return;
        }

        using var xml = new ZeroXmlComponent();
        xml.FilePath = XmlFilePath;
        var userConfigData = xml.Deserialize<UserConfigData>();
        // Only the list is taken from the loaded instance; the rest of that object is dropped when
        // the method returns.
        LauncherDataList = userConfigData.LauncherDataList;
    }

    #endregion

    #region 保存処理

    /// <summary>
    /// 保存処理
    /// </summary>
    public void Save()
    {
        using var xml = new ZeroXmlComponent();
        xml.FilePath = XmlFilePath;
        // Writes the current in-memory list, including any entries changed since loading, to the
        // same path Initialize reads from.
        xml.Serialize<UserConfigData>(this);
    }

    #endregion

    /// <summary>
    /// ランチャーデータ一覧情報
    /// </summary>
    [Serializable]
    public class LauncherDataDetail
    {
        #region フィールド情報

        /// <summary>
        /// ショートカットキー
        /// </summary>
        private string _shortcutKey;

        /// <summary>
        /// パス
        /// </summary>
        private string _path;

        /// <summary>
        /// パラメータ
        /// </summary>
        private string _parameter;

        /// <summary>
        /// 作業ディレクトリ
        /// </summary>
        private string _workingPath;

        /// <summary>
        /// 管理者権限で起動するか否か
        /// </summary>
        private bool _isAdmin;

        #endregion

        #region プロパティ情報

        /// <summary>
        /// ショートカットキーのプロパティ
        /// </summary>
        [XmlElement("shortcutKey")]
        public string ShortcutKey
        {
            // Compared by exact, case-sensitive string equality with the text typed into the
            // command window.
            get { return _shortcutKey; }
            set { _shortcutKey = value; }
        }

        /// <summary>
        /// パスのプロパティ
        /// </summary>
        [XmlElement("path")]
        public string Path
        {
            get { return _path; }
            // Becomes the FileName of the process started for this entry.
            set { _path = value; }
        }

        /// <summary>
        /// パラメータのプロパティ
        /// </summary>
        [XmlElement("parameter")]
        public string Parameter
        {
            get { return _parameter; }
            // Passed as the process arguments only when it is neither null nor empty.
            set { _parameter = value; }
        }

        /// <summary>
        /// 作業ディレクトリのプロパティ
        /// </summary>
        [XmlElement("workingPath")]
        public string WorkingPath
        {
            get { return _workingPath; }
            // Used as the process working directory only when it is neither null nor empty.
            set { _workingPath = value; }
        }

        /// <summary>
        /// 管理者権限で起動するか否かのプロパティ
        /// </summary>
        [XmlElement("isAdmin")]
        public bool IsAdmin
        {
            get { return _isAdmin; }
            // When true, the process is started with the RunAs verb.
            set { _isAdmin = value; }
        }

        #endregion
    }
}
