using Zero.ZeroLibrary.ZeroExtension;
using Zero.ZeroLibrary.ZeroUtility;

namespace KLauncherWPF.Library;

/// <summary>
/// 設定ファイルユーティリティクラス
/// </summary>
public class ConfigUtil : ZeroConfigUtil
{
    #region プロパティ

    /// <summary>
    /// キー 
    /// </summary>
    public static int Key => GetValue(@"Key").ToIntEx(-1);

    /// <summary>
    /// 修飾キー
    /// </summary>
    public static string? ModKey => GetValue(@"ModKey");

    #endregion
}
