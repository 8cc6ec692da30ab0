/*
 * Stores settings as plain fields with defaults: XRef keeps three integers fixed at construction,
 * and PdfSettings gathers viewer display options, passwords, permission bits, bookmarks and
 * options for splitting output into parts. Neither type has logic beyond holding values.
 */
using System;

namespace GALRANIA.Common.PdfLib
{
  class XRef
  {
    internal readonly int Offset;
    internal readonly int First;
    internal readonly int Count;
    /// <summary>
    /// The fields are readonly, so an XRef cannot change after this constructor assigns them.
    /// </summary>
    internal XRef(int offset, int first, int count)
    {
      Offset = offset;
      First = first;
      Count = count;
    }
  }
  class PdfSettings
  {
    /// <summary>
    /// Each member is a distinct bit, so values can be combined with bitwise OR and tested with
    /// masks.
    /// </summary>
    [Flags]
    internal enum Permissions
    {
      Print = 0x01,
      PrintHiRes = 0x02,
      Copy = 0x04,
      Change = 0x08,
      Comment = 0x10,
      FillForms = 0x20,
      ContentAccessible = 0x40,
      Assemble = 0x80
    };

    internal enum PageLayout
    {
      Default,
      SinglePage,
      OneColumn,
      TwoPageLeft,
      TwoColumnLeft,
      TwoPageRight,
      TwoColumnRight
    };

    internal enum Navigation
    {
      /// <summary>
      /// None takes zero implicitly, which is also this enum's default value.
      /// </summary>
      None,
      Thumbnails = 1,
      Bookmarks = 2
    };

    internal enum Magnification
    {
      Default,
      ActualSize,
      Fit,
      FitHorizontal,
      FitVertical,
      Scale10,
      Scale25,
      Scale50,
      Scale75,
      Scale100
    };

    internal bool FullScreen = false;
    internal bool ResizeToPage = false;
    internal bool Center = false;
    internal bool ShowTitle = false;
    internal bool SplitFile = false;
    internal Guid Flavour = new Guid("{2b1f36cb-d295-45c4-85cb-11d743dfdbe4}");
    internal string UserPassword = string.Empty;
    internal string OwnerPassword = string.Empty;
    /// <summary>
    /// All eight permission bits are set by default, giving 0xFF, so nothing is withheld unless
    /// bits are cleared.
    /// </summary>
    internal Permissions Allowed = Permissions.Print
      | Permissions.PrintHiRes
      | Permissions.Copy
      | Permissions.Change
      | Permissions.Comment
      | Permissions.FillForms
      | Permissions.ContentAccessible
      | Permissions.Assemble;
    internal PageLayout Layout = PageLayout.SinglePage;
    internal int StartPage = 1;
    internal Magnification Magnify = Magnification.Fit;
    internal string Title = string.Empty;
    internal bool ShowMenuBar = true;
    internal bool ShowToolBars = true;
    internal Navigation Navigate = Navigation.Thumbnails;
    internal bool ShowWindowControls = true;
    internal string Bookmarks = string.Empty;
    internal string PartName = "_Part_<PartNumberWithZero[3]>_of_<PartCountWithZero[3]>";
    internal bool ClearPartName = true;
    internal int MaximumFileSize = 5000;
  }
}
