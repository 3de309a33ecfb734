/*
 * Tests the server link only when the shared context is in server mode. On failure it tells the
 * user, switches the context to local mode and returns true so the caller can repeat login;
 * otherwise it returns false.
 */
namespace PubVIP
{
    public static class GConn
    {
        /// <summary>
        /// 检查数据库连接，返回是否需要初始化登录
        /// </summary>
        /// <returns></returns>
        public static bool CheckDbConnect()
        {
            SpContext context = SpContext.GetMcContext();
            bool blFlag = false;
            if (context.Gparam.IsConnectServer)
            {
                if (DBHelper.TestConnect() == false)
                {
                    MsgBox.Show("与服务器连接失败！系统将自动转为本地方式！");
                    context.Gparam.IsConnectServer = false;
                    blFlag = true;
                }
            }
            return blFlag;
        }
    }
}
