/*
 * Builds a filtered view of a document's pages for export while forwarding number, creation time
 * and index data to the wrapped document. When any filter or conversion is requested, pages are
 * chosen by a page-number list and then by measured size and resolution, and each kept page may
 * point to a rescaled TIFF in the temporary directory or to a cached black-and-white file. Without
 * any option every page is kept with its original file. Kept pages are renumbered from 1 so
 * PageCount and GetPage address the filtered list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Kofax.Eclipse.Base;

using GALRANIA.Common;
using GALRANIA.Common.PdfLib;

namespace TaltaZa
{
    /// <summary>
    /// カスタムIDocumentクラス: 処理対象の文書を提供
    /// </summary>
    internal class SelectionDocument : IDocument
    {
        private readonly IDocument m_Document;
        /// <summary>
        /// Page objects for the kept pages; their Number is rewritten after filtering.
        /// </summary>
        private readonly List<Page> m_Page;

        /// <summary>
        /// IDocumentクラスのコンストラクタ
        /// </summary>
        /// <param name="document"></param>
        /// <param name="imageList"></param>
        /// <param name="ofSize"></param>
        /// <param name="minimumCm"></param>
        /// <param name="maximumCm"></param>
        /// <param name="ofResolution"></param>
        /// <param name="resolution"></param>
        internal SelectionDocument(PdfPageConverter pdfConverter, IDocument document, string imageList, bool ofSize,
            SizeF minimumCm, SizeF maximumCm, bool ofResolution, int resolution,
            bool rescale, int scale, int quality,
            bool convertToBw, int faintText, BwTiffFile[,] bwTiffFiles)
        {
            m_Document = document;

            m_Page = new List<Page>();
            // The filtering branch runs if any option is set; otherwise the else branch keeps all
            // pages unchanged.
            if (!string.IsNullOrEmpty(imageList) || ofSize || ofResolution || rescale || convertToBw)
            {
                List<int> numberList = null;
                // 画像ページ指定
                if (!string.IsNullOrEmpty(imageList))
                {
                    try
                    {
                        // NumberList.Evaluate turns the list text into page numbers within the
                        // document's page count.
                        numberList = NumberList.Evaluate(imageList, document.PageCount);
                    }
                    catch (InvalidListException)
                    {
                        // An unparsable list selects no pages instead of all pages.
                        numberList = new List<int>(); // 0ページ
                    }
                }
                // A null list means no list was given and every page is a candidate; an empty list
                // skips the loop and leaves the document with zero pages.
                if (numberList == null || 0 < numberList.Count)
                {
                    for (int i = 1; i <= document.PageCount; i++)
                    {
                        bool isSelected = (numberList == null || numberList.Contains(i));
                        IPage page = document.GetPage(i);
                        if (isSelected)
                        {
                            // サイズ比較（ページ）
                            if (ofSize || ofResolution)
                            {
                                // The image is opened only when a size or resolution test is
                                // needed, and its bitmap is released after the tests.
                                Tiff tiff = new Tiff(page.OutputFileName);
                                // 出力サイズ
                                if (ofSize)
                                {
                                    // Bounds are inclusive in both dimensions: with minimum 10 x
                                    // 10 cm and maximum 30 x 30 cm, a 21.0 x 29.7 cm page passes
                                    // and a 21.0 x 31 cm page fails.
                                    isSelected = (
                                        minimumCm.Height <= tiff.SizeCm.Height && tiff.SizeCm.Height <= maximumCm.Height &&
                                        minimumCm.Width <= tiff.SizeCm.Width && tiff.SizeCm.Width <= maximumCm.Width);
                                }
                                // 出力解像度
                                if (isSelected)
                                {
                                    if (ofResolution)
                                    {
                                        // Resolution must match exactly and is tested only if the
                                        // size test passed.
                                        isSelected = (resolution == tiff.Resolution);
                                    }
                                }
                                tiff.DisposeBitmap();
                            }
                        }
                        // 出力ページ
                        if (isSelected)
                        {
                            string imageFile = page.OutputFileName;
                            // Row index into the shared cache, taken from the page's original
                            // 1-based number.
                            int bwFileNumber = page.Number - 1;
                            // ファイル選択
                            if (rescale)
                            {
                                Tiff tiff = new Tiff(page.OutputFileName);
                                // Byte-aligned bitonal pages keep their original file; other modes
                                // are resized by scale and saved with the given quality under a
                                // new short name, which needs TempDirectory.Open to have run.
                                if (tiff.ColorMode != ColorMode.BitonalWithByteAligned)
                                {
                                    tiff.Bitmap = tiff.Bitmap.Resize(scale);
                                    imageFile = TempDirectory.NewShortFileName(".tif");
                                    tiff.Save(imageFile, quality);
                                }
                                tiff.DisposeBitmap();
                            }
                            else if (convertToBw)
                            {
                                // 作成済みは作成しない
                                if (bwTiffFiles[bwFileNumber,faintText] == null)
                                {
                                    // Cached per original page and faintText level, so later
                                    // selections sharing the same array reuse the file; rescale
                                    // takes precedence and convertToBw is ignored when both are
                                    // set.
                                    bwTiffFiles[bwFileNumber, faintText] = new BwTiffFile(pdfConverter, page, faintText);
                                }
                                imageFile = bwTiffFiles[bwFileNumber,faintText].FileName;
                            }
                            // Keeps the original page and sheet numbers but points at the chosen
                            // file; the number is overwritten after the loop.
                            m_Page.Add(new Page(page.Number, page.SheetNumber, page.CreationDateTime,
                                imageFile, PageProperties(page)));
                        }
                    }
                }
            }
            else
            {
                // A new list replaces the one created at the start of the constructor.
                m_Page = new List<Page>();
                for (int i = 1; i <= document.PageCount; i++)
                {
                    IPage page = document.GetPage(i);
                    string pageFile = page.OutputFileName;
                    m_Page.Add(new Page(page.Number, page.SheetNumber, page.CreationDateTime,
                        pageFile, PageProperties(page)));
                }
            }
            // Renumbers kept pages consecutively: keeping original pages 2, 5 and 7 gives them
            // numbers 1, 2 and 3.
            for (int i = 1; i <= m_Page.Count; i++)
            {
                m_Page[i-1].Number = i;
            }
        }
        private static IDictionary<string, string> PageProperties(IPage page)
        {
            // Pages that do not implement IPageEx get an empty property dictionary.
            IPageEx pageEx = page as IPageEx;
            if (pageEx != null)
            {
                return pageEx.Properties;
            }
            else
            {
                return new Dictionary<string, string>();
            }
        }
        #region IDocument members

        /// <summary>
        /// 読込順の文書番号（1～）
        /// </summary>
        public int Number
        {
            get { return m_Document.Number; }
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
            // Unlike the lookup in Document, this delegates to the wrapped document's own label
            // search.
            return m_Document.GetIndexDataValue(label);
        }

        /// <summary>
        /// 文書のページの数
        /// </summary>
        public int PageCount
        {
            // Counts only kept pages, which may be zero when the list matched nothing.
            get { return m_Page.Count; }
        }

        /// <summary>
        /// 引数[pageNumber]で指定した位置のページを戻す
        /// </summary>
        /// <param name="pageNumber">ページの読込順の文書番号（1～）</param>
        /// <returns></returns>
        public IPage GetPage(int pageNumber)
        {
            // pageNumber is the renumbered 1-based position in the filtered list.
            return m_Page[pageNumber - 1];
        }
        #endregion
    }
}
