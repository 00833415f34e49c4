/*
 * Checks that setting ShortcutKey to "np", then "np" again, then "" raises PropertyChanged with
 * that name twice, so the repeated same value is expected to notify nothing.
 */
using System.Collections.Generic;
using KLauncher.UI;
using Xunit;

namespace KLauncherWPF.Tests;

/// <summary>
/// コマンドウィンドウのテキストボックスへの変更通知のテスト
/// </summary>
public class KCommandWindowViewDataTests
{
    [Fact]
    public void ChangedShortcutKeyNotifiesOnce()
    {
        var viewData = new KCommandWindowViewData.ViewData();
        var names = new List<string?>();
        viewData.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

        viewData.ShortcutKey = "np";
        viewData.ShortcutKey = "np";
        viewData.ShortcutKey = "";

        Assert.Equal(new[] { "ShortcutKey", "ShortcutKey" }, names);
    }
}
