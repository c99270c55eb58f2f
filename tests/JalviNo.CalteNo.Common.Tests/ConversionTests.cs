/*
 * Tests the shared conversion helpers. SIConverter reads row values leniently: it strips currency
 * signs and returns the given default when the input is null, DBNull, empty or cannot be parsed.
 * It also has a reversible text encoding, and AmtDeEncrypt encodes amounts. Each fact calls only
 * static methods and compares the results, so the facts share no state and can run in any order.
 */
using System;
using Xunit;

namespace JalviNo.CalteNo.Common.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void SIConverter_converts_values_read_from_rows_and_falls_back_to_defaults()
        {
            Assert.Equal(12, SIConverter.TryInt("￥12"));
            Assert.Equal(5, SIConverter.TryInt(DBNull.Value, 5));
            Assert.Equal(3.50m, SIConverter.TryDec("$3.50"));
            Assert.Equal(-1m, SIConverter.TryDec("abc", -1));
            Assert.Equal("d", SIConverter.TryStr(null, "d"));
            // With no default given, an empty string gives null rather than a date.
            Assert.Null(SIConverter.TryDateTime(""));
            Assert.Equal(new DateTime(2020, 1, 2), SIConverter.TryDateTime("not a date", new DateTime(2020, 1, 2)));
            // A string with a time part is parsed down to the second.
            Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7), SIConverter.TryDateTime("2021-03-04 05:06:07"));
            Assert.Equal(new DateTime(2020, 1, 2), SIConverter.Get<DateTime>("not a date", new DateTime(2020, 1, 2)));
        }

        [Fact]
        public void SIConverter_text_obfuscation_round_trips()
        {
            string plain = "oper-1001";
            string hidden = SIConverter.Encrypt(plain);
            Assert.NotEqual(plain, hidden);
            Assert.Equal(plain, SIConverter.Decrypt(hidden));
            Assert.Equal("", SIConverter.Encrypt(""));
        }

        [Fact]
        public void AmtDeEncrypt_amount_round_trips_and_rejects_non_numbers()
        {
            // The encoded amount must differ from the plain digits and decode back to the exact
            // decimal.
            string hidden = AmtDeEncrypt.Encrypt("123.45");
            Assert.NotEqual("1234500", hidden);
            Assert.Equal(123.45m, AmtDeEncrypt.Decrypt(hidden));
            Assert.Equal(0m, AmtDeEncrypt.Decrypt("0"));
            // A non-numeric amount encodes to an empty string instead of throwing.
            Assert.Equal("", AmtDeEncrypt.Encrypt("abc"));
        }
    }
}
