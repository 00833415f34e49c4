/*
 * Bindable view data for the command window, holding the shortcut text and raising a change
 * notification when that text changes.
 */
using System.Linq.Expressions;
using Zero.ZeroEntity;

namespace KLauncher.UI
{
    /// <summary>
    /// KCommandWindowViewDataクラス
    /// </summary>
    public class KCommandWindowViewData
    {
        /// <summary>
        /// ビューデータクラス
        /// </summary>
        public class ViewData : ZeroBaseViewData
        {
            #region フィールド情報

            /// <summary>
            /// ショートカットキー
            /// </summary>
            private string _shortcutKey;

            #endregion

            #region プロパティ情報

            /// <summary>
            /// ショートカットキーのプロパティ
            /// </summary>
            public string ShortcutKey
            {
                get { return _shortcutKey; }
                set
                {
                    // An equal value raises nothing, e.g. clearing an already empty text box sends
                    // no notification.
                    if (_shortcutKey != value)
                    {
                        _shortcutKey = value;
                        // The property is named by an expression, so the notification stays
                        // correct if the property is renamed.
                        NotifyPropertyChanged(this, o => ShortcutKey);
                    }
                }
            }

            #endregion
        }
    }
}
