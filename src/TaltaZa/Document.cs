/*
 * Wraps a platform document to replace its number with a caller-assigned 1-based sequence number
 * while passing creation time, index data and pages straight through. The lookup of a value by
 * label is done here by looping over the wrapped document's labels rather than by calling its own
 * label lookup.
 */
using System;

using Kofax.Eclipse.Base;

namespace TaltaZa
{
    /// <summary>
    /// カスタムIDocumentクラス: 処理対象の文書を提供
    /// </summary>
    internal class Document : IDocument
    {
        private readonly IDocument m_Document;
        private readonly int m_Number;

        /// <summary>
        /// IDocumentクラスのコンストラクタ
        /// </summary>
        /// <param name="document"></param>
        /// <param name="number"></param>
        internal Document(IDocument document, int number)
        {
            m_Document = document;
            // Set by Batch.AppendDocument from the append order.
            m_Number = number;
        }
        #region IDocument members

        /// <summary>
        /// 読込順の文書番号（1～）
        /// </summary>
        public int Number
        {
            get { return m_Number; }
        }

        /// <summary>
        /// 文書の作成日時
        /// </summary>
        public DateTime CreationDateTime
        {
            get { return m_Document.CreationDateTime; }
        }

        /// <summary>
        /// 索引フィールド値の個数（バッチクラス リストの索引フィールドの数）
        /// </summary>
        public int IndexDataCount
        {
            get { return m_Document.IndexDataCount; }
        }

        /// <summary>
        /// 引数[position]で指定した位置の索引フィールドの識別子（UUID）を戻す
        /// </summary>
        /// <param name="position">位置（1～）</param>
        /// <returns>索引フィールドの識別子（UUID）</returns>
        public Guid GetIndexDataId(int position)
        {
            return m_Document.GetIndexDataId(position);
        }

        /// <summary>
        /// 引数[position]で指定した位置の索引フィールドのラベルを戻す
        /// </summary>
        /// <param name="position">位置（1～）</param>
        /// <returns>索引フィールドのラベル</returns>
        public string GetIndexDataLabel(int position)
        {
            return m_Document.GetIndexDataLabel(position);
        }

        /// <summary>
        /// 引数[position]で指定した位置の索引フィールドの値を戻す
        /// パスワードの場合はマスクした文字列を戻すため、ImportConnectorではこのメソッドを使用すること
        /// </summary>
        /// <param name="position">位置（1～）</param>
        /// <returns>文字列型索引値</returns>
        public string GetIndexDataValue(int position)
        {
            return m_Document.GetIndexDataValue(position);
        }

        /// <summary>
        /// 引数[label]で指定したラベルのある索引フィールド値を戻す
        /// パスワードの場合はマスクした文字列を戻すため、ImportConnectorではこのメソッドを使用すること
        /// </summary>
        /// <param name="label">ラベル</param>
        /// <returns>文字列型索引値</returns>
        public string GetIndexDataValue(string label)
        {
            // Scans positions from 0 up to IndexDataCount minus 1 and returns the value at the
            // first exact, case-sensitive label match.
            for (int i = 0; i < IndexDataCount; i++)
            {
                if (label == GetIndexDataLabel(i))
                {
                    return GetIndexDataValue(i);
                }
            }
            // An absent label yields an empty string rather than an exception, so it looks the
            // same to callers as an empty value.
            return string.Empty;
        }

        /// <summary>
        /// 文書のページの数
        /// </summary>
        public int PageCount
        {
            get { return m_Document.PageCount; }
        }

        /// <summary>
        /// 引数[pageNumber]で指定した位置のページを戻す
        /// </summary>
        /// <param name="pageNumber">ページの読込順の文書番号（1～）</param>
        /// <returns></returns>
        public IPage GetPage(int pageNumber)
        {
            return m_Document.GetPage(pageNumber);
        }
        #endregion
    }
}
