/*
 * Keeps a local SQLite member database in step with a SQL Server back end reached through
 * DBHelper, in both directions. CreatePubDb is expected to run before the rest, because it creates
 * the local tables, the breakpoint table and, when the stored schema version differs, the extra
 * columns the downloads write. The DownLoad methods pull rows changed since a per-table stamp kept
 * in t_ztsys_cm_breakpoint and replace local rows by key, either in their own loop inside a local
 * transaction or through DownloadByTimeStamp driven by a DataTransItem. The UpLoad methods push
 * rows buffered locally while offline to the server, then delete or zero the local copies. All
 * local access goes through the one SqliteHelper passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace PubVIP
{
    /// <summary>
    /// Instances hold no state besides the helper and the target schema version, so every call
    /// reads its stamp fresh from the local breakpoint table.
    /// </summary>
    public class SqliteDal
    {
        /// <summary>
        /// Schema version that CreatePubDb compares with the stored one and writes back after an
        /// upgrade in which every alter succeeded; CreatePubDb can replace it for a new database
        /// file, and the replacement lasts for the life of this instance.
        /// </summary>
        private string dbUpVersion = "20210830";
        /// <summary>
        /// Local SQLite access used for table creation, stamps, the local side of downloads and the
        /// reads and deletes of uploads; every server query goes through the static DBHelper
        /// instead.
        /// </summary>
        private SqliteHelper _sqliteHelp;
        /// <summary>
        /// Stores the helper without checking it, so a null helper only shows up when a method
        /// first uses it.
        /// </summary>
        public SqliteDal(SqliteHelper help)
        {
            this._sqliteHelp = help;
        }

        /// <summary>
        /// Returns the same helper given to the constructor, so callers work against the same local
        /// database as this class.
        /// </summary>
        internal SqliteHelper GetItemHelp()
        {
            return _sqliteHelp;
        }

        /// <summary>
        /// 创建会员数据库
        /// </summary>
        public void CreatePubDb(string patch)
        {
            // Statements are collected first and run one by one below. Each is create table if not
            // exists, so running this on an existing database leaves present tables and their data
            // alone, but it also never changes an existing table's columns; that is left to the
            // upgrade step further down.
            IList<string> listSql = new List<string>();
            string sql = string.Empty;

            // One row per downloaded table: com_table is the name the download methods pass in,
            // and time_stamp keeps the last server stamp as hex text that is later pasted into
            // server queries.
            sql = @"create table if not exists t_ztsys_cm_breakpoint(
                                com_table varchar(30),
                                bk_flag numeric(18,0),
                                update_date datetime,
                                time_stamp varchar(50) null,
                                constraint pk_t_ztsys_cm_breakpoint primary key(com_table))";
            listSql.Add(sql);
            // update_acc, update_amt and update_residualacc, which DownLoadVipType writes, are not
            // in this statement; they exist only after the upgrade step adds them.
            sql = @"create table if not exists t_zt_vip_type(
                type_no    varchar(10) not null,  --类别编码
		        type_name  varchar(30) not null,  --类别名称
		        sell_way char(1) null,    --优惠方式
		        discount numeric(5,4) null,    --折扣
		        vipdate_discount numeric(5,4) null,    --会员日折扣
		        acc_flag char(1) null,    --是否积分
		        saving_flag char(1) null,    --是否储值
		        acc_rate numeric(10,2) null,    --积分比例
		        acc_pay char(1) null,    --是否积分付款
		        acc_pay_amt numeric(16,4) null,    --N积分兑换1元
		        acc_pay_dec numeric(16,4) null,    --留底积分
		        limit_qty int null,    --限用次数
		        jf_pay_limit numeric(16,4) null,    --积分付款限制
		        min_jf_amt numeric(16,4) null,    --单笔满金额积分付款
		        max_jf_amt numeric(16,4) null,    --单笔最大兑换金额
		        daymax_jf_amt numeric(16,4) null,    --每天最大兑换金额
		        oper_id varchar(4) null,    --修改人
		        oper_date datetime null,    --修改日期
		        memo varchar(200) null,    --备注
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        constraint pk_t_zt_vip_type primary key(type_no))";
            listSql.Add(sql);
            // vip_mobile, which DownLoadVipInfo writes, is not created here and comes from the
            // upgrade step; send_flag is, so its alter below finds the column and queues nothing
            // for a table made by this statement.
            sql = @"create table if not exists t_zt_vip_info(
                vip_no varchar(20) not null,    --会员卡号
		        card_flowno varchar(20) null,   --卡面卡号
		        type_no varchar(10) not null,    --类别
		        vip_name varchar(20) null,    --姓名
                vip_pwd varchar(50) null,    --会员密码
		        status char(1) null,    --状态
		        start_date datetime null,    --有效期开始
		        end_date datetime null,    --有效期结束
		        branch_no varchar(10) null,    --门店
		        father_card varchar(20) null,   --母卡卡号
		        recommend_card varchar(20) null,    --推荐卡号
		        limit_qty int null ,    --限用次数
		        vip_tax numeric(16,4) null,    --会费
		        member_date datetime null,    --入会日期
		        face_id varchar(60) null,    --人脸识别编号
		        wx_id varchar(60) null,    --微信ID
		        vip_photo image null,    --照片
		        oper_id varchar(4) null,    --操作员
		        oper_date datetime null,    --操作日期
		        social_id varchar(20) null,    --身份证号
		        vip_sex char(2) null,    --性别
		        marriage char(1) null,    --婚姻状况
		        birthday datetime null,    --生日
		        bth_flag char(1) null,    --公农历标志
		        nation varchar(20) null,    --民族
		        vip_tel varchar(20) null,    --电话
		        mobile varchar(20) null,    --手机
		        vip_email varchar(20) null,    --邮箱
		        vip_zip varchar(10) null,    --邮编
		        vip_add varchar(100) null,    --通讯地址
		        blood_type char(2) null,    --血型
		        company varchar(50) null,    --工作单位
		        homeplace varchar(50) null,    --出生地
		        reg_place varchar(50) null,    --户口所在地
		        live_place varchar(50) null,    --居住地
		        salary_level varchar(20) null,    --收入水平
		        duty varchar(20) null,     --职务
		        height numeric(5,2) null,    --身高
		        weight numeric(5,2) null,    --体重
		        degree varchar(20) null,    --文化程度
		        favor varchar(20) null,    --爱好
		        memo varchar(100) null,    --备注
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
                send_flag char(1) null,      --发卡标志
		        constraint pk_t_zt_vip_info primary key(vip_no))";
            listSql.Add(sql);
            // Buffer for point movements recorded offline; UpLoadVipjf reads every row, sends it
            // to the server and then deletes it locally. There is no primary key, and that delete
            // matches on vip_no, branch_no, flow_no and oper_date, removing every matching row at
            // once.
            sql = @"create table if not exists t_zt_vip_acc_flow(
		        vip_no varchar(20) not null,    --会员卡号
		        branch_no varchar(6) null,    --业务门店
		        flow_no varchar(20) null,    --小票号
		        oper_type char(1) null,    --操作类型
		        acc_num numeric(16,4) null,    --本次积分
		        old_accnum numeric(16,4) null,    --原积分
		        new_accnum numeric(16,4) null,    --现积分
		        after_num numeric(16,4) null,    --转储值金额
		        oper_id varchar(4) null,    --操作员
		        oper_date datetime null,    --操作时间
		        memo varchar(100) null,    --备注
                branchNo varchar(6) null    --机构编码
                )";
            listSql.Add(sql);
            // The composite key vip_no plus branch_no is the pair DownLoadVipAccSum deletes by
            // before each insert; sale_sumamt is added only by the upgrade step.
            sql = @"create table if not exists t_zt_vip_acc_sum(
                vip_no varchar(20) not null,    --会员卡号
		        branch_no varchar(6) not null,    --业务门店
		        sum_salenum numeric(16,4) null,    --总消费积分
		        sum_deductionnum numeric(16,4) null,    --总扣减积分
		        sum_surplusnum numeric(16,4) null,    --总剩余积分
		        sale_qty numeric(16,4) null,      --总消费次数
		        oper_id varchar(4) null,    --修改人
		        oper_date datetime null,    --修改时间
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        memo varchar(100) null,    --备注
		        constraint pk_t_zt_vip_acc_sum primary key(vip_no,branch_no))";
            listSql.Add(sql);
            // The composite key vip_typeno plus vip_sys_id is the pair DownLoadVipSys deletes by
            // before each insert.
            sql = @"create table if not exists t_zt_vip_system(
		        vip_typeno varchar(10) not null,    --会员类别
		        vip_sys_id varchar(20) not null,    --系统变量名
		        vip_sys_name varchar(50)  null,    --系统变量描述
		        vip_sys_value varchar(80)  null,    --系统变量值
		        vip_sys_desc varchar(100) null,    --目前没有用，备用
		        vip_is_changed char(2) null,    --默认值（是，否）
		        vip_sys_verflag char(1) null,    --是否显示
		        memo varchar(255) null,    --备注
		        constraint pk_t_zt_vip_system primary key(vip_typeno,vip_sys_id))";
            listSql.Add(sql);
            // Three-part key; DownLoadVipjfSet deletes by all three parts before inserting, while
            // a deletion of type S in DownLoadVipDel removes every rule of one vip_typeno.
            sql = @"create table if not exists t_zt_vip_jfset(
		        vip_typeno varchar(10) not null,    --会员类别
		        vip_jftype char(1) not null,        --积分规则类型
		        vip_item_cls varchar(20) not null,    --商品类别
                vip_item_clsname varchar(50) null,    --把名称保存下来
		        low_amt numeric(16,4) null,     --消费下限
		        hight_amt numeric(16,4) null,    --消费上限
		        vip_amt numeric(16,4) null,     --金额
		        vip_num int null,      --对应积分
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        memo varchar(100) null,    --备注
		        constraint pk_t_zt_vip_jfset primary key(vip_typeno,vip_jftype,vip_item_cls))";
            listSql.Add(sql);
            // flow_id is the key here, but DownLoadPlusVipInfo deletes by vip_no, so a downloaded
            // row for a member first removes all of that member's local rows.
            sql = @"create table if not exists t_zt_vip_plusinfo(
		        flow_id numeric(16,0),        --自增长列
		        plus_planno varchar(20) not null,      --方案编号
		        vip_no varchar(20) not null,           --会员卡号
		        start_date datetime null,              --开始日期
		        end_date datetime null,                --结束日期
		        stop_flag char(1) null,                --终止标识
		        stop_date datetime null,               --终止时间
		        last_date datetime null,               --终止时间
		        tip_flag char(1) null,                 --
		        limit_consume numeric(16,4) default(0),--每月消费限额
		        memo varchar(200) null,                --备注信息
		        constraint pk_t_zt_vip_plusinfo primary key(flow_id)
	        )";
            listSql.Add(sql);
            // DownLoadPlusVipPlan deletes by plus_planno rather than by this flow_id key before
            // inserting.
            sql = @"create table if not exists t_zt_vip_plusplan(
		        flow_id numeric(16,0),        --自增长列
		        plus_planno varchar(20) not null,      --方案编号
		        plus_planname varchar(100) not null,   --方案名称
		        sale_price numeric(16,4) not null,     --售价
		        source_price numeric(16,4) null,       --原价
		        valid_days int null,                   --有效天数
		        vip_type varchar(10) not null,         --会员类别
		        comsn_type char(1) null,               --提成方式（0：按金额，1：按比例）
		        comsn_rate numeric(16,4) default(0),   --提成金额、比例
		        demo_flag char(1) null,                --是否体验方案（0：非体验，1：体验方案）
		        memo varchar(500) null,                --备注信息
		        stop_flag char(1) default('0'),        --终止状态（1为终止，其他为正常）
		        limit_consume numeric(16,4) default(0),--每月消费限额
		        rebate_flag char(1),      --返利方式（0：全场，1：指定类别，2：指定品牌，3：指定商品）
		        rebate_rate numeric(16,4),  --返利比例
		        spec_flag char(1),        --返利可用于
		        check_flag char(1) null,               --返利可用于（C：消费类别，B：消费品牌，I：消费商品，J：消费计次）
		        check_items	varchar(255) null,         --返利可用于值范围
		        auto_viptype_flag char(1),--升级会员等级
		        auto_viptype varchar(10) null,         --升级会员等级编号
                other1 varchar(50) null,               --备注1
		        other2 varchar(50) null,               --备注1
		        other3 varchar(50) null,               --备注1
                oper_id varchar(6) null,               --操作员
		        oper_date datetime null,               --操作时间
		        constraint pk_t_zt_vip_plusplan primary key(flow_id)
	        )";
            listSql.Add(sql);

            // DownLoadPlusVipRebateitem deletes by flow_id, which matches this table's key.
            sql = @"create table if not exists t_zt_vip_plusplan_rebateitem(
		        flow_id numeric(16,0),         --自增长列
		        plus_planno  varchar(20) not null,      --方案编号
		        rebate_flag char(1) not null,           --返利类型（0：类别，1：品牌，2：商品，4：供应商）
		        rebate_no varchar(20) not null,         --返利编号（类别编码，品牌编码，商品编码，供应商编码）
		        rebate_rate numeric(16,4) default(0),   --返利比例
		        memo varchar(200) null,                 --备注信息
		        constraint pk_t_zt_vip_plusplan_rebateitem primary key(flow_id)
	        )";
            listSql.Add(sql);

            // item_no plus branch_no is the key, so one item has at most one local price per
            // branch whatever sheet_no it came from; DownLoadVipDisItem deletes by the same pair.
            sql = @"create table if not exists t_zt_vip_plus_iteminfo(
		        sheet_no varchar(20) not null,         --单据号
		        item_no varchar(20) not null,          --商品编码
                branch_no varchar(20) not null,        --机构号
		        plus_price numeric(16,4) default(0),   --PLUS会员价
		        start_date datetime null,              --开始日期
		        end_date datetime null,                --结束日期
		        limit_month_qty	numeric(16,4) default(0),   --每月消费限量
		        limit_month_consume	numeric(16,4) default(0),   --每月消费限额
		        limit_year_qty numeric(16,4) default(0),   --每年消费限量
		        limit_year_consume numeric(16,4) default(0),   --每年消费限额
		        constraint pk_t_zt_vip_plus_iteminfo primary key (item_no,branch_no)
	        )";
            listSql.Add(sql);

            // newsale_qty and newsale_amt hold consumption not yet uploaded; UpLoadPlusVipSaleSum
            // sends the rows where newsale_qty is not zero and then zeroes both columns. oper_date
            // is text here and is part of the key.
            sql = @"create table if not exists t_zt_vip_plusconsume(
		        flow_id numeric(16,0),        --自增长列
		        vip_no varchar(20) not null,           --会员卡号
		        oper_date varchar(20) not null,        --操作时间
		        item_no varchar(20) null,              --商品编码
		        sale_qty numeric(16,4) default(0),     --销售数量
		        sale_amt numeric(16,4) default(0),     --销售金额
                newsale_qty numeric(16,4) default(0),     --销售数量
		        newsale_amt numeric(16,4) default(0),     --销售金额
		        memo varchar(200) null,                --备注信息
		        constraint pk_t_zt_vip_plusconsume primary key(vip_no,oper_date,item_no)
	        )";
            listSql.Add(sql);

            // Buffer for offline gift and special recharge records; UpLoadPlusVipRebate uploads
            // every row and then empties the table.
            sql = @"create table if not exists t_zt_vip_savgiv_flow(
	            vip_no varchar(20) not null,      --会员卡号
                branch_no varchar(6) not null,    --机构编码
	            add_flowno varchar(50) not null,  --充值小票号
	            flow_id int not null,             --赠送流水号
	            givamt_type char(1) null,         --0：赠送，1：专项充值
	            giv_amt numeric(16,4) null,       --赠送金额（专项充值金额）
	            dec_num numeric(16,4) null,       --使用金额
	            last_amt numeric(16,4) null,      --最后一次支付金额
	            last_date datetime null,          --最后一次支付时间
	            pay_rate numeric(16,4) null,      --支付比例
	            limit_type char(1) null,          --限定类型（C:类别；P:品牌；I:商品）
	            check_cls varchar(255) null,      --限定范围信息
	            begin_date datetime null,         --有效期开始
	            end_date datetime null,           --有效期结束
	            valid_flag char(1) null,          --使用标志
	            oper_id varchar(4) null,          --操作员编码
	            oper_date datetime null,          --操作时间
	            plan_no varchar(20) null,         --方案编号
	            memo varchar(255) null,           --备注
	            num1 numeric(16,4) null,
	            num2 numeric(16,4) null,
	            num3 numeric(16,4) null,
	            other1 varchar(50) null,
	            other2 varchar(50) null,
	            other3 varchar(50) null,
	            constraint pk_t_zt_vip_savgiv_flow primary key(vip_no,branch_no,add_flowno,flow_id)
            )";
            listSql.Add(sql);


            // DownLoadPlusVipPlusFlow deletes by flow_id, which matches this key.
            sql = @"create table if not exists t_zt_vip_plusflow(
		        flow_id numeric(16,0),                 --自增长列
		        vip_no varchar(20) not null,           --会员卡号
		        card_no varchar(20) not null,          --会员卡号
		        card_type varchar(10) not null,        --会员类型
		        plus_no varchar(20) not null,          --方案编号
		        branch_no varchar(8) null,             --机构号
		        flow_no varchar(20) null,              --小票号
		        sale_amt numeric(16,4) default(0),     --消费金额
		        real_amt numeric(16,4) default(0),     --支付金额
		        sell_way varchar(3) null,              --销售方式
		        oper_id varchar(6) null,               --操作员
		        oper_date datetime null,               --操作时间
		        sale_man varchar(6) null,              --营业员
		        return_amt numeric(16,4) default(0),   --提成金额
		        com_flag char(1) null,                 --
		        valid_days int null,                   --有效期天数
		        start_date datetime null,              --开始日期
		        end_date datetime null,                --结束日期
		        return_flowno varchar(20) null,        --退款小票号
		        send_flag char(1) null,                --
		        month_flag char(1) null,               --
		        memo varchar(200) null,                --备注信息
                constraint pk_t_zt_vip_plusflow primary key(flow_id)
	        )";
            listSql.Add(sql);

            // The file check runs before any create statement executes, so it reflects whether the
            // database existed when this call began. For a new file the target version is
            // replaced, which makes the comparison below unequal unless the stored value is that
            // same replacement; the replacement is then what gets written, so the next start with
            // the file present compares with the normal version and runs the column checks once
            // more.
            if (!File.Exists(this._sqliteHelp.LocalDbPath))
            {
                dbUpVersion = "20200101";//强制升级数据库架构
            }
            // Each statement runs on its own with no transaction; a failure is logged and the loop
            // goes on, so one failing table does not stop the others from being created.
            foreach (string s in listSql)
            {
                try
                {
                    this._sqliteHelp.ExecuteSql(s);
                }
                catch (Exception ex)
                {

                    LogWriter.WriteErrLog(ex);
                }
            }

            //升级
            if (GFunc.SIIniFile.GetLocalSysParam("VipVersion", "VipUpDateVersion", "NONE", patch) != dbUpVersion)
            {
                List<string> upList = new List<string>();
                if (!IsExistColumn("t_zt_vip_info", "send_flag"))
                {
                    upList.Add(@"alter table t_zt_vip_info add send_flag char(1) ");
                }
                if (!IsExistColumn("t_zt_vip_acc_flow", "branchNo"))
                {
                    upList.Add(@"alter table t_zt_vip_acc_flow add branchNo varchar(6) ");
                }
                if (!IsExistColumn("t_zt_vip_acc_flow", "sale_amt"))
                {
                    upList.Add(@"alter table t_zt_vip_acc_flow add sale_amt numeric(16,4) ");
                }
                if (!IsExistColumn("t_zt_vip_acc_sum", "sale_sumamt"))
                {
                    upList.Add(@"alter table t_zt_vip_acc_sum add sale_sumamt numeric(16,4) ");
                }
                if (!IsExistColumn("t_zt_vip_type", "update_acc"))
                {
                    upList.Add(@"alter table t_zt_vip_type add update_acc numeric(16,4) ");
                }

                if (!IsExistColumn("t_zt_vip_type", "update_amt"))
                {
                    upList.Add(@"alter table t_zt_vip_type add update_amt numeric(16,4) ");
                }
                if (!IsExistColumn("t_zt_vip_type", "update_residualacc"))
                {
                    upList.Add(@"alter table t_zt_vip_type add update_residualacc numeric(16,4) ");
                }

                // On a table made by the create statement above, flow_no is already present and
                // this check queues nothing.
                if (!IsExistColumn("t_zt_vip_acc_flow", "flow_no"))
                {
                    upList.Add(@"alter table t_zt_vip_acc_flow add flow_no varchar(50) ");
                }

                if (!IsExistColumn("t_zt_vip_info", "vip_mobile"))
                {
                    upList.Add(@"alter table t_zt_vip_info add vip_mobile varchar(200) ");
                }
                // A failed ALTER is logged and the loop moves on. The version is then not written,
                // so the next start tries the missing columns again.
                bool upDone = true;
                foreach (string upSql in upList)
                {
                    try
                    {
                        this._sqliteHelp.ExecuteSql(upSql);
                    }
                    catch (Exception ex)
                    {
                        upDone = false;
                        LogWriter.WriteErrLog(ex);
                    }
                }

                // vacuum runs whether or not every alter succeeded, and any error from it is
                // dropped without logging, so it never affects the version write.
                try
                {
                    this._sqliteHelp.ExecuteSql("vacuum;");//升级后整理数据库
                }
                catch
                { }

                // Only a run in which every queued alter succeeded records the version; an empty
                // queue counts as success, so a database that already has every column is just
                // marked current.
                if (upDone)
                {
                    GFunc.SIIniFile.SetLocalSysParam("VipVersion", "VipUpDateVersion", dbUpVersion, patch);
                }
            }
        }
        /// <summary>
        /// 检查列是否存在
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private bool IsExistColumn(string tabName, string columnName)
        {
            string sql = String.Format("PRAGMA table_info({0})", tabName);

            DataTable dt = this._sqliteHelp.GetData(sql);
            DataRow[] drs = dt.Select(String.Format("name='{0}'", columnName));
            if (drs != null && drs.Length >= 1)
            {
                return true;
            }
            return false;
        }

        #region 后台数据下载
        /// <summary>
        /// 会员类别信息表
        /// </summary>
        public void DownLoadVipType(string branch_no)
        {
            // The probe in DownLoadVipTabCheck runs first, so an unchanged table costs one server
            // query; the download itself is DownloadByTimeStamp, driven by the column list and
            // flags set on the DataTransItem.
            string tableName = "t_zt_vip_type";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            DataTransItem item = new DataTransItem(tableName, "会员类别表");
            item.TimeStampExist = true;
            // These names are used for the server select and the local insert, and
            // GetParameterLite reads each one from the result, so every name must exist on the
            // server, and update_acc, update_amt and update_residualacc must exist locally, which
            // depends on CreatePubDb's upgrade step.
            item.AddColumns("type_no",
                            "type_name",
                            "sell_way",
                            "discount",
                            "vipdate_discount",
                            "acc_flag",
                            "saving_flag",
                            "acc_rate",
                            "acc_pay",
                            "acc_pay_amt",
                            "acc_pay_dec",
                            "limit_qty",
                            "jf_pay_limit",
                            "min_jf_amt",
                            "max_jf_amt",
                            "daymax_jf_amt",
                            "oper_id",
                            "oper_date",
                            "memo",
                            "update_acc",
                            "update_amt",
                            "time_stamp",
                            "update_residualacc");

            // FKey picks the column DownloadByTimeStamp deletes by before each insert, and only
            // one column may carry it because the lookup uses SingleOrDefault. The time_stamp
            // flags are set the same way in every DataTransItem download here, and
            // GetParameterLite keeps time_stamp out of the insert parameters.
            item["type_no"].FKey = true;
            item["time_stamp"].OrderBy = true;
            item["time_stamp"].InsertIgnore = true;
            item["time_stamp"].TypeName = "timestamp";
            this.DownloadByTimeStamp(item);
        }
        /// <summary>
        /// 会员档案信息
        /// </summary>
        /// <param name="branch_no"></param>
        public void DownLoadVipInfo(string branch_no)
        {
            // Same flow as DownLoadVipType; replacement is by vip_no, the local primary key.
            string tableName = "t_zt_vip_info";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            DataTransItem item = new DataTransItem(tableName, "会员档案表");
            item.TimeStampExist = true;

            // vip_mobile exists locally only after the upgrade adds it. Local columns not listed,
            // such as vip_pwd, vip_photo and mobile, are not carried by this download, and the
            // delete before each insert removes the row that held them.
            item.AddColumns("vip_no",
                            "card_flowno",
                            "vip_name",
                            "type_no",
                            "status",
                            "vip_sex",
                            "start_date",
                            "end_date",
                            "birthday",
                            "bth_flag",
                            "vip_mobile",
                            "father_card",
                            "recommend_card",
                            "social_id",
                            "branch_no",
                            "limit_qty",
                            "vip_tax",
                            "member_date",
                            "oper_id",
                            "oper_date",
                            "face_id",
                            "wx_id",
                            "marriage",
                            "nation",
                            "vip_tel",
                            "vip_email",
                            "vip_zip",
                            "vip_add",
                            "blood_type",
                            "company",
                            "homeplace",
                            "reg_place",
                            "live_place",
                            "salary_level",
                            "duty",
                            "height",
                            "weight",
                            "degree",
                            "favor",
                            "memo",
                            "send_flag",
                            "time_stamp");
            item["vip_no"].FKey = true;
            item["time_stamp"].OrderBy = true;
            item["time_stamp"].InsertIgnore = true;
            item["time_stamp"].TypeName = "timestamp";
            this.DownloadByTimeStamp(item);
        }

        public void DownLoadVipSys(string branch_no)
        {
            // Written out by hand: unlike DownloadByTimeStamp, which deletes by one FKey column,
            // this loop deletes by the two-column key of t_zt_vip_system.
            string tableName = "t_zt_vip_system";
            // Rows for vip_typeno TY_VIP are excluded both from the change probe and from the
            // select, so local TY_VIP settings are never replaced by this download.
            string whereto = "vip_typeno <> 'TY_VIP'";

            if (!DownLoadVipSysCheck(tableName, whereto))
            {
                return;
            }
            // A null or empty stamp means there was no earlier stamp, which selects the whole
            // filtered table below.
            string stamp = GetLocalDownStamp(tableName);

            List<string> columns = new List<string>();
            columns.Add("vip_typeno");
            columns.Add("vip_sys_id");
            columns.Add("vip_sys_name");
            columns.Add("vip_sys_value");

            DataTable dt = null;
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder SbInsertSql = new StringBuilder();
            SbInsertSql.Append("insert or ignore into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_name,vip_sys_value) ");
            SbInsertSql.Append("values(@vip_typeno,@vip_sys_id,@vip_sys_name,@vip_sys_value)");

            //开启事务
            SQLiteTransaction tran = this._sqliteHelp.BeginSQLTrans();
            // The deletes and inserts of all rows share one local transaction, so a failure part
            // way rolls back the whole batch and the stamp is not saved; the next run starts from
            // the old stamp again.
            try
            {
                if (string.IsNullOrEmpty(stamp))
                {
                    sbSelect.Append("select vip_typeno,vip_sys_id,vip_sys_name,vip_sys_value,time_stamp from t_zt_vip_system where vip_typeno <> 'TY_VIP' order by vip_typeno,time_stamp");
                }
                else
                {
                    // stamp is the hex literal saved earlier and is pasted into the server query
                    // without quotes, so a stored 0x0000000000012A3F selects rows whose binary
                    // time_stamp is larger.
                    sbSelect.Append("select vip_typeno,vip_sys_id,vip_sys_name,vip_sys_value,time_stamp from t_zt_vip_system where vip_typeno <> 'TY_VIP' and time_stamp > " + stamp + " order by vip_typeno,time_stamp");
                }

                dt = DBHelper.GetData(sbSelect.ToString());
                if (dt != null && dt.Rows.Count > 0)
                {
                    string strfilter = string.Empty;
                    string strsql = string.Empty;
                    foreach (DataRow dr in dt.Rows)
                    {
                        strsql = "delete from t_zt_vip_system where vip_typeno = '{0}' and vip_sys_id = '{1}' ";
                        // Single quotes in the key values are doubled so that a value such as a'b
                        // stays inside its literal as 'a''b'.
                        strsql = string.Format(strsql.ToString(), dr["vip_typeno"].ToString().Replace("'", "''"), dr["vip_sys_id"].ToString().Replace("'", "''"));

                        this._sqliteHelp.ExecuteSql(strsql, null, tran);

                        SQLiteParameter[] param = GetSqliteParam(dr, columns);
                        this._sqliteHelp.ExecuteSql(SbInsertSql.ToString(), param, tran);

                        // The stamp advances row by row, so the saved value is the last row's in
                        // vip_typeno, time_stamp order; the cast needs the server to return the
                        // column as bytes. Example: bytes 00 00 00 00 00 01 2A 3F become
                        // 00-00-00-00-00-01-2A-3F, then 0x0000000000012A3F once the dashes are
                        // removed.
                        byte[] timeStamp = (byte[])dr["time_stamp"];
                        stamp = "0x" + BitConverter.ToString(timeStamp).Replace("-", string.Empty);
                    }
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                // The commit comes before the stamp is saved, so a stamp is never recorded for
                // rows that were not written; if the save itself fails, the next run only deletes
                // and reinserts the same rows. With no rows and no earlier stamp, stamp stays null
                // and string.Format stores it as an empty string, which the next run treats like
                // no stamp.
                tran.Commit();
                this.SaveLocalDownTableStamp(tableName, stamp);
            }
            catch (Exception ex)
            {
                tran.Rollback();
                LogWriter.WriteErrLog(ex);
            }
            finally
            {
                if (tran != null)
                {
                    tran = null;
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                if (SbInsertSql != null)
                {
                    SbInsertSql = null;
                }
            }
        }

        public void DownLoadVipjfSet(string branch_no)
        {
            // Same delete-then-insert loop as DownLoadVipSys, keyed on vip_typeno, vip_jftype and
            // vip_item_cls, with no row filter.
            string tableName = "t_zt_vip_jfset";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            string stamp = GetLocalDownStamp(tableName);

            List<string> columns = new List<string>();
            columns.Add("vip_typeno");
            columns.Add("vip_jftype");
            columns.Add("vip_item_cls");
            columns.Add("vip_item_clsname");
            columns.Add("low_amt");
            columns.Add("hight_amt");
            columns.Add("vip_amt");
            columns.Add("vip_num");

            DataTable dt = null;
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder SbInsertSql = new StringBuilder();
            SbInsertSql.Append("insert or ignore into t_zt_vip_jfset(vip_typeno,vip_jftype,vip_item_cls,vip_item_clsname,low_amt,hight_amt,vip_amt,vip_num)");
            SbInsertSql.Append("values(@vip_typeno,@vip_jftype,@vip_item_cls,@vip_item_clsname,@low_amt,@hight_amt,@vip_amt,@vip_num)");
            //开启事务
            SQLiteTransaction tran = this._sqliteHelp.BeginSQLTrans();
            try
            {
                if (string.IsNullOrEmpty(stamp))
                {
                    // Neither select here has an order by, so the stamp saved is that of whichever
                    // row the server returns last.
                    sbSelect.Append("select vip_typeno,vip_jftype,vip_item_cls,vip_item_clsname,low_amt,hight_amt,vip_amt,vip_num,time_stamp from t_zt_vip_jfset ");
                }
                else
                {
                    sbSelect.Append("select vip_typeno,vip_jftype,vip_item_cls,vip_item_clsname,low_amt,hight_amt,vip_amt,vip_num,time_stamp from t_zt_vip_jfset where time_stamp > " + stamp);
                }
                dt = DBHelper.GetData(sbSelect.ToString());
                if (dt != null && dt.Rows.Count > 0)
                {

                    foreach (DataRow dr in dt.Rows)
                    {
                        string strsql = "delete from t_zt_vip_jfset where vip_typeno = '{0}' and vip_jftype = '{1}' and vip_item_cls = '{2}' ";
                        strsql = string.Format(strsql.ToString(), dr["vip_typeno"].ToString().Replace("'", "''"), dr["vip_jftype"].ToString().Replace("'", "''"), dr["vip_item_cls"].ToString().Replace("'", "''"));

                        this._sqliteHelp.ExecuteSql(strsql, null, tran);

                        SQLiteParameter[] param = GetSqliteParam(dr, columns);
                        this._sqliteHelp.ExecuteSql(SbInsertSql.ToString(), param, tran);

                        byte[] timeStamp = (byte[])dr["time_stamp"];
                        stamp = "0x" + BitConverter.ToString(timeStamp).Replace("-", string.Empty);
                    }
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                tran.Commit();
                this.SaveLocalDownTableStamp(tableName, stamp);
            }
            catch (Exception ex)
            {
                tran.Rollback();
                LogWriter.WriteErrLog(ex);
            }
            finally
            {
                if (tran != null)
                {
                    tran = null;
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                if (SbInsertSql != null)
                {
                    SbInsertSql = null;
                }

            }
        }

        public void DownLoadVipAccSum(string branch_no)
        {
            // Replaces per-member, per-branch point totals; only the eight listed columns are
            // written, so sale_sumamt and the spare num and other columns of a replaced row start
            // out empty.
            string tableName = "t_zt_vip_acc_sum";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            string stamp = GetLocalDownStamp(tableName);

            List<string> columns = new List<string>();
            columns.Add("vip_no");
            columns.Add("branch_no");
            columns.Add("sum_salenum");
            columns.Add("sum_deductionnum");
            columns.Add("sum_surplusnum");
            columns.Add("sale_qty");
            columns.Add("oper_id");
            columns.Add("oper_date");

            DataTable dt = null;
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder SbInsertSql = new StringBuilder();
            SbInsertSql.Append("insert or ignore into t_zt_vip_acc_sum(vip_no,branch_no,sum_salenum,sum_deductionnum,sum_surplusnum,sale_qty,oper_id,oper_date)");
            SbInsertSql.Append("values(@vip_no,@branch_no,@sum_salenum,@sum_deductionnum,@sum_surplusnum,@sale_qty,@oper_id,@oper_date)");
            //开启事务
            SQLiteTransaction tran = this._sqliteHelp.BeginSQLTrans();
            try
            {
                if (string.IsNullOrEmpty(stamp))
                {
                    sbSelect.Append("select vip_no,branch_no,sum_salenum,sum_deductionnum,sum_surplusnum,sale_qty,oper_id,oper_date,time_stamp from t_zt_vip_acc_sum ");
                }
                else
                {
                    sbSelect.Append("select vip_no,branch_no,sum_salenum,sum_deductionnum,sum_surplusnum,sale_qty,oper_id,oper_date,time_stamp from t_zt_vip_acc_sum where time_stamp > " + stamp);
                }

                dt = DBHelper.GetData(sbSelect.ToString());
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Deletes the member's row for this branch before the insert.
                        string strsql = "delete from t_zt_vip_acc_sum where vip_no = '{0}' and branch_no = '{1}' ";
                        strsql = string.Format(strsql.ToString(), dr["vip_no"].ToString().Replace("'", "''"), dr["branch_no"].ToString().Replace("'", "''"));

                        this._sqliteHelp.ExecuteSql(strsql, null, tran);

                        SQLiteParameter[] param = GetSqliteParam(dr, columns);
                        this._sqliteHelp.ExecuteSql(SbInsertSql.ToString(), param, tran);

                        byte[] timeStamp = null;
                        // time_stamp is accepted either as raw bytes or as a Base64 string of the
                        // same bytes; any other text makes FromBase64String throw, which rolls
                        // back the batch and keeps the old stamp.
                        if (dr["time_stamp"] is byte[])
                        {
                            timeStamp = (byte[])dr["time_stamp"];
                        }
                        else
                        {
                            timeStamp = System.Convert.FromBase64String(dr["time_stamp"].ToString());
                        }

                        stamp = "0x" + BitConverter.ToString(timeStamp).Replace("-", string.Empty);
                    }
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                tran.Commit();
                this.SaveLocalDownTableStamp(tableName, stamp);
            }
            catch (Exception ex)
            {
                tran.Rollback();
                LogWriter.WriteErrLog(ex);
            }
            finally
            {
                if (tran != null)
                {
                    tran = null;
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                if (SbInsertSql != null)
                {
                    SbInsertSql = null;
                }
            }
        }

        public void DownLoadVipDel()
        {
            // t_zt_vipdel is not created locally; it is read from the server, and its name serves
            // here only as the key of its own row in the breakpoint table.
            string tableName = "t_zt_vipdel";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }

            string stamp = GetLocalDownStamp(tableName);
            DataTable dt = null;
            StringBuilder sbSql = new StringBuilder();
            SQLiteTransaction tran = this._sqliteHelp.BeginSQLTrans();//开启事务
            try
            {
                if (string.IsNullOrEmpty(stamp))
                {
                    sbSql.Append("select vipdel_no,vipdel_type,time_stamp from t_zt_vipdel ");
                }
                else
                {
                    sbSql.Append("select vipdel_no,vipdel_type,time_stamp from t_zt_vipdel where time_stamp > " + stamp);
                }
                dt = DBHelper.GetData(sbSql.ToString());
                if (dt != null && dt.Rows.Count > 0)
                {
                    // filter and condition are set again for every recognised row, so they always
                    // match the type of the row being handled.
                    string filter = "";
                    string condition = "";
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Rows of any other type, an empty one included, are skipped without moving
                        // the stamp. The saved stamp therefore comes from the last recognised row.
                        if (Array.IndexOf(new string[] { "I", "T", "S" }, dr["vipdel_type"].ToString().Trim().ToUpper()) >= 0)
                        {
                            //删除单据档案
                            if (dr["vipdel_type"].ToString().Trim().ToUpper() == "I")
                            {
                                filter = "t_zt_vip_info";
                                condition = "vip_no";
                            }
                            if (dr["vipdel_type"].ToString().Trim().ToUpper() == "T")
                            {
                                filter = "t_zt_vip_type";
                                condition = "type_no";
                            }
                            if (dr["vipdel_type"].ToString().Trim().ToUpper() == "S")
                            {
                                filter = "t_zt_vip_jfset";
                                condition = "vip_typeno";
                            }

                            string strsql = "delete from {0} where {1} = '{2}' ";
                            strsql = string.Format(strsql.ToString(), filter, condition, dr["vipdel_no"].ToString().Replace("'", "''"));

                            this._sqliteHelp.ExecuteSql(strsql, null, tran);

                            byte[] timeStamp = (byte[])dr["time_stamp"];
                            stamp = "0x" + BitConverter.ToString(timeStamp).Replace("-", string.Empty);
                        }
                    }
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSql != null)
                {
                    sbSql = null;
                }
                tran.Commit();
                this.SaveLocalDownTableStamp(tableName, stamp);
            }
            catch (Exception ex)
            {
                tran.Rollback();
                LogWriter.WriteErrLog(ex);
            }
            finally
            {
                if (tran != null)
                {
                    tran = null;
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSql != null)
                {
                    sbSql = null;
                }
            }
        }

        #region 营销事件下载
        public void DownLoadPlusVipInfo()
        {
            // Condition uses getdate(), a SQL Server function, so it belongs to the server-side
            // queries; DownLoadVipTabCheck does not apply it, so a newer stamp on any row, even
            // one the condition excludes, passes the probe and leaves the decision to the row
            // count in DownloadByTimeStamp.
            string tableName = "t_zt_vip_plusinfo";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            DataTransItem item = new DataTransItem(tableName, "PLUS会员表");
            item.TimeStampExist = true;
            item.Condition = "(getdate() between start_date and end_date) and stop_flag <> '1' ";
            item.AddColumns("flow_id",
                            "vip_no",
                            "plus_planno",
                            "start_date",
                            "end_date",
                            "stop_flag",
                            "limit_consume",
                            "memo",
                            "time_stamp");
            // With vip_no as FKey and flow_id as the local key, each downloaded row first deletes
            // all of that member's local rows; when one batch holds two rows of the same member,
            // only the row inserted last remains.
            item["vip_no"].FKey = true;
            item["time_stamp"].OrderBy = true;
            item["time_stamp"].InsertIgnore = true;
            item["time_stamp"].TypeName = "timestamp";
            this.DownloadByTimeStamp(item);
        }
        public void DownLoadPlusVipPlan()
        {
            // Stopped plans are left out by the condition; replacement is by plus_planno, so a
            // plan's local row is rewritten each time its server row changes.
            string tableName = "t_zt_vip_plusplan";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            DataTransItem item = new DataTransItem(tableName, "PLUS会员方案表");
            item.TimeStampExist = true;
            item.Condition = " stop_flag <> '1' ";
            item.AddColumns("flow_id",
                            "plus_planno",
                            "plus_planname",
                            "sale_price",
                            "source_price",
                            "valid_days",
                            "vip_type",
                            "comsn_type",
                            "comsn_rate",
                            "demo_flag",
                            "memo",
                            "stop_flag",
                            "limit_consume",
                            "rebate_flag",
                            "rebate_rate",
                            "spec_flag",
                            "check_flag",
                            "check_items",
                            "auto_viptype_flag",
                            "auto_viptype",
                            "other1",
                            "other2",
                            "other3",
                            "oper_id",
                            "oper_date",
                            "time_stamp");
            item["plus_planno"].FKey = true;
            item["time_stamp"].OrderBy = true;
            item["time_stamp"].InsertIgnore = true;
            item["time_stamp"].TypeName = "timestamp";
            this.DownloadByTimeStamp(item);
        }

        public void DownLoadPlusVipRebateitem()
        {
            // No condition is set, so every changed rebate row is downloaded; replacement is by
            // flow_id.
            string tableName = "t_zt_vip_plusplan_rebateitem";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            DataTransItem item = new DataTransItem(tableName, "PLUS会员返利表");
            item.TimeStampExist = true;
            item.AddColumns("flow_id",
                            "plus_planno",
                            "rebate_flag",
                            "rebate_no",
                            "rebate_rate",
                            "memo",
                            "time_stamp");
            item["flow_id"].FKey = true;
            item["time_stamp"].OrderBy = true;
            item["time_stamp"].InsertIgnore = true;
            item["time_stamp"].TypeName = "timestamp";
            this.DownloadByTimeStamp(item);
        }
        /// <summary>
        /// 下载PLUS专供优惠表
        /// </summary>
        /// <param name="branch_no"></param>
        public void DownLoadVipDisItem(string branch_no)
        {
            string tableName = "t_zt_vip_plus_iteminfo";
            // whereto limits both the probe and the select to rows in force now for the given
            // branch. A null branch_no becomes an empty literal, which matches only rows whose
            // branch_no is empty, and quotes are doubled before the value goes into the literal.
            string whereto = "(getdate() between start_date and end_date) and branch_no = '" + (branch_no ?? string.Empty).Replace("'", "''") + "'";
            if (!DownLoadVipSysCheck(tableName, whereto))
            {
                return;
            }
            string stamp = GetLocalDownStamp(tableName);

            List<string> columns = new List<string>();
            columns.Add("sheet_no");
            columns.Add("item_no");
            columns.Add("branch_no");
            columns.Add("plus_price");
            columns.Add("start_date");
            columns.Add("end_date");
            columns.Add("limit_month_qty");
            columns.Add("limit_month_consume");
            columns.Add("limit_year_qty");
            columns.Add("limit_year_consume");

            DataTable dt = null;
            StringBuilder sbSelect = new StringBuilder();
            StringBuilder SbInsertSql = new StringBuilder();
            SbInsertSql.Append(@"insert or ignore into t_zt_vip_plus_iteminfo(sheet_no,item_no,branch_no,plus_price,start_date,end_date,
                        limit_month_qty,limit_month_consume,limit_year_qty,limit_year_consume)");
            SbInsertSql.Append(@"values(@sheet_no,@item_no,@branch_no,@plus_price,@start_date,@end_date,
                        @limit_month_qty,@limit_month_consume,@limit_year_qty,@limit_year_consume)");
            //开启事务
            SQLiteTransaction tran = this._sqliteHelp.BeginSQLTrans();
            try
            {
                if (string.IsNullOrEmpty(stamp))
                {
                    // Rows come ordered by time_stamp, so the stamp saved after the loop is the
                    // largest among the in-force rows of this branch.
                    sbSelect.Append(@"select sheet_no,item_no,branch_no,plus_price,start_date,end_date,limit_month_qty,limit_month_consume,
                                        limit_year_qty,limit_year_consume,time_stamp 
                                from t_zt_vip_plus_iteminfo where " + whereto + " order by time_stamp");
                }
                else
                {
                    sbSelect.Append(@"select sheet_no,item_no,branch_no,plus_price,start_date,end_date,limit_month_qty,limit_month_consume,
                                        limit_year_qty,limit_year_consume,time_stamp
                                from t_zt_vip_plus_iteminfo where time_stamp > " + stamp + " and " + whereto + " order by time_stamp");
                }
                dt = DBHelper.GetData(sbSelect.ToString());
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The delete uses item_no and branch_no, the local primary key, so a newer
                        // sheet's row replaces the one another sheet left for the same item and branch.
                        string strsql = "delete from t_zt_vip_plus_iteminfo where item_no = '{0}' and branch_no = '{1}' ";
                        strsql = string.Format(strsql.ToString(), dr["item_no"].ToString().Replace("'", "''"), dr["branch_no"].ToString().Replace("'", "''"));

                        this._sqliteHelp.ExecuteSql(strsql, null, tran);

                        SQLiteParameter[] param = GetSqliteParam(dr, columns);
                        this._sqliteHelp.ExecuteSql(SbInsertSql.ToString(), param, tran);

                        byte[] timeStamp = (byte[])dr["time_stamp"];
                        stamp = "0x" + BitConverter.ToString(timeStamp).Replace("-", string.Empty);
                    }
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                tran.Commit();
                this.SaveLocalDownTableStamp(tableName, stamp);
            }
            catch (Exception ex)
            {
                tran.Rollback();
                LogWriter.WriteErrLog(ex);
            }
            finally
            {
                if (tran != null)
                {
                    tran = null;
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                if (sbSelect != null)
                {
                    sbSelect = null;
                }
                if (SbInsertSql != null)
                {
                    SbInsertSql = null;
                }
            }
        }

        public void DownLoadPlusVipSaleSum()
        {
            string tableName = "t_zt_vip_plusconsume";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            DataTransItem item = new DataTransItem(tableName, "PLUS会员消费汇总表");
            item.TimeStampExist = true;
            // Only the current calendar year is downloaded: oper_date is text, and its first four
            // characters are compared with DateTime.Now.Year as text. newsale_qty and newsale_amt
            // are not among the columns, so a downloaded row does not carry any pending local
            // consumption.
            item.Condition = "left(oper_date,4) = '" + DateTime.Now.Year.ToString() + "'";
            item.AddColumns("flow_id",
                            "vip_no",
                            "oper_date",
                            "item_no",
                            "sale_qty",
                            "sale_amt",
                            "memo",
                            "time_stamp");
            // flow_id is the FKey here, while the local key of this table is vip_no, oper_date and
            // item_no.
            item["flow_id"].FKey = true;
            item["time_stamp"].OrderBy = true;
            item["time_stamp"].InsertIgnore = true;
            item["time_stamp"].TypeName = "timestamp";
            this.DownloadByTimeStamp(item);
        }

        public void DownLoadPlusVipPlusFlow()
        {
            // Only purchases whose start and end dates enclose the server's current time are
            // downloaded; replacement is by flow_id.
            string tableName = "t_zt_vip_plusflow";
            if (!DownLoadVipTabCheck(tableName))
            {
                return;
            }
            DataTransItem item = new DataTransItem(tableName, "PLUS会员购买表");
            item.TimeStampExist = true;
            item.Condition = "(getdate() between start_date and end_date)";
            item.AddColumns("flow_id",
                            "vip_no",
                            "card_no",
                            "card_type",
                            "plus_no",
                            "branch_no",
                            "flow_no",
                            "sale_amt",
                            "real_amt",
                            "sell_way",
                            "oper_id",
                            "oper_date",
                            "sale_man",
                            "return_amt",
                            "com_flag",
                            "valid_days",
                            "start_date",
                            "end_date",
                            "return_flowno",
                            "send_flag",
                            "month_flag",
                            "memo",
                            "time_stamp");
            item["flow_id"].FKey = true;
            item["time_stamp"].OrderBy = true;
            item["time_stamp"].InsertIgnore = true;
            item["time_stamp"].TypeName = "timestamp";
            this.DownloadByTimeStamp(item);
        }
        #endregion

        /// <summary>
        /// 检查要下载的表的时间戳和后台数据
        /// </summary>
        /// <param name="strTab"></param>
        /// <returns></returns>
        private bool DownLoadVipTabCheck(string strTab)
        {
            // Returns true when there is no stamp, which forces a full download, or when the
            // server has at least one newer row; false only when the probe returns nothing. strTab
            // is both the server table name and the breakpoint key, and select top 1 1 keeps the
            // probe to one value.
            string stamp = GetLocalDownStamp(strTab);
            if (string.IsNullOrEmpty(stamp))
            {
                return true;
            }
            string sql = string.Format(@"select top 1 1 from " + strTab + " where time_stamp > {0}", stamp);
            object objRes = DBHelper.GetSingle(sql);
            if (objRes == null || objRes == DBNull.Value)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查要下载的表的时间戳和后台数据(不下载联网销售的数据)
        /// </summary>
        /// <param name="strTab"></param>
        /// <param name="whereto"></param>
        /// <returns></returns>
        private bool DownLoadVipSysCheck(string strTab, string whereto)
        {
            // Same probe with an extra condition joined by and; whereto is used unchanged, so it
            // must be valid SQL Server syntax for that table.
            string stamp = GetLocalDownStamp(strTab);
            if (string.IsNullOrEmpty(stamp))
            {
                return true;
            }
            string sql = string.Format(@"select top 1 1 from " + strTab + " where time_stamp > {0} and {1}", stamp, whereto);
            object objRes = DBHelper.GetSingle(sql);
            if (objRes == null || objRes == DBNull.Value)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取本地时间戳
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        private string GetLocalDownStamp(string tabName)
        {
            // Returns null when the table has no breakpoint row or its time_stamp is NULL;
            // otherwise the stored text, normally a 0x hex literal, which callers paste into
            // server SQL without quotes.
            string sql = string.Format("select time_stamp from t_ztsys_cm_breakpoint where com_table = '{0}'", tabName);
            object res = this._sqliteHelp.GetSingle(sql);
            if (res == null || res == DBNull.Value)
            {
                return null;
            }
            return SISString.TryStr(res);
        }
        /// <summary>
        /// 后台下载数据
        /// </summary>
        /// <param name="column">表列名</param>
        /// <param name="tabname">表名</param>
        /// <param name="stamp">时间戳</param>
        /// <returns></returns>
        private DataTable GetDataTable(string column, string tabname, string stamp)
        {
            // Builds select column from table where time_stamp > stamp order by time_stamp and
            // runs it on the server; stamp must be a literal usable without quotes, like the 0x
            // values saved elsewhere.
            string sql = string.Format("select {0} from {1} where time_stamp > {2} order by time_stamp", column, tabname, stamp);
            return DBHelper.GetData(sql);
        }
        /// <summary>
        /// 保存本地库表时间戳
        /// </summary>
        /// <param name="table"></param>
        /// <param name="stamp"></param>
        private void SaveLocalDownTableStamp(string table, string stamp)
        {
            string sql = string.Empty;
            string str = GetLocalDownStamp(table);
            // The test is true only when str is null, meaning no breakpoint row or a NULL
            // time_stamp; an empty string and any other value go to the update. The stamp is
            // written quoted as text, and GetLocalDownStamp reads it back as that same text.
            if (string.IsNullOrEmpty(str) && str != "")
            {
                sql = string.Format("insert or ignore into t_ztsys_cm_breakpoint(com_table,time_stamp) values('{0}','{1}')", table, stamp);
            }
            else
            {
                sql = string.Format("update t_ztsys_cm_breakpoint set time_stamp = '{0}' where com_table = '{1}'", stamp, table);
            }

            this._sqliteHelp.ExecuteSql(sql);
        }



        /// <summary>
        /// 更新时间戳
        /// </summary>
        /// <param name="item"></param>
        private void DownloadByTimeStamp(DataTransItem item)
        {
            // The local stamp is placed on the time_stamp column before the count and select SQL
            // are built, so both can be limited to newer server rows. A zero count returns at
            // once, leaving the local table and the stamp as they were.
            string stamp = this.GetLocalDownStamp(item.TableName);
            List<SqlLiteTranParm> listSql = new List<SqlLiteTranParm>();
            item["time_stamp"].Value = stamp;
            object obj = DBHelper.GetSingle(item.GetRowCountSql());

            // Convert.ToInt32 turns a null result into 0, which ends the download the same way as
            // an empty count.
            item.RowCount = Convert.ToInt32(obj);
            if (item.RowCount == 0)
            {
                return;
            }
            // SingleOrDefault throws if more than one column has FKey and yields null if none
            // does, which then fails at the first row; each download here sets exactly one.
            ItemField field = item.Columns.SingleOrDefault(t => t.FKey);

            string insertSql = item.GetInsertSql();
            // Index counts the rows already read; GetSelectSql is called once per page after Index
            // and the time_stamp value have been advanced.
            item.Index = 0;
            while (true)
            {



                // Pages are only read here; nothing is written locally until the loop ends, so the
                // commands for every page are held in listSql at once.
                using (DataTable dt = DBHelper.GetData(item.GetSelectSql()))
                {
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        break;
                    }
                    // Each row adds exactly two commands, a delete by the FKey column and then the
                    // shared parameterised insert, so the list length is always even.
                    foreach (DataRow dr in dt.Rows)
                    {
                        ItemKeyValue key = new ItemKeyValue();
                        key.Name = field.Name;
                        key.Value = SISString.TryStr(dr[field.Name]);
                        // The key value is trimmed and its quotes doubled for the literal, so a
                        // key a'b becomes 'a''b' in the where clause.
                        string strsql = string.Format("delete from " + item.TableName + " where " + field.Name + " = '{0}'", dr[field.Name].ToString().Trim().Replace("'", "''"));
                        SqlLiteTranParm m = new SqlLiteTranParm();
                        m.CommandText = strsql;
                        listSql.Add(m);

                        m = new SqlLiteTranParm();
                        m.CommandText = insertSql;
                        m.SqlParam = this.GetParameterLite(item.Columns, dr);
                        listSql.Add(m);

                        // The stamp is attached only to the insert command, so a stamp reported
                        // back for a slice comes from an insert; the cast needs the server column
                        // to arrive as bytes.
                        byte[] timeStamp = (byte[])dr["time_stamp"];
                        stamp = "0x" + BitConverter.ToString(timeStamp).Replace("-", string.Empty);
                        m.Value = stamp;
                    }
                    // Carrying the last stamp and the new Index into the item lets the next
                    // GetSelectSql continue after this page.
                    item["time_stamp"].Value = stamp;
                    item.Index += dt.Rows.Count;


                    // A short page is taken as the last; a full page leads to one more query,
                    // which may come back empty and end the loop at the top. Example if Size were
                    // 1000 with 2500 newer rows: pages of 1000, 1000 and 500, the third ending the
                    // loop.
                    if (dt.Rows.Count < item.Size)
                    {
                        break;
                    }
                }
            }
            // All collected commands run here in slices, and the stamp is saved after each slice.
            this.ExecuteNonQueryLite(listSql, item);
        }

        /// <summary>
        /// 获取SQLite库Parameter参数
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="lstParam"></param>
        /// <returns></returns>
        private SQLiteParameter[] GetSqliteParam(DataRow dr, List<string> lstParam)
        {
            // Builds one parameter per listed column, named @ plus the column and valued straight
            // from the row, DBNull included; the list must match the placeholders of the caller's
            // insert, and every name must be a column of the server result or the DataRow indexer
            // throws.
            List<SQLiteParameter> lt = new List<SQLiteParameter>();
            foreach (string p in lstParam)
            {
                lt.Add(new SQLiteParameter(string.Format("@{0}", p), dr[p]));
            }
            return lt.ToArray();
        }

        private List<SQLiteParameter> GetParameterLite(List<ItemField> columns, DataRow row)
        {
            // Skips time_stamp, which is tracked only in the breakpoint table. String columns go
            // through SISString.TryStr and other types pass the raw value, DBNull included; every
            // listed column must be in the result's schema, since its DataType is looked up there.
            List<SQLiteParameter> lt = new List<SQLiteParameter>();
            foreach (ItemField item in columns)
            {
                if (item.Name == "time_stamp")
                {
                    continue;
                }
                if (row.Table.Columns[item.Name].DataType == typeof(string))
                {
                    lt.Add(new SQLiteParameter(string.Format("@{0}", item.Name), SISString.TryStr(row[item.Name])));
                }
                else
                {
                    lt.Add(new SQLiteParameter(string.Format("@{0}", item.Name), row[item.Name]));
                }
            }
            return lt;
        }

        /// <summary>
        /// 批量执行SQLite数据库操作
        /// </summary>
        /// <param name="listSql"></param>
        /// <param name="item"></param>
        private void ExecuteNonQueryLite(List<SqlLiteTranParm> listSql, DataTransItem item)
        {
            // Walks the list in slices of 5000 commands starting at i; since every row adds a pair
            // and 5000 is even, a slice never separates a row's delete from its insert. Example:
            // 2600 rows give 5200 commands, run as slices starting at 0 and 5000, the second
            // holding 200.
            for (int i = 0; i < listSql.Count; i += 5000)
            {
                SqlLiteTranParm p = this._sqliteHelp.ExecuteNonQueryLite(listSql, item, i, 5000);

                // The stamp is saved after every slice that reports one, so a run that fails in a
                // later slice still keeps the stamp from the earlier slices.
                if (item.TimeStampExist && !string.IsNullOrEmpty(p.Value))
                {
                    this.SaveLocalDownTableStamp(item.TableName, p.Value);
                }
            }
        }
        #endregion

        #region 后台数据上传
        public void UpLoadVipjf()
        {
            // Reads every buffered point movement with no filter; rows are handled one at a time,
            // each with its own server statements and no shared transaction.
            string sql = @"select vip_no,branch_no,flow_no,oper_type,acc_num,old_accnum,new_accnum,after_num,oper_id,oper_date,memo
                            from t_zt_vip_acc_flow ";

            DataTable dt = this._sqliteHelp.GetData(sql);
            if (dt == null)
            {
                return;
            }
            if (dt.Rows.Count <= 0)
            {
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                string vipNo = SISString.TryStr(dr["vip_no"]);
                string branchNo = SISString.TryStr(dr["branch_no"]);
                string flowNo = SISString.TryStr(dr["flow_no"]);

                string operType = SISString.TryStr(dr["oper_type"]);
                decimal accNum = SISString.TryDec(dr["acc_num"]);
                decimal oldaccNum = SISString.TryDec(dr["old_accnum"]);
                decimal newaccNum = SISString.TryDec(dr["new_accnum"]);
                decimal afterNum = SISString.TryDec(dr["after_num"]);
                string operId = SISString.TryStr(dr["oper_id"]);
                DateTime? operDate = SISString.TryDateTime(dr["oper_date"]);
                // The suffix marks the server copy as uploaded from offline data; it is appended
                // to whatever memo the local row held.
                string memo = SISString.TryStr(dr["memo"]) + "断网上传";

                // The existence check is keyed on member, branch, receipt and oper_date, so
                // uploading the same movement again does not insert a second copy, nor add its
                // points to the totals a second time.
                string op = @"if not exists(select 1 from t_zt_vip_acc_flow where vip_no = @vip_no and branch_no = @branch_no and flow_no = @flow_no and oper_date = @oper_date)
                                 begin
                                    insert into t_zt_vip_acc_flow(vip_no,branch_no,flow_no,oper_type,acc_num,old_accnum,new_accnum,after_num,oper_id,oper_date,memo)
                                    values(@vip_no,@branch_no,@flow_no,@oper_type,@acc_num,@old_accnum,@new_accnum,@after_num,@oper_id,@oper_date,@memo)
                                 end";

                try
                {
                    // inserted is the value DBHelper.ExecuteSql returns for the conditional
                    // insert; a value above zero is taken below as the sign that this movement was
                    // new on the server.
                    int inserted = DBHelper.ExecuteSql(op,
                            new System.Data.SqlClient.SqlParameter("@vip_no", vipNo),
                            new System.Data.SqlClient.SqlParameter("@branch_no", branchNo),
                            new System.Data.SqlClient.SqlParameter("@flow_no", flowNo),
                            new System.Data.SqlClient.SqlParameter("@oper_type", operType),
                            new System.Data.SqlClient.SqlParameter("@acc_num", accNum),
                            new System.Data.SqlClient.SqlParameter("@old_accnum", oldaccNum),
                            new System.Data.SqlClient.SqlParameter("@new_accnum", newaccNum),
                            new System.Data.SqlClient.SqlParameter("@after_num", afterNum),
                            new System.Data.SqlClient.SqlParameter("@oper_id", operId),
                            new System.Data.SqlClient.SqlParameter("@oper_date", operDate),
                            new System.Data.SqlClient.SqlParameter("@memo", memo));

                    #region 计算并更新会员积分汇总 20200324
                    // The current totals are read by vip_no alone, taking the first row; acc_sum
                    // and surplus_num are held as text produced by GFunc.StrEncrypt2020 and are
                    // turned back into numbers through GFunc.StrDeccrypt2020 before adding.
                    op = string.Format("select acc_sum,surplus_num from t_zt_vip_acc_sum where vip_no = '{0}' ", (vipNo ?? string.Empty).Replace("'", "''"));
                    
                    DataTable curTab = DBHelper.GetData(op);
                    decimal iAccNum = 0;
                    decimal iSurplusNum = 0;
                    if (curTab != null && curTab.Rows.Count > 0)
                    {
                        // This test does not exclude DBNull, which passes on to TryStr and the
                        // decoding step.
                        if (curTab.Rows[0]["acc_sum"] != null)
                        {
                            iAccNum = SISString.TryDec(GFunc.StrDeccrypt2020(SISString.TryStr(curTab.Rows[0]["acc_sum"])));
                        }
                        if (curTab.Rows[0]["surplus_num"] != null)
                        {
                            iSurplusNum = SISString.TryDec(GFunc.StrDeccrypt2020(SISString.TryStr(curTab.Rows[0]["surplus_num"])));
                        }
                    }
                    // IndexOf checks whether operType is one of the listed codes, and an empty
                    // operType matches every list because IndexOf of an empty string is 0.
                    // Example: totals 100 and 40 with accNum 10 give 110 and 50 for type 2, 100
                    // and 30 for type 3, 100 and 50 for type 8, and stay unchanged for a code in
                    // no list.
                    if ("0125".IndexOf(operType) >= 0)
                    {
                        iAccNum += accNum;
                    }
                    if ("01258".IndexOf(operType) >= 0)
                    {
                        iSurplusNum += accNum;
                    }
                    else if ("3467".IndexOf(operType) >= 0)
                    {
                        iSurplusNum -= accNum;
                    }
                    // A member without a server total row gets one under branch 0000 with zeroed
                    // counters and the computed values; otherwise only acc_sum and surplus_num are
                    // overwritten, both passed through GFunc.StrEncrypt2020.
                    op = @"if not exists(select 1 from t_zt_vip_acc_sum where vip_no = @vip_no)
                                        begin
                                            insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_salenum,sum_deductionnum,
					                            sum_surplusnum,sale_qty,oper_id,oper_date,acc_sum,surplus_num)
				                            values(@vip_no,'0000',0,0,0,1,@oper_id,@oper_date,@acc_num,@acc_supnum)
                                        end
                                        else
                                        begin
                                            update t_zt_vip_acc_sum 
				                            set acc_sum = @acc_num,
					                            surplus_num = @acc_supnum
				                            where vip_no = @vip_no
                                        end";
                    // The new totals were computed from the server's current values plus this
                    // movement, so writing them only after a fresh insert keeps them in step with
                    // the movements stored on the server.
                    if (inserted > 0)
                    {
                        DBHelper.ExecuteSql(op,
                                            new System.Data.SqlClient.SqlParameter("@vip_no", vipNo),
                                            new System.Data.SqlClient.SqlParameter("@acc_num", GFunc.StrEncrypt2020(iAccNum.ToString())),
                                            new System.Data.SqlClient.SqlParameter("@acc_supnum", GFunc.StrEncrypt2020(iSurplusNum.ToString())),
                                            new System.Data.SqlClient.SqlParameter("@oper_id", operId),
                                            new System.Data.SqlClient.SqlParameter("@oper_date", operDate));
                    }
                    #endregion


                    // The local row is deleted whether or not it was new on the server, so a
                    // movement found already uploaded is cleared locally as well.
                    op = @"delete from t_zt_vip_acc_flow where vip_no = @vip_no and branch_no = @branch_no and flow_no = @flow_no and oper_date = @oper_date";


                    SQLiteParameter[] parameters =
                    {
                        new SQLiteParameter("@vip_no", DbType.String),
                        new SQLiteParameter("@branch_no", DbType.String),
                        new SQLiteParameter("@flow_no", DbType.String),
                        new SQLiteParameter("@oper_date", DbType.DateTime)
                    };
                    // Provide for sqlparameter.Value to be DBNull.
                    if (vipNo == null)
                        parameters[0].Value = DBNull.Value;
                    else
                        parameters[0].Value = vipNo;
                    if (branchNo == null)
                        parameters[1].Value = DBNull.Value;
                    else
                        parameters[1].Value = branchNo;
                    if (flowNo == null)
                        parameters[2].Value = DBNull.Value;
                    else
                        parameters[2].Value = flowNo;
                    // oper_date is matched as text in this form, so a local value stored in
                    // another format or precision matches nothing and the row stays for the next
                    // upload.
                    if (operDate == null)
                        parameters[3].Value = DBNull.Value;
                    else
                        parameters[3].Value = operDate.Value.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    this._sqliteHelp.ExecuteSql(op, parameters);

                    #region 回写会员卡余额表
                    // The balance update runs after the local delete: type 3 passes afterNum and
                    // type 6 passes its negative, so afterNum 50 gives +50 or -50, while any other
                    // type passes 0 to SetVipNoRedualAmt.
                    if (afterNum > 0)
                    {
                        GVipInfoDal vDal = new GVipInfoDal();
                        decimal tempAmt = 0;
                        if (operType == "3")//充值
                        {
                            tempAmt = afterNum;
                        }
                        else if (operType == "6")//退款
                        {
                            tempAmt = afterNum * -1;
                        }
                        // A false result is only logged; the movement is already uploaded and
                        // removed locally, so this balance change is not attempted again.
                        if (!vDal.SetVipNoRedualAmt(vipNo, tempAmt))
                        {
                            LogWriter.WriteLog("会员卡[" + vipNo + "]充值余额更新失败！", true);
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Rethrowing ends the whole upload at this row; earlier rows are already on
                    // the server and gone locally, while later rows stay buffered for the next
                    // call.
                    throw ex;
                }
            }
        }
        #region 接收充值赠送和PLUS会员消费汇总文件上传
        public void UpLoadPlusVipRebate()
        {
            // Uploads every buffered gift row inside one server transaction and clears the local
            // table only after the commit.
            string sql = @"select vip_no,branch_no,add_flowno,flow_id,givamt_type,giv_amt,dec_num,last_amt,last_date,pay_rate,limit_type,
                                    check_cls,begin_date,end_date,valid_flag,oper_id,oper_date,plan_no,memo,num1,num2,num3,other1,other2,other3
                              from t_zt_vip_savgiv_flow";
            DataTable dt = this._sqliteHelp.GetData(sql);
            if (dt == null)
            {
                return;
            }
            if (dt.Rows.Count <= 0)
            {
                return;
            }
            // conn is kept apart because a SqlClient transaction no longer reports its Connection
            // after commit or rollback; the finally block closes the connection through this copy.
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string vipNo = SISString.TryStr(dr["vip_no"]);
                    string branchNo = SISString.TryStr(dr["branch_no"]);
                    string addflowNo = SISString.TryStr(dr["add_flowno"]);
                    int flowId = SISString.TryInt(dr["flow_id"]);
                    string givamtType = SISString.TryStr(dr["givamt_type"]);
                    decimal givAmt = SISString.TryDec(dr["giv_amt"]);
                    decimal payRate = SISString.TryDec(dr["pay_rate"]);
                    string limitType = SISString.TryStr(dr["limit_type"]);
                    string checkCls = SISString.TryStr(dr["check_cls"]);
                    DateTime? beginDate = SISString.TryDateTime(dr["begin_date"]);
                    DateTime? endDate = SISString.TryDateTime(dr["end_date"]);
                    string validFlag = SISString.TryStr(dr["valid_flag"]);
                    string operId = SISString.TryStr(dr["oper_id"]);
                    DateTime? operDate = SISString.TryDateTime(dr["oper_date"]);
                    string planNo = SISString.TryStr(dr["plan_no"]);
                    string memo = SISString.TryStr(dr["memo"]) + "断网上传";




                    // The existence test uses vip_no, branch_no, add_flowno and oper_date without
                    // flow_id, so rows that differ only in flow_id count as already present once
                    // the first is inserted.
                    string op = @"if not exists(select 1 from t_zt_vip_savgiv_flow where vip_no = @vip_no and branch_no = @branch_no and add_flowno = @add_flowno and oper_date = @oper_date)
                                 begin
                                    insert into t_zt_vip_savgiv_flow(vip_no,branch_no,add_flowno,flow_id,givamt_type,giv_amt,pay_rate,limit_type,
                                        check_cls,begin_date,end_date,valid_flag,oper_id,oper_date,plan_no,memo)
                                    values(@vip_no,@branch_no,@add_flowno,@flow_id,@givamt_type,@giv_amt,@pay_rate,@limit_type,
                                        @check_cls,@begin_date,@end_date,@valid_flag,@oper_id,@oper_date,@plan_no,@memo)
                                 end";
                    try
                    {
                        // A failure on any row reaches the outer catch, which rolls back every row
                        // inserted so far in this call, and the local table keeps all its rows.
                        DBHelper.ExecuteSql(op,
                                new System.Data.SqlClient.SqlParameter[]
                                {
                                    new System.Data.SqlClient.SqlParameter("@vip_no", vipNo),
                                    new System.Data.SqlClient.SqlParameter("@branch_no", branchNo),
                                    new System.Data.SqlClient.SqlParameter("@add_flowno", addflowNo),
                                    new System.Data.SqlClient.SqlParameter("@flow_id", flowId),
                                    new System.Data.SqlClient.SqlParameter("@givamt_type", givamtType),
                                    new System.Data.SqlClient.SqlParameter("@giv_amt", givAmt),
                                    new System.Data.SqlClient.SqlParameter("@pay_rate", payRate),
                                    new System.Data.SqlClient.SqlParameter("@limit_type", limitType),
                                    new System.Data.SqlClient.SqlParameter("@check_cls", checkCls),
                                    new System.Data.SqlClient.SqlParameter("@begin_date", beginDate),
                                    new System.Data.SqlClient.SqlParameter("@end_date", endDate),
                                    new System.Data.SqlClient.SqlParameter("@valid_flag", validFlag),
                                    new System.Data.SqlClient.SqlParameter("@oper_id", operId),
                                    new System.Data.SqlClient.SqlParameter("@oper_date", operDate),
                                    new System.Data.SqlClient.SqlParameter("@plan_no", planNo),
                                    new System.Data.SqlClient.SqlParameter("@memo", memo)
                                },
                                tran);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                // Only after the commit is the local table emptied, and the delete removes the
                // whole table rather than just the rows read at the start.
                tran.Commit();
                //上传成功后清空表
                try
                {
                    string curSql = @"delete from t_zt_vip_savgiv_flow";
                    this._sqliteHelp.ExecuteSql(curSql);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // After the commit (a failed local delete) there is nothing left to roll back.
                if (tran.Connection != null)
                {
                    tran.Rollback();
                }
                // The error is shown in a message box and logged, not rethrown, so callers return
                // normally either way.
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
            }
            finally
            {
                // Closing through the saved connection works after commit and after rollback
                // alike.
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        public void UpLoadPlusVipSaleSum()
        {
            // Only rows with pending consumption are read; the upload sends the newsale amounts,
            // not the local totals in sale_qty and sale_amt.
            string sql = @"select vip_no,oper_date,item_no,sale_qty,sale_amt,newsale_qty,newsale_amt,memo
                              from t_zt_vip_plusconsume where newsale_qty <> 0.00";
            DataTable dt = this._sqliteHelp.GetData(sql);
            if (dt == null)
            {
                return;
            }
            if (dt.Rows.Count <= 0)
            {
                return;
            }
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string vipNo = SISString.TryStr(dr["vip_no"]);
                    string operDate = SISString.TryStr(dr["oper_date"]);
                    string itemNo = SISString.TryStr(dr["item_no"]);
                    decimal saleQty = SISString.TryDec(dr["newsale_qty"]);
                    decimal saleAmt = SISString.TryDec(dr["newsale_amt"]);
                    string memo = SISString.TryStr(dr["memo"]) + "断网上传";

                    // A new key is inserted with the increment as its totals; an existing one has
                    // the increment added, so server sale_qty 3 plus local newsale_qty 2 gives 5.
                    // memo is replaced by the latest local memo plus the suffix.
                    string op = @"if not exists(select 1 from t_zt_vip_plusconsume where vip_no = @vip_no and oper_date = @oper_date and item_no = @item_no)
                                 begin
                                    insert into t_zt_vip_plusconsume(vip_no,oper_date,item_no,sale_qty,sale_amt,memo)
                                    values(@vip_no,@oper_date,@item_no,@sale_qty,@sale_amt,@memo)
                                 end
                                 else
                                 begin
                                    update t_zt_vip_plusconsume 
                                    set sale_qty = sale_qty + @sale_qty, sale_amt = sale_amt + @sale_amt, memo = @memo
                                    where vip_no = @vip_no and oper_date = @oper_date and item_no = @item_no
                                 end";
                    try
                    {
                        DBHelper.ExecuteSql(op,
                                new System.Data.SqlClient.SqlParameter[]
                                {
                                    new System.Data.SqlClient.SqlParameter("@vip_no", vipNo),
                                    new System.Data.SqlClient.SqlParameter("@oper_date", operDate),
                                    new System.Data.SqlClient.SqlParameter("@item_no", itemNo),
                                    new System.Data.SqlClient.SqlParameter("@sale_qty", saleQty),
                                    new System.Data.SqlClient.SqlParameter("@sale_amt", saleAmt),
                                    new System.Data.SqlClient.SqlParameter("@memo", memo)
                                },
                                tran);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                // The zeroing runs after the commit and covers every local row, not just the rows
                // read at the start.
                tran.Commit();
                //上传成功后清零本地新增消费
                try
                {
                    string curSql = @"update t_zt_vip_plusconsume set newsale_qty = 0.00, newsale_amt = 0.00 ";
                    this._sqliteHelp.ExecuteSql(curSql);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // After the commit (a failed local zeroing) there is nothing left to roll back.
                if (tran.Connection != null)
                {
                    // Reached before the commit, this undoes every increment sent in this call,
                    // and the local pending amounts stay as they were for the next upload.
                    tran.Rollback();
                }
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }
        #endregion
        #endregion
    }
}
