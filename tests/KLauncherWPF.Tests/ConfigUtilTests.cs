/*
 * Points the configuration file at the program's built settings beside the test output, then
 * checks that ConfigUtil reads modifier MOD_ALT and key 54 from it.
 */
using System;
using System.IO;
using KLauncherWPF.Library;
using Xunit;

namespace KLauncherWPF.Tests;

/// <summary>
/// ホットキー設定の読み込みのテスト
/// </summary>
public class ConfigUtilTests
{
    [Fact]
    public void ShippedSettingsGiveAltK()
    {
        // プログラムの設定ファイル(App.configのビルド結果)を読む
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(AppContext.BaseDirectory, "KLauncherWPF.dll.config"));

        Assert.Equal("MOD_ALT", ConfigUtil.ModKey);
        Assert.Equal(54, ConfigUtil.Key);
    }
}
