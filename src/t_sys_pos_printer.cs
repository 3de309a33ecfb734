using System;

namespace PubVIP
{
    /// <summary>
    /// 表t_sys_pos_printer 的实体类：小票打印机的指令设置（以逗号分隔的十进制字节）
    /// </summary>
    [Serializable]
    public class t_sys_pos_printer
    {
        /// <summary>
        /// 是否汉字打印机 "1"=是
        /// </summary>
        public string printer_hz { get; set; }
        /// <summary>
        /// 初始化指令
        /// </summary>
        public string printer_init { get; set; }
        /// <summary>
        /// 倍宽(大字)指令，d 为文字所在位置
        /// </summary>
        public string printer_big { get; set; }
        /// <summary>
        /// 切纸指令
        /// </summary>
        public string printer_cut { get; set; }
    }
}
