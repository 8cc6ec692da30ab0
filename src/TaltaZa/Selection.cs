/*
 * Declares the Selection enumeration, which has three named choices.
 */
namespace TaltaZa
{
    /// <summary>
    /// Implicit values are All = 0, List = 1 and Field = 2, so default(Selection) is All.
    /// </summary>
    internal enum Selection { All, List, Field }
}
