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
    /// キー2
    /// </summary>
    public static string? ModKey => GetValue(@"ModKey");

    #endregion
}
