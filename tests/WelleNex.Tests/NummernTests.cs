/*
 * Checks number counting with Hochzaehlen and the ordering of NumberString.
 */
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using Xunit;

namespace WelleNex.Tests
{
    public class NummernTests
    {
        /// <summary>
        /// Digits carry like decimals and keep their zero padding (0099 to 0100). Letters carry
        /// from A to Z, and Z rolls over to AA. An empty number starts at 1, and a prefix is kept.
        /// </summary>
        [Theory]
        [InlineData("RE-2016-0099", "RE-2016-0100")]
        [InlineData("9", "10")]
        [InlineData("K-99", "K-100")]
        [InlineData("A", "B")]
        [InlineData("AZ", "BA")]
        [InlineData("Z", "AA")]
        [InlineData("", "1")]
        public void HochzaehlenZaehltMitUebertragUndBehaeltVorsilbe(string nummer, string erwartet)
        {
            var zaehler = new Hochzaehlen(nummer);

            Assert.Equal(erwartet, zaehler.Increment());
            // Increment also writes the result back to SourceString.
            Assert.Equal(erwartet, zaehler.SourceString);
        }

        [Fact]
        public void NumberStringSortiertZahlenteileNumerisch()
        {
            var nummern = new List<NumberString> { new NumberString("RE-10"), new NumberString("RE-9"), new NumberString("AN-100") };

            var sortiert = nummern.OrderBy(x => x).Select(x => x.ToString()).ToList();

            // The text part sorts first and the number part sorts numerically, so RE-9 comes
            // before RE-10, which plain text order would reverse.
            Assert.Equal(new[] { "AN-100", "RE-9", "RE-10" }, sortiert);
        }
    }
}
