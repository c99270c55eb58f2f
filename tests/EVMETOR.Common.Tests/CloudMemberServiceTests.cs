/*
 * Checks the cloud member client against a local HTTP listener: the request it posts, what it
 * returns on failure, and its value conversions. AuthenticationAES wraps the caller's object with
 * a branch number, encrypts it with AES-CBC and PKCS7 under the given key and IV, and
 * base64-encodes the result into "data" beside "merchantId". It then returns the reply body.
 * Decrypt reverses that encryption with the same constants, so the test can read the inner JSON.
 * The class shares the CloudMember collection with the database tests, so xUnit never runs them at
 * the same time.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using EVMETOR.Common.Common;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EVMETOR.Common.Tests
{
    /// <summary>
    /// The cloud member client's request and its conversions, against a listener on 127.0.0.1 that
    /// plays the cloud member service.
    /// </summary>
    [Collection("CloudMember")]
    public class CloudMemberServiceTests
    {
        /// <summary>
        /// Key and IV are each 16 UTF-8 bytes, the AES-128 key size and the block size that CBC
        /// requires of an IV.
        /// </summary>
        private const string Key = "0123456789abcdef";
        private const string Iv = "fedcba9876543210";

        [Fact]
        public void AuthenticationAES_PostsEncryptedEnvelopeAndReturnsReply()
        {
            using (var cloud = new CloudMemberStandIn())
            {
                // The listener answers each request path with the reply stored under it.
                cloud.Replies["/basic-program/test"] = "{\"returnCode\":1000,\"message\":\"ok\"}";

                string result = CloudMemberService.AuthenticationAES(new { cardNo = "V001" }, cloud.Url + "/basic-program/test", 88, Key, Iv);

                Assert.Equal("{\"returnCode\":1000,\"message\":\"ok\"}", result);
                // Single also asserts that exactly one post reached the listener.
                JObject envelope = JObject.Parse(cloud.Posted.Single());
                Assert.Equal(88L, (long)envelope["merchantId"]);
                JObject inner = JObject.Parse(Decrypt((string)envelope["data"]));
                // The client fills in branchNo "0000" itself; the caller never passes it.
                Assert.Equal("0000", (string)inner["branchNo"]);
                Assert.Equal("V001", (string)inner["paramData"]["cardNo"]);
            }
        }

        [Fact]
        public void AuthenticationAES_GivesEmptyReplyOnFailure()
        {
            // An IV that is not 16 bytes cannot encrypt; nothing is sent and the caller gets "".
            Assert.Equal(string.Empty, CloudMemberService.AuthenticationAES(new { }, "http://127.0.0.1:1/x", 1, Key, "short"));
            // Nothing listening: the post fails and also gives "".
            Assert.Equal(string.Empty, CloudMemberService.AuthenticationAES(new { }, "http://127.0.0.1:" + FreePort() + "/x", 1, Key, Iv));
        }

        [Fact]
        public void Conversions_FollowTheServiceFormats()
        {
            // Amounts in hundredths; anything unreadable is 0.
            Assert.Equal(12.5m, CloudMemberService.Amount2Decimal("1250"));
            // Null, DBNull and unparsable text all give 0 and never throw.
            Assert.Equal(0m, CloudMemberService.Amount2Decimal(null));
            Assert.Equal(0m, CloudMemberService.Amount2Decimal(DBNull.Value));
            Assert.Equal(0m, CloudMemberService.Amount2Decimal("abc"));

            // Millisecond stamps, both ways.
            var when = new DateTime(2021, 3, 4, 5, 6, 7, 890);
            // The round trip keeps the 890 ms, so the stamp carries milliseconds and not just
            // seconds.
            Assert.Equal(when, CloudMemberService.StampToDateTime(CloudMemberService.GetTimeStamp(when)));
            // An empty stamp gives DBNull.Value, ready for a database column, while
            // StampToDateTime throws on text that is not a number.
            Assert.Equal(DBNull.Value, CloudMemberService.GetStampToDateTime(""));
            Assert.Throws<FormatException>(() => CloudMemberService.StampToDateTime("x"));

            // Cloud card status to the local card_status code.
            Assert.Equal("0", CloudMemberService.VipStatus2Map("1"));
            Assert.Equal("2", CloudMemberService.VipStatus2Map("2"));
            Assert.Equal("4", CloudMemberService.VipStatus2Map("3"));
            Assert.Equal("5", CloudMemberService.VipStatus2Map("4"));
            Assert.Equal("3", CloudMemberService.VipStatus2Map("5"));
            // A status outside 1 to 5, such as 9, maps to "5", the same code as cloud status 4.
            Assert.Equal("5", CloudMemberService.VipStatus2Map("9"));
        }

        /// <summary>
        /// Mirrors the client's encryption with the same key, IV, mode and padding, so the
        /// envelope's data decrypts to the inner JSON.
        /// </summary>
        private static string Decrypt(string base64)
        {
            using (var aes = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7, Key = Encoding.UTF8.GetBytes(Key), IV = Encoding.UTF8.GetBytes(Iv) })
            {
                byte[] cipher = Convert.FromBase64String(base64);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>
        /// Port 0 lets the OS choose a free port, which is read and released at once, so a later
        /// post to it finds nothing listening.
        /// </summary>
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
