namespace PubVIP
{
    /// <summary>
    /// 读写卡的接口
    /// </summary>
    public interface IReadWriter
    {
        /// <summary>
        /// 设备初始化
        /// </summary>
        /// <param name="port">COM口，USB口</param>
        /// <param name="baudrate">波特率</param>
        /// <param name="devRwPass">读卡器读写密码</param>
        void Init(string port, int baudrate, string devRwPass);
        /// <summary>
        /// 取卡号
        /// </summary>
        /// <returns></returns>
        string GetCardId();
        /// <summary>
        /// 写卡号
        /// </summary>
        /// <param name="cardId">由收银机读取VIP物理卡时对应的表面卡号，输入储值卡的卡号写入IC卡。</param>
        /// <returns>是否写卡成功</returns>
        bool SetCardId(string cardId);
        /// <summary>
        /// 读取卡内金额
        /// </summary>
        /// <returns></returns>
        decimal GetCardAmt();
        /// <summary>
        /// 更新卡内金额
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="amount"></param>
        void SetCardAmt(string cardId, decimal amount);
    }
}
