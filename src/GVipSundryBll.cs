/*
 * Handles member stored-value operations: each method passes its arguments unchanged to the
 * GVipSundryDal method of the same name and returns that method's result, with no checks of its
 * own. SaveVipSavingAddEx and SaveVipSavingAdd end in the same Dal call, so the two behave alike.
 */
using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 会员储值业务类：每个方法交给同名的 GVipSundryDal 方法
    /// </summary>
    internal class GVipSundryBll
    {
        /// <summary>
        /// One Dal instance is created with each Bll instance and used by every method.
        /// </summary>
        private GVipSundryDal _gSundryDal = new GVipSundryDal();

        /// <summary>
        /// 会员充值记录（payflow 不为 null 时同时写小票流水）；失败原因已由 Dal 记入日志
        /// </summary>
        internal bool SaveVipSavingAdd(t_zt_vip_recharge_flow vipSavAdd, t_rm_payflow payflow)
        {
            string strErr;
            // The Dal fills strErr, but the value is dropped here, so callers learn only true or
            // false.
            return _gSundryDal.SaveVipSavingAdd(vipSavAdd, out strErr, payflow);
        }

        /// <summary>
        /// 自助充值：充值记录与小票流水一起写入
        /// </summary>
        internal bool SaveVipSavingAddEx(t_zt_vip_recharge_flow vipSavAdd, t_rm_payflow payflow)
        {
            // Passes the same two arguments on, so a null payflow is handled exactly as in
            // SaveVipSavingAdd.
            return SaveVipSavingAdd(vipSavAdd, payflow);
        }

        /// <summary>
        /// 处理会员充值记录 （充值、销售）
        /// </summary>
        internal bool SaveVipSavingAdd2(t_zt_vip_recharge_flow vipSavAdd)
        {
            return _gSundryDal.SaveVipSavingAdd2(vipSavAdd);
        }

        /// <summary>
        /// 获取充值方案： vipType:会员类型索引，amount：充值金额，storeNo：门店编码
        /// </summary>
        internal DataTable GetVipSavProgram(string vipType, decimal amount, string branchNo)
        {
            return _gSundryDal.GetVipSavProgram(vipType, amount, branchNo);
        }

        /// <summary>
        /// 专项赠送列表
        /// </summary>
        internal bool SaveVipSavingZXAdd(List<t_zt_vip_savgiv_flow> vipSavZXAdd)
        {
            return _gSundryDal.SaveVipSavingZXAdd(vipSavZXAdd);
        }

        /// <summary>
        /// 专项赠送退货
        /// </summary>
        internal bool SaveVipSavingZXReturn(string vipNo, string branchNo, string flowNo, string retFlowNo)
        {
            return _gSundryDal.SaveVipSavingZXReturn(vipNo, branchNo, flowNo, retFlowNo);
        }

        /// <summary>
        /// 专项赠送退货校验
        /// </summary>
        internal decimal PlusVipSavingZXReturnCheck(string vipNo, string branchNo, string retFlow)
        {
            // The decimal comes back from the Dal as is; nothing here checks it.
            return _gSundryDal.PlusVipSavingZXReturnCheck(vipNo, branchNo, retFlow);
        }
    }
}
