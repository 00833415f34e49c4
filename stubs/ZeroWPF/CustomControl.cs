// Zeroフレームワーク(作者独自のライブラリで入手不可)の代替実装です。
// プロジェクトから呼ばれるメンバーのみを持ちます。
using System.Windows.Controls;

namespace ZeroWPF.UI.CustomControl
{
    /// <summary>
    /// メニューボタン
    /// </summary>
    public class ZeroMenuButton : Button
    {
    }

    /// <summary>
    /// 画像ボタン
    /// </summary>
    public class ZeroImageButton : Button
    {
    }
}
