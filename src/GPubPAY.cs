/*
 * Runs a scan-code payment for a sale flow number through an external payment library and reports
 * the result in a ref string. FunKeySPay checks the amount and the merchant settings held in the
 * shared context parameters, builds a request, logs it as JSON, passes it to the library through a
 * static input slot and runs it. It then reads and logs the static output. A successful response
 * is accepted either as a manual verification, which must be under 48 hours old and match the
 * amount, or as a normal trade whose merchant order number contains the flow number. TryDateTime
 * and TryDec are lenient converters applied to the response fields.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Security.Cryptography;


namespace PubVIP
{
    public class GPubPAY
    {
        /// <summary>
        /// The context is fetched once per instance, and its Gparam supplies every shop, terminal,
        /// operator and proxy setting used below.
        /// </summary>
        SpContext spCon = SpContext.GetMcContext();
        #region 思迅支付
        /// <summary>
        /// Returns a fixed RSA public key in XML key-value form.
        /// </summary>
        private string GetPubKey()
        {
            string PubPath = "<RSAKeyValue><Modulus>jwDTGTipWmpJFo30j9taGaM5Be799yfEc7DB/t9OEAqygAgkBJPrFx7Kidpygf/djaaBgYfkQz0qd3fzTkARIaUCaMvVDpsy367lecCZKa1oWMHLIX17ac3wRYQvArgiBXsg83ycyYhcW4e8sA+9RX6Adxkl0qWosrEK4l7lbpM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            return PubPath;
        }

        /// <summary>
        /// Formats the amount with two decimals, for example 12.5 becomes "12.50".
        /// </summary>
        private string AES_Encrypt(decimal amt)
        {
            string encrypt_data = amt.ToString("0.00");
            return encrypt_data;


        }

        /// <summary>
        /// 支付
        /// </summary>
        internal void FunKeySPay(string flowNo, decimal payAmt, ref string retinfo)
        {
            try
            {
                // Only an exact zero is rejected here; any other amount goes on to the settings
                // checks.
                if (payAmt == 0)
                {
                    MsgBox.Show("支付金额为0，无须交易！");
                    return;
                }
                if (string.IsNullOrEmpty(this.spCon.Gparam.SPay_shopno))
                {
                    MsgBox.Show("思迅支付商户号未设置,请到后台设置！");
                    return;
                }
                if (string.IsNullOrEmpty(this.spCon.Gparam.SPay_sisspayapi))
                {
                    MsgBox.Show("思迅支付服务器地址未设置,请到后台设置！");
                    return;
                }

                string strPubKey = GetPubKey();

                try
                {
                    // The serial number is normalised to the last eight characters, for example
                    // "ABC123456789" becomes "23456789". A missing value becomes eight zeros.
                    string serno = spCon.Gparam.SerisNo;
                    if (string.IsNullOrEmpty(serno))
                    {
                        serno = "00000000";
                    }
                    else if (serno.Length > 8)
                    {
                        serno = serno.Substring(serno.Length - 8);
                    }
                    SissPayCore.SissPayInfo req = new SissPayCore.SissPayInfo();
                    req.interface_type = 0;
                    req.app_name = "思迅支付";
                    req.softdog_id = serno;
                    req.branch_no = this.spCon.Gparam.BranchNo;
                    req.flow_no = flowNo;
                    // The whole amount is sent as discountable, the undiscountable part is fixed
                    // at zero, and the total equals payAmt.
                    req.discountable_amount = payAmt.ToString("0.00");

                    req.undiscountable_amount = "0.00";
                    req.server_ip = this.spCon.Gparam.SPay_sisspayapi;
                    req.siss_pay_id = this.spCon.Gparam.SPay_shopno;
                    req.order_title = "扫码支付-"+ this.spCon.Gparam.BranchName;
                    req.total_amount = payAmt.ToString("0.00");
                    req.EnableQueryOrderBtn = 1;
                    req.branch_name = this.spCon.Gparam.BranchName;
                    req.siss_posid = this.spCon.Gparam.PosId;
                    req.siss_oper_id=this.spCon.Gparam.OperId;
                    req.siss_oper_name = this.spCon.Gparam.CashierName;
                    // The proxy fields are filled only when a proxy is enabled; otherwise they
                    // keep their defaults.
                    if (spCon.Gparam.UseProxy) 
                    {
                        req.z_use_proxy = "1";
                        req.z_proxy_ip = this.spCon.Gparam.ProxyIP;
                        req.z_proxy_port = this.spCon.Gparam.ProxyPort;
                    }
                    #region 记录DLL中相应参数
                    StringBuilder log = new StringBuilder();
                    log.Append("输入思迅支付的各参数值：\r\n[");
                    string jsonString = "";
                    // A serialization failure is replaced by a placeholder text, so a logging
                    // problem cannot stop the payment.
                    try
                    {
                        //序列化
                        jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(req, new Newtonsoft.Json.JsonSerializerSettings
                        {
                            DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat //把时间格式变为微软的/Data(xxx)/格式  
                        });
                    }catch(Exception)
                    {
                        jsonString = "序列化出错";
                    }
                    log.Append(jsonString);
                    log.Append("]");

                    LogWriter.WriteLog("思迅Pay付款-"+log.ToString(), false);

                    #endregion
                    // The request and response pass through static members, so PayReq must be set
                    // before MainS runs, and PayRsp must be read only after it returns.
                    SissPayCore.SixunPayInput.PayReq = req;
                    SissPayCore.PayMain p = new SissPayCore.PayMain();
                    p.MainS();
                    SissPayCore.PayReturnToProduct rsp = SissPayCore.SixunPayOutput.PayRsp;

                    #region 记录DLL中相应参数
                    log = new StringBuilder();
                    log.Append("思迅支付程序返回数据：\r\n[");
                    jsonString = "";
                    try
                    {
                        //序列化
                        jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(rsp, new Newtonsoft.Json.JsonSerializerSettings
                        {
                            DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat //把时间格式变为微软的/Data(xxx)/格式  
                        });
                    }
                    catch (Exception)
                    {
                        jsonString = "序列化出错";
                    }
                    log.Append(jsonString);
                    log.Append("]");

                    LogWriter.WriteLog("思迅Pay付款-" + log.ToString(), false);

                    #endregion
                    // Only a tradeflag of 1 is handled. Any other value leaves retinfo as the
                    // caller passed it.
                    if (rsp.tradeflag==1)
                    {
                        if (rsp.PayClientOperType == AliV2CR.PayClientOperType.BTN_HE)
                        {
                            // A missing or unparseable trade time falls back to 1900-01-01, which
                            // is always more than 48 hours ago, so the verification is refused.
                            DateTime recoDt = GPubPAY.TryDateTime(rsp.OrgTradeTime, Convert.ToDateTime("1900-01-01"));
                            if ((DateTime.Now - recoDt).TotalHours < 48)
                            {

                                // TryDec returns 0 for an unreadable amount, which cannot equal
                                // payAmt because a zero payAmt was rejected earlier.
                                if ((payAmt) != GPubPAY.TryDec(rsp.total_amount))
                                {
                                    LogWriter.WriteLog("程序判断为思迅支付手工核销失败，金额不正确\r\n", false);
                                    retinfo = "程序判断为思迅支付手工核销失败，金额不正确\r\n";
                                    return;
                                }

                                retinfo = "交易成功/" + rsp.out_trade_no + "/" + rsp.OrgTradeTime;
                            }
                            else
                            {
                                LogWriter.WriteLog("程序判断为思迅支付手工核销失败，超过48小时\r\n", false);
                                retinfo = "程序判断为思迅支付手工核销失败，超过48小时\r\n";
                            }

                            return; //手工核销结束
                        }

                        // For a normal trade, the merchant order number must contain the flow
                        // number before success is reported.
                        if (!rsp.out_trade_no.Contains((flowNo)))
                        {
                            string errStr = string.Format("交易有异常，商户单号[{0}]不包含业务流水号[{1}]", rsp.out_trade_no, flowNo);
                            return;
                        }

                        // The success text joins the order number and the original trade time with
                        // '/' separators.
                        retinfo = "交易成功/" + rsp.out_trade_no + "/" + rsp.OrgTradeTime;
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged here and rethrown, then logged again by the outer catch,
                    // which swallows it, so no exception leaves this method.
                    LogWriter.WriteErrLog(ex);
                    throw;
                }

            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }
        }

        /// <summary>
        /// Returns defDt for null, DBNull, an empty string or an unconvertible value. A date before
        /// 1973-01-01 also yields defDt, passed through a string round trip that drops fractions of
        /// a second.
        /// </summary>
        public static DateTime TryDateTime(object obj, DateTime defDt)
        {
            try
            {
                if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty)) { return defDt; }
                if (Convert.ToDateTime(obj) < Convert.ToDateTime("1973-01-01"))
                { return Convert.ToDateTime(defDt.ToString("yyyy-MM-dd HH:mm:ss")); }
                return Convert.ToDateTime(obj);
            }
            catch
            {
                return defDt;
            }
        }
        /// <summary>
        /// Uses 0 as the fallback value.
        /// </summary>
        public static decimal TryDec(object obj)
        {
            return GPubPAY.TryDec(obj, 0);
        }
        /// <summary>
        /// Parses the value's string form with decimal.TryParse, for example "12.50" gives 12.50
        /// and "abc" gives decDef.
        /// </summary>
        public static decimal TryDec(object obj, decimal decDef)
        {
            decimal retVle = 0;
            if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty)) { return decDef; }
            if (decimal.TryParse(obj.ToString(), out retVle))
            {
                return retVle;
            }
            return decDef;
        }
        #endregion
    }
}
