/*
 * Keeps process-wide VIP settings in static properties, including the card reader instance that
 * GReader calls for every card operation. Values are plain get/set with no checks. The reader
 * stays null until assigned, and GReader.MsgCheck reports that case to the user.
 */
using System.Windows.Forms;

namespace PubVIP
{
      /// <summary>
      /// 批发会员管理类
      /// </summary>
    public static class GVip
    {
        /// <summary>
        /// Both card types start null, unlike the other strings here.
        /// </summary>
        private static string _vipSavCardType;           //储值卡类型
        private static string _vipCardType;        //会员卡类型
        private static IReadWriter _devReadWirter = null;
        private static string _vipIcCardType = "";
        /// <summary>
        /// Prefix and postfix default to empty, which makes GFunc.ReplaceFix skip stripping until
        /// one is set.
        /// </summary>
        private static string _vipNoPrefix = "";
        private static string _vipNoPostfix = "";
        /// <summary>
        /// 批发会员卡接口类实现
        /// </summary>
        public static IReadWriter CardReadWirter
        {
            get { return _devReadWirter; }
            set { _devReadWirter = value; }
        }
        /// <summary>
        /// 储值卡类型
        /// </summary>
        public static string VipSavCardType
        {
            get { return _vipSavCardType; }
            set { _vipSavCardType = value; }
        }
        /// <summary>
        /// 会员卡类型
        /// </summary>
        public static string VipCardType
        {
            get { return _vipCardType; }
            set { _vipCardType = value; }
        }
        /// <summary>
        /// IC卡类型
        /// </summary>
        public static string VipIcCardType
        {
            get { return _vipIcCardType; }
            set { _vipIcCardType = value; }
        }
        /// <summary>
        /// 会员卡前缀
        /// </summary>
        public static string VipNoPrefix
        {
            get { return _vipNoPrefix; }
            set { _vipNoPrefix = value; }
        }
        /// <summary>
        /// 会员卡后缀
        /// </summary>
        public static string VipNoPostfix
        {
            get { return _vipNoPostfix; }
            set { _vipNoPostfix = value; }
        }

        /// <summary>
        /// 是否需要转码
        /// </summary>
        public static bool IsConvertCard { get; set; }

        /// <summary>
        /// 是否读旧卡
        /// </summary>
        public static bool IsReadOldCard {get;set;}
    }
}
