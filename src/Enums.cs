namespace PubVIP
{
    /// <summary>
    /// 储值支付状态
    /// </summary>
    public enum SavPayState
    {
        PayAmt,
        BackAmt,
        PayCancel
    }

    /// <summary>
    /// 会员注册方式（BindingRegisterRequest.registType：1 手机号，2 人脸）
    /// </summary>
    public enum RegistType
    {
        Phone = 1,
        FaceReco = 2
    }

    /// <summary>
    /// 编码查询类别
    /// </summary>
    public enum SearchCodeFlag
    {
        ItemClsNo,
        ItemClsNoExact,
        ItemBrandNo,
        ItemInfo,
        ItemInfoExact,
        VipType,
        Branch,
        BranchAll,
        Stock,
        supCust,
        SaleMan,
        Cashier,
        Payment
    }

    public enum CombListFlag
    {
        CombFun,
        VipType
    }

    public enum ParamDataType
    {
        String,
        Integer,
        Decimal,
        DateTime,
        DBNull
    }

    public enum ComparOperators
    {
        Greater,
        GreaterAndEqual,
        Less,
        LessAndEqual,
        Like,
        In,
        NotIn,
        NotEqual,
        Is
    }

    public enum LogicalOperator
    {
        And
    }

    public enum BracketPart
    {
        None,
        Begin,
        End
    }

    /// <summary>
    /// 列显示格式
    /// </summary>
    public enum GlobalFormatType
    {
        Text,
        Date,
        DateTime,
        Quantity,
        Price,
        Money,
        Percent,
        Rate
    }

    /// <summary>
    /// 价格权限类别
    /// </summary>
    public enum PriceGrantType
    {
        None,
        InPrice,
        CostPrice,
        SalePrice,
        WsPrice,
        VipPrice,
        DcPrice
    }

    public enum AlignmentMethod
    {
        Left,
        Center,
        Right
    }

    public enum ColumnControl
    {
        None,
        CombBox,
        CheckBox,
        Calendar
    }

    /// <summary>
    /// 圆角位置
    /// </summary>
    public enum RoundStyle
    {
        None,
        All,
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>
    /// 打印设备端口类型
    /// </summary>
    public enum DevPortType
    {
        NONE,
        COM,
        LPT,
        WIN
    }
}
