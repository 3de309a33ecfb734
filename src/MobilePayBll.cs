/*
 * Answers one yes/no question with a single database probe, and returns true at once for cloud
 * members.
 */
using System.Data.SqlClient;

namespace PubVIP
{
    /// <summary>
    /// 移动支付业务类
    /// </summary>
    internal class MobilePayBll
    {
        /// <summary>
        /// 移动支付交易单号是否已入账：充值成功后交易单号记在 t_zt_vip_recharge_flow.memo 中，
        /// 手工核销前以此防止同一笔支付重复充值。云会员的流水不在本库，无法确认，按已存在处理。
        /// </summary>
        /// <param name="isYun">是否云会员</param>
        /// <param name="tradeNo">支付返回的商户单号</param>
        internal bool IsExistMobilePayFlowNo(bool isYun, string tradeNo)
        {
            if (isYun)
            {
                return true;
            }
            // The pattern has % on both sides, so the number matches anywhere in memo: a memo that
            // holds ABC123 among other text matches trade number ABC123.
            object obj = DBHelper.GetSingle("select top 1 1 from t_zt_vip_recharge_flow where memo like '%' + @trade_no + '%'",
                new SqlParameter("@trade_no", SISString.TryStr(tradeNo)));
            return obj != null;
        }
    }
}
