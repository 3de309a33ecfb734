/*
 * Supplies shared lookup, import/export and small utility helpers for the membership screens.
 * GetComboTableData builds two-column code/label tables from hard-coded lists chosen by table and
 * column name. GetComboDisplayValue and GetComboHashTable rebuild those tables to turn a stored
 * code into its label or into a hashtable, and GetComboTableDataHq produces the same table shape
 * from the database through DBHelper. The export and import helpers move a DataTable to and from
 * tab-separated text or spreadsheet files, with dialog wrappers picking the path first. The
 * remaining members map external pay codes, switch on grid double buffering and draw random
 * numbers; IsSingle is the only mutable shared state.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SqlSugar;
using System.Linq;

namespace PubVIP
{
    public static class GPubClass
    {
        /// <summary>
        /// Held in the .NET RSA XML key format (modulus and exponent in Base64); being static
        /// readonly, one instance is shared by all callers.
        /// </summary>
        public static readonly string Pay_Public_Key = "<RSAKeyValue><Modulus>jwDTGTipWmpJFo30j9taGaM5Be799yfEc7DB/t9OEAqygAgkBJPrFx7Kidpygf/djaaBgYfkQz0qd3fzTkARIaUCaMvVDpsy367lecCZKa1oWMHLIX17ac3wRYQvArgiBXsg83ycyYhcW4e8sA+9RX6Adxkl0qWosrEK4l7lbpM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Process-wide flag that starts false; the property below only reads and writes it, with
        /// no checks.
        /// </summary>
        private static bool _isSingle = false;
        public static bool IsSingle
        {
            get => GPubClass._isSingle;
            set => GPubClass._isSingle = value;
        }

        #region 从数据字典取得下拉框数据
        /// <summary>
        /// The result always has exactly two columns: colName for the stored code and colName +
        /// "_name" for its label. Matching on tableName and colName is exact and case-sensitive. An
        /// unknown pair, or a known table with an unlisted column, returns the two columns with
        /// zero rows, so callers can still bind it. Example: ("t_zt_vip_info", "status") gives 8
        /// rows with codes "0" to "7".
        /// </summary>
        public static DataTable GetComboTableData(string tableName, string colName)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(colName);
            dt.Columns.Add(colName + "_name");

            // Within a case the column checks are separate ifs rather than else-ifs, but since
            // colName holds a single value at most one block adds rows.
            switch (tableName)
            {
                case "t_zt_vip_type":
                    if (colName == "sell_way")
                    {
                        dt.Rows.Add(new object[] { "0", "折扣" });
                        dt.Rows.Add(new object[] { "1", "会员价" });
                    }

                    break;
                case "t_zt_vip_info":
                    if (colName == "status")
                    {
                        dt.Rows.Add(new object[] { "0", "正常" });
                        dt.Rows.Add(new object[] { "1", "无效" });
                        dt.Rows.Add(new object[] { "2", "挂失" });
                        dt.Rows.Add(new object[] { "3", "作废" });
                        dt.Rows.Add(new object[] { "4", "黑名单" });
                        dt.Rows.Add(new object[] { "5", "初始化" });
                        dt.Rows.Add(new object[] { "6", "已入库" });
                        dt.Rows.Add(new object[] { "7", "已领用" });
                    }
                    if (colName == "bth_flag")
                    {
                        dt.Rows.Add(new object[] { "0", "公历" });
                        dt.Rows.Add(new object[] { "1", "农历" });
                    }
                    if (colName == "marriage")
                    {
                        dt.Rows.Add(new object[] { "0", "未婚" });
                        dt.Rows.Add(new object[] { "1", "已婚" });
                    }
                    if (colName == "salary_level")
                    {
                        dt.Rows.Add(new object[] { "0", "保密" });
                        dt.Rows.Add(new object[] { "1", "1000以下" });
                        dt.Rows.Add(new object[] { "2", "1000-3000" });
                        dt.Rows.Add(new object[] { "3", "3000-5000" });
                        dt.Rows.Add(new object[] { "4", "5000-8000" });
                        dt.Rows.Add(new object[] { "5", "8000-10000" });
                        dt.Rows.Add(new object[] { "6", "10000-20000" });
                        dt.Rows.Add(new object[] { "7", "20000以上" });
                    }
                    if (colName == "blood_type")
                    {
                        dt.Rows.Add(new object[] { "0", "A型" });
                        dt.Rows.Add(new object[] { "1", "B型" });
                        dt.Rows.Add(new object[] { "2", "AB型" });
                        dt.Rows.Add(new object[] { "3", "O型" });
                    }
                    if (colName == "vip_sex")
                    {
                        // Here the code and the label are the same text, so the stored value is
                        // the label itself rather than a digit.
                        dt.Rows.Add(new object[] { "男", "男" });
                        dt.Rows.Add(new object[] { "女", "女" });
                    }
                    if (colName == "degree")
                    {
                        dt.Rows.Add(new object[] { "0", "小学毕业" });
                        dt.Rows.Add(new object[] { "1", "初中毕业" });
                        dt.Rows.Add(new object[] { "2", "高中毕业" });
                        dt.Rows.Add(new object[] { "3", "大学专科" });
                        dt.Rows.Add(new object[] { "4", "大学本科" });
                        dt.Rows.Add(new object[] { "5", "研究生" });
                        dt.Rows.Add(new object[] { "6", "博士" });
                        dt.Rows.Add(new object[] { "7", "硕士" });
                        dt.Rows.Add(new object[] { "8", "留洋" });
                        dt.Rows.Add(new object[] { "9", "其他" });
                    }
                    if (colName == "pay_way")
                    {
                        dt.Rows.Add(new object[] { "RMB", "人民币" });
                        dt.Rows.Add(new object[] { "CRD", "银行卡" });
                        dt.Rows.Add(new object[] { "WXZ", "微信支付" });
                        dt.Rows.Add(new object[] { "ZFB", "支付宝" });
                        dt.Rows.Add(new object[] { "SWX", "思迅PAY-微信" });
                        dt.Rows.Add(new object[] { "SZF", "思迅PAY-支付宝" });
                    }
                    // The two separate third-party codes of pay_way are replaced here by the
                    // single code SXP.
                    if (colName == "pay_way2")//不包含微信和支付宝
                    {
                        dt.Rows.Add(new object[] { "RMB", "人民币" });
                        dt.Rows.Add(new object[] { "CRD", "银行卡" });
                        dt.Rows.Add(new object[] { "SXP", "思迅PAY" });
                    }


                    break;
                // This table defines its own code sets: salary_level "2" means 3000-5000 here but
                // 1000-3000 under t_zt_vip_info, so a code is only meaningful together with its
                // table name.
                case "t_zt_vip_info_yun":
                    if (colName == "marriage")
                    {
                        dt.Rows.Add(new object[] { "0", "未婚" });
                        dt.Rows.Add(new object[] { "1", "已婚" });
                        dt.Rows.Add(new object[] { "2", "离异" });
                        dt.Rows.Add(new object[] { "3", "丧偶" });
                        dt.Rows.Add(new object[] { "4", "其他" });
                    }
                    if (colName == "salary_level")
                    {
                        dt.Rows.Add(new object[] { "0", "保密" });
                        dt.Rows.Add(new object[] { "1", "1000以下" });
                        dt.Rows.Add(new object[] { "2", "3000-5000" });
                        dt.Rows.Add(new object[] { "3", "5000-8000" });
                        dt.Rows.Add(new object[] { "4", "10000以上" });
                    }

                    break;
                case "t_zt_vip_plain":
                    if (colName == "send_type")
                    {
                        dt.Rows.Add(new object[] { "0", "赠送金额" });
                        dt.Rows.Add(new object[] { "1", "赠送积分" });
                    }
                    if (colName == "valid_day_mode")
                    {
                        dt.Rows.Add(new object[] { "0", "按天数" });
                        dt.Rows.Add(new object[] { "1", "按固定日期" });
                    }
                    if (colName == "approve_flag")
                    {
                        dt.Rows.Add(new object[] { "0", "未审核" });
                        dt.Rows.Add(new object[] { "1", "已审核" });
                        dt.Rows.Add(new object[] { "2", "已终止" });
                    }
                    // Both columns share one list whose labels equal their codes.
                    if (colName == "is_sel" || colName == "mult_flag")
                    {
                        dt.Rows.Add(new object[] { "0", "0" });
                        dt.Rows.Add(new object[] { "1", "1" });
                    }
                    if (colName == "limit_type")
                    {
                        // limit_type uses "P" for brand, while push_type below uses "B" for the
                        // same label, so the two lists are not interchangeable.
                        dt.Rows.Add(new object[] { "C", "类别" });
                        dt.Rows.Add(new object[] { "P", "品牌" });
                        dt.Rows.Add(new object[] { "I", "商品" });
                    }
                    if (colName == "rate")
                    {
                        dt.Rows.Add(new object[] { "0", "充值/赠送金额" });
                        dt.Rows.Add(new object[] { "1", "消费金额" });
                    }
                    if (colName == "push_type")
                    {
                        dt.Rows.Add(new object[] { "C", "类别" });
                        dt.Rows.Add(new object[] { "B", "品牌" });
                        dt.Rows.Add(new object[] { "I", "商品" });
                    }
                    break;
                // No rows are added for this table, so callers get an empty two-column table.
                case "t_bd_payment_info":
                    break;
                case "t_bd_supcust_cls":
                    if (colName == "use_way")
                    {
                        dt.Rows.Add(new object[] { "0", "类别" });
                        dt.Rows.Add(new object[] { "1", "品牌" });
                    }

                    break;
                case "t_zt_vip_plusplan":
                    if (colName == "stop_flag")
                    {
                        dt.Rows.Add(new object[] { "0", "正常" });
                        dt.Rows.Add(new object[] { "1", "已终止" });
                    }
                    if (colName == "comntype")
                    {
                        dt.Rows.Add(new object[] { "0", "按金额" });
                        dt.Rows.Add(new object[] { "1", "按比例" });
                    }
                    if (colName == "rebateFlag")
                    {
                        dt.Rows.Add(new object[] { "0", "全场返利" });
                        dt.Rows.Add(new object[] { "1", "指定类别返利" });
                        dt.Rows.Add(new object[] { "2", "指定品牌返利" });
                        dt.Rows.Add(new object[] { "3", "指定商品返利" });
                        dt.Rows.Add(new object[] { "4", "指定供应商返利" });
                        dt.Rows.Add(new object[] { "9", "不返利" });
                    }

                    if (colName == "items")
                    {
                        dt.Rows.Add(new object[] { "0", "消费类别" });
                        dt.Rows.Add(new object[] { "1", "消费品牌" });
                        dt.Rows.Add(new object[] { "2", "消费商品" });
                    }
                    if (colName == "approve_flag")
                    {
                        dt.Rows.Add(new object[] { "0", "0" });
                        dt.Rows.Add(new object[] { "1", "1" });
                    }
                    if (colName == "pay_way")
                    {
                        dt.Rows.Add(new object[] { "RMB", "人民币" });
                        dt.Rows.Add(new object[] { "SXP", "思迅PAY" });
                    }
                    if (colName == "push_way")
                    {
                        dt.Rows.Add(new object[] { "0", "按比例" });
                        dt.Rows.Add(new object[] { "1", "按金额" });
                    }
                    break;
                case "about_sh":
                    if (colName == "del_time")
                    {
                        dt.Rows.Add(new object[] { "m", "早" });
                        dt.Rows.Add(new object[] { "a", "中" });
                        dt.Rows.Add(new object[] { "n", "晚" });
                    }
                    if (colName == "del_subno_flag")
                    {
                        dt.Rows.Add(new object[] { "0", "否" });
                        dt.Rows.Add(new object[] { "1", "是" });
                    }
                    if (colName == "delivery_flag")
                    {
                        dt.Rows.Add(new object[] { "1", "待上户" });
                        dt.Rows.Add(new object[] { "2", "已上户" });
                    }
                    if (colName == "del_flag")
                    {
                        dt.Rows.Add(new object[] { "1", "按星期配送" });
                        dt.Rows.Add(new object[] { "2", "按单双日配送" });
                    }
                    if (colName == "del_day_one")
                    {
                        dt.Rows.Add(new object[] { "1", "单日" });
                        dt.Rows.Add(new object[] { "2", "双日" });
                    }
                    if (colName == "order_status")
                    {
                        // There is no code "1" in this list, so a stored "1" finds no label.
                        dt.Rows.Add(new object[] { "0", "正常" });
                        dt.Rows.Add(new object[] { "2", "终止" });
                    }
                    break;
                default:
                    break;
            }
            return dt;
        }


        #endregion
        #region 从总部数据字典取得下拉框数据
        /// <summary>
        /// Same output shape as GetComboTableData, but filled from the database. If
        /// DBHelper.TestConnect fails, the empty two-column table is returned at once. Unknown
        /// table names, and "t_pub_plan_rule", also return it empty.
        /// </summary>
        public static DataTable GetComboTableDataHq(string tableName, string colName)
        {
            string strSql = string.Empty;
            DataTable dt = new DataTable();
            dt.Columns.Add(colName);
            dt.Columns.Add(colName + "_name");

            if (!DBHelper.TestConnect())
            {
                return dt;
            }

            switch (tableName)
            {
                case "t_pub_plan_rule":
                    break;
                case "t_sys_operator":
                    strSql = "select oper_id,oper_name from t_sys_operator";
                    // The prepared table is replaced by the query result. If GetData returns null,
                    // the check below is skipped and null is returned to the caller.
                    dt = DBHelper.GetData(strSql);
                    if (dt != null && dt.Columns.Count >= 2 && !string.IsNullOrEmpty(colName))
                    {
                        // Column 1 is renamed before column 0. That way a colName equal to the
                        // existing second column name ("oper_name") has already been freed when
                        // column 0 takes it, and no duplicate column name arises.
                        dt.Columns[1].ColumnName = colName + "_name";
                        dt.Columns[0].ColumnName = colName;
                    }
                    
                    break;
                case "prom_vip_type":
                    strSql = "select type_id ,type_name from t_rm_vip_type";
                    // The database rows are appended after four fixed choices, so those choices
                    // always head the list. Both values of each row pass through SISString.Str2Str
                    // before being added.
                    DataTable dtHq = DBHelper.GetData(strSql);

                    dt.Rows.Add(new object[] { "ALL", "不限" });
                    dt.Rows.Add(new object[] { "无", "无" });
                    dt.Rows.Add(new object[] { "Y", "所有会员" });
                    dt.Rows.Add(new object[] { "N", "非会员" });
                    foreach (DataRow rw in dtHq.Rows)
                    {
                        dt.Rows.Add(new object[] { SISString.Str2Str(rw[0].ToString()), SISString.Str2Str(rw[1].ToString()) });
                    }

                    break;
                default:
                    break;
            }
            return dt;
        }
        #endregion

        /// <summary>
        /// 根据会员卡状态取得对应的状态名称
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public static string GetCardStatusByFlag(string flag)
        {
            // Covers codes "0" to "4" only; any other value, including null (a string switch on
            // null falls to default), yields "其他". The label for "1" differs from the status list
            // in GetComboTableData, so the two do not always produce the same text.
            string retValue = "";
            switch (flag)
            {
                case "0":
                    retValue = "正常";
                    break;
                case "1":
                    retValue = "失效";
                    break;
                case "2":
                    retValue = "挂失";
                    break;
                case "3":
                    retValue = "作废";
                    break;
                case "4":
                    retValue = "黑名单";
                    break;
                default:
                    retValue = "其他";
                    break;
            }
            return retValue;

        }

        /// <summary>
        /// 根据指定字典表列值取得名称
        /// </summary>
        /// <param name="tableName">字典表名</param>
        /// <param name="colName">列名</param>
        /// <param name="colValue">列值</param>
        /// <returns></returns>
        public static string GetComboDisplayValue(string tableName, string colName, string colValue)
        {
            // The lookup table is rebuilt on every call. Codes are compared after trimming both
            // sides, the first match wins, and no match returns an empty string. colValue must not
            // be null because it is trimmed. Example: ("t_zt_vip_info", "blood_type", " 2 ") gives
            // "AB型".
            DataTable dt = PubVIP.GPubClass.GetComboTableData(tableName, colName);
            string retStr = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                if (row[0].ToString().Trim() == colValue.Trim())
                {
                    retStr = row[1].ToString().Trim();
                    break;
                }
            }
            return retStr;
        }

        /// <summary>
        /// Works on any caller-supplied table, such as one from GetComboTableDataHq. Only columns 0
        /// and 1 are read by position, so their names do not matter.
        /// </summary>
        public static string GetComboDisplayValue(DataTable dt, string colValue)
        {
            string retStr = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                if (row[0].ToString().Trim() == colValue.Trim())
                {
                    retStr = row[1].ToString().Trim();
                    break;
                }
            }
            return retStr;
        }

        /// <summary>
        /// Keys are the trimmed codes and values the trimmed labels. Hashtable.Add throws
        /// ArgumentException on a repeated key; each hard-coded list has distinct codes per column.
        /// An empty lookup gives an empty hashtable.
        /// </summary>
        public static Hashtable GetComboHashTable(string tableName, string colName)
        {
            Hashtable comboHt = new Hashtable();
            DataTable dt = PubVIP.GPubClass.GetComboTableData(tableName, colName);
            foreach (DataRow row in dt.Rows)
            {
                comboHt.Add(row[0].ToString().Trim(), row[1].ToString().Trim());
            }
            return comboHt;
        }

        #region 导入,导出数据
        public static void DataTableExport(string fileName, DataTable dt)
        {
            string retName = "";
            SaveFileDialog sf = new SaveFileDialog();
            sf.DefaultExt = "txt";
            sf.Filter = "文本文件|*.txt";
            sf.FileName = fileName;
            // The dialog's return value is not checked. After a cancel, FileName keeps the
            // suggested name, so the colon test below is the only gate: a bare name without a
            // drive colon stops the export.
            sf.ShowDialog();
            retName = sf.FileName;
            if (retName.IndexOf(":") < 0)
            {
                return;
            }
            // Rows are written tab-separated with no header line, in the layout GetTextData reads
            // back.
            SetTxtData(dt, retName);
            MsgBox.Show("导出成功!");
        }


        /// <summary>
        /// 把数据导出到Excel里
        /// </summary>
        /// <param name="dt">要导出的数据</param>
        /// <param name="saveFileName">要导出的文件名</param>
        /// <returns></returns>
        public static bool SetXlsData(DataTable dt, string saveFileName)
        {
            //创建excel实例对象
            Microsoft.Office.Interop.Excel.Application excelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(System.Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            if (excelApp == null)
            {
                MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel");
                return false;
            }
            //创建工作簿对象
            Microsoft.Office.Interop.Excel.Workbooks workBooksObj = excelApp.Workbooks;
            //添加工作簿，每一个工作簿表示一个excel文件
            Microsoft.Office.Interop.Excel.Workbook workBookObj = workBooksObj.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
            // Interop collections are 1-based, so index 1 is the single sheet of the new workbook.
            Microsoft.Office.Interop.Excel.Worksheet workSheetObj = (Microsoft.Office.Interop.Excel.Worksheet)workBookObj.Worksheets[1];

            //显示标题
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                // Row 1 holds the column names, which is why data rows below go to row i + 2.
                workSheetObj.Cells[1, j + 1] = dt.Columns[j].ColumnName;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // String columns get the text number format "@" before the value is written,
                    // so digit strings such as codes with leading zeros are not turned into
                    // numbers.
                    if (dt.Columns[j].DataType == typeof(string))
                    {
                        Microsoft.Office.Interop.Excel.Range range = workSheetObj.get_Range(workSheetObj.Cells[i + 2, j + 1], workSheetObj.Cells[i + 2, j + 1]);
                        range.NumberFormatLocal = "@";
                    }
                    // Every value is written as its ToString() text, whatever the column type.
                    workSheetObj.Cells[i + 2, j + 1] = dt.Rows[i][j].ToString();
                }
                // Pumps the message loop once per row so the window keeps repainting during a long
                // export.
                System.Windows.Forms.Application.DoEvents();
            }
            // 列自动调整大小
            workSheetObj.Columns.EntireColumn.AutoFit();

            //保存excel到指定位置
            if (saveFileName != "")
            {
                try
                {
                    workBookObj.Saved = true;
                    // The workbook is saved in the xlExcel8 (.xls) format. With an empty
                    // saveFileName nothing is saved, and the application is still quit below.
                    workBookObj.SaveAs(saveFileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel8, System.Type.Missing, System.Type.Missing,
                        System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                }
                catch (Exception ex)
                {
                    // A save error is only shown to the user; execution continues to Quit and the
                    // method still returns true.
                    System.Windows.Forms.MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + ex.Message);
                }
            }
            excelApp.Quit();

            GC.Collect();//强行销毁 

            return true;
        }

        /// <summary>
        /// 把数据导出文本文件里
        /// </summary>
        /// <param name="dt">要导出的数据</param>
        /// <param name="saveFileName">要导出的文件名</param>
        /// <returns></returns>
        public static bool SetTxtData(DataTable dt, string saveFileName)
        {
            //创建FileStream对象
            FileStream fs = new FileStream(saveFileName, FileMode.OpenOrCreate, FileAccess.Write);
            fs.Close();

            //写方式打开文本文件
            fs = new FileStream(saveFileName, FileMode.Truncate, FileAccess.Write);
            StreamWriter wdStream = new StreamWriter(fs);

            string wrStr = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                wrStr = string.Empty;
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // Each value, including the last, is followed by a tab, so every line ends
                    // with a trailing tab. GetTextData therefore sees one extra empty field and
                    // only requires at least as many fields as columns.
                    wrStr +=  dt.Rows[i][j].ToString()+"\t";
                }
                //写一行信息

                if (!String.IsNullOrEmpty(wrStr))
                {
                    // Lines are skipped only when the table has no columns, since each column adds
                    // at least a tab.
                    wdStream.WriteLine(wrStr);
                }
            }
            wdStream.Flush();
            wdStream.Close();
            fs.Close();
            return true;
        }

        /// <summary>
        /// importDt supplies the column layout and also receives the rows, so the returned table is
        /// the same object that was passed in. A cancelled dialog returns null and adds nothing.
        /// </summary>
        public static DataTable DataTableImport(DataTable importDt)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "文本文件|*.txt";
            openFileDlg.FilterIndex = 0;
            openFileDlg.RestoreDirectory = true;
            openFileDlg.Title = "请选择要导入的文件";
            DialogResult result = openFileDlg.ShowDialog();
            if (result != DialogResult.OK)
            {
                return null;
            }

            return GetTextData(importDt, openFileDlg.FileName);
        }

        /// <summary>
        /// Reads the file line by line with the default UTF-8 encoding, which matches SetTxtData's
        /// writer, and splits each line on tabs. A line with fewer fields than columns is skipped
        /// without notice, and surplus fields are ignored. Example with 3 columns: "A\t5\tx\t"
        /// splits into 4 fields and is added, while "A\t5" gives 2 fields and is dropped.
        /// </summary>
        public static DataTable GetTextData(DataTable importDt, String fileName)
        {
            FileStream fileReader = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileReader);
            string myRecord = string.Empty;
            while ((myRecord = reader.ReadLine()) != null)
            {
                string[] records = myRecord.Split('\t');
                if (importDt.Columns.Count <= records.Length)
                {
                    object[] dr = new object[importDt.Columns.Count];
                    for (int i = 0; i < importDt.Columns.Count; i++)
                    {
                        if (importDt.Columns[i].DataType == typeof(DateTime))
                        {
                            // Only DateTime fields are trimmed before conversion; the numeric
                            // converters below receive the raw field.
                            dr[i] = SISString.TryDateTime(records[i].ToString().Trim());
                        }
                        else if (importDt.Columns[i].DataType == typeof(decimal))
                        {
                            dr[i] = SISString.TryDec(records[i]);
                        }
                        else if (importDt.Columns[i].DataType == typeof(int))
                        {
                            dr[i] = SISString.TryInt(records[i]);
                        }
                        else if (importDt.Columns[i].DataType == typeof(short))
                        {
                            dr[i] = SISString.TryShort(records[i]);
                        }
                        else if (importDt.Columns[i].DataType == typeof(long))
                        {
                            dr[i] = SISString.TryLong(records[i]);
                        }
                        else
                        {
                            // Other column types store the field text unchanged, keeping any
                            // surrounding spaces.
                            dr[i] = records[i];
                        }
                    }
                    importDt.Rows.Add(dr);
                }
            }
            reader.Close();
            fileReader.Close();
            return importDt;
        }

        /// <summary>
        /// Uses the Jet 4.0 OLE DB provider with Excel 8.0, so it reads .xls files. HDR=YES takes
        /// the first row as column names, and IMEX=1 makes mixed-type columns come back as text.
        /// Only the sheet named Sheet1 is read, and the filled table is returned.
        /// </summary>
        public static DataTable GetXlsData(string filepath)
        {
            // 连接excel文件的字符串
            string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + filepath + ";" + "Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1;\"";
            OleDbConnection conn = new OleDbConnection(strCon);
            //excel表名   
            string strCom = "SELECT * FROM [Sheet1$]";
            //打开连接
            conn.Open();
            //创建一个OleDbDataAdapter
            OleDbDataAdapter myAdapter = new OleDbDataAdapter(strCom, conn);
            //创建一个数据集
            DataSet mds = new DataSet();
            //调用OleDbDataAdapter中的Fill方法，将数据填入数据集中的"[Sheet1$]"表中
            myAdapter.Fill(mds, "[Sheet1$]");
            conn.Close();

            return mds.Tables[0];
        }

        /// <summary>
        /// 根据权限等菜单名称取得当前菜单的具体操作功能
        /// </summary>
        /// <param name="strFormName"></param>
        /// <returns></returns>
        public static FuncMode GetFuncMode(string strFormName)
        {
            FuncMode myFuncMode = new FuncMode();
            return myFuncMode;
        }


        public static string GetTabelName(string colName)
        {
            string ret;
            // colName is trimmed before matching, unlike GetComboTableData, and must not be null.
            // Unknown or empty names return "". Only the "about_sh" result has a matching case in
            // GetComboTableData; the other table names it returns produce an empty lookup there.
            switch (colName.Trim())
            {
                case "item_stock":
                    ret = "t_bd_item_info";
                    break;
                case "combine_sta":
                    ret = "t_bd_item_info";
                    break;
                case "dpfm_type":
                    ret = "t_bd_item_info";
                    break;
                case "card_status":
                    ret = "t_rm_vip_info";
                    break;
                case "del_time":
                    ret = "about_sh";
                    break;
                case "del_flag":
                    ret = "about_sh";
                    break;
                case "del_day_one":
                    ret = "about_sh";
                    break;
                case "del_subno_flag":
                    ret = "about_sh";
                    break;
                case "":
                    ret = "";
                    break;
                default:
                    ret = "";
                    break;
            }

            return ret;
        }
        #endregion
        public static void SetDoubleBuffered(this DataGridView datagrid, bool opened)
        {
            // DoubleBuffered is a non-public instance property of the control, so it can only be
            // set through reflection. GetType uses the runtime type, so subclasses of DataGridView
            // work as well.
            Type dgvType = datagrid.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",

  BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(datagrid, opened, null);
        }

        /// <summary>
        /// 三方支付方式转思迅对应支付方式
        /// ALI:支付宝 WX微信  UNIONPAY
        /// </summary>
        /// <param name="retPayWay"></param>
        /// <returns></returns>
        public static string GetSysSPayWay(string retPayWay)
        {
            // Matching is exact and case-sensitive. Any other input, including null, returns an
            // empty string. SZF and SWX match codes in the pay_way list of GetComboTableData, but
            // SUP does not appear in it.
            string sysPayWay = string.Empty;
            switch (retPayWay)
            {
                case "ALI":
                    sysPayWay = "SZF";
                    break;
                case "WX":
                    sysPayWay = "SWX";
                    break;
                case "UNIONPAY":
                    sysPayWay = "SUP";
                    break;
            }
            return sysPayWay;
        }

        /// <summary>
        /// 在指定范围内获取随机数
        /// </summary>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <returns></returns>
        public static int GetRandom(int min,int max)
        {
            // Each call seeds a fresh Random from a Guid hash, so calls made within the same clock
            // tick do not repeat the same sequence. Next's upper bound is exclusive, so max + 1
            // makes max reachable: (1, 6) returns 1 to 6. When max is int.MaxValue, max + 1 wraps
            // to int.MinValue in unchecked arithmetic and Next throws ArgumentOutOfRangeException.
            System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
            return random.Next(min, max + 1);
        }
    }
}
