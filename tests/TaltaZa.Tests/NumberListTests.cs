/*
 * Checks how NumberList turns a list text and an item count into item numbers, and which texts
 * both Evaluate and Validate refuse.
 */
using System.Collections.Generic;
using GALRANIA.Common;
using Xunit;

namespace TaltaZa.Tests
{
    /// <summary>
    /// The document and page lists of a stream.
    /// </summary>
    public class NumberListTests
    {
        /// <summary>
        /// Negative numbers count from the end, so with 10 items -2--1 gives 9, 10; repeats keep
        /// their first place, so 3,3,1-3 gives 3, 1, 2; a range past the count is cut, so 8-12
        /// gives 8, 9, 10.
        /// </summary>
        [Theory]
        [InlineData("1-3, 5", 10, new[] { 1, 2, 3, 5 })]
        [InlineData("-2--1", 10, new[] { 9, 10 })]
        [InlineData("3,3,1-3", 10, new[] { 3, 1, 2 })]
        [InlineData("8-12", 10, new[] { 8, 9, 10 })]
        public void EvaluatesRangesFromTheEndAndDuplicates(string list, int count, int[] expected)
        {
            Assert.Equal(new List<int>(expected), NumberList.Evaluate(list, count));
        }

        [Theory]
        [InlineData("5-3", "Invalid range: 5 - 3")]
        [InlineData("0", "This is an invalid list.")]
        [InlineData("1,,2", "This is an invalid list.")]
        [InlineData("1 2", "This is an invalid list.")]
        [InlineData("1-99999999999", "This is an invalid list.")]
        public void RejectsMalformedLists(string list, string message)
        {
            Assert.Equal(message, Assert.Throws<InvalidListException>(() => NumberList.Evaluate(list, 10)).Message);
            Assert.Throws<InvalidListException>(() => NumberList.Validate(list));
        }

        [Fact]
        public void ValidateAcceptsRangesThatOnlyACountCanOrder()
        {
            // Validate has no count, so -1-3 passes; only Evaluate, which has a count, can order
            // its ends.
            NumberList.Validate("-1-3");
            Assert.Equal("Invalid count: -1", Assert.Throws<InvalidListException>(() => NumberList.Evaluate("1", -1)).Message);
        }
    }
}
