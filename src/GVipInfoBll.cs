using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 会员档案业务类：每个方法交给同名的 GVipInfoDal 方法，会员列表的手机号解密后返回
    /// </summary>
    internal class GVipInfoBll
    {
        private GVipInfoDal _gvipDal = new GVipInfoDal();

        /// <summary>
        /// 获取会员信息
        /// </summary>
        internal DataTable GetVipInfoDt(string value, bool scan)
        {
            // 手机号解密，同 GLocalDBBll.GetVipInfoDt
            DataTable vipInfoDt = _gvipDal.GetVipInfoDt(value, scan);
            if (vipInfoDt != null)
            {
                foreach (DataRow row in vipInfoDt.Rows)
                {
                    string decStr = SISString.TryStr(row["vip_mobile"]);
                    if (!string.IsNullOrEmpty(decStr))
                    {
                        row["vip_mobile"] = GFunc.StrDeccryptPhone(decStr);
                    }
                }
            }
            return vipInfoDt;
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        internal t_zt_vip_info GetVipInfoMod(string value, bool vipAccurate = false)
        {
            return _gvipDal.GetVipInfoMod(value, vipAccurate);
        }

        /// <summary>
        /// Looks up a card by vip_mobile. The value is compared as given, so callers pass the encrypted phone.
        /// </summary>
        internal t_zt_vip_info GetVipInfoModByVipMobile(string vipMobile)
        {
            return _gvipDal.GetVipInfoModByVipMobile(vipMobile);
        }

        /// <summary>
        /// 通过会员得到会员信息
        /// </summary>
        internal t_zt_vip_info GetVipInfoModByVipNoMobile(string value)
        {
            return _gvipDal.GetVipInfoModByVipNoMobile(value);
        }

        /// <summary>
        /// 获取会员信息是否重复
        /// </summary>
        internal bool GetRepeatColumn(string column, string data, string vipNo)
        {
            return _gvipDal.GetRepeatColumn(column, data, vipNo);
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        internal bool GetVipNoCheck(string vipno)
        {
            return _gvipDal.GetVipNoCheck(vipno);
        }

        /// <summary>
        /// 保存会员信息
        /// </summary>
        internal bool SaveVipInfo(t_zt_vip_info vipInfo)
        {
            return _gvipDal.SaveVipInfo(vipInfo);
        }

        /// <summary>
        /// 保存会员信息2(不提示报错信息)
        /// </summary>
        internal bool SaveVipInfo2(t_zt_vip_info vipInfo)
        {
            return _gvipDal.SaveVipInfo2(vipInfo);
        }

        /// <summary>
        /// POS更新会员信息
        /// </summary>
        internal bool PosSaveVipInfo(t_zt_vip_info_temp vipInfo)
        {
            return _gvipDal.PosSaveVipInfo(vipInfo);
        }

        /// <summary>
        /// 获取会员储值现有余额
        /// </summary>
        internal decimal GetVipNoRedualAmt(string vipNo)
        {
            return _gvipDal.GetVipNoRedualAmt(vipNo);
        }

        /// <summary>
        /// 获取会员储值剩余可用积分
        /// </summary>
        internal decimal GetVipAccNum(string vipNo)
        {
            return _gvipDal.GetVipAccNum(vipNo);
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        internal string GetVipState(string vipNo, string col)
        {
            return _gvipDal.GetVipState(vipNo, col);
        }

        /// <summary>
        /// 判断会员是否有效期内
        /// </summary>
        internal bool GetVipCheckDate(string vipNo)
        {
            return _gvipDal.GetVipCheckDate(vipNo);
        }

        /// <summary>
        /// True when the card has been issued (send_flag '1'), which also freezes branch_no in SaveVipInfo.
        /// </summary>
        internal bool GetVipSendCheck(string vipNo)
        {
            return _gvipDal.GetVipSendCheck(vipNo);
        }

        /// <summary>
        /// 更新发卡门店
        /// </summary>
        internal bool UpdateVipSendBranch(string vipNo, string branchNo)
        {
            return _gvipDal.UpdateVipSendBranch(vipNo, branchNo);
        }

        /// <summary>
        /// 会员档案是否已加密处理
        /// </summary>
        internal bool GetVipInfoMobileEncrypt()
        {
            return _gvipDal.GetVipInfoMobileEncrypt();
        }

        /// <summary>
        /// 获取会员相关电话数据
        /// </summary>
        internal DataTable GetVipMobileInfo()
        {
            return _gvipDal.GetVipMobileInfo();
        }

        /// <summary>
        /// 更新加密号码的电话
        /// </summary>
        internal bool SetVipMobileCrypt(List<t_zt_vipmobile> vipList)
        {
            return _gvipDal.SetVipMobileCrypt(vipList);
        }

        /// <summary>
        /// 通过会员得到会员信息(根据微信人脸id、匹配)
        /// </summary>
        internal t_zt_vip_info GetVipInfoModByFaceid(string strFaceid)
        {
            return _gvipDal.GetVipInfoModByFaceid(strFaceid);
        }

        /// <summary>
        /// 按人脸id取会员信息；Dal 同时匹配微信与阿里两列，faceType 不必区分
        /// </summary>
        internal t_zt_vip_info GetVipInfoModByFaceid(string faceType, string strFaceid)
        {
            return _gvipDal.GetVipInfoModByFaceid(strFaceid);
        }

        /// <summary>
        /// 获取会员信息(根据人脸id)
        /// </summary>
        internal bool GetVipInfoModByExistsFaceid(string faceType,string strFaceid,string strVipNo)
        {
            return _gvipDal.GetVipInfoModByExistsFaceid(faceType, strFaceid, strVipNo);
        }

        /// <summary>
        /// 更新会员对应阿里或微信的Faceid
        /// </summary>
        internal bool UpdateVipBindingFaceid(string faceType,string strFaceid,string strVipNo)
        {
            return _gvipDal.UpdateVipBindingFaceid(faceType, strFaceid, strVipNo);
        }

        /// <summary>
        /// 使用自主收银支付的会员积分抵扣交易，返回会员积分抵扣信息
        /// </summary>
        internal DataTable GetSelfPosVipAccData(string flowNo,string branchNo)
        {
            return _gvipDal.GetSelfPosVipAccData(flowNo, branchNo);
        }

        /// <summary>
        /// 使用自主收银支付的会员金额抵扣交易，返回会员金额抵扣信息
        /// </summary>
        internal DataTable GetSelfPosVipAmountData(string flowNo, string branchNo)
        {
            return _gvipDal.GetSelfPosVipAmountData(flowNo, branchNo);
        }

        /// <summary>
        /// 获取分销员返佣金额(按几日取消)
        /// </summary>
        internal decimal getDeductAmt(string vipNo,int day)
        {
            return _gvipDal.getDeductAmt(vipNo, day);
        }

        /// <summary>
        /// 获取分销员返佣金额明细(按几日取消)(按小程序的小程序宝)
        /// </summary>
        internal DataTable getDeductAmtWx(string vipNo, int day)
        {
            return _gvipDal.getDeductAmtWx(vipNo, day);
        }

        /// <summary>
        /// 
        /// </summary>
        internal string getSheetNo(string sheetId, string branchNo)
        {
            return _gvipDal.getSheetNo(sheetId, branchNo);
        }

        /// <summary>
        /// 更新会员返佣金额已返单号
        /// </summary>
        internal bool SetDeductFlow(string vipNo, string updateTime, string flowNo, int day, IDbTransaction iTrans, ref string errMsg)
        {
            return _gvipDal.SetDeductFlow(vipNo, updateTime, flowNo, day, iTrans, ref errMsg);
        }

        /// <summary>
        /// 更新会员返佣金额已返单号(按小程序的小程序宝)
        /// </summary>
        internal bool SetDeductFlowWx(string vipNo, string updateTime, string flowNo, int day, List<int> lst, IDbTransaction iTrans, ref string errMsg)
        {
            return _gvipDal.SetDeductFlowWx(vipNo, updateTime, flowNo, day, lst, iTrans, ref errMsg);
        }

        /// <summary>
        /// 会员返佣金额转入会员储值余额
        /// </summary>
        internal bool WxsfSaveVipSavingAdd(t_zt_vip_recharge_flow vipSavAdd, ref string errMsg, IDbTransaction iTrans = null)
        {
            return _gvipDal.WxsfSaveVipSavingAdd(vipSavAdd, ref errMsg, iTrans);
        }

        /// <summary>
        /// 获取会员佣金
        /// </summary>
        internal decimal getCommissionAmt(string vipNo,int day)
        {
            return _gvipDal.getCommissionAmt(vipNo, day);
        }

        /// <summary>
        /// 获取会员已结转佣金
        /// </summary>
        internal decimal getIncomeAmt(string vipNo)
        {
            return _gvipDal.getIncomeAmt(vipNo);
        }
    }
}
