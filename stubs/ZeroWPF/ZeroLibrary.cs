// Zeroフレームワーク(作者独自のライブラリで入手不可)の代替実装です。
// プロジェクトから呼ばれるメンバーのみを持ちます。
using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;

namespace Zero.ZeroLibrary.ZeroUtility
{
    /// <summary>
    /// 設定ファイルユーティリティの基底クラス
    /// </summary>
    public class ZeroConfigUtil
    {
        #region メソッド

        /// <summary>
        /// 設定ファイル(appSettings)からキーの値を取得する
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>値。無い場合はnull</returns>
        public static string? GetValue(string key) => ConfigurationManager.AppSettings[key];

        #endregion
    }
}

namespace Zero.ZeroLibrary.ZeroExtension
{
    /// <summary>
    /// 文字列の拡張メソッド
    /// </summary>
    public static class StringExtension
    {
        #region メソッド

        /// <summary>
        /// 数値に変換する。変換できない時はdefaultValueを返す
        /// </summary>
        /// <param name="value">文字列</param>
        /// <param name="defaultValue">既定値</param>
        public static int ToIntEx(this string? value, int defaultValue) => int.TryParse(value, out var result) ? result : defaultValue;

        /// <summary>
        /// nullまたは空文字か否か
        /// </summary>
        /// <param name="value">文字列</param>
        public static bool IsNullOrEmpty(this string? value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// nullでも空文字でもないか否か
        /// </summary>
        /// <param name="value">文字列</param>
        public static bool IsNotNullOrEmpty(this string? value) => !string.IsNullOrEmpty(value);

        #endregion
    }

    /// <summary>
    /// オブジェクトの拡張メソッド
    /// </summary>
    public static class ObjectExtension
    {
        #region メソッド

        /// <summary>
        /// nullでないか否か
        /// </summary>
        /// <param name="value">オブジェクト</param>
        public static bool IsNotNull([NotNullWhen(true)] this object? value) => value != null;

        #endregion
    }
}

namespace Zero.ZeroLibrary.ZeroException
{
    /// <summary>
    /// 入力チェックエラー(メッセージを利用者に表示する)
    /// </summary>
    public class ZeroValidatorException : Exception
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">利用者に表示するメッセージ</param>
        public ZeroValidatorException(string message)
            : base(message)
        {
        }

        #endregion
    }
}

namespace Zero.ZeroLibrary.ZeroComponent
{
    /// <summary>
    /// XMLファイルの読み書きコンポーネント
    /// </summary>
    public class ZeroXmlComponent : IDisposable
    {
        #region プロパティ

        /// <summary>
        /// XMLファイルのパス
        /// </summary>
        public string FilePath { get; set; } = @"";

        #endregion

        #region メソッド

        /// <summary>
        /// オブジェクトをXMLとしてFilePathへ書き込む(フォルダが無ければ作成する)
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="data">書き込むオブジェクト</param>
        public void Serialize<T>(T data)
        {
            var directoryName = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directoryName!);
            using var stream = new FileStream(FilePath, FileMode.Create);
            new XmlSerializer(typeof(T)).Serialize(stream, data);
        }

        /// <summary>
        /// FilePathのXMLを読み込み、オブジェクトに戻す
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        public T Deserialize<T>()
        {
            using var stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream)!;
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
