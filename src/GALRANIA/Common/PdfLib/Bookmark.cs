namespace GALRANIA.Common.PdfLib
{
    /// <summary>
    /// ブックマーク
    /// </summary>
    internal class Bookmark
    {
        /// <summary>
        /// Both values are fixed at construction. The page number is not range-checked and the name
        /// may be null.
        /// </summary>
        private readonly int m_PageNumber;
        private readonly string m_Name;

        /// <summary>
        /// ページ番号（バッチ内ページ順ページ番号）
        /// </summary>
        internal int PageNumber
        {
            get { return m_PageNumber; }
        }
        /// <summary>
        /// ブックマーク名
        /// </summary>
        internal string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// ブックマーククラス コンストラクタ
        /// </summary>
        /// <param name="pageNumber">バッチ内ページ順ページ番号</param>
        /// <param name="name">ブックマーク名</param>
        internal Bookmark(int pageNumber, string name)
        {
            m_PageNumber = pageNumber;
            m_Name = name;
        }
    }
}
