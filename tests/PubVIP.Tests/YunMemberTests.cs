/*
 * Tests the cloud member client against a one-request HTTP listener on 127.0.0.1. Each test calls
 * Serve first, so the listener is up before the client posts. It then points the shared Gparam at
 * that listener and calls the client. Only after the client returns does it read the task's Call,
 * to check the path, the body and the sign, timestamp and version headers that were sent. The
 * signature test swaps the static RSA public key and restores it afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace PubVIP.Tests
{
    /// <summary>The cloud member client against a small HTTP server on 127.0.0.1 that the test starts.</summary>
    public class YunMemberTests
    {
        private class Call { public string Path, Body, Sign, TimeStamp, Version; }

        /// <summary>Answers one request with status/reply and hands back what was posted.</summary>
        private static Task<Call> Serve(out string baseUri, int status, string reply)
        {
            HttpListener listener = TestHost.Listen(out baseUri);
            // The task answers a single request and then closes the listener, so any later call on
            // the same address finds nothing listening.
            return Task.Run(() =>
            {
                try
                {
                    // Blocks until the client's request arrives; the test reads Result only after
                    // its client call has returned.
                    HttpListenerContext ctx = listener.GetContext();
                    var call = new Call
                    {
                        Path = ctx.Request.Url.AbsolutePath,
                        Body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd(),
                        Sign = ctx.Request.Headers["sign"],
                        TimeStamp = ctx.Request.Headers["timestamp"],
                        Version = ctx.Request.Headers["version"]
                    };
                    byte[] b = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.StatusCode = status;
                    // Mono's HttpListener, closed while a kept-alive connection waits for its next request, writes
                    // an empty response's headers on it; a client that reads late gets them after the reply.
                    ctx.Response.KeepAlive = false;
                    ctx.Response.ContentLength64 = b.Length;
                    ctx.Response.OutputStream.Write(b, 0, b.Length);
                    ctx.Response.Close();
                    return call;
                }
                finally { listener.Close(); }
            });
        }

        /// <summary>
        /// Replaces the whole shared Gparam, so every setting not named here takes GParm's
        /// defaults.
        /// </summary>
        private static void Settings(string baseUri)
        {
            SpContext.GetMcContext().Gparam = new GParm { YunVipUrl = baseUri, YunMerchantId = 5, YunMerchantKey = "Key" };
        }

        [Fact]
        public void ReplyIsReadIntoTheCallersClass()
        {
            string uri;
            Task<Call> server = Serve(out uri, 200, "{\"returnCode\":1000,\"message\":\"\",\"dataInfo\":{\"cardNo\":\"A1\",\"balance\":12345}}");
            Settings(uri);
            SavVipFinanceAccountDTO re = new YunMember().GetSavVipInfoMod("A1");
            Assert.Equal(1000, re.returnCode);
            Assert.Equal(12345, re.dataInfo.balance);
            // The client call has already returned, so this only waits for the task to finish
            // closing the listener and hand back what was posted.
            Call call = server.Result;
            Assert.Equal("/finance/account/get", call.Path);
            Assert.Contains("\"merchantId\":5", call.Body);
            Assert.Contains("\"cardNo\":\"A1\"", call.Body);
            Assert.Equal(13, call.TimeStamp.Length);
        }

        [Fact]
        public void FailedCallGivesNullOrACodeOtherThan1000()
        {
            string uri;
            Task<Call> server = Serve(out uri, 500, "error");
            Settings(uri);
            string vipNo = "A1";
            Assert.Null(new YunMember().GetVipInfoCheck(ref vipNo));
            // Waiting makes sure the listener is closed before the next call, which must then fail
            // to connect.
            server.Wait();
            // nothing listens any more: the callers that read the reply unchecked get a failed reply
            AccVipAccountDTO acc = new YunMember().GetAccVipInfoMod("A1");
            Assert.NotEqual(1000, acc.returnCode);
            Assert.Null(acc.dataInfo);
        }

        [Fact]
        public void SignatureIsMd5OfSortedLowercasedPairsThenRsa()
        {
            // _publickey is static and shared, so it is put back in finally even when an assertion
            // fails.
            string saved = VipRsaHelper._publickey;
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                // Only the public half goes to the helper; the test keeps the private key to
                // decrypt the sign header.
                VipRsaHelper._publickey = rsa.ToXmlString(false);
                try
                {
                    string uri;
                    Task<Call> server = Serve(out uri, 200, "ok");
                    Settings(uri);
                    // The null memo is still posted in the body but left out of the signed pairs,
                    // while " A1 " is trimmed and lowercased to a1; the key "Key" is lowercased
                    // too.
                    string reply = new VipRsaHelper().AuthenticationRSA(new { merchantId = 5, memo = (string)null, cardNo = " A1 " }, uri, "/x", "Key");
                    Call call = server.Result;
                    Assert.Equal("ok", reply);
                    Assert.Contains("\"memo\":null", call.Body);
                    // Decrypt with false uses PKCS#1 v1.5 padding, and yields the MD5 as text.
                    string md5 = Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(call.Sign), false));
                    string signed = "cardno=a1&merchantid=5&timestamp=" + call.TimeStamp + "&key=key&version=1.0";
                    Assert.Equal(VipRsaHelper.GetMd5(signed), md5);
                    Assert.Equal("1.0", call.Version);
                    // Pins GetMd5 to lowercase hex, using the standard MD5 test vector for "abc".
                    Assert.Equal("900150983cd24fb0d6963f7d28e17f72", VipRsaHelper.GetMd5("abc"));
                }
                finally { VipRsaHelper._publickey = saved; }
            }
        }
    }
}
