using System;

namespace PubVIP
{
    /// <summary>
    /// 快捷菜单容器
    /// </summary>
    public class FuncMode : ICloneable
    {
        /// <summary>
        /// 功能id
        /// </summary>
        public string FuncId;
        /// <summary>
        /// 功能名称
        /// </summary>
        public string FuncName;
        /// <summary>
        /// 功能类型
        /// </summary>
        public string FuncType;
        /// <summary>
        /// 功能窗体
        /// </summary>
        public string FuncFrm;
        /// <summary>
        /// 功能参数
        /// </summary>
        public string FuncParam;
        /// <summary>
        /// 选择节点
        /// </summary>
        public int SelectNode;
        /// <summary>
        /// 打开方式
        /// </summary>
        public string OpenType;
        /// <summary>
        /// 大功能名称
        /// </summary>
        public string SuperFunc;
        /// <summary>
        /// 是否授权打开
        /// </summary>
        public bool GrantOpen;
        /// <summary>
        /// 是否授权编辑
        /// </summary>
        public bool GrantEdit;
        /// <summary>
        /// 是否授权删除
        /// </summary>
        public bool GrantDelete;
        /// <summary>
        /// 是否授权打印
        /// </summary>
        public bool GrantPrint;
        /// <summary>
        /// 是否授权设置
        /// </summary>
        public bool GrantSetting;
        /// <summary>
        /// 是否授权审批
        /// </summary>
        public bool GrantApprove;
        /// <summary>
        /// 是否调价
        /// </summary>
        public bool GrantChangePrice;
        /// <summary>
        /// 是否授权导出Excel
        /// </summary>
        public bool GrantExcel;

        /// <summary>
        /// Shallow copy. All fields are strings, ints or bools, so the copy shares no mutable state
        /// with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
