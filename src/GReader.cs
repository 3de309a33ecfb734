/*
 * Wraps the reader in GVip.CardReadWirter for UI code. Each method calls the reader, logs any
 * exception and shows its message in a box, then returns a value instead of rethrowing. Callers
 * therefore get sentinels rather than exceptions: "-1" for no card id, false for a failed write,
 * and 0 for an unreadable amount.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 批发会员卡读写器类
    /// </summary>
    public static class GReader
    {
        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="blankCard">写卡时为True：空白卡返回""</param>
        /// <returns>VIP卡号</returns>
        public static string GetCardID(bool blankCard = false)
        {
            string str = "";
            try
            {
                str = GVip.CardReadWirter.GetCardId();
                // With blankCard set, an empty read counts as a blank card and returns empty with
                // no message. Without it, an empty read falls through to the error prompt and
                // "-1".
                if (blankCard && string.IsNullOrEmpty(str))
                    return "";
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                MsgBox.Show(ex.Message);
            }
            // An exception leaves str empty, so the user sees both the exception text and the
            // no-card message.
            if (string.IsNullOrEmpty(str))
            {
                MsgBox.Show(Language.GetString("#0110"));
                return "-1"; 
            }
            else
            {
                return str;
            }
        }
        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="vipNo">会员卡/储值卡号</param>
        /// <returns>是否写成功</returns>
        public static bool SetCardId(string vipNo)
        {
            // Only null is rejected here; an empty id still goes to the reader.
            if (vipNo != null)
            {
                try
                {
                    if (GVip.CardReadWirter.SetCardId(vipNo))
                        MsgBox.Show("写卡成功！");
                    else
                    {
                        MsgBox.Show("写卡失败！");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    MsgBox.Show("写卡失败！" + ex.Message);
                    LogWriter.WriteErrLog(ex);
                    return false;
                }
            }
            else
            {
                MsgBox.Show("请输入查询的卡号！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取卡金额
        /// </summary>
        /// <returns></returns>
        public static decimal GetCardAmt()
        {
            decimal res = 0;
            try
            {
                res = GVip.CardReadWirter.GetCardAmt();
            }
            catch(Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                MsgBox.Show(ex.Message);
            }
            // 0 comes back both for a card holding zero and after a failure; only the shown
            // message tells them apart.
            return res;
        }
        /// <summary>
        /// 卡更新
        /// </summary>
        /// <param name="amount"></param>
        public static void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                GVip.CardReadWirter.SetCardAmt(cardId, amount);
            }
            catch(Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                MsgBox.Show(ex.Message);
            }
        }

        public static bool MsgCheck()
        {
            if (GVip.CardReadWirter == null)
            {
                MsgBox.Show(Language.GetString("#0441"));
                return false;
            } 
            // The user must confirm with OK; Cancel returns false.
            if (MsgBox.Show(Language.GetString("#0440"), MessageBoxButtons.OKCancel,
                       MessageBoxIcon.None) == DialogResult.Cancel)
                return false;

            return true;
        }
        /// <summary>
        /// When msg starts with the failure marker, it is shortened with Substring(3) through the
        /// ref parameter and false is returned. Any other msg is left as is and gives true.
        /// </summary>
        private static bool GetResult(ref string msg)
        {
            if (msg.StartsWith("失败"))
            {
                msg = msg.Substring(3);
                return false;
            }
            return true;
        }
    }
}
