/*
 * Runs FxFax.Send against a server expected at a fixed local address. The test gets a token
 * through an OAuth password grant, then sends once with the token and once without. Only the
 * authorized send may return a positive numeric message ID.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using WelsaRix.OpenApi.CommonLib;
using Xunit;

namespace WelsaRix.OpenApi.Tests
{
    /// <summary>FxFax.Send against the FXC replacement started by start.sh, with a real token.</summary>
    public class FxcServerTests
    {
        public const string FxcUrl = "http://127.0.0.1:5080/";

        /// <summary>
        /// Posts a form-encoded password grant to the token endpoint and returns the access token
        /// from the JSON answer. The test expects null for a wrong password.
        /// </summary>
        public static string Token(string user, string password)
        {
            var answer = TestConfig.Post(FxcUrl + "token", "grant_type=password&username=" + user + "&password=" + password, "application/x-www-form-urlencoded");
            return JsonConvert.DeserializeObject<OAuth.Response>(answer.Body).AccessToken;
        }

        [Fact]
        public void Send_WithATokenFromTheServerGetsAMessageId_WithoutOneNull()
        {
            TestConfig.SetAppSetting("FxcApiUrl", FxcUrl);
            var recipients = new List<FxRecipient> { new FxRecipient("Frank", "Acme", "555-2003", "", "", false) };
            var docs = new List<AttachDoc>();
            string token = Token("alice", "alice123");
            Assert.False(string.IsNullOrEmpty(token));

            string id = new FxFax(token).Send("101", "Alice", "Acme Corp", "Report", "", "", 50, "", false, false, false, false, false, docs, recipients, "");
            Assert.True(int.Parse(id) > 0);
            Assert.Null(new FxFax().Send("101", "Alice", "Acme Corp", "Report", "", "", 50, "", false, false, false, false, false, docs, recipients, ""));
            Assert.Null(Token("alice", "wrong"));
        }
    }
}
