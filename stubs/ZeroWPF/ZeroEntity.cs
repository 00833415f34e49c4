// Zeroフレームワーク(作者独自のライブラリで入手不可)の代替実装です。
// プロジェクトから呼ばれるメンバーのみを持ちます。
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace Zero.ZeroEntity
{
    /// <summary>
    /// 共通定義
    /// </summary>
    public static class ZeroGlobals
    {
        /// <summary>
        /// ユーザ設定ファイルの保存先
        /// </summary>
        public enum UserConfigSaveRootDirectoryType
        {
            /// <summary>
            /// 実行ファイルのフォルダ
            /// </summary>
            Exe,

            /// <summary>
            /// 実行ファイルのフォルダのFilesフォルダ
            /// </summary>
            FileDirectoryName
        }
    }

    /// <summary>
    /// ビューデータの基底クラス
    /// </summary>
    public class ZeroBaseViewData : INotifyPropertyChanged
    {
        #region イベント

        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        #region メソッド

        /// <summary>
        /// 式が指すプロパティの名前でPropertyChangedを発生させる
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="property">プロパティを指す式</param>
        protected void NotifyPropertyChanged<T, TProperty>(T sender, Expression<Func<T, TProperty>> property)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}

namespace Zero.ZeroEntity.ZeroUserConfig
{
    /// <summary>
    /// ユーザ設定ファイルデータの基底クラス
    /// </summary>
    public class ZeroBaseUserConfigData : IDisposable
    {
        #region プロパティ

        /// <summary>
        /// XMLファイルのパス(XMLには書き込まない)
        /// </summary>
        [XmlIgnore]
        public string XmlFilePath { get; set; } = @"";

        #endregion

        #region メソッド

        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
