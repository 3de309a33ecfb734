// Plain stand-in for the TBOX card reader (reader type "天宝TBOX" or "TBOX"): its vendor library is not to be
// had here, so no card is ever present (an empty card id, nothing written, amount 0).
namespace PubVIP
{
    /// <summary>
    /// 天宝TBOX 读卡器
    /// </summary>
    public class TBOX : IReadWriter
    {
        public void Init(string port, int baudrate, string devRwPass)
        {
        }

        public string GetCardId()
        {
            return string.Empty;
        }

        public bool SetCardId(string cardId)
        {
            return false;
        }

        public decimal GetCardAmt()
        {
            return 0;
        }

        public void SetCardAmt(string cardId, decimal amount)
        {
        }
    }
}
