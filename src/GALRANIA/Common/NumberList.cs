using System;
using System.Collections.Generic;

namespace GALRANIA.Common
{
  /// <summary>
  /// This exception is used to signal that the current number list is invalid.
  /// </summary>
  internal class InvalidListException : Exception
  {
    private readonly string m_Message = "This is an invalid list.";
    /// <summary>
    /// Default constructor using default message.
    /// </summary>
    internal InvalidListException()
    {
    }
    /// <summary>
    /// Replaces the default message, for example with the offending range.
    /// </summary>
    internal InvalidListException(string message)
    {
      m_Message = message;
    }
    public override string Message
    {
      get { return m_Message; }
    }
  }
  /// <summary>
  /// This class provides functions for validating and evaluating number lists.<p></p>
  /// The comma separated components of a number list can be either integers
  /// or ranges of integers separated by a hyphen.
  /// </summary>
  internal class NumberList
  {
    private static bool IsMinus(Char ch)
    {
      return '-' == ch;
    }
    private static bool IsComma(Char ch)
    {
      return ',' == ch;
    }
    private static bool IsDigitNot0(char ch)
    {
      return Char.IsDigit(ch) && !('0' == ch);
    }
    private static bool IsDigit(char ch)
    {
      return Char.IsDigit(ch);
    }

    /// <summary>
    /// Trims both ends, not only leading spaces.
    /// </summary>
    private static string GetSpaces(string str)
    {
      return str.Trim();
    }
    private static string GetMinus(string str)
    {
      if (0 == str.Length || !IsMinus(str[0])) throw new InvalidListException();
      return GetSpaces(str.Substring(1));
    }
    private static string GetComma(string str)
    {
      if (0 == str.Length || !IsComma(str[0])) throw new InvalidListException();
      return GetSpaces(str.Substring(1));
    }
    /// <summary>
    /// A number must not start with 0, so "0" and "07" are rejected.
    /// </summary>
    private static string GetDigitNot0(string str)
    {
      if (0 == str.Length || !IsDigitNot0(str[0])) throw new InvalidListException();
      return str.Substring(1);
    }
    private static string GetDigit(string str)
    {
      if (0 == str.Length || !IsDigit(str[0])) throw new InvalidListException();
      return str.Substring(1);
    }
    private static string GetDigits(string str)
    {
      str = GetDigitNot0(str);
      while (0 != str.Length && IsDigit(str[0]))
      {
        str = GetDigit(str);
      }
      return GetSpaces(str);
    }
    /// <summary>
    /// A leading minus marks a position counted from the end. The digits consumed are parsed as one
    /// value. Too many digits for an int make the list invalid.
    /// </summary>
    private static string GetNumber(string str, out int value)
    {
      bool neg = false;
      if (0 != str.Length && IsMinus(str[0]))
      {
        str = GetMinus(str);
        neg = true;
      }
      string text = str;
      str = GetDigits(str);
      // The parsed text is the part GetDigits consumed. With "12-5", str becomes "-5" and "12" is
      // converted.
      if (!int.TryParse(text.Substring(0, text.Length - str.Length), out value)) throw new InvalidListException();
      value *= neg ? -1 : 1;
      return GetSpaces(str);
    }
    /// <summary>
    /// Parses one item, a number or "a-b", and returns the text after it. With selectedItems null,
    /// this only validates.
    /// </summary>
    private static string GetRange(string str, ICollection<int> selectedItems, int count)
    {
      bool range = false;
      int start;
      int stop = 0;

      str = GetNumber(str, out start);
      if (0 != str.Length && IsMinus(str[0]))
      {
        str = GetMinus(str);
        str = GetNumber(str, out stop);
        range = true;
      }
      if (null == selectedItems)
      {
        // Without a count, only ranges whose ends share a sign can be compared. "-1-3" is accepted
        // here because the ends cannot be ordered.
        if (range && (0 < start && 0 < stop || 0 > start && 0 > stop) && start > stop)
          throw new InvalidListException(string.Format("Invalid range: {0} - {1}", start, stop));
      }
      else
      {
        // Negative positions count from the end. With count 10, -1 gives 10 and -3 gives 8. With
        // no count, -1 gives 0.
        int countVal = count < 0 ? 0 : count;
        if (0 > start) start = countVal + 1 + start;
        if (0 > stop) stop = countVal + 1 + stop;
        if (!range)
        {
          // Items keep the order they are first given. Repeated items are added once.
          if (!selectedItems.Contains(start)) selectedItems.Add(start);
        }
        else
        {
          if (start > stop) throw new InvalidListException(String.Format("Invalid range: {0} - {1}", start, stop));
          // With a count, range members outside 1..count are dropped. Without one, every member is
          // added.
          if (-1 < count)
          {
            for (int i = start; i <= stop; i++)
            {
              if (Utilities.In(i, 1, count))
                if (!selectedItems.Contains(i)) selectedItems.Add(i);
            }
          }
          else
          {
            for (int i = start; i <= stop; i++)
            {
              if (!selectedItems.Contains(i)) selectedItems.Add(i);
            }
          }
        }
      }
      return GetSpaces(str);
    }
    /// <summary>
    /// This function checks whether a string can be interpreted as a valid number list.
    /// </summary>
    /// <param name="list">A list of comma separated numbers or ranges.</param>
    /// <remarks>Initial spaces are removed.</remarks>
    /// <exception cref="InvalidListException">Thrown if this is not a valid list.</exception>
    internal static void Validate(string list)
    {
      string pos = GetSpaces(list);
      pos = GetRange(pos, null, 0);
      while (0 != pos.Length)
      {
        pos = GetComma(pos);
        pos = GetRange(pos, null, 0);
      }
    }
    /// <summary>
    /// Evaluates a number list and returns ordered list of its items.<p></p>
    /// Note:<p></p>
    /// Use {-1} to select the last item.<p></p>
    /// Use {-2} to select the last but one item.<p></p>
    /// Use {-m-n} to select the last m to the last but n-1 items.
    /// </summary>
    /// <param name="list">A list of comma separated numbers or ranges.</param>
    /// <param name="count">The maximum number if items, the number list is evaluated with respect to.</param>
    /// <returns>The ordered list of selected items.</returns>
    /// <remarks>Initial sapces are removed and duplicates are aggregated.</remarks>
    /// <exception cref="InvalidListException">Thrown if this is not a valid list.</exception>
    internal static List<int> Evaluate(string list, int count)
    {
      if (count < 0) throw new InvalidListException(string.Format("Invalid count: {0}", count));
      List<int> selectedItems = new List<int>();
      string pos = GetSpaces(list);
      pos = GetRange(pos, selectedItems, count);
      while (0 != pos.Length)
      {
        pos = GetComma(pos);
        pos = GetRange(pos, selectedItems, count);
      }
      return selectedItems;
    }
    /// <summary>
    /// Evaluates without a page count. Ranges are not clipped, and negative positions resolve
    /// against 0.
    /// </summary>
    internal static List<int> Evaluate(string list)
    {
      List<int> selectedItems = new List<int>();
      string pos = GetSpaces(list);
      pos = GetRange(pos, selectedItems, -1);
      while (0 != pos.Length)
      {
        pos = GetComma(pos);
        pos = GetRange(pos, selectedItems, -1);
      }
      return selectedItems;
    }
  }
}
