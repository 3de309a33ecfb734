using System.Data;

namespace PubVIP
{
   internal class GPOSVipPayBll
    {
       /// <summary>
       /// One data-layer instance per business object; every method below only delegates to it.
       /// </summary>
       private GPOSVipPayDal gPVPDal = new GPOSVipPayDal();
        
       ///<summary>
        ///会员销售扣款
        ///</summary>
       /// <param name="vipNo">会员号</param>
       /// <param name="branchNo">门店</param>
       /// <param name="flowNo">流水号</param>
       /// <param name="saleAmt">销售金额 其中包含了积分抵现金额</param>
       /// <param name="payAmt">付款金额</param>
       /// <param name="operId">操作员</param>
       /// <param name="memo">备注</param>
       /// <returns></returns>
       internal decimal POSVipSalePay(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId, string memo = "")
       {
           // Pass-through to the data layer; here saleAmt includes any amount offset by redeemed
           // points. The decimal result comes straight from the data layer, so callers must read
           // it there rather than treat it as a success flag.
           return gPVPDal.POSVipSalePay(vipNo, branchNo, flowNo, saleAmt, payAmt, operId, memo);
       }

       /// <summary>
       /// 会员销售扣款
       /// </summary>
       /// <param name="vipNo">会员号</param>
       /// <param name="branchNo">门店</param>
       /// <param name="flowNo">流水号</param>
       /// <param name="saleAmt">销售金额 其中不包含积分抵现金额</param>
       /// <param name="payAmt">实际付款金额</param>
       /// <param name="operId">操作员</param>
       /// <param name="memo">备注</param>
       /// <returns></returns>
       internal bool POSVipSalePay2(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId, string memo = "")
       {
           // Unlike POSVipSalePay, saleAmt must exclude the points-offset amount and the result is
           // only success or failure; passing a points-inclusive total here would misstate the
           // sale.
           return gPVPDal.POSVipSalePay2(vipNo, branchNo, flowNo, saleAmt, payAmt, operId, memo);
       }     

       /// <summary>
       /// 会员校验
       /// </summary>
       /// <param name="vipNo">会员号</param>
       /// <returns></returns>
       internal bool VipCheckData(string vipNo)
       {
           return gPVPDal.VipCheckData(vipNo);
       }

       /// <summary>
       /// 会员是否储蓄卡会员
       /// </summary>
       /// <returns></returns>
       internal bool VipCheckSav(string vipNo)
       {
           return gPVPDal.VipCheckSav(vipNo);
       }

       /// <summary>
       /// 会员是否储蓄卡会员
       /// </summary>
       /// <returns></returns>
       internal bool VipCheckStuSav(string vipNo,string branchNo, decimal payAmt)
       {
           return gPVPDal.VipCheckStuSav(vipNo, branchNo, payAmt);
       }

       internal POSVipDisPrice GetPOSVipPrice(string vipNo)
       {
           return gPVPDal.GetPOSVipPrice(vipNo);
       }

       /// <summary>
       /// POSVip退货 其中不包含积分抵现金额
       /// </summary>
       /// <param name="vipNo"></param>
       /// <param name="branchNo"></param>
       /// <param name="flowNo"></param>
       /// <param name="savRetFlowNo"></param>
       /// <param name="saleAmt"></param>
       /// <param name="payAmt"></param>
       /// <param name="operId"></param>
       /// <returns></returns>
       internal bool POSVipSaleBackPay(string vipNo,string branchNo, string flowNo, string savRetFlowNo,decimal saleAmt, decimal payAmt, string operId,ref string msg)
       {
           return gPVPDal.POSVipSaleBackPay(vipNo, branchNo, flowNo, savRetFlowNo, saleAmt, payAmt, operId, ref msg);
       }

       /// <summary>
       /// Same refund as POSVipSaleBackPay but also records memo; msg carries the failure reason.
       /// </summary>
       internal bool POSVipSaleBackPay2(string vipNo, string branchNo, string flowNo, string savRetFlowNo, decimal saleAmt, decimal payAmt, string operId,string memo ,ref string msg)
       {
           return gPVPDal.POSVipSaleBackPay2(vipNo, branchNo, flowNo, savRetFlowNo, saleAmt, payAmt, operId, memo, ref  msg);
       }
    
       /// <summary>
       /// 发卡以后的储值卡会员当天储值总金额
       /// </summary>
       /// <param name="vipNo"></param>
       /// <returns></returns>
       internal decimal SavCardTodayPayAmt(string branchNo, string vipNo)
       {
           return gPVPDal.SavCardTodayPayAmt(branchNo,vipNo);
       }

       /// <summary>
       /// 发卡以后的储值卡会员当月储值总金额
       /// </summary>
       /// <param name="vipNo"></param>
       /// <returns></returns>
       internal decimal SavCardMonthPayAmt(string branchNo, string vipNo)
       {
           return gPVPDal.SavCardMonthPayAmt(branchNo, vipNo);
       }

       /// <summary>
       /// 获取单次赠送和累计赠送价格
       /// </summary>
       /// <param name="vipNo"></param>
       /// <param name="branchNo"></param>
       /// <param name="payAmt"></param>
       /// <returns></returns>
       internal DataTable GetVipGivOrZXAmt(string vipNo, string branchNo, decimal payAmt)
       {
           return gPVPDal.GetVipGivOrZXAmt(vipNo,branchNo,payAmt);
       }

       /// <summary>
       /// Grants purchase-based bonus credit for one sale. Call GetExistsVipGivSalePay first for
       /// the same branch, flow number and member, since this method itself does not guard against
       /// granting twice.
       /// </summary>
       internal bool POSVipGivSalePay(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId,string operType, string payWay, decimal flowId, string addFlowNo)
       {
           return gPVPDal.POSVipGivSalePay(vipNo, branchNo, flowNo, saleAmt, payAmt, operId,operType, payWay, flowId, addFlowNo);
       }

       //获取是否存在同一笔流水销售已经赠送过积分，
       //解决同一笔销售单子重复赠送积分
       internal bool GetExistsVipGivSalePay(string branchNo, string flowNo, string other1, string vipNo)
       {
           return gPVPDal.GetExistsVipGivSalePay(branchNo, flowNo, other1, vipNo);
       }

       /// <summary>
       /// 获取消费单返还的单次消费价额与累计返还的价额
       /// </summary>
       /// <param name="vipNo"></param>
       /// <param name="branchNo"></param>
       /// <param name="retFlowNo"></param>
       /// <returns></returns>
       internal DataTable GetPOSVipGivSalePayBack(string vipNo,string branchNo,string retFlowNo)
       {
           return gPVPDal.GetPOSVipGivSalePayBack(vipNo,branchNo,retFlowNo);
       }

       /// <summary>
       /// 会员赠送退货金额
       /// </summary>
       /// <param name="vipNo"></param>
       /// <param name="branchNo"></param>
       /// <param name="flowNo"></param>
       /// <param name="saleAmt"></param>
       /// <param name="payAmt"></param>
       /// <param name="operId"></param>
       /// <param name="rtnflowNo"></param>
       /// <returns></returns>
       internal bool POSVipGivSalePayBack(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId,string operType,string payWay,decimal flowId,string addFlowNo,string rtnflowNo)
       {
           return gPVPDal.POSVipGivSalePayBack(vipNo, branchNo, flowNo, saleAmt, payAmt, operId,operType,payWay,flowId,addFlowNo,rtnflowNo);
       }
       
    }
}
