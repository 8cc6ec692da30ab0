/*
 * Checks how a stream's description moves between the text the user types, with tags such as
 * {Batch Name} and {@Label}, its stored form, and its evaluated text for a document or a batch.
 * The constructor first gives both evaluators the job's index labels through their menus, because
 * {@Label} tags are stored by position in that list. Malformed entries must survive the round trip
 * unchanged but fail evaluation with FormatException.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using GALRANIA.Common;
using Xunit;

namespace TaltaZa.Tests
{
    /// <summary>
    /// A stream's description: what the user types, how it is stored and what the progress shows.
    /// </summary>
    public class DescriptionTests
    {
        /// <summary>
        /// A fixed clock, so the {Date} and {Time} tags give predictable text.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2024, 3, 5, 14, 7, 9);
        /// <summary>
        /// Values in label order: position 1 is Invoice and position 2 is Customer, as set up in
        /// the constructor.
        /// </summary>
        private static readonly List<string> Values = new List<string> { "INV-7", "ACME" };

        public DescriptionTests()
        {
            // The setup dialog makes the job's index fields known through the menus.
            List<string> labels = new List<string> { "Invoice", "Customer" };
            BarManager manager = new BarManager();
            EvaluateDescriptionDocument.Instance.UpdateMenu(new PopupMenu { Manager = manager }, delegate { }, labels);
            EvaluateDescriptionBatch.Instance.UpdateMenu(new PopupMenu { Manager = manager }, delegate { }, labels);
        }

        [Fact]
        public void TypedTextIsStoredAndShownAgain()
        {
            string shown = "Invoices \"{Batch Name}\" - {Document Number} {@Customer}";

            string stored = EvaluateDescriptionDocument.Instance.Normalize(shown);

            // Literal text is stored in quotes and each tag as <Name>. {@Customer}, the second
            // label, becomes <IndexValue2>, and the typed quote marks become <Quote> tags.
            Assert.Equal("\"Invoices \"<Quote><BatchName><Quote>\" - \"<DocumentNumber>\" \"<IndexValue2>", stored);
            Assert.Equal(shown, EvaluateDescriptionDocument.Instance.Localize(stored));
        }

        [Fact]
        public void EvaluateFillsEveryTag()
        {
            string stored = EvaluateDescriptionDocument.Instance.Normalize(
                "{Batch Name}|{Document Count}|{Date}|{Time}|{Document Number}|{Page Count}|{@Invoice}|{@Customer}");

            Assert.Equal("B1|13579|2024-03-05|14:07:09|12|3|INV-7|ACME",
                EvaluateDescriptionDocument.Instance.Evaluate(stored, "B1", 13579, Now, 12, 3, Values));
            Assert.Equal("B1 ACME", EvaluateDescriptionBatch.Instance.Evaluate(
                EvaluateDescriptionBatch.Instance.Normalize("{Batch Name} {@Customer}"), "B1", Now, Values));
            // A stored <Quote> gives a quote mark, while quoted literals lose their quotes, so
            // "a"<Quote>"b" evaluates to a"b.
            Assert.Equal("a\"b", EvaluateDescriptionDocument.Instance.Evaluate("\"a\"<Quote>\"b\"", "B1", 1, Now, 1, 1, Values));
        }

        [Theory]
        [InlineData("{Nope} x")]
        [InlineData("x {Batch Name")]
        public void MalformedEntryIsKeptAndRefused(string shown)
        {
            string stored = EvaluateDescriptionDocument.Instance.Normalize(shown);

            Assert.Equal(shown, EvaluateDescriptionDocument.Instance.Localize(stored));
            Assert.Throws<FormatException>(() => EvaluateDescriptionDocument.Instance.Evaluate(stored, "B1", 1, Now, 1, 1, Values));
        }

        [Fact]
        public void BatchDescriptionHasNoDocumentValues()
        {
            string stored = EvaluateDescriptionBatch.Instance.Normalize("{Document Number}");

            // Normalize accepts the document tag. The batch evaluator has no document number to
            // put in its place, so the refusal comes only at Evaluate.
            Assert.Throws<FormatException>(() => EvaluateDescriptionBatch.Instance.Evaluate(stored, "B1", Now, Values));
        }
    }
}
