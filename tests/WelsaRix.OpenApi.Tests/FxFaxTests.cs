/*
 * Checks the two ways FxFax hands off a fax. GenerateXml writes a FaxDetails XML file, which the
 * first test loads and checks field by field. Send posts a JSON message to the address in the
 * FxcApiUrl app setting. The second test points that setting at a local HttpListener that records
 * each request body and Authorization header.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using WelsaRix.OpenApi.CommonLib;
using Xunit;

namespace WelsaRix.OpenApi.Tests
{
    /// <summary>FxFax.Send and FxFax.GenerateXml.</summary>
    public class FxFaxTests
    {
        /// <summary>
        /// One regular recipient and one raw recipient, whose last argument is true. Every
        /// assertion on recipients depends on this order.
        /// </summary>
        private static List<FxRecipient> Recipients() => new List<FxRecipient>
        {
            new FxRecipient("Ann", "Acme", "5551001", "", "ann@acme.test", false),
            new FxRecipient("Raw", "", "5551002", "", "", true),
        };

        [Fact]
        public void GenerateXml_WritesFieldsAndEveryRecipient()
        {
            // A random name in the temp folder keeps runs from sharing the file. The file is
            // deleted right after loading, before the asserts, so a failing assert leaves no file
            // behind.
            string path = Path.Combine(Path.GetTempPath(), "fxfax-" + Path.GetRandomFileName() + ".xml");
            new FxFax().GenerateXml(path, "101", "Alice", "Alpha Co", "Hello", "A note", "B-7", 70, "2027-01-01 10:00",
                true, true, false, false, true, "Standard", Recipients(), "T-1", "n@x.test", "tok");

            var root = XDocument.Load(path).Root;
            File.Delete(path);
            Assert.Equal("FaxDetails", root.Name.LocalName);
            Assert.Equal("tok", (string)root.Element("AuthToken"));
            Assert.Equal("101", (string)root.Element("UserID"));
            Assert.Equal("Alice", (string)root.Element("SenderName"));
            Assert.Equal("Hello", (string)root.Element("Subject"));
            Assert.Equal("A note", (string)root.Element("Notes"));
            Assert.Equal("70", (string)root.Element("Priority"));
            // Booleans are written in their .NET string form, True or False with a capital letter.
            Assert.Equal("True", (string)root.Element("IsOnHold"));
            Assert.Equal("False", (string)root.Element("MSF"));
            Assert.Equal("Standard", (string)root.Element("CoverPage"));
            var recps = root.Element("Recipients").Elements("Recp").ToList();
            Assert.Equal(new[] { "5551001", "5551002" }, recps.Select(r => (string)r.Element("FaxNumber")));
            Assert.Equal(new[] { "False", "True" }, recps.Select(r => (string)r.Element("IsRaw")));
        }

        [Fact]
        public void Send_PostsMessageWithTokenAndReturnsId_OverloadsDifferInNotifyAddress()
        {
            int port = TestConfig.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var bodies = new List<JObject>();
            var auths = new List<string>();
            // Answers exactly three requests, one for each Send below, in order. The first two get
            // 200 with message IDs M0 and M1, and the third gets 401 with a JSON error body.
            var serve = Task.Run(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    var ctx = listener.GetContext();
                    using (var r = new StreamReader(ctx.Request.InputStream)) bodies.Add(JObject.Parse(r.ReadToEnd()));
                    auths.Add(ctx.Request.Headers["Authorization"]);
                    // An assert that fails here faults the task, and serve.Wait then rethrows the
                    // failure on the test thread.
                    Assert.Equal("/api/messages", ctx.Request.Url.AbsolutePath);
                    bool refused = i == 2;
                    ctx.Response.StatusCode = refused ? 401 : 200;
                    byte[] answer = Encoding.UTF8.GetBytes(refused ? "{\"message\":\"denied\"}" : "{\"messageID\":\"M" + i + "\"}");
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
            });
            try
            {
                // Send reads its target from this setting, so it points at the local listener
                // here. The finally block sets it back.
                TestConfig.SetAppSetting("FxcApiUrl", "http://127.0.0.1:" + port + "/");
                var docs = new List<AttachDoc> { new AttachDoc { CoverPageName = "Cover", CoverPagePath = "/cp/Cover.pdf" } };
                // The token given to the constructor is sent as a Bearer Authorization header. The
                // parameterless instance below sends no header, which auths[2] checks.
                var fax = new FxFax("tok-1");
                string id0 = fax.Send("101", "Alice", "Alpha", "Subj", "Note", "B1", 50, "", true, true, false, false, false, docs, Recipients(), "TRK");
                // This call differs from the first only by the extra notify address. Every
                // recipient of this message must carry that address, while the first message's
                // recipients carry none.
                string id1 = fax.Send("101", "Alice", "Alpha", "Subj", "Note", "B1", 50, "", true, true, false, false, false, docs, Recipients(), "TRK", "boss@x.test");
                // A 401 answer makes Send return null instead of throwing.
                string refused = new FxFax().Send("101", "Alice", "Alpha", "Subj", "Note", "B1", 50, "", false, false, false, false, false, docs, Recipients(), "TRK");
                serve.Wait(5000);

                Assert.Equal("M0", id0);
                Assert.Equal("M1", id1);
                Assert.Null(refused);
                Assert.Equal("Bearer tok-1", auths[0]);
                Assert.Null(auths[2]);
                var msg = bodies[0]["message"];
                Assert.Equal("Subj", (string)msg["subject"]);
                Assert.True((bool)msg["preview"]);
                // The tracking value goes out as an entry labeled TrackingKey. The cover page path
                // of the attached document becomes the first document's path.
                Assert.Equal("TrackingKey", (string)msg["trackings"][0]["label"]);
                Assert.Equal("TRK", (string)msg["trackings"][0]["value"]);
                Assert.Equal("/cp/Cover.pdf", (string)msg["documents"][0]["path"]);
                Assert.Equal(new[] { false, true }, msg["recipients"].Select(r => (bool)r["isRawFax"]));
                Assert.Null((string)msg["recipients"][0]["notifyAddress"]);
                Assert.All(bodies[1]["message"]["recipients"], r => Assert.Equal("boss@x.test", (string)r["notifyAddress"]));
            }
            finally
            {
                listener.Close();
                // Restores the same address as FxcServerTests.FxcUrl, so later tests that read the
                // setting reach that server again.
                TestConfig.SetAppSetting("FxcApiUrl", "http://127.0.0.1:5080/");
            }
        }
    }
}
