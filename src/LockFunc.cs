/*
 * Holds settable static delegates that map strings to strings, plus one that builds a string from
 * a flow number, date and amount; until code assigns one, it is null and cannot be invoked.
 */
using System.Windows.Forms;
using System.Security.Cryptography;

namespace PubVIP
{
    public static class LockFunc
    {
        public delegate string delegateFunc(string str);
        public static delegateFunc delegateEncrypt2020 { get; set; }
        public static delegateFunc delegateDecrypt2020 { get; set; }
        public static delegateFunc delegateEncryptPhone { get; set; }
        public static delegateFunc delegateDecryptPhone { get; set; } 
        public delegate string delegateDataFunc(string flowNo,string operDate,decimal amt);
        public static delegateDataFunc delegateDataEncrypt { get; set; } 
     
    }
}
