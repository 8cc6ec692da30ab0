using System.Collections.Generic;

namespace GALRANIA.Common
{
    /// <summary>
    /// グロバルスコープ上でのオプション
    /// </summary>
    internal class EvaluateOption
    {
        /// <summary>
        /// ▽を含めないメニュー
        /// </summary>
        internal string Menu;
        /// <summary>
        /// 表示メニュー
        /// </summary>
        internal string SubMenu;
        /// <summary>
        /// テキストを表示
        /// </summary>
        internal string Text;
        /// <summary>
        /// ヘルプを表示
        /// </summary>
        internal string Help;
        /// <summary>
        /// タグを表示
        /// </summary>
        internal string Tag;
        /// <summary>
        /// 値を表示
        /// </summary>
        internal string Value;

        /// <summary>
        /// 数字キー割当て
        /// </summary>
        internal int Id;

        /// <summary>
        /// ファイル名パターンマークに置き換わる表示
        /// </summary>
        internal string ShowValue;

        /// <summary>
        /// コンストラクタ（識別子を更新）
        /// ファイル名パターンの文字列設定追加用
        /// </summary>
        /// <param name="option">元オプション</param>
        /// <param name="value">置き換え値</param>
        internal EvaluateOption(EvaluateOption option, string value) :
            this(option.Menu, option.SubMenu, option.Text, value, option.Help, option.Tag)
        {
            Id = option.Id;
            ShowValue = option.ShowValue;
        }

        /// <summary>
        /// コンストラクタ: 単一オプション番号付与
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="subMenu"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="help"></param>
        /// <param name="tag"></param>
        /// <param name="id"></param>
        internal EvaluateOption(string menu, string subMenu, string text, string value, string help, string tag, bool id)
        {
            Menu = menu;
            SubMenu = subMenu;
            Text = text;
            Value = value;
            Help = help;
            Tag = tag;
            Id = id ? 0 : -1;
            ShowValue = string.Empty;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="subMenu"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="help"></param>
        /// <param name="tag"></param>
        internal EvaluateOption(string menu, string subMenu, string text, string value, string help, string tag) :
            this(menu, subMenu, text, value, help, tag, false)
        {
        }

        /// <summary>
        /// 表示する文字列を戻す
        /// </summary>
        /// <returns></returns>
        internal string Caption(int firstIndexFieldId, List<string> indexFieldValues)
        {
            // 索引値の場合
            if (Tag.StartsWith("<IndexValue"))
            {
                // 索引値の存在なし
                if (firstIndexFieldId + indexFieldValues.Count <= Id)
                {
                    return string.Empty;
                }
                string caption = Utilities.GetValue(indexFieldValues, Id - firstIndexFieldId);

                // 索引値が入力済の場合
                if (!string.IsNullOrEmpty(caption))
                {
                    return caption;
                }
            }
            return Text;
        }

        /// <summary>
        /// アクセラレータに表示する文字列を更新
        /// </summary>
        /// <returns></returns>
        internal void UpdateShow(List<string> indexFieldNames)
        {
            // 索引値の場合
            if (Tag.StartsWith("<IndexValue"))
            {
                ShowValue = string.Empty;
                int lastIndexFieldId = System.Convert.ToInt32(Tag.Substring(11, Tag.Length - 12));
                if (0 < lastIndexFieldId && lastIndexFieldId <= indexFieldNames.Count)
                {
                    ShowValue = string.Format("{{@{0}}}", indexFieldNames[lastIndexFieldId - 1]);
                }
            }
        }
    }
}
