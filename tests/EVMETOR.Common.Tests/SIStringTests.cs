/*
 * Checks SIString's lenient conversions, which return the parsed value or, for null, DBNull or
 * unreadable input, the given default or the type's default. It also checks the byte-limited cut
 * and the encoded balance.
 */
using System;
using Xunit;

namespace EVMETOR.Common.Tests
{
    /// <summary>
    /// EVMETOR.Common.SIString as its callers (004, 014, 021) use it, on 013's SIConverter.
    /// </summary>
    public class SIStringTests
    {
        [Fact]
        public void Conversions_FallBackToDefaults()
        {
            Assert.Equal("a", SIString.TryStr("a"));
            Assert.Equal("", SIString.TryStr(DBNull.Value));
            Assert.Equal("0", SIString.TryStr(null, "0"));

            Assert.Equal(1.5m, SIString.TryDec("1.5"));
            Assert.Equal(0m, SIString.TryDec("x"));
            Assert.Equal(7m, SIString.TryDec(null, 7m));

            // 1.5m * 60 is exactly 90m, so the decimal converts to 90.
            Assert.Equal(90, SIString.TryInt(1.5m * 60));
            // Surrounding spaces are ignored.
            Assert.Equal(3, SIString.TryInt(" 3 "));
            Assert.Equal(-1, SIString.TryInt("x", -1));
            // The value is beyond the int range but fits in a long.
            Assert.Equal(12345678901L, SIString.TryLong(12345678901m));
            Assert.Equal(0L, SIString.TryLong(DBNull.Value));

            Assert.Equal(new DateTime(2020, 1, 31), SIString.TryDateTime("2020-01-31"));
            // With no default given, DBNull gives null, so the result type is nullable.
            Assert.Null(SIString.TryDateTime(DBNull.Value));
            var def = new DateTime(2000, 1, 1);
            Assert.Equal(def, SIString.TryDateTime("no date", def));
        }

        [Fact]
        public void GetString_CutsToColumnBytes_AndBalanceIsStoredEncoded()
        {
            Assert.Equal("123456", SIString.GetString("123" + "456" + "111111", 6));
            // Each of these characters counts as two bytes: two make 4, a third would make 6,
            // which is over 5, and no character is split.
            Assert.Equal("会员", SIString.GetString("会员卡", 5));

            string stored = SIString.SaveEncrypt("80.5");
            Assert.NotEqual("80.5", stored);
            // AmtDeEncrypt.Decrypt turns the stored text back into 80.5.
            Assert.Equal(80.5m, JalviNo.CalteNo.Common.AmtDeEncrypt.Decrypt(stored));
        }
    }
}
