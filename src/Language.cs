/*
 * Maps message ids to fixed Chinese texts through a single static lookup. The card reader class
 * uses the #045x and #046x entries for its exceptions, and the other ids cover cashier, member,
 * discount, points and printer messages. Nothing is loaded or cached; each call just runs the
 * switch.
 */
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 语言文本
    /// </summary>
    public static class  Language
    {
        /// <summary>
        /// Looks up txtId by exact, case-sensitive match. An unknown id comes back unchanged, so
        /// GetString("#9999") returns "#9999" and a missing entry shows the raw id instead of
        /// failing. A null id matches no case and returns null.
        /// </summary>
        public static string GetString(string txtId)
        {
            string result = txtId;
            // Some texts carry {0} or {1} placeholders that callers fill with string.Format, as
            // PrepareRwCard does with #0454 and the reader status code.
            switch (txtId)
            {
                #region
                case "#0110": { result = "未读到卡号！"; break; }
                case "#0301": { result = "开始进入系统"; break; }
                case "#0302": { result = "收银员:{0} 时间:{1}"; break; }
                case "#0303": { result = "当前收银员没有<{0}>权限，请输入授权。"; break; }
                case "#0304": { result = "卡号位数不正确，请重新刷卡！"; break; }
                case "#0305": { result = "不是有效的收银员！"; break; }
                case "#0306": { result = "口令错误，重新输入口令！"; break; }
                case "#0307": { result = "请输入收银员口令！"; break; }
                case "#0308": { result = "授权人没有此权限！"; break; }
                // Ids are plain strings, so suffixed forms such as #03081, #0310-1 and #0358_1 are
                // separate keys, not variants of their base id.
                case "#03081": { result = "当前收银员无断网收银权限，断网状态时销售必须经过授权！"; break; }
                case "#0309": { result = "检查授权人权限时遇到以下错误，请与管理员联系！\n{0}"; break; }
                case "#0310": { result = "会员:"; break; }
                case "#0310-1": { result = "会员姓名:"; break; }
                case "#0311": { result = "处理流水号文件失败！\n向系统管理员联系解决问题。\n{0}"; break; }
                case "#0312": { result = "警告:获得流水号失败！原因:\n{0}\n请向系统管理员联系解决问题。"; break; }
                case "#0313": { result = "只能在正常销售状态下且无商品销售时，才退出收银状态！"; break; }
                case "#0314": { result = "会员积分:"; break; }
                case "#0315": { result = "本次积分:"; break; }
                case "#0316": { result = "可用次数:"; break; }
                case "#0317": { result = "有效日期:"; break; }
                case "#0318": { result = "已经达到最大挂单数量限制，不能再挂单。"; break; }
                case "#0319": { result = "断网状态下，不能修改设置。"; break; }
                case "#0320": { result = "系统设置已经修改，请重新启动本系统！"; break; }
                case "#0321": { result = "您没有POS设置的权限。"; break; }
                case "#0322": { result = "退货"; break; }
                case "#0323": { result = "赠送"; break; }
                case "#0324": { result = "单笔折扣"; break; }
                case "#0325": { result = "整单折扣"; break; }
                case "#0326": { result = "现金收支"; break; }
                case "#0327": { result = "整单取消"; break; }
                case "#0328": { result = "收银对账"; break; }
                case "#0329": { result = "挂单"; break; }
                case "#0330": { result = "单笔取消"; break; }
                case "#0331": { result = "交易议价"; break; }
                case "#0332": { result = "交易查询"; break; }
                case "#0333": { result = "开钱箱"; break; }
                case "#0334": { result = "前台设置"; break; }
                case "#0335": { result = "前台系统管理"; break; }
                case "#0336": { result = "上传商品信息"; break; }
                case "#0337": { result = "信息查询"; break; }
                case "#0338": { result = "更改交易仓库"; break; }
                case "#0339": { result = "补打印小票"; break; }
                case "#0340": { result = "减少数量"; break; }
                case "#0341": { result = "换货"; break; }
                case "#0342": { result = "冲减积分"; break; }
                case "#0343": { result = "未知"; break; }
                case "#0344": { result = "整单销售金额由:{0} 改为:{1}"; break; }
                case "#0345": { result = "返回销售状态！"; break; }
                case "#0346": { result = "该商品[{0}]已经设置商品自定义快捷键！"; break; }
                case "#0347": { result = "该快捷就[{0}]已被使用，请选择其他按键！"; break; }
                case "#0348": { result = "数字按键不可使用，请选择其他按键！"; break; }
                case "#0349": { result = "输入收银员编码位数不正确，请重新输入！"; break; }
                case "#0350": { result = "断网销售"; break; }
                case "#0351": { result = "\n打印机初始化遇到问题，将无法正常使用，请检查打印机设置是否正确。"; break; }
                case "#0352": { result = "{0}:今天是你的生日，祝您生日快乐!"; break; }
                case "#0353": { result = "需要至少输入一个查询条件！"; break; }
                case "#0353-01": { result = "该会员号不存在！"; break; }
                case "#0353-02": { result = "输入有误，查询不到任何会员信息！"; break; }
                case "#0353-03": { result = "该卡号非充值卡！"; break; }
                case "#0354": { result = "充值卡信息仅支持根据卡号查询！"; break; }
                case "#0355": { result = "请输入冲减积分的会员卡号！"; break; }
                case "#0356": { result = "礼品兑换积分不等于冲减积分，请纠正！"; break; }
                case "#0357": { result = "冲减的积分必须大于零！"; break; }
                case "#0358": { result = "卡失效或超过使用期！"; break; }
                case "#0358_1": { result = "冲减积分不能超过会员剩余积分！"; break; }
                case "#0359": { result = "冲减后的剩余积分低于留底积分！"; break; }
                case "#0360": { result = "输入冲减的积分不正确！"; break; }
                case "#0361": { result = "只能在正常销售状态下且无商品销售时，才允许锁屏！"; break; }
                case "#0361-1": { result = "更改数量"; break; }
                case "#0361-2": { result = "更改数量授权"; break; }
                case "#0361-3": { result = "你没有更改数量权限！"; break; }
                // The #044x entries are prompts and results around card payment and card password
                // changes; #0442 and #0442-1 take the card number, the payment and the balance as
                // three placeholders.
                case "#0440": { result = "请确认将IC卡放到读卡区(或将IC卡插入读卡器)！"; break; }
                case "#0441": { result = "读卡器参数未设置！"; break; }
                case "#0442": { result = "充值卡<{0}>付款{1},余额:{2}"; break; }
                case "#0442-1": { result = "一卡通<{0}>付款{1},余额:{2}"; break; }
                case "#0443": { result = "确认密码不正确!"; break; }
                case "#0444": { result = "新密码不能为空!"; break; }
                case "#0445": { result = "修改密码失败!"; break; }
                case "#0446": { result = "修改密码成功!"; break; }
                case "#0447": { result = "原卡密码不正确!"; break; }
                // Repeats the text of #0358 under a second id, so both keys produce the same
                // message.
                case "#0448": { result = "卡失效或超过使用期!"; break; }
                case "#0450": { result = "读写器参数初始失败!"; break; }
                case "#0451": { result = "读写器参数未初始!"; break; }
                case "#0452": { result = "初始读写器失败!"; break; }
                case "#0453": { result = "载入密码失败!"; break; }
                // The {0} here receives the numeric status from rf_request and is appended
                // directly after the prompt, with no separator.
                case "#0454": { result = "寻卡失败，请将卡放置到刷卡区域{0}"; break; }
                case "#0455": { result = "验证卡密码失败!"; break; }
                case "#0456": { result = "读卡号失败!"; break; }
                case "#0457": { result = "写卡号失败!"; break; }
                case "#0458": { result = "验证写卡数据失败!"; break; }
                case "#0459": { result = "读卡密码失败!"; break; }
                case "#0460": { result = "要写的卡号与卡的卡号不一致，不能修改!"; break; }
                case "#0461": { result = "写卡密码失败!"; break; }
                case "#0462": { result = "读卡金额失败!"; break; }
                case "#0463": { result = "写卡金额失败!"; break; }
                case "#0464": { result = "制卡更改读写密码失败!"; break; }
                case "#0465": { result = "还原出厂读写密码失败!"; break; }
                case "#0466": { result = "卡号不能为空!"; break; }
                case "#0467": { result = "此卡号已发过卡，不能再发卡！"; break; }
                    #endregion
            }
            return result;
        }
    }
}
