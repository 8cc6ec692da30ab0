/*
 * Wraps a platform batch to expose a chosen name and a separately built list of documents. Callers
 * append documents one at a time, and each is wrapped in Document with a 1-based number equal to
 * its position, so DocumentCount and GetDocument see only appended documents, not those of the
 * wrapped batch. Creation time, index fields and the first document number come from the wrapped
 * batch, while every image and page count reports zero.
 */
using System;
using System.Collections.Generic;

using Kofax.Eclipse.Base;

namespace TaltaZa
{
    /// <summary>
    /// カスタムIBatchExクラス: 処理対象のバッチを提供
    /// </summary>
    internal class Batch : IBatchEx
    {
        private readonly IBatch m_Batch;
        private readonly string m_BatchName;
        /// <summary>
        /// Filled only through AppendDocument; starts empty.
        /// </summary>
        private readonly List<IDocument> m_Document;

        /// <summary>
        /// IBatchクラスのコンストラクタ
        /// </summary>
        /// <param name="batch">IBatchクラスの実体</param>
        internal Batch(IBatch batch) : this(batch, batch.Name) { }

        /// <summary>
        /// IBatchクラスのコンストラクタ
        /// </summary>
        /// <param name="batch">IBatchクラスの実体</param>
        internal Batch(IBatch batch, string batchName)
        {
            m_Batch = batch;
            m_BatchName = batchName;
            m_Document = new List<IDocument>();
        }

        /// <summary>
        /// 文書を追加する
        /// </summary>
        /// <param name="document">IDocumentクラスを実体</param>
        internal void AppendDocument(IDocument document)
        {
            // Numbering follows append order: the third call creates a document numbered 3.
            m_Document.Add(new Document(document, m_Document.Count + 1));
        }
        #region IBatchEx members

        /// <summary>
        /// バッチ名
        /// </summary>
        public string Name
        {
            get { return m_BatchName; }
        }

        /// <summary>
        /// バッチの作成日時
        /// </summary>
        public DateTime CreationDateTime
        {
            get { return m_Batch.CreationDateTime; }
        }

        /// <summary>
        /// バッチの索引フィールド数
        /// </summary>
        public int IndexFieldCount
        {
            get { return m_Batch.IndexFieldCount; }
        }

        /// <summary>
        /// 索引フィールドの属性
        /// </summary>
        /// <param name="position">位置</param>
        /// <returns>IIndexFieldを戻す</returns>
        public IIndexField GetIndexField(int position)
        {
            return m_Batch.GetIndexField(position);
        }

        /// <summary>
        /// バッチの文書数
        /// </summary>
        public int DocumentCount
        {
            get { return m_Document.Count; }
        }

        /// <summary>
        /// バッチに含まれる最初の文書のバッチ内文書番号
        /// </summary>
        public int FirstDocumentNumber
        {
            get { return m_Batch.FirstDocumentNumber; }
        }

        /// <summary>
        /// バッチに含まれる最後の文書のバッチ内文書番号
        /// </summary>
        public int LastDocumentNumber
        {
            // Derived from the wrapped batch's first number plus the appended count: first 10 with
            // 4 appended gives 13, and with none appended gives 9.
            get { return m_Batch.FirstDocumentNumber + DocumentCount - 1; }
        }

        /// <summary>
        /// 文書のバッチ内文書番号（1～）を指定して文書を取得する
        /// </summary>
        /// <param name="docNumber"></param>
        /// <returns>IDocumentを戻す</returns>
        public IDocument GetDocument(int docNumber)
        {
            // docNumber is the 1-based position in the appended list, not offset by
            // FirstDocumentNumber; 0 or a value above DocumentCount throws
            // ArgumentOutOfRangeException.
            return m_Document[docNumber - 1];
        }

        /// <summary>
        /// バッチに含まれる二値イメージの枚数
        /// </summary>
        public int BitonalImagesCount
        {
            // This and the following counts are fixed at zero whatever the documents contain.
            get { return 0; }
        }

        /// <summary>
        /// バッチに含まれる２４ビットカラーのページ数
        /// </summary>
        public int ColorImagesCount
        {
            get { return 0; }
        }

        /// <summary>
        /// バッチに含まれるグレースケールのページ数
        /// </summary>
        public int GrayscaleImagesCount
        {
            get { return 0; }
        }

        /// <summary>
        /// 手動で削除されたページの数
        /// </summary>
        public int ManuallyDeletedPagesCount
        {
            get { return 0; }
        }

        /// <summary>
        /// バッチに含まれるページ数の合計
        /// </summary>
        public int TotalImagesCount
        {
            get { return 0; }
        }
        /// <summary>
        /// 削除されたページ数を含むページ数の合計
        /// </summary>
        public int TotalPagesCount
        {
            get { return 0; }
        }

        /// <summary>
        /// バッチ識別ソフトウェアによって削除されたページの数
        /// </summary>
        public int VRSDeletedPagesCount
        {
            get { return 0; }
        }
        #endregion
    }
}
