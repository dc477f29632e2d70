/*
 * Checks CrypthHelper's query-string encryption round trips, including a '+' read back as a space.
 * It also checks that a KPI's value ranges survive being packed into an encrypted, pipe-separated
 * token and still classify a current value.
 */
using System.Linq;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.Models;
using Xunit;

namespace Enterprise.Tests.DG
{
    /// <summary>
    /// 076: the ids a page hands to the browser travel encrypted (CrypthHelper) and come back in
    /// a query string, where '+' may arrive as a space; BAM's KPI token carries the value ranges.
    /// </summary>
    public class UrlParameterTests
    {
        [Theory]
        [InlineData("ORG1|UO2|PRF3")]
        [InlineData("Organización|Ñandú|Perfil de acción")]
        [InlineData("")]
        public void EncryptedParametersDecryptToTheSameText(string text)
        {
            string encrypted = CrypthHelper.EncryptQueryString(text);

            // Even the empty string encrypts to something different from itself.
            Assert.NotEqual(text, encrypted);
            Assert.Equal(text, CrypthHelper.DecryptQueryString(encrypted));
        }

        [Fact]
        public void APlusReadAsSpaceFromTheQueryStringStillDecrypts()
        {
            // Takes the first of 200 candidate texts whose ciphertext holds a '+'; if none did,
            // First would throw.
            string text = Enumerable.Range(0, 200).Select(i => "ORG" + i + "|UO|PRF").First(t => CrypthHelper.EncryptQueryString(t).Contains("+"));

            // Mimics query-string decoding, which reads '+' as a space.
            string fromQueryString = CrypthHelper.EncryptQueryString(text).Replace("+", " ");

            Assert.Equal(text, CrypthHelper.DecryptQueryString(fromQueryString));
        }

        [Theory]
        [InlineData(25f, ValueRangeType.Normal)]
        [InlineData(65f, ValueRangeType.Alert)]
        [InlineData(500f, ValueRangeType.Critical)]
        [InlineData(55f, ValueRangeType.NotDefined)]
        public void ValueRangesCarriedInTheKpiTokenClassifyTheCurrentValue(float value, ValueRangeType expected)
        {
            var built = new KPI();
            // Ranges are Normal 0–50, Alert 60–80 and Critical from 81 with Max -1. The cases: 25
            // is Normal, 65 Alert, 500 Critical, and 55 falls in the gap between 50 and 60, so it
            // is NotDefined.
            built.ValueRange = new[]
            {
                new KPIValueRange { Type = ValueRangeType.Normal, Min = 0, Max = 50 },
                new KPIValueRange { Type = ValueRangeType.Alert, Min = 60, Max = 80 },
                new KPIValueRange { Type = ValueRangeType.Critical, Min = 81, Max = -1 }
            }.ToList();
            // Token fields in order are organization, unit, profile, historical type as an int,
            // then the ranges string; indexes 3 and 4 are read back below.
            string token = CrypthHelper.EncryptQueryString(string.Format("{0}|{1}|{2}|{3}|{4}", "ORG", "UO", "PRF", (int)KPIHistoricalType.Area, built.ValueRangeAsString));

            string[] parameters = CrypthHelper.DecryptQueryString(token).Split('|');
            var read = new KPI { CurrentValue = value, ValueRangeAsString = parameters[4] };

            Assert.Equal(KPIHistoricalType.Area, (KPIHistoricalType)int.Parse(parameters[3]));
            Assert.Equal(expected, read.CurrentValueRange);
        }
    }
}
