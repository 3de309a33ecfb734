/*
 * Drives a card reader through the native mwpd_32.dll to keep a card number, a password and a
 * stored amount as 16-byte data blocks 8, 10 and 9 of a radio-frequency card. Init only resolves
 * and checks the port, stores it in _PortNum and briefly opens and closes a probe connection, so
 * Init must succeed before any card operation, because PrepareRwCard throws while _PortNum is -1.
 * Every card operation calls PrepareRwCard, which opens a fresh connection into the shared _hDev
 * field, finds a card and authenticates block 8 with six 0xFF key bytes. Each operation then reads
 * or writes its blocks and requests a short beep; on failure it logs, requests a long beep and
 * rethrows, and its finally block closes the connection and resets _hDev to -1. Password, amount
 * and blanking writes first read block 8 and require it to match the given card number, and
 * because _hDev is a single field, one operation must finish before another starts on the same
 * instance.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 此类中的导入函数说明详见动态库在线使用手册
    /// 但文档中与此DLL不符合的参数需要更改
    /// </summary>
    public class X3_U110LM_M1 : IReadWriter
    {
        // 读写器设备对象有效值为 0 ~30
        private int _hDev = -1;

        // 当前的串口号，如果还没有打开串行口，则设置为-1。
        private short _PortNum = -1;

        // 当前的波特率设置，默认值为 9600。
        private int _BaudRate = 9600;

        // 设备密码
        private byte[] _DevRwPass;

        //默认密钥密码
        private readonly byte[] _KeyPassNull = new byte[6] { 255, 255, 255, 255, 255, 255 };

        # region U100LM-M1 DLL导入函数声明

        /************
         * 描述:   初始化串口
         * 参数:   port 串口编号 小于0 USB 扫描  资源冲突时 尝试 使用+1的方式扫描连接串口尝试
         * 返回:   <0 初始化失败
         *         >0 初始化成功， 返回连接设备句柄，已用于后续函数
         ************/
        public int icdev;
        public int ICstate;
        /// <summary>
        /// Card operations below do not keep a handle between calls: each one opens its own with
        /// ic_init and releases it with ic_exit in its finally block.
        /// </summary>
        [DllImport("mwpd_32.dll", EntryPoint = "ic_init", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int ic_init(short port);

        /************
         * 描述:   关闭串口 释放资源
         * 参数:   icdev 连接设备句柄
         * 返回:   0 成功
         *         其它 关闭失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "ic_exit", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short ic_exit(int icdev);

        /************
         * 描述:   获取读写器状态  只应用与U100-M1
         * 参数:   icdev 连接设备句柄
         *         state 状态码
         * 返回:   0 成功
         *         其它 关闭失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "get_status", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short get_status(int icdev, [MarshalAs(UnmanagedType.LPArray)]byte[] state);

        /************
         * 描述:   鸣响发生器   9520 暂未实现，鸣响功能
          * 参数:   icdev 连接设备句柄
         *  time  蜂鸣器时间 单位 10ms
         * 返回:   <0 失败
         *         >=0 成功
        *****/
        [DllImport("mwpd_32.dll", EntryPoint = "dv_beep", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short dv_beep(int icdev, short time);

        /************
         * 描述:   读卡器与卡通讯测试
         * 参数:   icdev 连接设备句柄
         * 返回:   0 成功
         *         <0 测试失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "chk_card", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short chk_card(int icdev);

        /************
         * 描述:   RF开关    注:U100LM-M1没有
         * 参数:   icdev 连接设备句柄
         *         mode  RF场开关操作 0 关闭 1 打开
         * 返回:   0 成功
         *         <0 设置RF场失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "setsc_md", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short setsc_md(int icdev, short mode);

        /************
         * 描述:   ASCII码*转成HEX码
         * 参数:   icdev 连接设备句柄
         *         ASCII码 数据的ASCII码字符串
         *         HEX码   数据的压缩16进制串
         *         Length  存放转换的字符数
         * 返回:   0 成功
         *         <0 转换过程出错
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "asc_hex", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short asc_hex([MarshalAs(UnmanagedType.LPArray)]byte[] asc,
                [MarshalAs(UnmanagedType.LPArray)]byte[] hex, int length);

        /************
        * 描述:   HEX码转成ASCII码
        * 参数:   icdev 连接设备句柄
        *         ASCII码 数据的ASCII码字符串
        *         HEX码   数据的压缩16进制串
        *         Length  存放转换的字符数
        * 返回:   0 成功
        *         <0 转换过程出错
        ************/
        [DllImport("mwpd_32.dll", EntryPoint = "hex_asc", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short hex_asc([MarshalAs(UnmanagedType.LPArray)]byte[] hex,
                [MarshalAs(UnmanagedType.LPArray)]byte[] asc, int length);

        /************
         * 描述:   读取动态库版本号  9520 无返回DEMO
         * 参数:   icdev 连接设备句柄
         *         len 读取长度
         *         databuff 数据
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "srd_ver", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern short srd_ver(int icdev, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] databuff);

        /************
         * 描述:   读取动态库版本号  9520 无返回DEMO
         * 参数:   ver 存储版本号
         * 返回:   ver
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "lib_ver", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short lib_ver([MarshalAs(UnmanagedType.LPArray)]byte[] ver);

        /***************** CPU卡 *************/
        /************
         * 描述:   按字节方式写4442的内部数据
         * 参数:   icdev 连接设备句柄
         *         offset 为内部数据区地址
         *         len 为数据的字节数
         *         w_string 写入数据的首地址
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "swr_4442", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short swr_4442(int icdev, short offset, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] w_string);

        /************
         * 描述:   按字节方式读4442的内部数据
         * 参数:   icdev 连接设备句柄
         *         offset 为内部数据区地址
         *         len 为数据的字节数
         *         r_string 用于存放读出数据
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "srd_4442", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short srd_4442(int icdev, short offset, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] r_string);

        /************
         * 描述:   复位4442卡
         * 参数:   icdev 连接设备句柄
         * 返回:   0 成功
         *         <0 复位失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "chk_4442", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short chk_4442(int icdev);

        /************
         * 描述:   修改４４４２ＩＣ卡的密钥
         * 参数:   icdev 连接设备句柄
         *         len 为密钥的字节数
         *         p_String 为所设密码
         * 返回:   0 成功
         *         <0 修改失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "csc_4442", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short csc_4442(int icdev, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] p_string);

        /************
         * 描述:   写４４４２ＩＣ卡的密钥
         * 参数:   icdev 连接设备句柄
         *         len 为密钥的字节数
         *         p_String 存放由所读密码
         * 返回:   0 成功
         *         <0 修改失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "wsc_4442", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short wsc_4442(int icdev, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] p_string);

        /************
         * 描述:   读４４４２ＩＣ卡的密钥
         * 参数: icdev 连接设备句柄
         *        len 为密钥的字节数
         *        p_String 存放由所读密码
         * 返回:   0 成功
         *         <0 修改失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "rsc_4442", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short rsc_4442(int icdev, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] p_string);

        /************
         * 描述:   读４４４２的错误计数器
         * 参数:   icdev 连接设备句柄
         *         counter 存放由错误计数
         * 返回:  0 成功
         *         <0 测试失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "rsct_4442", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short rsct_4442(int icdev, out byte counter);

        /**************## 关于射频卡操作 ##*********************/
        //////   兼容老系统
        /************
         * 描述:   寻卡，返回卡片类型序列号
         * 参数:   icdev 连接设备句柄
         *         mode 寻卡模式  0表示对IDLE状态的卡有效, 1表示对所有状态的卡均有效
         *         _Snr 存储卡序列号
         *         _Snrlen 存储卡长度单位（byte）
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "rf_card", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short rf_card(int icdev, short mode, [Out, MarshalAs(UnmanagedType.LPArray)]byte[] _Snr,
            [Out, MarshalAs(UnmanagedType.LPArray)]byte[] _Snrlen);

        /************
         * 描述:   卡片认证
         * 参数:   icdev 连接设备句柄
         *         mode 密码验证模式 0表示以 KEYA模式认证, 4表示以KEYB模式认证
         *         blocknr 块地址
         *         *key 密码,要注意，此密码高4个字节（01-04）为卡片序列号（如果要重新修改会有相应的变化）
         *  如：卡序列号为：9C 58 10 B9则　key的前4个字节为　9C 58 10 B9; 后４个字节　6B 65 79 64　对应　k e y b组成
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "rf_authentication_key", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short rf_authentication_key(int icdev, short mode, short blocknr,
            [Out, MarshalAs(UnmanagedType.LPArray)]byte[] key);

        /************
         * 描述:   读射频卡某一块的数据
         * 参数:   icdev 连接设备句柄
         *         blocknr 块地址
         *         data  存储读取的块数据
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "rf_read", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short rf_read(int icdev, short blocknr,
            [Out, MarshalAs(UnmanagedType.LPArray)]byte[] data);

        /************
         * 描述:   将数据写入射频卡中一块
         * 参数:   icdev 连接设备句柄
         *         blocknr 块地址
         *         data 写入数据
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "rf_write", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short rf_write(int icdev, short blocknr,
            [MarshalAs(UnmanagedType.LPArray)]byte[] data);

        /************
         * 描述:   清除LCD屏幕字符    注:9520无此功能
         * 参数:   icdev 连接设备句柄
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "lcd_clear", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short lcd_clear(int icdev);

        /********************************描述:   语音提示
         * 参数:   icdev 连接设备句柄
         *         number 语音项序数
         * 返回:   0 成功
         *         <0 失败
        注：软件语音
light(5s)         低    高
acess ok                0
plaese swipin                 24       23
swipe card again           0       65
proccess already      63
Verification Success     1
Verification Failed         2
Verification Timeou      62
Key num is empty          7        8
Card Used                   12
Modify Success            23
Modify Fail                  9
No User Be Found        6        26
user has existent          11
Wait                              50
Waiting verfing               13
swipe one card             3       25
get user info failed        4
timeout                                48
fingerpirnt compare fail     5
*********************************/
        [DllImport("mwpd_32.dll", EntryPoint = "voice_display", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short voice_display(int icdev, short number);

        /************
         * 描述:  在指定的行列坐标处显示字符
         * 参数:   icdev 连接设备句柄
         *        row 屏幕行坐标 1-4行
         *column 列坐标 0 ~ (15 / 19)
          *        len 显示长度
        *         disp_buf 显示的字符
          * 返回:   0 成功
         *         <0 失败
        *****/
        [DllImport("mwpd_32.dll", EntryPoint = "lcd_display_string", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short lcd_display_string(int icdev, short row, short column, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] disp_buf);

        /******************************人机交互***********************/
        /************
         * 描述:   读取用户键盘输入   9520 "setkeyboard_volume", 蜂鸣次数控制 无返回值
         * 参数:   icdev 连接设备句柄
         *        len 密码的长度
         *        timeout 输入超时时间 0为不限时间
         *        encrypt 加密算法  0 表示不加密  1 表示 3DES 加密  2 表示 DES 加密
          *        des_key 加密密钥
         *        data_buffer 用户输入的数据 或者是3DES加密后的数据  1个键码值
         * 返回:   0 成功
         *         <0 失败
        *****/
        [DllImport("mwpd_32.dll", EntryPoint = "get_keyboard_input", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short get_keyboard_input(int icdev, short pw_len, short timeout, short encrypt,
            [MarshalAs(UnmanagedType.LPArray)]byte[] des_key, [MarshalAs(UnmanagedType.LPArray)]byte[] data_buffer);

        //************CPU卡*****************
        /************
         * 描述:   上电复位CPU卡  返回ATC 9520无此功能
         * 参数:   icdev 连接设备句柄
         *         data_buffer 返回的ATC data_buffer[0] 表示ATC串长度，data_buffer[1]开始 表示具体ATC的值
          *返回:   0 成功
         *         <0 失败
        *****/
        [DllImport("mwpd_32.dll", EntryPoint = "cpu_reset", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short cpu_reset(int icdev,
            [MarshalAs(UnmanagedType.LPArray)]byte[] data_buffer);
        /************
         * 描述:   向CPU卡发命令  9520命令发送需3次
         * 参数:   icdev 连接设备句柄
         *         len send_cmd的长度
         *         send_cmd 发送的命令串
         *         receive_data 所返回的数据
         * 返回:   0 成功
         *         <0 失败
         ************/
        [DllImport("mwpd_32.dll", EntryPoint = "cpu_protocol", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern short cpu_protocol(int icdev, short len,
            [MarshalAs(UnmanagedType.LPArray)]byte[] send_cmd,
            [MarshalAs(UnmanagedType.LPArray)]byte[] receive_data);

        #endregion
        /// <summary>
        /// 初始化卡读写器
        /// </summary>
        /// <param name="port">读写器端口USB或者COM1至COM16</param>
        /// <param name="baudrate">读写器波特率</param>
        /// <param name="devRwPass">读写器读写密码</param>
        public void Init(string port, int baudrate, string devRwPass)
        {
            int hConnection = 0;
            try
            {
                //获取通讯端口号
                if (string.IsNullOrEmpty(port) ||
                    port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Leaving _PortNum at -1 makes every later PrepareRwCard call throw until Init
                    // succeeds.
                    _PortNum = -1;
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    return;
                }
                else if (port == "USB")
                {
                    // USB maps to 0 so that port1 computed below becomes -1; according to the
                    // ic_init notes, a negative port number requests a USB scan.
                    _PortNum = 0;
                }
                else
                {
                    // Expects a three-letter prefix followed by a number: "COM3" gives
                    // Substring(3) = "3" and _PortNum 3. A string shorter than three characters
                    // makes Substring throw, and the catch block turns that into an
                    // ApplicationException. A non-numeric tail returns silently with _PortNum
                    // reset to -1.
                    if (!(short.TryParse(port.Substring(3), out _PortNum)))
                    {
                        _PortNum = -1;
                        return;
                    }
                    // Only COM1 to COM4 are accepted; COM5 and higher return without a message and
                    // leave the port unset.
                    if (_PortNum < 1 || _PortNum > 4)
                    {
                        _PortNum = -1;
                        return;
                    }
                }
                // The DLL numbers serial ports from zero, so COM3 is passed as 2 and USB as -1.
                short port1 = Convert.ToInt16(_PortNum - 1);
                // This connection only proves that the reader answers; the finally block closes
                // it, so no handle stays open after Init returns.
                hConnection = ic_init(port1);
                if (hConnection < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    ic_exit(hConnection);
                    return;
                }
                // Stored only after a successful probe; ic_init itself takes no baud rate, only
                // the port.
                _BaudRate = baudrate;

                // 初始化接口访问密码
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
                // Each password character is cast to a byte, which keeps only the low 8 bits of
                // the UTF-16 code, and fills the key from the left, six characters at most. Unused
                // positions keep 0xFF, so "1234" gives 31 32 33 34 FF FF, and a null or empty
                // password leaves all six bytes 0xFF.
                if (!String.IsNullOrEmpty(devRwPass))
                {
                    char[] pwdChars = devRwPass.ToCharArray();
                    for (int i = 0; i < pwdChars.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)(pwdChars[i]);
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception, from Substring, Convert or the DLL calls, is logged and marks the
                // port unset. The caller then gets an ApplicationException whose message joins a
                // localized text with the original message.
                LogWriter.WriteErrLog(error);
                _PortNum = -1;
                throw new ApplicationException(Language.GetString("#0450") + "\r\n\r\n" + error.Message);
            }
            finally
            {
                // Releases the probe connection whenever the handle value is non-negative, on
                // success and on the exception path alike.
                if (hConnection >= 0)
                    ic_exit(hConnection);
            }
        }

        /// <summary>
        /// 初始化读写模块，连接读写器，寻卡，验证卡片
        /// </summary>
        /// <returns>连接设备句柄</returns>
        private uint PrepareRwCard()
        {
            // Short form used by every public operation except MakCard, which passes _KeyPassNull
            // explicitly.
            return PrepareRwCard(null);
        }

        /// <summary>
        /// 初始化读写模块，连接读写器，寻卡，验证卡片
        /// </summary>
        /// <returns>连接设备句柄</returns>
        private uint PrepareRwCard(byte[] keyPass)
        {
            // Opens the reader into _hDev, finds a card and authenticates block 8, and throws an
            // ApplicationException with a localized message at the first step that fails. The
            // caller owns the opened handle: it must close it with ic_exit and reset _hDev to -1,
            // as each public method's finally block does, even when this method throws after
            // ic_init has succeeded.
            short nret = -1;
            uint gIdexT = 0;//块密匙
            byte[] pTagType = new byte[5];
            byte[] pSnr = new byte[5];

            // 连接读写器
            if (_PortNum < 0)
            {
                // _PortNum stays -1 until Init succeeds, so any card operation called before Init
                // fails here.
                throw new ApplicationException(Language.GetString("#0451"));
            }
            // Uses the same zero-based mapping as Init: COM1 becomes 0 and USB becomes -1.
            short port1 = Convert.ToInt16(_PortNum - 1);
            // Stored in the field rather than in a local, so that the caller's catch and finally
            // blocks can beep on and close the same handle.
            _hDev = ic_init(port1);
            if (_hDev < 0)
            {
                throw new ApplicationException(Language.GetString("#0452"));
            }

            // 寻卡
            bool bRet = rf_card(_hDev, 0, pTagType, pSnr) == 0;
            // Mode 0 only finds cards in the IDLE state, according to the rf_card notes.
            if (!bRet)
            {
                throw new ApplicationException(String.Format(Language.GetString("#0454"), nret));
            }

            // 验证卡片
            byte[] tempB0 = new byte[6];
            // The authentication key is six 0xFF bytes.
            for (int i = 0; i < 6; i++)
            {
                tempB0[i] = 0xff;
            }
            // According to the rf_authentication_key notes, mode 0 selects KEYA authentication.
            // Callers go on to read and write blocks 8, 9 and 10 after this single authentication
            // of block 8.
            nret = rf_authentication_key(_hDev, 0, (short)8, tempB0);
            if (nret != 0)
            {
                throw new ApplicationException(Language.GetString("#0455"));
            }
            // Always 0; callers work through _hDev instead of this return value.
            return gIdexT;
        }

        /// <summary>
        /// 制作嵌入式IC卡
        /// </summary>
        /// <param name="cardId">嵌入卡卡号</param>
        public void MakCard(string cardId)
        {
            // Runs the common connect, find and authenticate sequence with the _KeyPassNull array;
            // no card block is read or written here.
            try
            {
                int nret = -1;

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                uint gIdexT = PrepareRwCard(_KeyPassNull);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0464"));
                }
                dv_beep(_hDev, 10);
            }
            catch (Exception error)
            {
                // Shared failure path: log the error, then, while the handle is still open,
                // request a 500 ms beep (50 units of 10 ms), then rethrow to the caller.
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                // Runs on success and on failure. Resetting _hDev to -1 ensures that an operation
                // which fails before its own ic_init does not beep on or close a handle that was
                // already released.
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 获取卡号
        /// </summary>
        /// <returns>卡号</returns>
        public string GetCardId()
        {
            // Reads block 8 and returns its text, decoded with the system default code page, up to
            // the first NUL.
            try
            {
                int nret = -1;

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                PrepareRwCard();

                // 读取卡片数据块 8
                byte[] pData = new byte[16];
                nret = rf_read(_hDev, (short)8, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                // Requests a 100 ms success beep (10 units of 10 ms) before the block is parsed.
                dv_beep(_hDev, 10);

                // 解析卡号
                string cardId = System.Text.Encoding.Default.GetString(pData);
                // Example: the bytes "A123" followed by twelve zero bytes give p = 4 and the
                // result "A123". When the first byte is zero, p is 0, so the Substring step is
                // skipped and TrimEnd removes only trailing NULs. An all-zero, blanked block
                // therefore yields an empty string.
                int p = cardId.IndexOf('\0');
                if (p > 0) cardId = cardId.Substring(0, p);
                cardId = cardId.TrimEnd(new char[] { '\0' });
                return cardId;
            }
            catch (Exception error)
            {
                // The beep is requested only while a handle exists. If PrepareRwCard failed before
                // or at ic_init, _hDev is negative and no beep is sent.
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写卡号
        /// </summary>
        /// <param name="cardId">卡号</param>
        public bool SetCardId(string cardId)
        {
            // flag only becomes true after a successful write; every failure throws instead of
            // returning false.
            bool flag = false;
            try
            {
                int nret = -1;

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                PrepareRwCard();

                // 准备数据块 8
                byte[] pData = new byte[16];
                // cardId is trimmed and encoded with the default code page. A null cardId throws
                // here, after the card is already open, and goes through the catch block. The
                // bytes are cut at 16 or padded with zeros, so a 4-byte number leaves 12 zero
                // bytes, which GetCardId strips.
                byte[] tmp = System.Text.Encoding.Default.GetBytes(cardId.Trim());
                if (tmp.Length > 16)
                    Array.Copy(tmp, pData, 16);
                else
                    Array.Copy(tmp, pData, tmp.Length);

                // 将数据写入卡中
                nret = rf_write(_hDev, 8, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }

                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0458"));
                }
                dv_beep(_hDev, 10);
                flag = true;
            }
            catch (Exception error)
            {
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
            return flag;
        }

        /// <summary>
        /// 获取卡密码
        /// </summary>
        /// <returns>卡密码</returns>
        public string GetCardPass()
        {
            // Reads block 10 and decodes it with the default code page.
            try
            {
                int nret = -1;

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                PrepareRwCard();

                // 读取卡片数据块 10
                byte[] pData = new byte[16];
                nret = rf_read(_hDev, (short)10, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0459"));
                }
                dv_beep(_hDev, 10);

                // 解析卡密码
                string cardPass = System.Text.Encoding.Default.GetString(pData);
                // Unlike card-number parsing, there is no cut at the first NUL; only trailing NULs
                // are removed, so bytes after an interior NUL stay in the result.
                cardPass = cardPass.TrimEnd(new char[] { '\0' });
                return cardPass;
            }
            catch (Exception error)
            {
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写卡密码
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <param name="password">卡密码</param>
        public void SetCardPass(string cardId, string password)
        {
            // The password is written to block 10 only after block 8 of the presented card matches
            // cardId, so it cannot land on a card other than the one named.
            try
            {
                int nret = -1;

                // 准备数据块 10
                byte[] pData = new byte[16];

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                PrepareRwCard();

                string tcardno = null;
                // 读取卡片数据块 8， 验证卡片的卡号
                nret = rf_read(_hDev, 8, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                // Parsed the same way as in GetCardId: cut at the first NUL when p > 0, then
                // trailing NULs trimmed.
                tcardno = System.Text.Encoding.Default.GetString(pData);
                int p = tcardno.IndexOf('\0');
                if (p > 0) tcardno = tcardno.Substring(0, p);
                tcardno = tcardno.TrimEnd(new char[] { '\0' });
                // Case-insensitive comparison against the trimmed cardId, so a stored "a123"
                // matches the argument " A123 ". A mismatch throws before anything is written.
                if (!tcardno.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                // A fresh zeroed buffer keeps the card-number bytes read above out of the password
                // block. The trimmed password is cut at 16 bytes or padded with zeros.
                pData = new byte[16];
                byte[] tmp = System.Text.Encoding.Default.GetBytes(password.Trim());
                if (tmp.Length > 16)
                    Array.Copy(tmp, pData, 16);
                else
                    Array.Copy(tmp, pData, tmp.Length);

                // 将密码数据写入卡中
                nret = rf_write(_hDev, 10, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0461"));
                }

                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0458"));
                }
                dv_beep(_hDev, 10);
            }
            catch (Exception error)
            {
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 获取卡内储值金额
        /// </summary>
        public decimal GetCardAmt()
        {
            // Reads block 9, where SetCardAmt stores the amount as text passed through
            // GFunc.Encrypt, and passes that text back through GFunc.Decrypt.
            try
            {
                int nret = -1;

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                PrepareRwCard();

                // 读取卡片数据块 9
                byte[] pData = new byte[16];
                nret = rf_read(_hDev, (short)9, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0462"));
                }
                dv_beep(_hDev, 10);

                // 解析卡内金额
                string cardAmt = System.Text.Encoding.Default.GetString(pData);
                // The block text is cut at the first NUL and stripped of trailing NULs before
                // decryption, matching the zero padding that SetCardAmt writes.
                int p = cardAmt.IndexOf('\0');
                if (p > 0) cardAmt = cardAmt.Substring(0, p);
                cardAmt = cardAmt.TrimEnd(new char[] { '\0' });
                cardAmt = GFunc.Decrypt(cardAmt);
                int iAmt = 0;
                // If the decrypted text is not an int, TryParse leaves iAmt at 0, and the method
                // returns 0 instead of throwing.
                int.TryParse(cardAmt, out iAmt);
                // The stored integer is in units of 1/10000, so "123450" gives 12.345.
                decimal retVal = (decimal)iAmt / 10000;
                return retVal;
            }
            catch (Exception error)
            {
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写卡内储值金额
        /// </summary>
        /// <param name="cardId">卡号</param>
        /// <param name="amount">要设置的金额</param>
        public void SetCardAmt(string cardId, decimal amount)
        {
            // Checks block 8 against cardId as SetCardPass does, then writes the encrypted amount
            // to block 9.
            try
            {
                int nret = -1;
                string tcardno = null;
                byte[] pData = new byte[16];

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                PrepareRwCard();

                // 读取卡片数据块 8， 验证卡片的卡号
                nret = rf_read(_hDev, 8, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                tcardno = System.Text.Encoding.Default.GetString(pData);
                int p = tcardno.IndexOf('\0');
                if (p > 0) tcardno = tcardno.Substring(0, p);
                tcardno = tcardno.TrimEnd(new char[] { '\0' });
                // A mismatch throws before block 9 is touched, so the amount of another card is
                // never overwritten.
                if (!tcardno.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                // 准备存储数据块数据
                int iAmt = (int)(amount * 10000);

                // The cast above truncates toward zero, so 12.34567 becomes 123456.7 and then
                // 123456. An amount beyond about ±214748.3647 does not fit in an int; the decimal
                // conversion throws OverflowException, which the catch block handles. The decimal
                // string of the integer, such as "123456", is the text given to GFunc.Encrypt.
                string cardAmt = GFunc.Encrypt(iAmt.ToString());
                pData = new byte[16];
                // The encrypted text is encoded with the default code page, and only its first 16
                // bytes are stored. Shorter text is padded with zeros, which GetCardAmt strips
                // before decrypting.
                byte[] tmp = System.Text.Encoding.Default.GetBytes(cardAmt);
                if (tmp.Length > 16)
                    Array.Copy(tmp, pData, 16);
                else
                    Array.Copy(tmp, pData, tmp.Length);

                // 将金额数写入卡中
                nret = rf_write(_hDev, 9, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));
                }
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0458"));
                }
                dv_beep(_hDev, 10);
            }
            catch (Exception error)
            {
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 卡片内数据清空（卡号及卡上金额）
        /// </summary>
        /// <param name="cardId">卡号</param>
        public void BlankOut(string cardId)
        {
            // Zeroes blocks 8, 9 and 10 after checking that block 8 matches cardId.
            try
            {
                int nret = -1;
                byte[] pData = new byte[16];
                string tcardno = null;

                // 初始化读写模块，连接读写器，寻卡，验证卡片
                PrepareRwCard();

                // 读取卡片数据块 8， 验证卡片的卡号
                nret = rf_read(_hDev, 8, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                // Parsed and compared the same way as in SetCardPass, so a mismatch throws before
                // any block is cleared.
                tcardno = System.Text.Encoding.Default.GetString(pData);
                int p = tcardno.IndexOf('\0');
                if (p > 0) tcardno = tcardno.Substring(0, p);
                tcardno = tcardno.TrimEnd(new char[] { '\0' });
                if (!tcardno.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0465"));
                }

                // 清空卡片数据块 8
                pData = new byte[16];
                // The same zeroed 16-byte buffer is used for all three writes.
                nret = rf_write(_hDev, 8, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }

                // 清空卡片数据块 9
                nret = rf_write(_hDev, 9, pData);
                // The writes run in the order 8, 9, 10 and stop at the first failure. A failure
                // here leaves block 8 already zeroed while blocks 9 and 10 keep their data, and
                // GetCardId then returns an empty string for that card.
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));
                }

                // 清空卡片数据块 10
                nret = rf_write(_hDev, 10, pData);
                if (nret != 0)
                {
                    throw new ApplicationException(Language.GetString("#0461"));
                }

                // The success beep is requested only after all three blocks have been zeroed.
                dv_beep(_hDev, 10);
            }
            catch (Exception error)
            {
                LogWriter.WriteErrLog(error);
                if (_hDev >= 0)
                {
                    dv_beep(_hDev, 50);
                }
                throw error;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    ic_exit(_hDev);
                }
                _hDev = -1;
            }
        }
    }
}
