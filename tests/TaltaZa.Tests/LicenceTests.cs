/*
 * Checks the connector's licence state and the product information it reports: a refused
 * activation code must leave the shared settings instance unactivated, and ProductInfos must
 * return the connector's identity and its file lists under fixed keys.
 */
using System;
using System.Collections.Generic;
using GALRANIA.Common;
using TaltaZa;
using Xunit;

namespace TaltaZa.Tests
{
    /// <summary>
    /// The licence check and the product information that the installer reads.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void InvalidActivationCodeIsRefusedAndDemonstrationModeStays()
        {
            // Instance is only usable after CreateInstance; Load below is given the same two
            // trailing values.
            ExportConnectorSettings.CreateInstance(ExportConnector.StringId, "S-1234-5678", "Professional");

            Exception refused = Assert.Throws<Exception>(() =>
                ExportConnectorSettings.Instance.Load("ABCDE-12345-ABCDE-12345-ABCDE-12345-ABCDE", "S-1234-5678", "Professional"));

            Assert.Equal("Invalid activation code.", refused.Message);
            // A short code fails with the same message as the long grouped one, so malformed
            // shapes are not told apart.
            Assert.Equal("Invalid activation code.", Assert.Throws<Exception>(() =>
                ExportConnectorSettings.Instance.Load("12-34", "S-1234-5678", "Professional")).Message);
            Assert.False(ExportConnectorSettings.Instance.CheckActivated());
            // Even after both refusals the instance still holds a non-empty ExpressId.
            Assert.False(string.IsNullOrEmpty(ExportConnectorSettings.Instance.ExpressId));
        }

        [Fact]
        public void ProductInfosListTheConnector()
        {
            ExportConnector connector = new ExportConnector();

            IDictionary<string, string[]> info = connector.ProductInfos(new Dictionary<string, string[]>());

            // Only positions 1, 2 and 4 of this entry are checked; the others are left open.
            string[] id = info["CB.Id"];
            Assert.Equal(new Guid("6F0C2D57-3B8A-4E61-9C2F-1A7D5E0B4C93"), connector.Id);
            Assert.Equal(connector.Id.ToString(), id[1]);
            Assert.Equal("Multi Export", id[2]);
            Assert.Equal(typeof(ExportConnector).Assembly.GetName().Version.ToString(), id[4]);
            Assert.Equal(new[] { "TaltaZa_Ex.exe", "TaltaZa_Lib.dll" }, info["CB.Exp.Bin"]);
            Assert.Equal(new[] { "CB_ProductInfo.dll", "CB_Progress.exe" }, info["CB.Exp.Bin.DelIfLast"]);
        }
    }
}
