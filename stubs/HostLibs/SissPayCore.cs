// Stands in for the mobile payment SDK (SissPayCore, with AliV2CR's PayClientOperType), a payment service that
// can't be had. The request goes in through SixunPayInput.PayReq, PayMain.MainS() runs the payment and the reply
// comes out through SixunPayOutput.PayRsp. No payment service answers here, so every payment comes back unpaid
// (tradeflag 0). Only a test's own call may set PayMain.TestAnswer to make up another reply from the request.
using System;
using System.Collections.Generic;

namespace SissPayCore
{
    public class goods_detail
    {
    }

    public class SissPayInfo
    {
        public int interface_type { get; set; }
        public string app_name { get; set; }
        public string softdog_id { get; set; }
        public string lock_serial_no { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string flow_no { get; set; }
        public string discountable_amount { get; set; }
        public string undiscountable_amount { get; set; }
        public string total_amount { get; set; }
        public string server_ip { get; set; }
        public string siss_pay_id { get; set; }
        public string order_title { get; set; }
        public int EnableQueryOrderBtn { get; set; }
        public List<goods_detail> goods_detail { get; set; }
        public string siss_posid { get; set; }
        public string siss_oper_id { get; set; }
        public string siss_oper_name { get; set; }
        public string z_use_proxy { get; set; }
        public string z_proxy_ip { get; set; }
        public string z_proxy_port { get; set; }
    }

    public class PayReturnToProduct
    {
        /// <summary>1 = paid; anything else = not paid.</summary>
        public int tradeflag { get; set; }
        public string total_amount { get; set; }
        public string out_trade_no { get; set; }
        public string trade_no { get; set; }
        public string OrgTradeTime { get; set; }
        public string mobile_pay_way { get; set; }
        public AliV2CR.PayClientOperType PayClientOperType { get; set; }
    }

    public static class SixunPayInput
    {
        public static SissPayInfo PayReq { get; set; }
    }

    public static class SixunPayOutput
    {
        public static PayReturnToProduct PayRsp { get; set; }
    }

    public class PayMain
    {
        /// <summary>Set only by a test: makes the reply from the request instead of the unpaid one.</summary>
        public static Func<SissPayInfo, PayReturnToProduct> TestAnswer;

        public void MainS()
        {
            SissPayInfo req = SixunPayInput.PayReq;
            Func<SissPayInfo, PayReturnToProduct> answer = TestAnswer;
            SixunPayOutput.PayRsp = answer != null ? answer(req) : new PayReturnToProduct
            {
                tradeflag = 0,
                total_amount = "0.00",
                out_trade_no = req == null ? "" : req.flow_no ?? "",
                trade_no = "",
                OrgTradeTime = "",
                mobile_pay_way = ""
            };
        }
    }
}

namespace AliV2CR
{
    /// <summary>What the cashier did in the payment step. Both callers read BTN_HE and
    /// 手工核销交易单号 as the manual confirmation of an earlier trade by its number.</summary>
    public enum PayClientOperType
    {
        普通交易 = 0,
        手工核销交易单号 = 1,
        BTN_HE = 手工核销交易单号
    }
}
