/*
 * Round-trips the shortcut list through UserConfigData's saved file. The constructor deletes any
 * saved file first, so each test starts with nothing on disk. One test saves two entries and reads
 * them back in order; the other checks that loading with no file gives an empty list.
 */
using System.IO;
using KLauncherWPF.Library;
using Xunit;

namespace KLauncherWPF.Tests;

/// <summary>
/// ショートカット一覧の保存と読み込みのテスト
/// </summary>
public class UserConfigDataTests
{
    /// <summary>
    /// コンストラクタ(保存済みのファイルを消す)
    /// </summary>
    public UserConfigDataTests()
    {
        var filePath = new UserConfigData().XmlFilePath;
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }

    [Fact]
    public void SavedListComesBackWhole()
    {
        using (var config = new UserConfigData(false))
        {
            config.LauncherDataList.Add(new UserConfigData.LauncherDataDetail { ShortcutKey = "np", Path = @"C:\Windows\notepad.exe", Parameter = "a.txt", WorkingPath = @"C:\Temp", IsAdmin = true });
            config.LauncherDataList.Add(new UserConfigData.LauncherDataDetail { ShortcutKey = "doc", Path = @"C:\Users" });
            config.Save();
        }

        // A second instance is used so the checks read what was saved rather than the first
        // object's list.
        using var loaded = new UserConfigData(true);
        var list = loaded.LauncherDataList;
        Assert.Equal(2, list.Count);
        Assert.Equal(("np", @"C:\Windows\notepad.exe", "a.txt", @"C:\Temp", true), (list[0].ShortcutKey, list[0].Path, list[0].Parameter, list[0].WorkingPath, list[0].IsAdmin));
        // Parameter and WorkingPath were never set for this entry, so they are expected back as
        // null and IsAdmin as false.
        Assert.Equal(("doc", @"C:\Users", (string?)null, (string?)null, false), (list[1].ShortcutKey, list[1].Path, list[1].Parameter, list[1].WorkingPath, list[1].IsAdmin));
    }

    [Fact]
    public void NoSavedFileGivesEmptyList()
    {
        using var config = new UserConfigData(true);
        Assert.Empty(config.LauncherDataList);
    }
}
