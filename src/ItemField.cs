namespace PubVIP 
{
    /// <summary>
    /// 表数据集中的不规则数据项项目
    /// </summary>
    public class ItemField
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 字段值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 是否有外键 Foreign Key
        /// </summary>
        public bool FKey { get; set; } = false;
        /// <summary>
        /// 是否返回前个最大值
        /// </summary>
        public bool TopSelect { get; set; } = false;
        /// <summary>
        /// 是否操作前排序
        /// </summary>
        public bool OrderBy { get; set; } = false;
        /// <summary>
        /// 是否忽略插入操作
        /// </summary>
        public bool InsertIgnore { get; set; } = false;
        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// 分析数据项
        /// </summary>
        /// <param name="name">字段名称</param>
        public ItemField(string name)
        {
            // Only the name is set here; Value and TypeName stay null and all four flags stay
            // false until a caller assigns them.
            Name = name;
        }
    }
}
