/*
 * Holds one member's card record: card numbers, member type, validity and join dates, personal and
 * contact details, delivery settings, and a group of balances, totals and flags. Each property
 * reads and writes its own private field with no logic of its own; checks come only from the
 * validation attributes, which pair limits with messages shown to users. Properties marked
 * SugarColumn(IsIgnore = true) are left out of SqlSugar's table mapping, so SqlSugar queries never
 * fill them and inserts never write them; other code has to set them. Clone gives a shallow copy
 * for editing without touching the original.
 */
using System;

using SqlSugar;
using Newtonsoft.Json.Linq;

namespace PubVIP
{
    [Serializable]
    public class t_zt_vip_info : BaseEntity, ICloneable
    {
        #region Model
        /// <summary>
        /// The class is [Serializable], so runtime serialization stores these private fields by
        /// name; renaming or removing one changes the serialized form. The setters store whatever
        /// they are given, including null, so nothing stored here is guaranteed to be non-empty.
        /// </summary>
        private string _vip_no;
        private string _card_flowno;
        private string _type_no;
        private string _vip_name;
        private string _status;
        private DateTime? _start_date;
        private DateTime? _end_date;
        private string _branch_no;
        private string _father_card;
        private string _recommend_card;
        private int _limit_qty;
        private decimal _vip_tax;
        private DateTime? _member_date;
        private string _face_id;
        private string _wx_id;
        private string _oper_id;
        private DateTime? _oper_date;
        private string _social_id;
        private string _vip_sex;
        private string _marriage;
        private DateTime? _birthday;
        private string _bth_flag;
        private string _nation;
        private string _vip_tel;
        private string _mobile;
        private string _vip_email;
        private string _vip_zip;
        private string _vip_add;
        private string _blood_type;
        private string _company;
        private string _homeplace;
        private string _reg_place;
        private string _live_place;
        private string _salary_level;
        private string _duty;
        private decimal _height;
        private decimal _weight;
        private string _degree;
        private string _favor;
        private string _memo;
        private decimal _num1;
        private decimal _num2;
        private decimal _num3;
        private string _other1;
        private string _other2;
        private string _other3;
        private decimal _acc_integral;
        private decimal _sum_salenum;
        private decimal _sum_deductionnum;
        private decimal _residual_amt;
        private decimal _rechargeAmount;
        /// <summary>
        /// Starts as string.Empty rather than null, so a new object that never had vip_pwd set
        /// reads back as "" and calls such as Length work on it without a null check.
        /// </summary>
        private string _vip_pwd = string.Empty;
        private decimal _pay_qty;
        private decimal _pay_sumamt;
        /// <summary>
        /// Both flags start as "0" on every new instance. Clone copies their current value, not
        /// this starting value.
        /// </summary>
        private string _acc_flag = "0";
        private string _saving_flag = "0";
        private bool _plusFlag;
        /// <summary>
        /// The literal 0.00m keeps two decimal places, so ToString() gives "0.00" where a default
        /// decimal gives "0"; comparisons and arithmetic treat both as zero.
        /// </summary>
        private decimal _plusLimit_consume = 0.00m;
        private string _send_flag;
        private string _vip_mobile;

        /// <summary>
        /// Unlike card_flowno below, vip_no carries no validation attribute, so an empty or null
        /// value goes through untouched.
        /// </summary>
        public string vip_no
        {
            set { _vip_no = value; }
            get { return _vip_no; }
        }
        /// <summary>
        /// 卡面卡号
        /// </summary>
        [StringLengthEx(0, 20, "卡面卡号输入超长，请重新输入", false)]
        [Required("卡面卡号不能为空")]
        public string card_flowno
        {
            // The Required and length attributes only take effect where some caller evaluates
            // them; this setter assigns any value, so a 30-character card number is stored until
            // such a check runs.
            set { _card_flowno = value; }
            get { return _card_flowno; }
        }
        /// <summary>
        /// 会员类别
        /// </summary>
        [Required("会员类别不能为空")]
        public string type_no
        {
            set { _type_no = value; }
            get { return _type_no; }
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        [StringLengthEx(1, 20, "会员名称占长不能超过20(1个汉字2个占长，1个字母一个占长)", false)]
        public string vip_name
        {
            // The lower bound here is 1, where the other length checks use 0. Per its message,
            // length counts a Chinese character as 2 and a letter as 1 against a limit of 20:
            // eight Chinese characters plus four letters come to 16 + 4 = 20 and fit, while eleven
            // Chinese characters come to 22 and exceed it.
            set { _vip_name = value; }
            get { return _vip_name; }
        }
        public string status
        {
            set { _status = value; }
            get { return _status; }
        }
        /// <summary>
        /// 启用日期
        /// </summary>
        public DateTime? start_date
        {
            // start_date and end_date are nullable, so null means no date was given. The class
            // never compares the two, so any pairing of values is accepted.
            set { _start_date = value; }
            get { return _start_date; }
        }
        /// <summary>
        /// 失效日期
        /// </summary>
        public DateTime? end_date
        {
            set { _end_date = value; }
            get { return _end_date; }
        }
        public string branch_no
        {
            set { _branch_no = value; }
            get { return _branch_no; }
        }
        /// <summary>
        /// 母卡卡号
        /// </summary>
        [StringLengthEx(0, 20, "母卡卡号输入超长，请重新输入", false)]
        public string father_card
        {
            set { _father_card = value; }
            get { return _father_card; }
        }
        /// <summary>
        /// 推荐人卡号
        /// </summary>
        [StringLengthEx(0, 20, "推荐人卡号输入超长，请重新输入", false)]
        public string recommend_card
        {
            set { _recommend_card = value; }
            get { return _recommend_card; }
        }
        /// <summary>
        /// 可推荐数
        /// </summary>
        public int limit_qty
        {
            // A plain int, so an unset limit_qty reads as 0 rather than as missing.
            set { _limit_qty = value; }
            get { return _limit_qty; }
        }
        /// <summary>
        /// 会费
        /// </summary>
        [RequiredDecimal("0", "999999999", "会费不合理", false)]
        public decimal vip_tax
        {
            // The range is passed as the strings "0" and "999999999", not as decimal literals, so
            // changing it means editing those strings.
            set { _vip_tax = value; }
            get { return _vip_tax; }
        }
        /// <summary>
        /// 入会日期
        /// </summary>
        public DateTime? member_date
        {
            // Nullable like the other dates on this record; null is the only marker of an unknown
            // join date.
            set { _member_date = value; }
            get { return _member_date; }
        }
        /// <summary>
        /// 人脸ID
        /// </summary>
        public string face_id
        {
            set { _face_id = value; }
            get { return _face_id; }
        }
        /// <summary>
        /// 微信ID
        /// </summary>
        public string wx_id
        {
            set { _wx_id = value; }
            get { return _wx_id; }
        }
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        public DateTime? oper_date
        {
            // Nullable, so an operation time that was never stamped reads as null rather than
            // DateTime.MinValue.
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        /// <summary>
        /// 身份证号
        /// </summary>
        [StringLengthEx(0, 20, "身份证号输入超长，请重新输入", false)]
        public string social_id
        {
            // Same 0 to 20 length rule as card_flowno, but with no Required attribute, so an empty
            // value passes.
            set { _social_id = value; }
            get { return _social_id; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public string vip_sex
        {
            set { _vip_sex = value; }
            get { return _vip_sex; }
        }
        /// <summary>
        /// 婚姻状况
        /// </summary>
        public string marriage
        {
            set { _marriage = value; }
            get { return _marriage; }
        }
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime? birthday
        {
            // Nullable; bth_flag below is a separate string field, and nothing here links the two.
            set { _birthday = value; }
            get { return _birthday; }
        }
        /// <summary>
        /// 农历标志
        /// </summary>
        public string bth_flag
        {
            set { _bth_flag = value; }
            get { return _bth_flag; }
        }
        /// <summary>
        /// 民族
        /// </summary>
        [StringLengthEx(0, 20, "民族输入超长，请重新输入", false)]
        public string nation
        {
            set { _nation = value; }
            get { return _nation; }
        }
        /// <summary>
        /// 会员电话
        /// </summary>
        [StringLengthEx(0, 20, "会员电话输入超长，请重新输入", false)]
        public string vip_tel
        {
            set { _vip_tel = value; }
            get { return _vip_tel; }
        }
        /// <summary>
        /// 手机
        /// </summary>
        [RequiredPhone("手机号格式不正确", false)]
        public string mobile
        {
            // Uses a phone-format attribute instead of a length rule, unlike vip_tel above and
            // vip_mobile near the end, which have neither kind of check.
            set { _mobile = value; }
            get { return _mobile; }
        }
        /// <summary>
        /// 电子邮箱
        /// </summary>
        [StringLengthEx(0, 20, "电子邮箱输入超长，请重新输入", false)]
        public string vip_email
        {
            // The email field shares the 20-character limit with the phone and zip fields. vip_add
            // and memo allow 100, and the four place or company fields allow 50.
            set { _vip_email = value; }
            get { return _vip_email; }
        }
        /// <summary>
        /// 邮政编码
        /// </summary>
        [StringLengthEx(0, 20, "邮政编码输入超长，请重新输入", false)]
        public string vip_zip
        {
            set { _vip_zip = value; }
            get { return _vip_zip; }
        }
        /// <summary>
        /// 通讯地址
        /// </summary>
        [StringLengthEx(0, 100, "通讯地址输入超长，请重新输入", false)]
        public string vip_add
        {
            set { _vip_add = value; }
            get { return _vip_add; }
        }
        /// <summary>
        /// 血型
        /// </summary>
        public string blood_type
        {
            set { _blood_type = value; }
            get { return _blood_type; }
        }
        /// <summary>
        /// 工作单位
        /// </summary>
        [StringLengthEx(0, 50, "工作单位输入超长，请重新输入", false)]
        public string company
        {
            set { _company = value; }
            get { return _company; }
        }
        /// <summary>
        /// 出生地
        /// </summary>
        [StringLengthEx(0, 50, "出生地输入超长，请重新输入", false)]
        public string homeplace
        {
            set { _homeplace = value; }
            get { return _homeplace; }
        }
        /// <summary>
        /// 户口所在地
        /// </summary>
        [StringLengthEx(0, 50, "户口所在地输入超长，请重新输入", false)]
        public string reg_place
        {
            set { _reg_place = value; }
            get { return _reg_place; }
        }
        /// <summary>
        /// 居住地
        /// </summary>
        [StringLengthEx(0, 50, "居住地输入超长，请重新输入", false)]
        public string live_place
        {
            set { _live_place = value; }
            get { return _live_place; }
        }
        /// <summary>
        /// 工资级别
        /// </summary>
        public string salary_level
        {
            set { _salary_level = value; }
            get { return _salary_level; }
        }
        /// <summary>
        /// 职务
        /// </summary>
        [StringLengthEx(0, 20, "职务输入超长，请重新输入", false)]
        public string duty
        {
            set { _duty = value; }
            get { return _duty; }
        }
        /// <summary>
        /// 身高
        /// </summary>
        [RequiredDecimal("0", "998", "身高不合理", false)]
        public decimal height
        {
            // height and weight share the string range "0" to "998". A decimal such as 175.5 lies
            // inside it.
            set { _height = value; }
            get { return _height; }
        }
        /// <summary>
        /// 体重
        /// </summary>
        [RequiredDecimal("0", "998", "体重不合理", false)]
        public decimal weight
        {
            set { _weight = value; }
            get { return _weight; }
        }
        /// <summary>
        /// 文化程度
        /// </summary>
        public string degree
        {
            set { _degree = value; }
            get { return _degree; }
        }
        /// <summary>
        /// 爱好
        /// </summary>
        [StringLengthEx(0, 20, "爱好输入超长，请重新输入", false)]
        public string favor
        {
            set { _favor = value; }
            get { return _favor; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        [StringLengthEx(0, 100, "备注输入超长，请重新输入", false)]
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        /// <summary>
        /// num1 to num3 and other1 to other3 have no attributes or summaries and no IsIgnore, so
        /// SqlSugar maps them like any other column; decimals default to 0 and strings to null.
        /// </summary>
        public decimal num1
        {
            set { _num1 = value; }
            get { return _num1; }
        }
        public decimal num2
        {
            set { _num2 = value; }
            get { return _num2; }
        }
        public decimal num3
        {
            set { _num3 = value; }
            get { return _num3; }
        }
        public string other1
        {
            set { _other1 = value; }
            get { return _other1; }
        }
        public string other2
        {
            set { _other2 = value; }
            get { return _other2; }
        }
        public string other3
        {
            set { _other3 = value; }
            get { return _other3; }
        }
        /// <summary>
        /// 累计积分
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal acc_integral
        {
            // Ignored by SqlSugar, so an entity loaded through it has acc_integral = 0 until some
            // other code assigns the real figure. Saving the entity drops the value. The same
            // holds for every IsIgnore property that follows.
            set { _acc_integral = value; }
            get { return _acc_integral; }
        }

        /// <summary>
        /// 累计消费
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal sum_salenum
        {
            set { _sum_salenum = value; }
            get { return _sum_salenum; }
        }

        /// <summary>
        /// 累计扣减
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal sum_deductionnum
        {
            set { _sum_deductionnum = value; }
            get { return _sum_deductionnum; }
        }
        /// <summary>
        /// 储值余额
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal residual_amt
        {
            // residual_amt and rechargeAmount are also in-memory only, so an edited balance here
            // never reaches the table through this entity.
            set { _residual_amt = value; }
            get { return _residual_amt; }
        }

        /// <summary>
        /// 再充值金额
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal rechargeAmount
        {
            set { _rechargeAmount = value; }
            get { return _rechargeAmount; }
        }
        /// <summary>
        /// 消费次数
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal pay_qty
        {
            // Typed decimal, not int, so a count such as 3 is held as 3m, and callers comparing it
            // to integers need no cast.
            set { _pay_qty = value; }
            get { return _pay_qty; }
        }

        /// <summary>
        /// 消费总金额
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal pay_sumamt
        {
            set { _pay_sumamt = value; }
            get { return _pay_sumamt; }
        }
        /// <summary>
        /// 会员帐户密码
        /// </summary>
        [StringLengthEx(0, 20, "密码输入超长，请重新输入", false)]
        public string vip_pwd
        {
            // Not ignored, so the password is mapped to its column exactly as set, with only the
            // 20-character length attribute on it.
            set { _vip_pwd = value; }
            get { return _vip_pwd; }
        }

        /// <summary>
        /// 记账模式
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public string acc_flag
        {
            // Written as full get/set blocks, unlike the one-line accessors above, but it behaves
            // the same: a plain field read and write.
            get
            {
                return _acc_flag;
            }
            set
            {
                _acc_flag = value;
            }
        }

        /// <summary>
        /// 储值模式
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public string saving_flag
        {
            get
            {
                return _saving_flag;
            }
            set
            {
                _saving_flag = value;
            }
        }
        /// <summary>
        /// 积分加价换购
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public bool plusFlag
        {
            // A bool field, so an entity that never set it reads as false.
            get
            {
                return _plusFlag;
            }
            set
            {
                _plusFlag = value;
            }
        }

        /// <summary>
        /// 换购最低消费金额
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal plusLimit_consume
        {
            get
            {
                return _plusLimit_consume;
            }
            set
            {
                _plusLimit_consume = value;
            }
        }
        /// <summary>
        /// 是否送货
        /// </summary>
        public string send_flag
        {
            // send_flag and vip_mobile carry no IsIgnore, so unlike the balance and flag
            // properties just above, they map to columns and persist through SqlSugar.
            get
            {
                return _send_flag;
            }
            set
            {
                _send_flag = value;
            }
        }
        /// <summary>
        /// 送货联系电话
        /// </summary>
        public string vip_mobile
        {
            get
            {
                return _vip_mobile;
            }
            set
            {
                _vip_mobile = value;
            }
        }

        /// <summary>
        /// 编辑状态
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public int allowEdit { get; set; }

        /// <summary>
        /// 人脸ID
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public string ali_face_id { get; set; }
        #endregion Model
        #region ICloneable 成员

        /// <summary>
        /// MemberwiseClone copies each field. Every field declared in this class is a value type or
        /// an immutable string, so setting a property on the copy leaves the original unchanged.
        /// Fields inherited from BaseEntity are copied the same shallow way. The result is typed
        /// object, so callers cast it back, for example (t_zt_vip_info)info.Clone().
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
