using System.IO;
using System.Net;
using System.Text;

namespace PubVIP
{
    /// <summary>
    /// The HTTP transport of the cloud member service. VipRsaHelper.AuthenticationRSA signs the
    /// request and hands the JSON body here; the reply text goes back to it unread.
    /// </summary>
    public class YunVip
    {
        /// <summary>
        /// Posts the JSON body to BaseUri + url, with the signature, time stamp and version in the
        /// headers, through the proxy of Gparam when UseProxy is set, and returns the reply text.
        /// A failed request throws; AuthenticationRSA logs it and returns null.
        /// </summary>
        public string Post(string parameter, string BaseUri, string url, string sign, string timeStamp, string version)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(BaseUri + url);
            req.Method = "POST";
            req.ContentType = "application/json;charset=UTF-8";
            req.Headers.Add("sign", sign);
            req.Headers.Add("timestamp", timeStamp);
            req.Headers.Add("version", version);
            GParm gparam = SpContext.GetMcContext().Gparam;
            if (gparam.UseProxy)
            {
                req.Proxy = new WebProxy(gparam.ProxyIP, SISString.TryInt(gparam.ProxyPort));
            }
            byte[] body = Encoding.UTF8.GetBytes(parameter);
            req.ContentLength = body.Length;
            using (Stream s = req.GetRequestStream())
            {
                s.Write(body, 0, body.Length);
            }
            using (HttpWebResponse rsp = (HttpWebResponse)req.GetResponse())
            using (StreamReader reader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
