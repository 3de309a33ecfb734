/*
 * Holds the SQL Server scripts that build the member database, and keeps one service address
 * current in the system parameters. promInitSql, promPlusVipSql and promAlterSql create tables,
 * add columns and widen types only when sysobjects, syscolumns or sysindexes show the object
 * missing or in its older shape, so each script can run again without error. promAlterSql changes
 * tables the other two create, and promUpdateSql indexes ali_face_id, which only promAlterSql
 * adds, so that order must hold; the triggers and procedures in PromProcSql also read columns that
 * promAlterSql adds. Inside PromProcSql, inserts into the points and recharge flow tables fire
 * triggers that update the per-member summary tables, and each of those triggers can insert into
 * the other's flow table. CheckYunUrl picks a test or live address from a local setting and writes
 * it only when the stored value differs, while altDate, builDate and NeedReExec supply two
 * timestamps and a flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// A static class, so it is never instantiated and every member is reached through the type
    /// name. The scripts are plain strings and nothing here runs them; CheckYunUrl is the only
    /// member that reads or writes settings. Static field initializers such as builDate run once,
    /// when the type is first used.
    /// </summary>
    internal static class InitSql
    {
        /// <summary>
        /// 中台会员数据库更新SQL ctrl + h内容 9.3.4 and不替换
        /// </summary>
        public static string promInitSql = @"--中台会员类别
        if not exists(select 1 from sysobjects where name='t_zt_vip_type' and type='U')
        begin
	        create table t_zt_vip_type(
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
		        time_stamp timestamp not null,    --时间戳
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        primary key(type_no)
	        )
        end

        --中台会员档案信息
        if not exists(select 1 from sysobjects where name='t_zt_vip_info' and type='U')
        begin
	        create table t_zt_vip_info(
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
		        time_stamp timestamp not null,    --时间戳
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        primary key(vip_no)
	        )
	        create index i_t_zt_vip_info_flowno on t_zt_vip_info(card_flowno)
	        create index i_t_zt_vip_info_typeno on t_zt_vip_info(type_no)
	        create index i_t_zt_vip_info_name on t_zt_vip_info(vip_name)
	        create index i_t_zt_vip_info_branch on t_zt_vip_info(branch_no)
	        create index i_t_zt_vip_info_mobile on t_zt_vip_info(mobile)
	        create index i_t_zt_vip_info_date on t_zt_vip_info(start_date,end_date)
	        create index i_t_zt_vip_info_birthday on t_zt_vip_info(birthday)
        end

        --中台会员积分流水
        if not exists(select 1 from sysobjects where name='t_zt_vip_acc_flow' and type='U')
        begin
	        create table t_zt_vip_acc_flow(
		        com_no numeric(16,0) identity,  --自增长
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
		        primary key(com_no)
	        )
	        create index i_t_zt_vip_acc_flow_vipno on t_zt_vip_acc_flow(vip_no)
	        create index i_t_zt_vip_acc_flow_branch on t_zt_vip_acc_flow(branch_no)
	        create index i_t_zt_vip_acc_flow_opertype on t_zt_vip_acc_flow(oper_type)
	        create index i_t_zt_vip_acc_flow_date on t_zt_vip_acc_flow(oper_date)
        end

        --中台会员积分汇总
        if not exists(select 1 from sysobjects where name='t_zt_vip_acc_sum' and type='U')
        begin
	        create table t_zt_vip_acc_sum(
		        vip_no varchar(20) not null,    --会员卡号
		        branch_no varchar(6) not null,    --业务门店
		        sum_salenum numeric(16,4) null,    --总消费积分
		        sum_deductionnum numeric(16,4) null,    --总扣减积分
		        sum_surplusnum numeric(16,4) null,    --总剩余积分
		        sale_qty numeric(16,4) null,      --总消费次数
		        time_stamp timestamp  not null,    --时间戳
		        oper_id varchar(4) null,    --修改人
		        oper_date datetime null,    --修改时间
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        memo varchar(100) null,    --备注
		        primary key(vip_no,branch_no)
	        )
	        create index i_t_zt_vip_acc_sum_date on t_zt_vip_acc_sum(oper_date)
        end

        --中台会员充值流水
        if not exists(select 1 from sysobjects where name='t_zt_vip_recharge_flow' and type='U')
        begin
	        create table t_zt_vip_recharge_flow(
		        com_no numeric(16,0) identity,    --自增长
		        vip_no varchar(20) not null,    --会员卡号
		        branch_no varchar(6) not null,    --业务门店
		        flow_no varchar(20) null,    --小票号
		        oper_type char(1) null,    --操作类型
		        pay_way char(3) null,    --付款方式
		        coin_rate numeric(10,4) null,   --汇率
		        add_amt numeric(16,4) null,    --充值金额
		        pay_amt numeric(16,4) null,    --实付金额
		        giv_amt numeric(16,4) null,    --赠送金额
		        giv_acc numeric(16,4) null,    --赠送积分
                limit_type char(1) null,       --赠送金额每日限付
                limit_amt numeric(16,4) null,   --限付金额
		        other1 varchar(100) null,    --业务说明
		        oper_id varchar(4) null,     --操作员
		        oper_date datetime null,    --操作日期
		        memo varchar(100) null,    --备注
		        primary key(com_no)
	        )
	        create index i_t_zt_vip_recharge_flow_vipno on t_zt_vip_recharge_flow(vip_no)
	        create index i_t_zt_vip_recharge_flow_branch on t_zt_vip_recharge_flow (branch_no)
	        create index i_t_zt_vip_recharge_flow_payway on t_zt_vip_recharge_flow (pay_way)
            create index i_t_zt_vip_recharge_flow_limittype on t_zt_vip_recharge_flow (limit_type)
	        create index i_t_zt_vip_recharge_flow_date on t_zt_vip_recharge_flow(oper_date)
        end

        --中台会员充值汇总
        if not exists(select 1 from sysobjects where name='t_zt_vip_recharge_sum' and type='U')
        begin
	        create table t_zt_vip_recharge_sum(
		        vip_no varchar(20) not null,    --会员卡号
		        branch_no varchar(6) not null,    --业务门店
		        add_sumamt numeric(16,4) null,    --总充值金额
		        pay_sumamt numeric(16,4) null,    --总支付金额
		        residual_amt varchar(20) null,    --余额
		        add_qty numeric(16,4) null,    --总充值次数
		        pay_qty numeric(16,4) null,    --总支付次数
		        time_stamp timestamp  not null,    --时间戳
		        oper_id  varchar(4) null,    --修改人
		        oper_date datetime null,    --修改时间
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        memo varchar(100) null,    --备注
		        primary key(vip_no,branch_no)
	        )
	        create index i_t_zt_vip_recharge_sum_date on t_zt_vip_recharge_sum(oper_date)
        end

        --中台会员积分规则系统设置表
        if not exists(select 1 from sysobjects where name='t_zt_vip_system' and type='U')
        begin
	        create table t_zt_vip_system(
		        vip_typeno varchar(10) not null,    --会员类别
		        vip_sys_id varchar(20) not null,    --系统变量名
		        vip_sys_name varchar(50)  null,    --系统变量描述
		        vip_sys_value varchar(80)  null,    --系统变量值
		        vip_sys_desc varchar(100) null,    --目前没有用，备用
		        vip_is_changed char(2) null,    --默认值（是，否）
		        vip_sys_verflag char(1) null,    --是否显示
		        memo varchar(255) null,    --备注
		        time_stamp timestamp  not null,    --时间戳
		        primary key(vip_typeno,vip_sys_id)
	        )
        end

        --中台会员积分规则表
        if not exists(select 1 from sysobjects where name='t_zt_vip_jfset' and type='U')
        begin
	        create table t_zt_vip_jfset(
		        vip_typeno varchar(10) not null,    --会员类别
		        vip_jftype char(1) not null,        --积分规则类型
		        vip_item_cls varchar(20) not null,    --商品类别
                vip_item_clsname varchar(50) null,    --把名称保存下来
		        low_amt numeric(16,4) null,     --消费下限
		        hight_amt numeric(16,4) null,    --消费上限
		        vip_amt numeric(16,4) null,     --金额
		        vip_num int null,      --对应积分
		        time_stamp timestamp  not null,    --时间戳
		        num1 numeric(16,4) null,    --备用字段
		        num2 numeric(16,4) null,    --备用字段
		        num3 numeric(16,4) null,    --备用字段
		        other1 varchar(50) null,     --备用
		        other2 varchar(50) null,     --备用
		        other3 varchar(50) null,     --备用
		        memo varchar(100) null,    --备注
		        primary key(vip_typeno,vip_jftype,vip_item_cls)
	        )
        end

        --中台会员操作日志表
        if not exists(select 1 from sysobjects where name='t_zt_vip_log' and type='U')
        begin
	        create table t_zt_vip_log(
		        com_no numeric(16,0) identity,    --自增长
		        vip_no varchar(20) null,      --会员卡号
		        branch_no varchar(6) null,    --操作门店
		        trans_no varchar(20) null,    --操作类型
		        computer_name varchar(20) null,    --计算机名
		        oper_id varchar(4) null,       --操作员编码
		        oper_date datetime null,      --操作日期
		        description varchar(100) null,       --操作描述
		        memo varchar(200) null,          --备注信息
		        primary key(com_no)
	        )
	        create index i_t_zt_vip_log_vipno on t_zt_vip_log(vip_no)
	        create index i_t_zt_vip_log_branchno on t_zt_vip_log(branch_no)
	        create index i_t_zt_vip_log_date on t_zt_vip_log(oper_date)
        end
        
        --列设置表
        if not exists(select 1 from sysobjects where name='t_ztvip_sys_columns' and type='U')
        CREATE TABLE [dbo].t_ztvip_sys_columns(
	        [frm_id] [varchar](100) NOT NULL,
	        [table_id] [smallint] NOT NULL,
	        [oper_id] [char](6) NOT NULL,
	        [frm_name] [varchar](100) NULL,
	        [oper_date] [datetime] NULL,
	        [page_size] [int] NULL,
	        [def_page_size] [int] NULL,
	        [col_id] [varchar](1000) NULL,
	        [col_order] [varchar](200) NULL,
	        [col_name] [varchar](1500) NULL,
	        [col_flag] [varchar](200) NULL,
	        [col_format] [varchar](200) NULL,
	        [col_defname] [varchar](1500) NULL,
	        [col_width] [varchar](1000) NULL,
	        [col_defwidth] [varchar](1000) NULL,
	        [col_visible] [varchar](200) NULL,
	        [col_defvisible] [varchar](200) NULL,
	        [col_print] [varchar](200) NULL,
	        primary key([frm_id],[table_id],[oper_id])
        ) 
        if not exists(select 1 from sysobjects where name='t_zt_vip_plain_master' and type='U')
        begin
            create table t_zt_vip_plain_master(
	            plan_no varchar(20) not null,
	            plan_name varchar(50) not null,
	            vip_type varchar(10) not null,
	            begin_date datetime not null,
	            end_date datetime not null,
	            oper_id char(4) null,
	            oper_date datetime null,
	            confirm_man char(4) null,
	            work_date datetime null,
	            approve_flag char(1) null,
	            mult_flag char(1) null,
	            wx_flag char(1) null,
	            plan_memo varchar(200) null,
	            primary key(plan_no)
            )
            create index t_zt_vip_plain_master_planname on t_zt_vip_plain_master(plan_name)
            create index t_zt_vip_plain_master_viptype on t_zt_vip_plain_master(vip_type)
            create index t_zt_vip_plain_master_date on t_zt_vip_plain_master(begin_date,end_date)
            create index t_zt_vip_plain_master_opdate on t_zt_vip_plain_master(oper_date)
            create index t_zt_vip_plain_master_falg on t_zt_vip_plain_master(approve_flag)
            create index t_zt_vip_plain_master_workdate on t_zt_vip_plain_master(work_date)
        end
        if not exists(select 1 from sysobjects where name='t_zt_vip_plain_detail' and type='U')
        begin
            create table t_zt_vip_plain_detail(
	            flow_id numeric(16,0) identity,
	            plan_no varchar(20) not null,
	            branch_no varchar(6) null,
	            start_amt numeric(16,4) null,
	            send_type char(1) not null,
	            gift_type char(4) null,
	            gift_num int null,
	            gift_amt numeric(14,4) null,
	            valid_day_mode varchar(1) null,
	            valid_day int null,
	            start_day int null,
	            valid_bdate datetime null,
	            valid_edate datetime null,
	            item_no varchar(20) null,
	            memo varchar(100) null,
	            primary key(flow_id)
            )
            create index t_zt_vip_plain_detail_planno on t_zt_vip_plain_detail(plan_no)
            create index t_zt_vip_plain_detail_branch on t_zt_vip_plain_detail(branch_no)
            create index t_zt_vip_plain_detail_send on t_zt_vip_plain_detail(send_type)
            create index t_zt_vip_plain_detail_startamt on t_zt_vip_plain_detail(start_amt)
        end
        if not exists(select 1 from sysobjects where name='t_zt_vipdel' and type='U')
        begin
            create table t_zt_vipdel(
                vipdel_no varchar(50) not null,
                vipdel_type char(1) not null,
                oper_id varchar(4) null,     --操作员
		        oper_date datetime null,    --操作日期
                time_stamp timestamp not null,    --时间戳
                memo varchar(200) null,         --备注
                other1 varchar(50) null,
                other2 varchar(50) null,
                other3 varchar(50) null
            )
            create index t_zt_vipdel_delno on t_zt_vipdel(vipdel_no)
            create index t_zt_vipdel_deltype on t_zt_vipdel(vipdel_type)
        end
;";

        /// <summary>
        /// 中台会员PLUS会员管理初始化SQL
        /// </summary>
        public static string promPlusVipSql = @"
--方案定义主表
if not exists(select 1 from sysobjects where name='t_zt_vip_plusplan' and type='U')
begin
	create table t_zt_vip_plusplan(
		flow_id numeric(16,0) identity,        --自增长列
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
		rebate_flag char(1) default('0'),      --返利方式（0：全场，1：指定类别，2：指定品牌，3：指定商品）
		rebate_rate numeric(16,4) default(0),  --返利比例
		spec_flag char(1) default('0'),        --返利可用于
		check_flag char(1) null,               --返利可用于（C：消费类别，B：消费品牌，I：消费商品，J：消费计次）
		check_items	varchar(255) null,         --返利可用于值范围
		auto_viptype_flag char(1) default('0'),--升级会员等级
		auto_viptype varchar(10) null,         --升级会员等级编号
        other1 varchar(50) null,               --备注1
		other2 varchar(50) null,               --备注1
		other3 varchar(50) null,               --备注1
		primary key(flow_id)
	)
	create index i_t_zt_vip_plusplan_planno on t_zt_vip_plusplan(plus_planno)
end
--方案定义赠送类型
if not exists(select 1 from sysobjects where name='t_zt_vip_plusplan_giftitem' and type='U')
begin
	create table t_zt_vip_plusplan_giftitem(
		flow_id numeric(16,0) identity,        --自增长列
		plus_planno varchar(20) not null,      --方案编号
		plan_type char(1) null,                --赠送方式（0：新购买PLUS会员，1：每月固定，2：赠送商品）
		gift_type varchar(20) null,            --赠券类型（新购买时【0：新购买送券，1：新购买送券包】，每月固定时【0：送券，1：送券包】，5：送商品）
		gift_no varchar(20) null,              --赠送编号（券号，券包编码，商品编码）
        gift_name varchar(50) null,            --名称
		gift_qty numeric(16,4) default(0),     --数量
		valid_day int default(0),              --有效天数
		gift_amt numeric(16,4) default(0),     --面值
		gift_acc numeric(16,4) default(0),     --面值
		memo varchar(200) null,                --备注信息
		primary key(flow_id)
	)
	create index i_t_zt_vip_plusplan_giftitem_planno on t_zt_vip_plusplan_giftitem(plus_planno)
	create index i_t_zt_vip_plusplan_giftitem_plantype on t_zt_vip_plusplan_giftitem(plan_type)
	create index i_t_zt_vip_plusplan_giftitem_plangtype on t_zt_vip_plusplan_giftitem(gift_type)
	create index i_t_zt_vip_plusplan_giftitem_plangno on t_zt_vip_plusplan_giftitem(gift_no)
end
--消费返利类别，品牌，商品信息表
if not exists(select 1 from sysobjects where name='t_zt_vip_plusplan_rebateitem' and type='U')
begin
	create table t_zt_vip_plusplan_rebateitem(
		flow_id numeric(16,0) identity,         --自增长列
		plus_planno  varchar(20) not null,      --方案编号
		rebate_flag char(1) not null,           --返利类型（0：类别，1：品牌，2：商品，4：供应商）
		rebate_no varchar(20) not null,         --返利编号（类别编码，品牌编码，商品编码，供应商编码）
		rebate_rate numeric(16,4) default(0),   --返利比例
		memo varchar(200) null,                 --备注信息
		primary key(flow_id)
	)
	create index i_t_zt_vip_plusplan_rebateitem_planno on t_zt_vip_plusplan_rebateitem(plus_planno)
	create index i_t_zt_vip_plusplan_rebateitem_planitems on t_zt_vip_plusplan_rebateitem(rebate_flag,rebate_no)
end
--优惠方案主表
if not exists(select 1 from sysobjects where name='t_zt_vip_plusmaster' and type='U')
begin
	create table t_zt_vip_plusmaster(
		sheet_no varchar(20) not null,         --单据号
		trans_no varchar(10) not null,         --单据标识
		plan_name varchar(50) not null,        --优惠方案名称
		start_date datetime null,              --开始日期
		end_date datetime null,                --结束日期
		oper_id varchar(6) null,               --操作员
		oper_date datetime null,               --操作时间
		confirm_man varchar(6) null,           --审核人
		work_date datetime null,               --审核时间
		approve_flag char(1) null,             --审核标识
		stop_flag char(1) null,                --终止标识
		stop_date datetime null,               --终止时间
		branch_no varchar(6) null,             --机构
		branch_list varchar(2000) null,        --机构列表
		branch_list2 varchar(2000) null,       --机构列表2
		memo varchar(200) null,                --备注信息
		time_stamp timestamp not null,         --时间戳
		primary key(sheet_no)
	)
    create index i_t_zt_vip_plusmaster_operdate on t_zt_vip_plusmaster(oper_date)
	create index i_t_zt_vip_plusmaster_date on t_zt_vip_plusmaster(start_date,end_date)
	create index i_t_zt_vip_plusmaster_appflag on t_zt_vip_plusmaster(approve_flag)
    create index i_t_zt_vip_plusmaster_stopflag on t_zt_vip_plusmaster(stop_flag)
	create index i_t_zt_vip_plusmaster_branch on t_zt_vip_plusmaster(branch_no)
end
--优惠方案明细表
if not exists(select 1 from sysobjects where name='t_zt_vip_plusdetail' and type='U')
begin
	create table t_zt_vip_plusdetail(
		flow_id numeric(16,0) identity,        --自增长列
		sheet_no varchar(20) not null,         --单据号
		item_no varchar(20) not null,          --商品编码
		stop_flag char(1) null,                --终止标识
		stop_date datetime null,               --终止时间
		plus_price numeric(16,4) default(0),   --PLUS会员价
		limit_month_qty	numeric(16,4) default(0),   --每月消费限量
		limit_month_consume	numeric(16,4) default(0),   --每月消费限额
		limit_year_qty numeric(16,4) default(0),   --每年消费限量
		limit_year_consume numeric(16,4) default(0),   --每年消费限额
		primary key(flow_id)
	)
	create index i_t_zt_vip_plusdetail_sheet on t_zt_vip_plusdetail(sheet_no)
	create index i_t_zt_vip_plusdetail_item on t_zt_vip_plusdetail(item_no)
end
--优惠商品表（后单压前单的方式）
if not exists(select 1 from sysobjects where name='t_zt_vip_plus_iteminfo' and type='U')
begin
	create table t_zt_vip_plus_iteminfo(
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
		time_stamp timestamp not null,         --时间戳
		primary key(item_no,branch_no)
	)
	create index i_t_zt_vip_plus_iteminfo_date on t_zt_vip_plus_iteminfo(start_date,end_date)
end
--PLUS会员信息表
if not exists(select 1 from sysobjects where name='t_zt_vip_plusinfo' and type='U')
begin
	create table t_zt_vip_plusinfo(
		flow_id numeric(16,0) identity,        --自增长列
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
		time_stamp timestamp not null,         --时间戳
		primary key(flow_id)
	)
	create index i_t_zt_vip_plusinfo_vipno on t_zt_vip_plusinfo(vip_no)
	create index i_t_zt_vip_plusinfo_date on t_zt_vip_plusinfo(start_date,end_date)
end
--PLUS会员流水表
if not exists(select 1 from sysobjects where name='t_zt_vip_plusflow' and type='U')
begin
	create table t_zt_vip_plusflow(
		flow_id numeric(16,0) identity,        --自增长列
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
		primary key(flow_id)
	)
	create index i_t_zt_vip_plusflow_vipno on t_zt_vip_plusflow(vip_no)
	create index i_t_zt_vip_plusflow_cardno on t_zt_vip_plusflow(card_no)
	create index i_t_zt_vip_plusflow_cardtype on t_zt_vip_plusflow(card_type)
	create index i_t_zt_vip_plusflow_plusno on t_zt_vip_plusflow(plus_no)
	create index i_t_zt_vip_plusflow_branch on t_zt_vip_plusflow(branch_no)
	create index i_t_zt_vip_plusflow_flowno on t_zt_vip_plusflow(flow_no)
	create index i_t_zt_vip_plusflow_sellway on t_zt_vip_plusflow(sell_way)
	create index i_t_zt_vip_plusflow_retflowno on t_zt_vip_plusflow(return_flowno)
	create index i_t_zt_vip_plusflow_date on t_zt_vip_plusflow(start_date,end_date)
end 
--PLUS会员消费汇总表
if not exists(select 1 from sysobjects where name='t_zt_vip_plusconsume' and type='U')
begin
	create table t_zt_vip_plusconsume(
		flow_id numeric(16,0) identity,        --自增长列
		vip_no varchar(20) not null,           --会员卡号
		oper_date varchar(20) not null,        --操作时间
		item_no varchar(20) null,              --商品编码
		sale_qty numeric(16,4) default(0),     --销售数量
		sale_amt numeric(16,4) default(0),     --销售金额
		memo varchar(200) null,                --备注信息
		primary key(flow_id)
	)
	create index i_t_zt_vip_plusconsume_vipno on t_zt_vip_plusconsume(vip_no)
	create index i_t_zt_vip_plusconsume_cardno on t_zt_vip_plusconsume(oper_date)
	create index i_t_zt_vip_plusconsume_cardtype on t_zt_vip_plusconsume(item_no)
end 
";


        /// <summary>
        /// 中台会员数据库表补充字段
        /// </summary>
        public static string promAlterSql = @"
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_info') and name = 'send_flag')    
begin
    alter table t_zt_vip_info add send_flag char(1) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_acc_flow') and name = 'branchNo')    
begin
    alter table t_zt_vip_acc_flow add branchNo varchar(6) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_type') and name = 'update_acc')    
begin
    alter table t_zt_vip_type add update_acc numeric(16,4) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_type') and name = 'update_amt')    
begin
    alter table t_zt_vip_type add update_amt numeric(16,4) null
end
--210712-1127440 wudn 20210827 
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_type') and name = 'update_residualacc')    
begin
    alter table t_zt_vip_type add update_residualacc numeric(16,4) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_acc_flow') and name = 'sale_amt')    
begin
    alter table t_zt_vip_acc_flow add sale_amt numeric(16,4) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_acc_sum') and name = 'sale_sumamt')    
begin
    alter table t_zt_vip_acc_sum add sale_sumamt numeric(16,4) null
end

if exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_recharge_flow') and name = 'flow_no' and length = 20)    
begin
    alter table t_zt_vip_recharge_flow alter column flow_no varchar(50) null
end

if exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_acc_flow') and name = 'flow_no' and length = 20)    
begin
    alter table t_zt_vip_acc_flow alter column flow_no varchar(50) null
end

if exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_recharge_sum') and name = 'residual_amt' and length = 20)    
begin
    alter table t_zt_vip_recharge_sum alter column residual_amt varchar(200) null
end
--限定类型
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plain_detail') and name = 'limit_type')    
begin
    alter table t_zt_vip_plain_detail add limit_type char(1) null
end

--限定编码值
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plain_detail') and name = 'check_cls')    
begin
    alter table t_zt_vip_plain_detail add check_cls varchar(255) null
end

--专项支付比例
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plain_detail') and name = 'pay_rate')    
begin
    alter table t_zt_vip_plain_detail add pay_rate numeric(16,4) null
end

--赠送支付比例
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plain_detail') and name = 'giv_rate')    
begin
    alter table t_zt_vip_plain_detail add giv_rate numeric(16,4) null
end
--创建储值赠送流水表
if not exists(select 1 from sysobjects where name='t_zt_vip_savgiv_flow' and type='U')
begin
    create table t_zt_vip_savgiv_flow
    (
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
	    primary key(vip_no,branch_no,add_flowno,flow_id)
    )
    create index i_t_zt_vip_savgiv_flow_date on t_zt_vip_savgiv_flow(begin_date,end_date)
    create index i_t_zt_vip_savgiv_flow_flag on t_zt_vip_savgiv_flow(valid_flag)
end

if not exists (select 1 from sysindexes where id = OBJECT_ID('t_zt_vip_recharge_flow') and name = 'i_zt_vip_recharge_flow_flowno')
begin
	create index i_zt_vip_recharge_flow_flowno on t_zt_vip_recharge_flow(flow_no)
end

if exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_info') and name = 'vip_name' and length = 20)    
begin
    alter table t_zt_vip_info alter column vip_name varchar(50) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan_giftitem') and name = 'gift_name')    
begin
    alter table t_zt_vip_plusplan_giftitem add gift_name varchar(50) null
end

if exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'demo_falg')
begin
    alter table t_zt_vip_plusplan drop column demo_falg
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'demo_flag')    
begin
    alter table t_zt_vip_plusplan add demo_flag char(1) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'other1')    
begin
    alter table t_zt_vip_plusplan add other1 varchar(50) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'other2')    
begin
    alter table t_zt_vip_plusplan add other2 varchar(50) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'other3')    
begin
    alter table t_zt_vip_plusplan add other3 varchar(50) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plus_iteminfo') and name = 'branch_no')    
begin
    alter table t_zt_vip_plus_iteminfo add branch_no varchar(20) not null default('')
end

if not exists(select 1 from sysobjects where parent_obj = object_id('t_zt_vip_plus_iteminfo') and xtype = 'PK' and name = 'PX_zt_vip_plus_planiteminfo')
begin
	declare @index varchar(200),@value sysname
	select @value=convert(varchar(50),name) from sysobjects where parent_obj = object_id('t_zt_vip_plus_iteminfo') and xtype = 'PK'
	set @index = 'alter table t_zt_vip_plus_iteminfo drop constraint '+@value
	exec (@index)
	alter table t_zt_vip_plus_iteminfo add constraint PX_zt_vip_plus_planiteminfo primary key (sheet_no,item_no,branch_no)
end
--操作员和操作日期
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'oper_id')    
begin
    alter table t_zt_vip_plusplan add oper_id varchar(4) null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'oper_date')    
begin
    alter table t_zt_vip_plusplan add oper_date datetime null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan') and name = 'time_stamp')    
begin
    alter table t_zt_vip_plusplan add time_stamp timestamp not null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan_rebateitem') and name = 'time_stamp')    
begin
    alter table t_zt_vip_plusplan_rebateitem add time_stamp timestamp not null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusconsume') and name = 'time_stamp')    
begin
    alter table t_zt_vip_plusconsume add time_stamp timestamp not null
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusflow') and name = 'time_stamp')    
begin
    alter table t_zt_vip_plusflow add time_stamp timestamp not null
end

--创建菜单点击数表
if not exists(select 1 from sysobjects where name='t_zt_vip_hitcnt' and type='U')
begin
    create table t_zt_vip_hitcnt
    (
	    menu_id varchar(20) not null,      --菜单编码
        menu_name varchar(40) not null,    --菜单名称
	    hit_count int not null,            --点击数
	    memo varchar(255) null,           --备注
	    other1 varchar(50) null,
	    other2 varchar(50) null,
	    other3 varchar(50) null,
	    primary key(menu_id)
    )
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plusplan_giftitem') and name = 'gift_day') 
begin
	alter table t_zt_vip_plusplan_giftitem add gift_day int;
end

if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_info') and name = 'vip_mobile')    
begin
    alter table t_zt_vip_info add vip_mobile varchar(200) null
    
    create index i_t_zt_vip_info_vipmobile on t_zt_vip_info(vip_mobile)
end
--总积分密文
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_acc_sum') and name = 'acc_sum')    
begin
    alter table t_zt_vip_acc_sum add acc_sum varchar(200) null
end
--剩余积分密文
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_acc_sum') and name = 'surplus_num')    
begin
    alter table t_zt_vip_acc_sum add surplus_num varchar(200) null
end
--add by tangjw 20210611 增加比率类型 210610-144624
--比率类型 0 充值金额 1 消费金额
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plain_master') and name = 'rate_type')    
begin
    alter table t_zt_vip_plain_master add rate_type varchar(1) null
end
--消费金额满X元可用
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_plain_master') and name = 'buy_fullamt')    
begin
    alter table t_zt_vip_plain_master add buy_fullamt numeric(16,4) null
end

--t_zt_vip_info表增加ali_face_id 支付宝人脸识别码
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_info') and name = 'ali_face_id')    
begin
    alter table t_zt_vip_info add ali_face_id varchar(60) null
end

--t_zt_vip_info表增加ali_id
if not exists (select 1 from syscolumns where id = OBJECT_ID('t_zt_vip_info') and name = 'ali_id')
begin
  alter table t_zt_vip_info add ali_id varchar(60)
end
------add by tangjw 20210615 会员分销提成方案------- begin   ------------
--主表
IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE name='t_zt_vip_fx_master' )
BEGIN
	CREATE TABLE t_zt_vip_fx_master
	(
		plan_no			VARCHAR(20) NOT NULL,	--营销方案编号
		plan_name		VARCHAR(50) NOT NULL,	--营销方案名称
		plan_memo		VARCHAR(200) NULL,		--营销方案备注
		oper_date		DATETIME NOT NULL,		--操作日期
		oper_id			VARCHAR(6) NULL,		--操作人
		work_date		DATETIME NULL,			--审核日期
		confirm_man		VARCHAR(6) NULL,		--审核人
		approve_flag	VARCHAR(1) NOT NULL,	--审核状态
		vip_type		VARCHAR(10) NULL,		--会员类别/等级
		begin_date		DATETIME  NULL,			--方案开始日期
		end_date		DATETIME  NULL,			--方案结束日期
		deduct_rate1	NUMERIC(16,4) NULL,		--一级分销员占比
		deduct_rate2	NUMERIC(16,4) NULL,		--二级分销员占比
		share_flag		CHAR(1) NULL,			--微订单按推荐人提成(0不是 1是)
		trans_no		VARCHAR(2) NULL			--单据类型
		PRIMARY KEY(plan_no)
	)
	CREATE INDEX t_zt_vip_fx_master_planname ON t_zt_vip_fx_master(plan_name)
	CREATE INDEX t_zt_vip_fx_master_viptype ON t_zt_vip_fx_master(vip_type)
	CREATE INDEX t_zt_vip_fx_master_date ON t_zt_vip_fx_master(begin_date,end_date)
	CREATE INDEX t_zt_vip_fx_master_opdate ON t_zt_vip_fx_master(oper_date)
	CREATE INDEX t_zt_vip_fx_master_falg ON t_zt_vip_fx_master(approve_flag)
	CREATE INDEX t_zt_vip_fx_master_workdate ON t_zt_vip_fx_master(work_date)
END
--明细表
IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE name='t_zt_vip_fx_detail' )
BEGIN
	CREATE TABLE t_zt_vip_fx_detail
	(
		flow_id		NUMERIC(14, 0) IDENTITY(1,1) NOT NULL,
		plan_no		VARCHAR(20) NOT NULL,		--营销方案编号
		push_type	CHAR(1) NOT NULL,			--类型(B品牌、C类别、I单品)
		code_no		VARCHAR(20) NOT NULL,		--类别/品牌/商品
		push_way	CHAR(1) NOT NULL,			--提成方式(0按比例、1按金额)
		push_amt	NUMERIC(16, 4) NOT NULL		--提成比例/金额
		PRIMARY KEY(flow_id)
	)
	CREATE INDEX t_zt_vip_fx_detail_planno ON t_zt_vip_fx_detail(plan_no)
	 
END
--会员分销提成表:  日期、分店、会员ID、货号、销售数量、销售金额、提成金额
IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE name='t_zt_vip_fx_deduct_flow' )
BEGIN
	CREATE TABLE t_zt_vip_fx_deduct_flow
	(
		flow_id			NUMERIC(14,0) NOT NULL identity ,--
		father_card		VARCHAR(20) NOT NULL,	--推荐人ID
        card_id         VARCHAR(20) NULL, 
		deduct_no		VARCHAR(18) NULL,		--会员分销提成批号	
		flow_no			VARCHAR(18) NULL,
		branch_no		VARCHAR(6) NOT NULL,	--分店
		oper_date		DATETIME NOT NULL,		--日期	
		item_no			VARCHAR(20) NULL,		--货号
		sale_qty		NUMERIC(16,4) NULL,		--销售数量
		sale_amt		NUMERIC(16,4) NULL,		--销售金额
		deduct_rate1	NUMERIC(16,4) NULL,		--一级分销员提成比率/金额
		deduct_rate2	NUMERIC(16,4) NULL,		--二级分销员提成比率/金额
		deduct_amt		NUMERIC(16,4) NULL,		--提成金额
	    push_way		CHAR(1)	 NULL,			--提成方式，0：按比率，1：按金额
        plan_no         VARCHAR(20) NULL,		--提成方案单号
        deduct_type		CHAR(1)	 NULL,			--日结类型  B:品牌;  C:类别 ； I 单品
        fa_status       CHAR(1) NULL,			--状态 0 待结算 1 可提现 2失效
        fa_date         DATETIME NULL,			--提现结算日期
        fa_flow_no      VARCHAR(20) NULL,		--提现结算单号
        memo			VARCHAR(100)			--备注
		PRIMARY KEY (flow_id)
	    )
	    CREATE INDEX t_zt_vip_fx_deduct_flow_fathercard ON t_zt_vip_fx_deduct_flow(father_card)
	    CREATE INDEX t_zt_vip_fx_deduct_flow_oper ON t_zt_vip_fx_deduct_flow(branch_no,oper_date,item_no)
	    CREATE INDEX t_zt_vip_fx_deduct_flow_flowno ON t_zt_vip_fx_deduct_flow(flow_no)
	    CREATE INDEX t_zt_vip_fx_deduct_flow_planno ON t_zt_vip_fx_deduct_flow(plan_no)
END
------add by tangjw 20210615 会员分销提成方案------- end   ------------

IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE name='t_vip_card_autoupdate_log' )
BEGIN
	CREATE TABLE t_vip_card_autoupdate_log
	(
		[rowId] [int] IDENTITY(1,1) NOT NULL,
		[vip_no] [varchar](20) NOT NULL,
		[type_no_old] [varchar](10) NOT NULL,
		[type_no_new] [varchar](10) NOT NULL,
		[oper_id] [varchar](4) NULL,
		[oper_date] [datetime] NULL,
		[memo] [varchar](300) NULL,
		[opertype] [int] NOT NULL,
		[now_value] [decimal](16, 4) NOT NULL,
		[need_value] [decimal](16, 4) NOT NULL
		PRIMARY KEY(rowId)
	)
	CREATE INDEX ix_vipNo ON t_vip_card_autoupdate_log(vip_no)
	 CREATE INDEX ix_operdate ON t_vip_card_autoupdate_log(oper_date)
END
";
        /// <summary>
        /// 更新sql，只在不存在的时候更新  
        /// </summary>
        public static string promUpdateSql = @"
if not exists(select 1 from t_zt_vip_system where vip_typeno = 'VIPTYPE' and vip_sys_id = 'newicsystem') and
	exists(select 1 from t_sys_system where sys_var_id = 'newicsystem')
begin
    declare @value varchar(50)
    select @value = sys_var_value from t_sys_system where sys_var_id = 'newicsystem'
	insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_name,vip_sys_value,vip_is_changed,vip_sys_verflag)
	values('VIPTYPE','newicsystem','',@value,'是','1')
end
	--face_id wx脸部识别码索引
	if not exists (select 1 from sysindexes where id = OBJECT_ID('t_zt_vip_info') and name = 'i_t_zt_vip_info_faceid')
	begin
		create index i_t_zt_vip_info_faceid on t_zt_vip_info(face_id)
	end
	--ali_face_id 阿里脸部识别码索引
	if not exists (select 1 from sysindexes where id = OBJECT_ID('t_zt_vip_info') and name = 'i_t_zt_vip_info_alifaceid')
	begin
			create index i_t_zt_vip_info_alifaceid on t_zt_vip_info(ali_face_id)
	end
";
        /// <summary>
        /// 中台VIP存储过程创建
        /// </summary>

        public static Dictionary<String, String> PromProcSql
        {
            // Every read of PromProcSql runs this getter again, so each call builds and fills a
            // new dictionary rather than returning a shared one.
            get
            {
                // Keys are the names of the SQL objects and values are their full create
                // statements. Dictionary.Add throws ArgumentException on a repeated key, so each
                // trigger, procedure or view name added below must appear only once.
                Dictionary<String, String> procCln = new Dictionary<string, string>();

                // One variable is reused for every statement. Each Add stores the string the
                // variable holds at that moment, so assigning the next statement afterwards leaves
                // earlier entries unchanged. The empty start value is never stored, because the
                // first assignment replaces it before any Add.
                string procSql = string.Empty;

                // The trigger is declared for insert, update and delete, but it acts only when the
                // inserted table is empty and the deleted table is not, which is true only for a
                // delete. An update fills both tables and an insert leaves deleted empty, so both
                // return at once. Each deleted member row adds one t_zt_vipdel row with type 'I',
                // the card number, and that row's own oper_id and oper_date. A delete that matches
                // no rows leaves deleted empty and logs nothing.
                procSql = @"create trigger tr_zt_vipinfo_del on t_zt_vip_info
                            with encryption
                            for INSERT, UPDATE, DELETE
                            as
                            begin
	                            --zhaomk 20201218  中台会员
	                            IF NOT EXISTS (SELECT 1 FROM inserted ) AND EXISTS ( SELECT 1 FROM deleted )
	                            begin
		                            insert into t_zt_vipdel(vipdel_no,vipdel_type,oper_id,oper_date,memo)
		                            select vip_no,'I',oper_id,oper_date,'删除会员信息' from deleted
	                            end
	                            ELSE 
		                            return
                            end";
                // The key equals the trigger name in the statement, as with every entry below, so
                // a name found in sysobjects matches a dictionary key directly.
                procCln.Add("tr_zt_vipinfo_del", procSql);

                // Same delete-only test as tr_zt_vipinfo_del, logging type 'S' for removed points
                // rules. t_zt_vip_jfset has no oper_id or oper_date columns, so fixed operator and
                // date literals fill those fields instead. vipdel_no takes vip_typeno, which is
                // only part of the table key, so deleting three rules of one member type writes
                // three identical log rows; t_zt_vipdel has no primary key and accepts them.
                procSql = @"create trigger tr_zt_vipset_del on t_zt_vip_jfset
                            with encryption
                            for INSERT, UPDATE, DELETE
                            as
                            begin
	                            --zhaomk 20201218  中台会员
	                            IF NOT EXISTS (SELECT 1 FROM inserted ) AND EXISTS ( SELECT 1 FROM deleted )
	                            begin
		                            insert into t_zt_vipdel(vipdel_no,vipdel_type,oper_id,oper_date,memo)
		                            select vip_typeno,'S','1001','1900-01-01','删除会员积分规则信息' from deleted
	                            end
	                            ELSE 
		                            return
                            end";
                procCln.Add("tr_zt_vipset_del", procSql);

                // Delete-only logging for member types, with type 'T' and the type_no of each
                // deleted row. Unlike the rules trigger, it copies oper_id and oper_date from the
                // deleted rows, which t_zt_vip_type does carry. Updating a type, even renaming
                // type_no, writes nothing to t_zt_vipdel.
                procSql = @"create trigger tr_zt_viptype_del on t_zt_vip_type
                            with encryption
                            for INSERT, UPDATE, DELETE
                            as
                            begin
	                            --zhaomk 20201218  中台会员
	                            IF NOT EXISTS (SELECT 1 FROM inserted ) AND EXISTS ( SELECT 1 FROM deleted )
	                            begin
		                            insert into t_zt_vipdel(vipdel_no,vipdel_type,oper_id,oper_date,memo)
		                            select type_no,'T',oper_id,oper_date,'删除会员类别信息' from deleted
	                            end
	                            ELSE 
		                            return
                            end";
                procCln.Add("tr_zt_viptype_del", procSql);

                // Copies every row of t_rm_vip_type into t_zt_vip_type in one insert, with no
                // existence check. Because type_no is the primary key, running it when any copied
                // type_no already exists fails the whole statement. acc_flag is inverted: '0'
                // becomes '1', and any other value, null included, becomes '0'. limit_qty comes
                // from other1 converted to int, so null becomes 999999 and a non-numeric other1
                // stops the insert with a conversion error. The four payment-limit columns are set
                // to zero.
                procSql = @"create procedure pr_pub_zt_importviptype
                            WITH ENCRYPTION
                            as
                            begin
	                            --导入会员类别使用
	                            insert into t_zt_vip_type(type_no,type_name,sell_way,discount,vipdate_discount,
			                            acc_flag,saving_flag,acc_rate,
			                            acc_pay,acc_pay_amt,acc_pay_dec,limit_qty,jf_pay_limit,min_jf_amt,max_jf_amt,daymax_jf_amt,
                                        oper_id,oper_date,memo)
	                            select type_id as type_no,type_name,sale_way,discount,discount2 as vipdate_discount,
		                            (case when acc_flag='0'then '1' else '0' end) acc_flag,saving_flag,acc_rate,
		                            acc_pay,acc_pay_amt,acc_pay_dec,convert(int,isnull(other1,'999999')) as limit_qty,0.00,0.00,0.00,0.00,
		                            oper_id,oper_date,memo
	                            from t_rm_vip_type
                            end";
                // Registered under the procedure's own name; pr_pub_getsource_viptypeimport below
                // selects the same projection without inserting.
                procCln.Add("pr_pub_zt_importviptype", procSql);

                // Copies members whose card_status is '0' from t_rm_vip_info into t_zt_vip_info in
                // a single insert keyed by vip_no, so one existing card number fails the whole
                // copy. Renames are mapped: card_id to vip_no, card_type to type_no, openid to
                // wx_id, use_num to limit_qty, and the source oper_date fills both member_date and
                // oper_date. A null branch becomes '0000'. marriage '已婚' becomes '1' and anything
                // else '0'; bth_flag '公历' becomes '0' and anything else, including null, '1'.
                // vip_pwd is left null, and no balance or points are carried over.
                procSql = @"create procedure pr_pub_zt_importvipinfo
                            WITH ENCRYPTION
                            as
                            begin
	                            --导入会员档案信息使用
	                            insert into t_zt_vip_info(vip_no,card_flowno,type_no,vip_name,
				                            status,start_date,end_date,branch_no,
                                            father_card,limit_qty,vip_tax,member_date,face_id,wx_id,oper_id,oper_date,
                                            social_id,vip_sex,marriage,birthday,
                                            bth_flag,nation,vip_tel,mobile,
                                            vip_email,vip_zip,vip_add,blood_type,company,homeplace,reg_place,live_place,
                                            salary_level,duty,height,weight,degree,favor,memo,vip_pwd)
	                            select card_id as vip_no,card_flowno,card_type as type_no,vip_name,card_status as status,
		                            vip_start_date as start_date,vip_end_date as end_date,isnull(branch_no,'0000') as branch_no,
		                            father_card,use_num as limit_qty,vip_tax,oper_date as member_date,face_id,openid as wx_id,oper_id,oper_date,
		                            social_id,vip_sex,(case when marriage = '已婚' then '1' else '0' end) marriage,birthday,
		                            (case when bth_flag = '公历' then '0' else '1' end )bth_flag,nation,vip_tel,mobile,
		                            vip_email,vip_zip,vip_add,blood_type,company,homeplace,reg_place,live_place,
		                            salary_level,duty,height,weight,degree,favor,memo,null
		                            --dbo.f_get_descry(residual_amt) as residual_amt,(isnull(b.acc_num, 0) - isnull(b.dec_num, 0)) as acc_integral
	                            from t_rm_vip_info --a left join t_rm_vip_points b on a.card_id = b.card_id
	                            where card_status = '0'
                            end";
                // Entry for the member-profile import; its balance and points counterpart is the
                // read-only pr_pub_getsource_vipaccOrAmtimport.
                procCln.Add("pr_pub_zt_importvipinfo", procSql);

                // Returns, without writing anything, the same member-type rows
                // pr_pub_zt_importviptype inserts, with the same acc_flag inversion and the same
                // 999999 default for a null other1. The four zeroed payment-limit columns are not
                // in this result, and the discount column keeps its source name sale_way instead
                // of sell_way.
                procSql = @"create procedure pr_pub_getsource_viptypeimport
                            WITH ENCRYPTION
                            as
                            begin
	                            --导入会员类别使用
	                            select type_id as type_no,type_name,sale_way,discount,discount2 as vipdate_discount,
		                            (case when acc_flag='0'then '1' else '0' end) acc_flag,saving_flag,acc_rate,
		                            acc_pay,acc_pay_amt,acc_pay_dec,convert(int,isnull(other1,'999999')) as limit_qty,
		                            oper_id,oper_date,memo
	                            from t_rm_vip_type
                            end";
                // Entry for the read-only member-type projection.
                procCln.Add("pr_pub_getsource_viptypeimport", procSql);

                // Returns active source members (card_status '0') with the same column renames as
                // pr_pub_zt_importvipinfo, plus a balance and a points figure. residual_amt is
                // passed through dbo.f_get_descry, and acc_integral is acc_num minus dec_num with
                // each null read as 0; for example 500 earned and 120 used gives 380. The left
                // join keeps members with no points row, who get 0. A card with several
                // t_rm_vip_points rows appears once per row. Unlike the insert procedure, marriage
                // is returned unmapped.
                procSql = @"create procedure pr_pub_getsource_vipaccOrAmtimport
                            WITH ENCRYPTION
                            as
                            begin
	                            --导入会员积分余额使用
	                            select a.card_id as vip_no,card_flowno,card_type as type_no,vip_name,card_status as status,
		                            vip_start_date as start_date,vip_end_date as end_date,isnull(branch_no,'0000') as branch_no,
		                            father_card,use_num as limit_qty,vip_tax,a.oper_date as member_date,face_id,openid as wx_id,oper_id,a.oper_date,
		                            social_id,vip_sex,marriage,birthday,
		                            (case when bth_flag = '公历' then '0' else '1' end )bth_flag,nation,vip_tel,mobile,
		                            vip_email,vip_zip,vip_add,blood_type,company,homeplace,reg_place,live_place,
		                            salary_level,duty,height,weight,degree,favor,memo,
		                            dbo.f_get_descry(residual_amt) as residual_amt,(isnull(b.acc_num, 0) - isnull(b.dec_num, 0)) as acc_integral
	                            from t_rm_vip_info a left join t_rm_vip_points b on a.card_id = b.card_id
	                            where card_status = '0'
                            end";
                // Entry for the balance and points source query.
                procCln.Add("pr_pub_getsource_vipaccOrAmtimport", procSql);

                // One lookup over several code lists, each tagged in type_data. @type_data picks a
                // list ('itemcls', 'itembrand', 'iteminfo', 'supcust', 'saleman', 'payment',
                // 'branch', 'stock', 'branchall') or '%' for all, and @type_no is a LIKE pattern
                // matched against code or name, so callers supply their own wildcards. Brands come
                // from t_bd_base_code rows of type 'PP'; items need a numeric status of 3 or
                // below. Branches with property 0 or 1 are 'branch', 3 is 'stock', others get null
                // and drop out of the LIKE filter. For example, 'branch' with '%01%' returns
                // matching branches plus the 'ALL' row, which ignores @type_no.
                procSql = @"create procedure pr_pub_zt_itemclsOrbrand
                            (
	                            @type_no varchar(20), 
	                            @type_data varchar(20)
                            )
                            WITH ENCRYPTION
                            as
                            begin
	                            --zhaomk 20201218  中台会员
	                            select item_clsno as type_no,item_clsname as type_name,'itemcls' as type_data
	                            from t_bd_item_cls 
	                            where ('itemcls' = @type_data or '%' = @type_data)
		                            and (item_clsno like @type_no or item_clsname like @type_no)
	                            union
	                            SELECT code_id as type_no,   
		                            code_name  as type_name,
		                            'itembrand' as type_data
	                            FROM t_bd_base_code  
	                            WHERE type_no = 'PP' and ('itembrand' = @type_data or '%' = @type_data)
		                            and (code_id like @type_no or code_name like @type_no)
	                            union
	                            select type_no,TYPE_NAME,type_data from (
	                            select branch_no as type_no ,branch_name as type_name,
	                            (case when @type_data = 'branchall' then 'branchall' else 
		                            (case when property ='1' or property='0' then 'branch' when property = '3' then 'stock' end)
	                            end) as type_data
	                            from t_bd_branch_info
	                            where (branch_no like @type_no or branch_name like @type_no)
	                            union
	                            select 'ALL' as type_no,'所有机构' as type_name,'branch' as type_data) a
	                            where type_data like @type_data
	                            union
	                            select item_no as type_no,item_name as type_name,'iteminfo' as type_data
	                            from t_bd_item_info
	                            where convert(int,status) <= 3
		                            and ('iteminfo' = @type_data or '%' = @type_data)
		                            and (item_no like @type_no or item_name like @type_no)
	                            union
	                            select supcust_no as type_no,sup_name as type_name,'supcust' as type_data
	                            from t_bd_supcust_info
	                            where display_flag = '1' and ('supcust' = @type_data or '%' = @type_data)
		                            and (supcust_no like @type_no or sup_name like @type_no)
	                            union
	                            select sale_id as type_no,sale_name as type_name,'saleman' as type_data
	                            from t_rm_saleman
	                            where ('saleman' = @type_data or '%' = @type_data)
		                            and (sale_id like @type_no or sale_name like @type_no)
								UNION ALL
								SELECT pay_way as type_no,pay_name as type_name,'payment' as type_data FROM t_bd_payment_info where pay_flag='0' and ('payment' = @type_data or '%' = @type_data) and (pay_way like @type_no or pay_name like @type_no)
                            end";
                // UNION removes duplicate rows across the first six lists; the payment list joins
                // with UNION ALL, so its rows are appended without that de-duplication.
                procCln.Add("pr_pub_zt_itemclsOrbrand", procSql);

                // Processes each inserted points-flow row through a cursor. @oper_date is set to
                // GETDATE() through a select from t_zt_vip_type, so it is assigned only when that
                // table has a row. The branch is cut to dbo.fn_gethqlen() characters. When
                // after_num is above zero and oper_type is not '6', it writes a recharge-flow row
                // of type '5', 'RMB', rate 1, add_amt equal to after_num and pay_amt 0; that
                // insert fires tr_rm_vipsavflow_insert when nested triggers are enabled. The
                // existence test uses vip_no alone, so an update touches every branch row of that
                // member.
                procSql = @"create trigger tr_rm_vipaccflow_insert on t_zt_vip_acc_flow
                            with encryption
                            for insert
                            as
                            begin
	                            --zhaomk 20201218  中台会员
	                            declare @vip_no varchar(20),
		                            @branch_no varchar(6),
		                            @oper_type char(1),
		                            @acc_num numeric(16,4),
		                            @sum_amt numeric(16,4),
		                            @after_num numeric(16,4),
		                            @oper_id varchar(4),
		                            @oper_date datetime,
		                            @memo varchar(100),
		                            @residual_amt varchar(20),
		                            @old_accnum numeric(16,4),
		                            @branchNo varchar(6),
		                            @sale_amt numeric(16,4)
		
	                            declare vipaccflow_cur cursor for
		                            select vip_no,branch_no,oper_type,acc_num,after_num,oper_id,branchNo,sale_amt
		                            from inserted
	                            open  vipaccflow_cur
	                            fetch vipaccflow_cur into @vip_no,@branch_no,@oper_type,@acc_num,@after_num,@oper_id,@branchNo,@sale_amt
	                            while @@fetch_status=0
	                            begin
		                            select top 1 @oper_date = GETDATE() from t_zt_vip_type
		                            set @branch_no = left(@branch_no,dbo.fn_gethqlen())
		                            --写积分转储值金额，写充值
		                            if @after_num > 0 and @oper_type <> '6'
		                            begin
			                            insert into t_zt_vip_recharge_flow(vip_no,branch_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,oper_id,oper_date,memo)
			                            values(@vip_no,@branch_no,'5','RMB',1.00,@after_num,0,@oper_id,@oper_date,'积分转储值')
		                            end
		                            --写充值金额到汇总表
		                            if not exists(select 1 from t_zt_vip_acc_sum where vip_no = @vip_no)
		                            begin
			                            set @acc_num = 0
			                            if @oper_type = '0' or @oper_type = '1' or @oper_type = '5'   --批量生成卡号初始值或者是充值赠送积分   积分奖励
			                            begin
				                            insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_salenum,sum_deductionnum,
					                            sum_surplusnum,sale_qty,oper_id,oper_date)
				                            values(@vip_no,'0000',@acc_num,0,@acc_num,0,@oper_id,@oper_date)
			                            end
			                            else if @oper_type = '2'  --消费积分
			                            begin
				                            insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_salenum,sum_deductionnum,
					                            sum_surplusnum,sale_qty,oper_id,oper_date,sale_sumamt)
				                            values(@vip_no,'0000',@acc_num,0,@acc_num,1,@oper_id,@oper_date,@sale_amt)
			                            end
		                            end
		                            else
		                            begin
			                            if @oper_type = '0' or @oper_type = '1' or @oper_type = '5'    --批量生成卡号初始值或者是充值赠送积分   积分奖励
			                            begin
				                            update t_zt_vip_acc_sum 
				                            set --sum_salenum = sum_salenum + @acc_num,
					                            --sum_surplusnum = isnull(sum_surplusnum,0) + @acc_num,
					                            oper_date = @oper_date
				                            where vip_no = @vip_no
			                            end
			                            else if @oper_type = '2'    --消费积分
			                            begin
				                            update t_zt_vip_acc_sum 
				                            set --sum_salenum = sum_salenum + @acc_num,
					                            --sum_surplusnum = isnull(sum_surplusnum,0) + @acc_num,
					                            sale_qty = sale_qty + 1,
					                            sale_sumamt = ISNULL(sale_sumamt,0) + @sale_amt,
					                            oper_date = @oper_date
				                            where vip_no = @vip_no
			                            end
			                            else if @oper_type = '3' or @oper_type = '4' or @oper_type = '6' or @oper_type = '7'  --积分转储值   积分兑换   积分支付   积分扣减
			                            begin
				                            set @acc_num = ABS(@acc_num)
				                            update t_zt_vip_acc_sum 
				                            set --sum_surplusnum = isnull(sum_surplusnum,0) - @acc_num,
					                            sum_deductionnum = isnull(sum_deductionnum,0) + @acc_num,
					                            oper_date = @oper_date
				                            where vip_no = @vip_no
			                            end
			                            else if @oper_type = '8'    --    积分支付取消
			                            begin
				                            set @acc_num = ABS(@acc_num)
				                            update t_zt_vip_acc_sum 
				                            set --sum_surplusnum = isnull(sum_surplusnum,0) + @acc_num,
					                            sum_deductionnum = isnull(sum_deductionnum,0) - @acc_num,
					                            oper_date = @oper_date
				                            where vip_no = @vip_no
			                            end
		                            end
		
		                            fetch vipaccflow_cur into @vip_no,@branch_no,@oper_type,@acc_num,@after_num,@oper_id,@branchNo,@sale_amt
	                            end
	                            close vipaccflow_cur
	                            deallocate vipaccflow_cur
                            end";
                // Summary rules of the trigger above. With no summary row, @acc_num is forced to
                // 0: types '0', '1' and '5' insert a '0000' row with all counts zero, type '2'
                // inserts one with sale_qty 1 and sale_sumamt equal to the sale amount, and other
                // types insert nothing. With a row, types '0', '1' and '5' only refresh oper_date;
                // '2' adds one sale and the amount; '3', '4', '6' and '7' add the absolute points
                // to sum_deductionnum; '8' subtracts them. For example, deductions of 200, then
                // type '6' with -50, give 250; a later type '8' with 50 returns 200.
                procCln.Add("tr_rm_vipaccflow_insert", procSql);

                // Walks each inserted recharge-flow row with a cursor, reading null giv_amt and
                // giv_acc as 0. When giv_acc is above zero it sums sum_surplusnum over all the
                // member's summary rows and writes a points-flow row of type '1' whose new_accnum
                // is that sum plus the gift; with no summary rows the sum is null, so new_accnum
                // is null too. That insert fires tr_rm_vipaccflow_insert when nested triggers are
                // enabled. With no recharge summary yet, an oper_type outside '0' to '5' closes
                // the cursor and leaves the trigger, so later rows of the same insert are not
                // processed.
                procSql = @"create trigger tr_rm_vipsavflow_insert on t_zt_vip_recharge_flow
                            with encryption
                            for insert
                            as
                            begin
	                            --zhaomk 20201218  中台会员
	                            declare @vip_no varchar(20),
		                            @branch_no varchar(6),
		                            @oper_type char(1),
		                            @coin_rate numeric(16,4),
		                            @add_amt numeric(16,4),
		                            @sum_amt numeric(16,4),
		                            @giv_amt numeric(16,4),
		                            @giv_acc numeric(16,4),
		                            @oper_id varchar(4),
		                            @oper_date datetime,
		                            @memo varchar(100),
		                            @residual_amt varchar(20),
		                            @old_accnum numeric(16,4),
		                            @flow_no varchar(20),
		                            @pay_way varchar(10)
		
	                            declare vipsavflow_cur cursor for
		                            select vip_no,branch_no,oper_type,coin_rate,add_amt,isnull(giv_amt,0),isnull(giv_acc,0),oper_id,
			                            flow_no,pay_way
		                            from inserted
	                            open  vipsavflow_cur
	                            fetch vipsavflow_cur into @vip_no,@branch_no,@oper_type,@coin_rate,@add_amt,@giv_amt,@giv_acc,@oper_id,@flow_no,@pay_way
	                            while @@fetch_status=0
	                            begin
		                            select top 1 @oper_date = GETDATE() from t_zt_vip_type
		                            --写赠送积分
		                            if @giv_acc > 0
		                            begin
			                            select @old_accnum = sum(isnull(sum_surplusnum,0)) from t_zt_vip_acc_sum where vip_no = @vip_no
			                            insert into t_zt_vip_acc_flow(vip_no,branch_no,oper_type,acc_num,old_accnum,new_accnum,oper_id,oper_date,memo)
			                            values(@vip_no,@branch_no,'1',@giv_acc,@old_accnum,@giv_acc+@old_accnum,@oper_id,@oper_date,'充值赠送积分')
		                            end
		                            --写充值金额到汇总表
		                            if not exists(select 1 from t_zt_vip_recharge_sum where vip_no = @vip_no)
		                            begin
			                            --set @residual_amt = dbo.f_set_descry(@add_amt+@giv_amt)
			                            if @oper_type not in('0','1','2','3','4','5')
                                        begin
				                            close vipsavflow_cur
				                            deallocate vipsavflow_cur
				                            return
			                            end
			                            if @oper_type = '4' and exists(select 1 from t_zt_vip_recharge_sum where vip_no = '*'+@vip_no)
			                            begin
				                            update t_zt_vip_recharge_sum 
				                            set memo = @memo+'['+@oper_id+']['+CONVERT(varchar(20),@oper_date,120)+']'
				                            where vip_no = '*'+@vip_no
			                            end
			                            else
			                            begin
				                            insert into t_zt_vip_recharge_sum(vip_no,branch_no,add_sumamt,residual_amt,
					                            add_qty,oper_id,oper_date)
				                            values(@vip_no,'0000',@add_amt+@giv_amt,'',1,@oper_id,@oper_date)
			                            end
		                            end
		                            else
		                            begin
			                            select @sum_amt = dbo.f_get_descry(residual_amt) from t_zt_vip_recharge_sum 
			                            where vip_no = @vip_no
			
			                            if rtrim(@oper_type) = '1' or rtrim(@oper_type) = '3' or RTRIM(@oper_type)='5'   --充值    退货或取消支付    积分转储值
				                            set @sum_amt = @sum_amt + @add_amt+@giv_amt
			                            else if rtrim(@oper_type) = '2'  --消费扣款
				                            set @sum_amt = @sum_amt - @add_amt
			                            else if rtrim(@oper_type) = '4'
				                            set @sum_amt = 0.00
				
			                            set @residual_amt = dbo.f_set_descry(@sum_amt)
			
			                            if rtrim(@oper_type) = '1' or rtrim(@oper_type) = '3' or RTRIM(@oper_type)='5'   --充值    退货或取消支付
			                            begin
				                            update t_zt_vip_recharge_sum 
				                            set add_sumamt = (case when rtrim(@oper_type) = '3' then isnull(add_sumamt,0) else isnull(add_sumamt,0) + @add_amt+@giv_amt end),
					                            --residual_amt = @residual_amt,
					                            add_qty = (case when rtrim(@oper_type) = '3' then isnull(add_qty,0) else isnull(add_qty,0) + 1 end),
					                            pay_sumamt = isnull(pay_sumamt,0) - (case when rtrim(@oper_type) = '3' then @add_amt else 0 end),
					                            pay_qty = isnull(pay_qty,0) + (case when rtrim(@oper_type) = '3' then -1 else 0 end),
					                            oper_date = @oper_date
				                            where vip_no = @vip_no
			                            end
			                            else if rtrim(@oper_type) = '2'  --消费扣款
			                            begin
				                            update t_zt_vip_recharge_sum 
				                            set pay_sumamt = isnull(pay_sumamt,0) + @add_amt,
					                            --residual_amt = @residual_amt,
					                            pay_qty = isnull(pay_qty,0) + 1,
					                            oper_date = @oper_date
				                            where vip_no = @vip_no
			                            end
			                            else if rtrim(@oper_type) = '4'
			                            begin
				                            update t_zt_vip_recharge_sum 
				                            set vip_no = '*'+LTRIM(vip_no),
					                            memo = @memo+'['+@oper_id+']['+CONVERT(varchar(20),@oper_date,120)+']'
				                            where vip_no = @vip_no
			                            end
		                            end
		
		                            fetch vipsavflow_cur into @vip_no,@branch_no,@oper_type,@coin_rate,@add_amt,@giv_amt,@giv_acc,@oper_id,@flow_no,@pay_way
	                            end
	                            close vipsavflow_cur
	                            deallocate vipsavflow_cur
                            end";
                // With no summary row, type '4' updates the memo of an existing '*'-prefixed row
                // if there is one; otherwise a '0000' row is inserted with add_sumamt = add_amt +
                // giv_amt, empty residual_amt and add_qty 1, whatever the type. With a row: '1'
                // and '5' add add_amt + giv_amt and one count; '3' leaves additions alone and
                // takes add_amt and one count off the payment totals; '2' adds add_amt and one
                // count to payments; '4' renames vip_no to '*' plus the old number. For example, a
                // '1' of 100 with 10 gift adds 110; a '3' of 20 lowers pay_sumamt by 20 and
                // pay_qty by 1.
                procCln.Add("tr_rm_vipsavflow_insert", procSql);

                // Returns one row holding the right-trimmed sys_var_value for the id in @sys_data,
                // with null shown as an empty string. An id with no row in t_sys_system returns an
                // empty result set rather than a row.
                procSql = @"create procedure pr_pub_zt_getsystem
                            (
	                            @branch_no varchar(20), 
	                            @sys_data varchar(20)
                            )
                            WITH ENCRYPTION
                            as
                            begin
	                            select rtrim(ISNULL(sys_var_value,'')) from t_sys_system where sys_var_id = @sys_data;
                            end";
                // Entry for the system-value reader.
                procCln.Add("pr_pub_zt_getsystem", procSql);

                // Handles a staged row in wxsf_vip_info. For registration ('1') the card is used
                // as given; otherwise it is matched on vip_no, then on card_flowno, then used as
                // given. A staged end date earlier than now becomes ten years from now. The type
                // is 'wx' when it exists, else the first row TOP 1 returns. Bind ('0') copies
                // unprocessed rows to t_wx_vip_bindflow and stores the open ID in ali_id when it
                // starts with '2088', else in wx_id. Register inserts the member with limit_qty
                // 9999999, status '0', operator '1001', and today for a blank birthday, then
                // writes the bind row. Both mark the staged rows processed.
                procSql = @"create proc pr_wxzt_member_bind_proc_mid
						 (	 
							@flow_no nvarchar(100),
							@card_id nvarchar(100), 
							@oper_type nvarchar(100) 
						 )
						  WITH ENCRYPTION
						 as
						 begin
							--20201218 zhaomk   中台会员
								declare @card_type char(20)
								declare @vipEndDate datetime
								declare @r_card_id varchar(30), 
										@vip_name varchar(100),
										@vip_sex varchar(100),
										@birthday varchar(100),
										@social_id varchar(30),
										@sql	   nvarchar(1000),
										@sql2	   nvarchar(1000)
								declare @open_id varchar(60)
		
								if @oper_type='1'	--注册
									select  @r_card_id  = @card_id 	
								 else
								 begin
									 select @r_card_id = ''
									 if exists(select 1 from t_zt_vip_info where vip_no=@card_id)
									 begin
										set @r_card_id = @card_id
									 end
									 else
									 begin
        								select top 1 @r_card_id  = vip_no from t_zt_vip_info where  card_flowno = @card_id
										if @r_card_id is null or ltrim(rtrim(@r_card_id)) =''
											select @r_card_id = @card_id
									 end
								 end
		
								select @vipEndDate=vip_end_date  from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type 
								if @vipEndDate<GETDATE()
									select @vipEndDate=DATEADD(YEAR,10,GETDATE())
			
			
								select @card_type='wx'
								if not exists (select 1 from t_zt_vip_type where type_no='wx')
									select top 1 @card_type=type_no from t_zt_vip_type
		
							  select top 1 @open_id=isnull(openid,'') from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no
							 --@oper_type 0 处理绑定，1 处理注册。
							 --预留处理会员绑定/注册
							  if @oper_type='0'
							  begin
							  --处理会员绑定
								--写绑定表
								insert into t_wx_vip_bindflow (card_id,openid,shopid,oper_date)
									select card_id,openid,shopid,oper_date from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0' 
								--更新VIP INFO 的OPENID
		
								if LEFT(@open_id,4)='2088'
									update t_zt_vip_info set ali_id=@open_id	where vip_no=@r_card_id 
								else
									update t_zt_vip_info set wx_id=@open_id	where vip_no=@r_card_id 
			
								--更新为已处理
								update wxsf_vip_info set is_proc='1' where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0'
							  end
	  
							  if @oper_type='1'
							  begin
								if LEFT(@open_id,4)='2088'
								insert into t_zt_vip_info (vip_no,card_flowno,type_no,vip_name,oper_id,oper_date,ali_id,start_date,end_date,limit_qty,status,vip_mobile,vip_sex,birthday,father_card,social_id,branch_no) 
									select card_id,card_id,@card_type,vip_name,'1001',oper_date,openid,vip_start_date,@vipEndDate,9999999,'0',mobile,vip_sex,(case when birthday is null or ltrim(birthday) = '' then GETDATE() else birthday end),father_card,social_id,branch_no from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0'
								else
									insert into t_zt_vip_info (vip_no,card_flowno,type_no,vip_name,oper_id,oper_date,wx_id,start_date,end_date,limit_qty,status,vip_mobile,vip_sex,birthday,father_card,social_id,branch_no) 
									select card_id,card_id,@card_type,vip_name,'1001',oper_date,openid,vip_start_date,@vipEndDate,9999999,'0',mobile,vip_sex,(case when birthday is null or ltrim(birthday) = '' then GETDATE() else birthday end),father_card,social_id,branch_no from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0'
								--写绑定表
								insert into t_wx_vip_bindflow (card_id,openid,shopid,oper_date)
									select card_id,openid,shopid,oper_date from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0' 
								--更新为已处理
								update wxsf_vip_info set is_proc='1' where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0'
							  end
	  
							  --180307-123994 线上修改会员信息同步到线下(姓名/性别/生日) qianrs
							  --190721-839984 身份证信息同步到线下,并改用拼接语句方式更新 sunbt 2019-07-25
							  if @oper_type='2'
							  begin
								--线上是一个一个更新，其他两个会传NULL
	  							select top 1 @vip_name =vip_name,@vip_sex = vip_sex,@birthday = birthday,@social_id = social_id
								from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0'
								set @sql2 = ''
								if ISNULL(@vip_name,'') <> ''
									set @sql2 = ' vip_name = @p_vip_name, '
								if ISNULL(@vip_sex,'') <> ''
									set @sql2 += ' vip_sex = @p_vip_sex, '
								if ISNULL(@birthday,'') <> ''
									set @sql2 += ' birthday = @p_birthday, '
								if ISNULL(@social_id,'') <> ''
									set @sql2 += ' social_id = @p_social_id, '
		
								if len(@sql2) > 0 
								begin
									set @sql2 = substring(@sql2,1,len(@sql2)-1)	 
									set @sql = 'update t_zt_vip_info set ' + @sql2 + ' where vip_no = @p_card_id'
		
									exec sp_executesql @sql, N'@p_vip_name varchar(100),@p_vip_sex varchar(100),@p_birthday varchar(100),@p_social_id varchar(30),@p_card_id nvarchar(100)', @vip_name, @vip_sex, @birthday, @social_id, @r_card_id
								end
								--更新为已处理
								update wxsf_vip_info set is_proc='1' where card_id=@r_card_id and flow_no=@flow_no and oper_type=@oper_type and is_proc='0'
							  end
	  
							  --返回绑定/注册后的会员信息
							 select 
								'' as   shopid,
								(case when LEFT(@open_id,4)='2088' then ali_id else wx_id end) as openid,
								branch_no,
								vip_no as card_id,
								vip_name,
								birthday,
								vip_sex,
								type_no as card_type,
								'' as type_no,
								oper_date,
								status as card_status,
								(select SUM(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no) as Acc_num,
								(select SUM(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no) as Dec_num,
								'' as now_acc_num,
								'' as vip_pass,
								start_date,
								end_date,
								vip_mobile as mobile,
								father_card,
								social_id,
								'' as email,
								'' as favourableinfo,
								'' as vippic,
								'' as subscribe,
								'' as oper_type,
								'' as is_proc
							from t_zt_vip_info where vip_no=@r_card_id  
						 end";
                // Update ('2') builds a SET list from only the non-empty name, sex, birthday and
                // ID values and runs it through sp_executesql with parameters. LEN ignores
                // trailing spaces, so cutting one character removes the final comma: a name alone
                // gives ' vip_name = @p_vip_name, ', which becomes ' vip_name = @p_vip_name'. With
                // all four empty, no update runs but the staged row is still marked processed.
                // Every type ends by returning the member row with openid taken from ali_id or
                // wx_id by the same prefix test, and the member's point totals summed over all
                // summary rows.
                procCln.Add("pr_wxzt_member_bind_proc_mid", procSql);

                // Type '0' clears only wx_id; type '1' also clears mobile and vip_mobile. Any
                // other type changes nothing, and ali_id is left as is in both branches. The card
                // must be a vip_no, since card_flowno is not looked up here. No result set is
                // returned.
                procSql = @"create proc pr_wxzt_member_unbind(
                                @oper_type nvarchar(10),
                                @card_id nvarchar(50) 
                            )
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                --oper_type='0' 仅清除openid， =‘1’ 清除openid和mobile
                                --open id,mobile 已在助手中校验
                                if  @oper_type='0'
	                                update t_zt_vip_info set wx_id=null where vip_no=@card_id 
                                else if @oper_type='1'
	                                update t_zt_vip_info set wx_id=null,mobile=null,vip_mobile=NULL where vip_no=@card_id 
                            end";
                // Entry for the unbind procedure.
                procCln.Add("pr_wxzt_member_unbind", procSql);

                // Returns with no result set when the card is not a vip_no or flow_no already
                // appears in t_zt_vip_acc_flow, so a repeated call for one flow adds nothing. The
                // second, dynamic check looks for that flow under the head-office branch; @num
                // stays null when no row matches, so the test passes. With xact_abort on, any
                // runtime error rolls back the whole transaction. The summary row is inserted or
                // updated with only the encrypted acc_sum and surplus_num strings the caller
                // supplies; the numeric columns are inserted as 0 and not updated here.
                procSql = @"create proc pr_wxzt_member_add_point(
                                @card_id nvarchar(20),
                                @oper_date datetime,
                                @flow_no nvarchar(100),
                                @consum_amt numeric(18,2),
                                @acc_num numeric(18,2), --本次增加积分
                                @oper_des nvarchar(1000),
                                @branchno 	varchar(6) = '0000',
                                @orgi_accnum varchar(50) = '',  --累计积分(业务发生前加密值)
                                @new_accnum varchar(50) = '',  --累计积分(业务发生后加密值)
                                @orgi_decnum varchar(50) = '',  --剩余积分(业务发生前加密值)
                                @new_decnum varchar(50) =''  --剩余积分(业务发生后加密值)
                                )
                            WITH ENCRYPTION
                            as
                            begin
	                                --now_acc_num 剩余积分,acc_num 累计积分,dec_num 已用积分.
	                                --重复处理
	                            if not exists(select 1 from t_zt_vip_info where vip_no=@card_id)
		                            return	
	                            if exists(select 1 from t_zt_vip_acc_flow where flow_no=@flow_no)
		                            return	
		
	                            declare @sql nvarchar(2000)
	                            declare @Branch_no varchar(6)
	                            declare @num int

	                            declare @card_no nvarchar(50)
	                            declare @ls_branchno nvarchar(6)
	                            declare @memo varchar(255)
	                            declare @acc_sum numeric(16,4)

	                            set @ls_branchno= dbo.fn_gethq()
	                            set @ls_branchno = LEFT(@ls_branchno,4)

	                            set @Branch_no = @ls_branchno

	                            --hanxb 2019-12-03  191128-892258 积分兑换优惠券,积分不足,出现负积分也能兑换的情况
	                            set @sql = 'select @rtn = 1 from t_zt_vip_acc_flow where Branch_no = @p_branch_no and vip_no = @p_card_id and flow_no = @p_flow_no'
	                            exec sp_executesql @sql,N'@rtn int output,@p_branch_no varchar(6),@p_card_id nvarchar(20),@p_flow_no nvarchar(100)',@num output,@Branch_no,@card_id,@flow_no
	                            if @num = 1 return

	                            --if @acc_num < 0 
	                            --begin
	                            --	set @sql = 'select   @rtn = 1 from  t_zt_vip_acc_sum where sum_surplusnum < ABS('+convert(varchar(20),@acc_num)+') and vip_no = ''' + @card_id  +''''
		
	                            --	exec sp_executesql @sql,N'@rtn int output',@num output
	                            --	if @num = 1 return
	                            --end
	 
	                                set @ls_branchno= dbo.fn_gethq()
	                                set @ls_branchno = LEFT(@ls_branchno,4)
	 
	                                --select @acc_sum = isnull(SUM(sum_surplusnum),0) from t_zt_vip_acc_sum where vip_no = @card_id
	                            --事务
	                            set xact_abort on 
	                            BEGIN TRANSACTION	
		                            --业务类性 4、积分冲减  5、积分奖励
		                            if @acc_num < 0--冲减 qianrs 20180115 N180115-387248
		                            begin
			                            if not exists(select 1 from t_zt_vip_acc_sum where vip_no = @card_id)
			                            begin
				                            insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_salenum,sum_deductionnum,
					                            sum_surplusnum,sale_qty,oper_id,oper_date,acc_sum,surplus_num)
				                            values(@card_id,'0000',0,0,0,0,'1001',getdate(),@new_accnum,@new_decnum)
			                            end
			                            else
			                            begin
				                            update t_zt_vip_acc_sum
				                            set acc_sum = @new_accnum, surplus_num = @new_decnum
				                            where vip_no = @card_id
			                            end
			                            if @@error<>0 or @@rowcount = 0
			                            begin 
				                            rollback tran 
				                            select '0','会员积分更新失败'
				                            return 
			                            end
			
			                            set @acc_num = ABS(@acc_num)
			                            INSERT INTO t_zt_vip_acc_flow(branch_no, vip_no, oper_type, acc_num, old_accnum, new_accnum, oper_id, oper_date, memo,flow_no,branchNo)
			                            VALUES (left(@ls_branchno,dbo.fn_gethqlen()) , @card_id, '4', @acc_num, 0, 0, '1001', getdate(), '微商店积分兑换|'+isnull(@oper_des,''),@flow_no,left(@ls_branchno,dbo.fn_gethqlen()))
			
		                            end
		                            else
		                            begin
			                            if not exists(select 1 from t_zt_vip_acc_sum where vip_no = @card_id)
			                            begin
				                            insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_salenum,sum_deductionnum,
					                            sum_surplusnum,sale_qty,oper_id,oper_date,acc_sum,surplus_num)
				                            values(@card_id,'0000',0,0,0,0,'1001',getdate(),@new_accnum,@new_decnum)
			                            end
			                            else
			                            begin
				                            update t_zt_vip_acc_sum
				                            set acc_sum = @new_accnum, surplus_num = @new_decnum
				                            where vip_no = @card_id
			                            end
			
			                            if @@error<>0 or @@rowcount = 0
			                            begin 
				                            rollback tran 
				                            select '0','会员积分更新失败'
				                            return 
			                            end
			
			                            INSERT INTO t_zt_vip_acc_flow(branch_no, vip_no, oper_type, acc_num, old_accnum, new_accnum, oper_id, oper_date, memo,flow_no,branchNo)
			                            VALUES (left(@ls_branchno,dbo.fn_gethqlen()) , @card_id, '5', @acc_num, 0, 0, '1001', getdate(), '微商店积分奖励|'+isnull(@oper_des,''),@flow_no,left(@ls_branchno,dbo.fn_gethqlen()))
		                            end
		
		                            if @@error<>0 
		                            begin 
			                            rollback tran 
			                            select '0','积分流水插入失败'
			                            return 
		                            end
		                            else   
		                            begin 
			                            commit tran 
			                            select '1','积分流水插入成功'
			                            return 
		                            end
                            end";
                // A negative @acc_num writes a type '4' flow row holding its absolute value; zero
                // or positive writes type '5'. Both use operator '1001', the current time and the
                // head-office branch cut to dbo.fn_gethqlen(). The flow insert fires
                // tr_rm_vipaccflow_insert, so -30 adds 30 to sum_deductionnum, while type '5' only
                // refreshes oper_date. Success returns '1' with a message; a failed summary write
                // or flow insert rolls back and returns '0' with a message.
                procCln.Add("pr_wxzt_member_add_point", procSql);

                // Resolves the card as vip_no, then card_flowno, then as given. Type '0' checks
                // the resolved card exists, '1' checks the mobile against vip_mobile with the card
                // ignored, and '2' needs both on one row. Each returns matching card_id rows, so
                // an empty set means no match; any other type returns no result set at all.
                procSql = @"create proc pr_wxzt_member_chk_ex(
                                @oper_type nvarchar(2),
                                @card_id nvarchar(20),
                                @mobile nvarchar(200)	
                            )
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                declare @r_card_id varchar(30) 
                                select @r_card_id = ''
                                if exists(select 1 from t_zt_vip_info where vip_no=@card_id)
                                begin
                                    set @r_card_id = @card_id
                                end
                                else
                                begin
                                    select top 1 @r_card_id  = vip_no from t_zt_vip_info where  card_flowno = @card_id
                                    if @r_card_id is null or ltrim(rtrim(@r_card_id)) =''
                                        select @r_card_id = @card_id
                                end
                                --0,检查会员ID是否存在，1 检查手机号是否已存在;2 检查会员卡号和手机号是否匹配。
                                if @oper_type='0'
                                    SELECT   vip_no as card_id
                                    from t_zt_vip_info where vip_no = @r_card_id
                                if @oper_type='1'
                                    SELECT   vip_no as card_id
                                    from t_zt_vip_info where vip_mobile=@mobile
                                if @oper_type='2'
                                    SELECT   vip_no as card_id
                                    from t_zt_vip_info where vip_no = @r_card_id and vip_mobile=@mobile
                            end";
                // Entry for the existence check.
                procCln.Add("pr_wxzt_member_chk_ex", procSql);

                // Sums the numeric point columns over the member's summary rows and returns them
                // with the encrypted strings. Grouping on acc_sum and surplus_num gives one row
                // per distinct pair, so branch rows holding different strings yield several rows,
                // and a member with no summary gives none. The NOLOCK hint lets the read see
                // uncommitted changes.
                procSql = @"create proc pr_wxzt_member_point_query(@card_id varchar(20))
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                SELECT  sum(sum_surplusnum) as now_acc_num,sum(sum_salenum) as acc_num,sum(sum_deductionnum)  as dec_num,
                                    acc_sum as acc_num_str,surplus_num as dec_num_str
	                                from t_zt_vip_acc_sum with(nolock) where vip_no=@card_id
	                                group by acc_sum,surplus_num
                            end";
                // Entry for the points query.
                procCln.Add("pr_wxzt_member_point_query", procSql);

                // Type '0' returns the member type's sell_way under the name sale_way, its
                // discount and its name, found through the member's type_no; an unknown card
                // returns an empty set. Type '2' returns every card whose vip_mobile equals
                // @mobile, plus the given card when its own vip_mobile is empty. Any other type,
                // including '1', returns the single value '0'. @openid is accepted but not read.
                procSql = @"create proc pr_wxzt_member_get_info(
                                @oper_type nvarchar(20),
                                @card_id nvarchar(20),
                                @openid nvarchar(60),
                                @mobile nvarchar(200)
                            )
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                if @oper_type='0' 
                                begin
                                    --sale_way 会员优惠类型：0 零售价折扣;1 会员价 ;2 会员价折扣.  discount 折扣: 0 到 1 之间
                                    --返回列名，sale_way,discount 如果你的产品列名对不上，请使用 as sale_way
                                    select sell_way as sale_way,discount,type_name from t_zt_vip_type where type_no=(
                                    select top 1  type_no from t_zt_vip_info where vip_no=@card_id   )		 
                                    return  
                                end
                                if @oper_type='2' 
                                begin		 
                                    select vip_no as card_id from t_zt_vip_info where (vip_mobile=@mobile or (ISNULL(vip_mobile,'')='' and vip_no=@card_id))
                                return
                                end
                                -- 其它
                                select '0'
                            end";
                // Entry for the member info query.
                procCln.Add("pr_wxzt_member_get_info", procSql);

                // The balance column is always 0; the stored residual_amt text is returned as is,
                // without passing through dbo.f_get_descry, together with vip_pwd. A card with no
                // t_zt_vip_info row returns an empty set. If several summary rows share the card
                // number, the variable keeps one of their values.
                procSql = @"create proc pr_wxzt_member_balance_query(@card_id varchar(20))
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                declare @balane varchar(100)
                                SELECT @balane = residual_amt from t_zt_vip_recharge_sum where vip_no = @card_id
    
                                SELECT 0 as balance, vip_pwd as pass,@balane as residual_amt
	                                from t_zt_vip_info with(nolock) where vip_no = @card_id
                            end";
                // Entry for the balance query.
                procCln.Add("pr_wxzt_member_balance_query", procSql);

                // Raises an error when @flow_no is not in wxsf_member_save_list or is already
                // marked processed, so one staged flow is applied once. It reads amount, received
                // amount and branch from the staged row and the type and branch from the member.
                // Payments ('1'), and any branch missing from t_bd_branch_info, use
                // dbo.fn_gethq(). For recharge ('0'), the last 16 characters of @flow_no decide
                // the path: an ending of '-tk' writes a type '3' refund row carrying those
                // characters as flow_no; otherwise a type '1' recharge row records the received
                // amount as pay_amt and the last 20 characters with the salesman in memo.
                procSql = @"create proc pr_wxzt_member_charge_proc_mid
                            (
	                            @flow_no nvarchar(100) ,
	                            @card_id nvarchar(100) ,
	                            @oper_type nvarchar(100) ,
	                            @sale_man nvarchar(30)='1001', --新增营业员
	                            @pwdvoucher_no varchar(50)='', --卡密充值卡号， 默认值为空字符串
	                            @pwdvoucher_name varchar(50)='',--卡密活动名称， 默认值为空字符串,是分销员传 1
	                            @orgi_str_residual varchar(100)='', --充值前卡余额，密文
	                            @orgi_residual numeric(16,4)=0.00,--充值前卡内余额，明文
	                            @new_str_residual varchar(100)='',--充值后卡内余额，密文
	                            @new_residual numeric(16,4)=0.00   --充值后卡内余额，明文
                             )
                             WITH ENCRYPTION
                             as
                             begin
		                            --单号不存在
		                            if not exists (select 1 from wxsf_member_save_list where flow_no=@flow_no)
		                            begin
			                            raiserror('单号不存在！',16,1)
			                            return
		                            end 
		                            --防止重复处理,检查中间表标识
		                            if exists (select 1 from wxsf_member_save_list where flow_no=@flow_no and is_proc='1')
		                            begin
			                            raiserror('单号已处理！',16,1)
			                            return
		                            end
		
		                            declare @amt numeric(16,4) --中间表的金额
		                            declare @residual_amt numeric(16,4)   --数字余额
		                            declare @residual_amt_old numeric(16,4)   --充值/付款前卡内余额
		                            declare @str_residual_amt varchar(30)  --字符余额,和各产品数据库类型一致。
		                            declare @posid varchar(20) --pos id 做FLOW NO
		                            declare @card_type nvarchar(4)
		                            declare @def_branch_no nvarchar(20)
		                            declare @branch_no nvarchar(20)
		                            declare @ll_len int
		                            declare @ll_i int
		                            declare @ls_count varchar(20)
		                            declare @ls_flow_no varchar(20)
		                            declare @real_amt numeric(16,4)
		                            declare @pay_way varchar(10)
		
		                            select @pay_way='WXF'
		                            select @def_branch_no=dbo.fn_gethq()
		                            SELECT @posid=RIGHT(@flow_no,20) --后20位存入SAVELIST
		                            select @amt =amt,@real_amt=receipt_amt,@branch_no=isnull(branch_no,dbo.fn_gethq()) from wxsf_member_save_list where flow_no=@flow_no
		                            SELECT @card_type=type_no,@def_branch_no=ISNULL(branch_no,dbo.fn_gethq()) from t_zt_vip_info where vip_no=@card_id
		
		                            --检查branch_no
		                            if @oper_type='1'
			                            select @def_branch_no=dbo.fn_gethq()
			
		                            if not exists (select 1 from t_bd_branch_info where branch_no=@def_branch_no)
			                            select @def_branch_no=dbo.fn_gethq()
			
		                            --t_rm_vip_savelist.memo,t_rm_payflow.memo和线上的flow_no做关联	
	                             --@oper_type 0 充值，1 付款。
	                             --预留处理
	                              if @oper_type='0'
	                              begin
		                            --判断是否卡密充值
		                            if len(isnull(@pwdvoucher_no,''))>0
		                            begin
			                            select @pay_way = 'KMK' --固定为KMK
			                            select @pwdvoucher_no='|卡密号：'+@pwdvoucher_no
		                            end
		                            if @def_branch_no='' or @def_branch_no is null set @def_branch_no='00'
	                              --处理
		                            SELECT @ls_flow_no=RIGHT(@flow_no,16)
		                            select @residual_amt_old = @residual_amt
		                            select @residual_amt=@residual_amt+@amt
		                            --select @str_residual_amt=dbo.f_get_str(@residual_amt)
		                            --金额加密
		                            set @str_residual_amt   = @new_str_residual
		
			                            set xact_abort on 
			                            BEGIN TRANSACTION		
		
			                            --update t_rm_vip_info set save_amt = isnull(save_amt,0) + @amt, residual_amt = @str_residual_amt where card_id = @card_id
			                            if right(@ls_flow_no,3) <> '-tk'
			                            begin
				                            insert into t_zt_vip_recharge_flow(branch_no,vip_no,add_amt,oper_id,oper_date,memo,oper_type,pay_amt,pay_way,coin_rate)
				                            values (@def_branch_no,@card_id,@amt,'1001',GETDATE(),'线上充值单号：'+ @posid+'/营业员：'+@sale_man,'1',@real_amt,'WXZ',1.00)
				
				                            update t_zt_vip_recharge_sum set residual_amt = @str_residual_amt where vip_no = @card_id
			                            end
			                            --N171220-387038退款写明细 qianrs 20180103
			                            if right(@ls_flow_no,3) = '-tk'
			                            begin
				                            insert into t_zt_vip_recharge_flow(flow_no,oper_type,vip_no,add_amt,oper_id,oper_date,memo,branch_no,pay_amt,pay_way,coin_rate)
				                            values (@ls_flow_no,'3',@card_id,@amt,'1001',GETDATE(),'线上储值卡退款',@def_branch_no,@real_amt,'WXZ',1.00)
				
				                            update t_zt_vip_recharge_sum set residual_amt = @str_residual_amt where vip_no = @card_id
			                            end
			
			                            --t_rm_payflow的内容由产品写
			                            --insert into t_rm_payflow (flow_id,flow_no,sale_amount,branch_no,pay_way,sell_way,card_id,vip_no,coin_no,coin_rate,pay_amount,oper_id,oper_date,memo,voucher_no,shift_no,card_no)
			                            --values (1,@posid,@amt,'000','RMB','A',@card_id,@card_id,'RMB',1,@amt,'1001',GETDATE(),@flow_no,'','',@card_id)
			                            --更新为已处理
			                            update wxsf_member_save_list set is_proc='1' where flow_no=@flow_no and card_id=@card_id and oper_type=@oper_type and is_proc='0'
			
			                            COMMIT 
		
	                              end
	  
	                              if @oper_type='1'
	                              begin
		                            SELECT @ls_flow_no=RIGHT(@flow_no,16)
		                            select @residual_amt=@residual_amt - @amt
		                            set @str_residual_amt = @new_str_residual
	
		                            set xact_abort on 
		                            BEGIN TRANSACTION		
	
		                            --update t_rm_vip_info set   residual_amt = @str_residual_amt,consum_count = isnull(consum_count,0) + 1,consum_amt = isnull(consum_amt,0) + @amt,use_num = (case when use_num>0 then use_num - 1 else use_num end) where card_id = @card_id--qc id 1843 qianrs 20170711
		                            --请不要修改flow_no\\other1\\other2\\card_id  字段，前台用到
		                            insert into t_zt_vip_recharge_flow(flow_no,oper_type,vip_no,add_amt,oper_date,other1,memo,branch_no,pay_amt,pay_way,coin_rate)
		                            values (@ls_flow_no,'2',@card_id,@amt,GETDATE(),@ls_flow_no,'线上充值卡消费',@def_branch_no,@amt,'WXZ',1.00)
		
		                            update t_zt_vip_recharge_sum set residual_amt = @str_residual_amt where vip_no = @card_id
		                            --t_rm_payflow的内容由产品写
		                            --insert into t_rm_payflow (flow_id,flow_no,sale_amount,branch_no,pay_way,sell_way,card_id,vip_no,coin_no,coin_rate,pay_amount,oper_id,oper_date,memo,voucher_no,shift_no,card_no)
		                            --values (1,@posid,@amt,'000','RMB','A',@card_id,@card_id,'RMB',1,@amt,'1001',GETDATE(),@flow_no,'','',@card_id)
		                            --更新为已处理
		                            update wxsf_member_save_list set is_proc='1' where flow_no=@flow_no and card_id=@card_id and oper_type=@oper_type and is_proc='0'
		
		                            COMMIT
	                              end
	  
	   
                             end";
                // Payment ('1') writes a type '2' row with amt in both add_amt and pay_amt and the
                // last 16 characters of @flow_no in flow_no and other1. Every path then sets
                // residual_amt to @new_str_residual, marks the staged row processed and commits.
                // Each flow insert fires tr_rm_vipsavflow_insert first, which creates the summary
                // row on the first recharge, so the residual update that follows has a row to
                // change.
                procCln.Add("pr_wxzt_member_charge_proc_mid", procSql);

                // Resolves the card as vip_no, then card_flowno, then as given, and stores the
                // staged row under the resolved number. A row already staged for the same card and
                // @flow_no is left untouched and the call does nothing.
                // pr_wxzt_member_bind_proc_mid later picks these rows up by card, flow and
                // oper_type, and only while is_proc is '0', so the value passed in @is_proc
                // decides whether the row is processed.
                procSql = @"create proc pr_wxzt_member_bind_write_mid
                             (
	                            @flow_no nvarchar(100),
	                            @shopid nvarchar(100),
	                            @openid nvarchar(100),
	                            @branch_no nvarchar(100),
	                            @card_id nvarchar(100),
	                            @vip_name nvarchar(100),
	                            @birthday nvarchar(100),
	                            @vip_sex nvarchar(100),
	                            @card_type nvarchar(100),
	                            @type_no nvarchar(100),
	                            @oper_date nvarchar(100),
	                            @card_status nvarchar(100),
	                            @acc_num numeric(18,2),
	                            @dec_num numeric(18,2),
	                            @now_acc_num numeric(18,2),
	                            @vip_pass nvarchar(100),
	                            @vip_start_date datetime,
	                            @vip_end_date datetime,
	                            @mobile nvarchar(100),
	                            @father_card nvarchar(50),
	                            @social_id nvarchar(50),
	                            @email nvarchar(100),
	                            @favourableinfo nvarchar(100),
	                            @vippic nvarchar(100),
	                            @subscribe nvarchar(100),
	                            @oper_type nvarchar(100),
	                            @is_proc nvarchar(100)
                             )
                              WITH ENCRYPTION
                             as
                             begin
	                            --20201218 zhaomk   中台会员
	                             declare @r_card_id varchar(30)
                                 select @r_card_id =''
                                 if exists(select 1 from t_zt_vip_info where vip_no=@card_id)
                                 begin
		                            set @r_card_id = @card_id
                                 end
                                 else
                                 begin  
		                             select top 1 @r_card_id = vip_no from t_zt_vip_info where card_flowno = @card_id
		                             if @r_card_id is null or ltrim(rtrim(@r_card_id)) =''
			                            select @r_card_id = @card_id
                                 end 
        
	                             if not exists (select 1 from wxsf_vip_info where card_id=@r_card_id and flow_no=@flow_no)
	                             begin
	                              insert into wxsf_vip_info (flow_no,shopid,openid,branch_no,card_id,vip_name,birthday,vip_sex,card_type,
				                            type_no,oper_date,card_status,acc_num,dec_num,now_acc_num,vip_pass,vip_start_date,vip_end_date,
				                            mobile,father_card,social_id,email,favourableinfo,vippic,subscribe,oper_type,is_proc ) 
		                            values
		                            (@flow_no,@shopid,@openid,@branch_no,@r_card_id,@vip_name,@birthday,@vip_sex,@card_type,
			                            @type_no,@oper_date,@card_status,@acc_num,@dec_num,@now_acc_num,@vip_pass,@vip_start_date,@vip_end_date,
			                            @mobile,@father_card,@social_id,@email,@favourableinfo,@vippic,@subscribe,@oper_type,@is_proc)
	                             end     
                             end";
                // Entry for the staging writer.
                procCln.Add("pr_wxzt_member_bind_write_mid", procSql);

                // Returns '1' only when the member's type has saving_flag '1'. A null flag is read
                // as 0, and an unknown card leaves @type_id null, finds no type and also returns
                // '0'.
                procSql = @"create proc pr_wxzt_member_chk_save(
                                @card_id varchar(20) 
                            )
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                declare @type_id varchar(10) 
                                declare @saving_flag char(1) 
                                select @type_id=type_no from t_zt_vip_info where vip_no=@card_id
                                -- 返回0:表示未启用,1:启用.
                                select @saving_flag=isnull(saving_flag,0) from t_zt_vip_type where type_no = @type_id
    
                                if @saving_flag='1'
	                                select '1'
                                else
	                                select '0'
                            end";
                // Entry for the saving check.
                procCln.Add("pr_wxzt_member_chk_save", procSql);

                // A non-empty open ID is checked against ali_id when it starts with '2088',
                // otherwise against wx_id, returning '1' on a match and '0' if not. LEN of null is
                // null, so a null or empty @openid takes the last branch, which returns '1'
                // whenever the card exists. For example, a card with wx_id 'abc' gives '1' for
                // 'abc', '0' for 'xyz' and '1' for an empty ID. The first ELSE pairs with the
                // inner IF and the last with the outer one.
                procSql = @" create proc pr_wxzt_member_chk_openid(
							 @card_id varchar(20),
							 @openid nvarchar(60)
							 )
							  WITH ENCRYPTION
							 as
							 begin
								--20201218 zhaomk   中台会员
								declare @type_id varchar(10) 
								declare @saving_flag char(1) 
								select @type_id=type_no from t_zt_vip_info where vip_no=@card_id
								-- 返回0:表示未通过,1:通过
								select @saving_flag=isnull(saving_flag,0) from t_zt_vip_type where type_no = @type_id
								if LEN(@openid) > 0
									if LEFT(@openid,4)='2088'
									begin
										if exists (select 1 from t_zt_vip_info where vip_no=@card_id and ali_id=@openid)
											select '1'
										else
											select '0'
									end
									else
									begin
										if exists (select 1 from t_zt_vip_info where vip_no=@card_id and wx_id=@openid)
											select '1'
										else
											select '0'
									end
								else
									if exists (select 1 from t_zt_vip_info where vip_no=@card_id)
										select '1'
									else
										select '0'
							 end";
                // Entry for the open ID check.
                procCln.Add("pr_wxzt_member_chk_openid", procSql);

                // Resolves the card as vip_no, then card_flowno, then as given. Types '0' and '1'
                // run the same test: status '0' with now between start_date and end_date; a
                // failure returns '0' and a pass falls through to the final '1'. A null start or
                // end date fails the test. Type '2' returns '1' when the member type's acc_flag is
                // '0' and '0' otherwise, including an unknown card. Any other type returns '1'.
                procSql = @"create proc pr_wxzt_member_chk_status(
	                            @oper_type nvarchar(20),
	                            @card_id varchar(20) 
                            ) WITH ENCRYPTION
                            as
                            begin
	                            --20201218 zhaomk   中台会员
	                            --add by fengyq 20180306 支持卡面卡号
	                            declare @r_card_id varchar(30) 
	                            select @r_card_id = ''
	                            if exists(select 1 from t_zt_vip_info where vip_no=@card_id)
	                            begin
		                            set @r_card_id = @card_id
	                            end
	                            else
	                            begin
		                            select top 1 @r_card_id  = vip_no from t_zt_vip_info where  card_flowno = @card_id
		                            if @r_card_id is null or ltrim(rtrim(@r_card_id)) =''
			                            select @r_card_id = @card_id
	                            end
	                            --@oper_type 0 是检验会员状态，1是校验会员状态和储值有效期	
	                            -- 返回0:表示失败,1:成功.
	                            if @oper_type='0' 
	                            begin
		                            if not exists( select 1 from t_zt_vip_info where vip_no=@r_card_id and status='0' and GETDATE() between start_date and end_date)
		                            begin
			                            select '0'
			                            return 
		                            end
	                            end
	                            else if @oper_type='1'
	                            begin
		                            if not exists( select 1 from t_zt_vip_info where vip_no=@r_card_id and status='0' and GETDATE() between start_date and end_date)
		                            begin
			                            select '0'
			                            return 
		                            end
	                            end
	                            else if @oper_type='2'
	                            begin
		                            declare @acc_flag char(1) 
		
		                            select @acc_flag = isnull(acc_flag,0) 
		                            from t_zt_vip_type,t_zt_vip_info 
		                            where t_zt_vip_type.[type_no] = t_zt_vip_info.type_no 
		                            and t_zt_vip_info.vip_no = @r_card_id 
		
		                            if @acc_flag='0'
			                            select '1'
		                            else
			                            select '0'
		                            return
	                            end
	 
	                            --其它的@oper_type默认为1，为以后新加@oper_type做准备
	                            select '1'	
	
                             end";
                // Entry for the status check.
                procCln.Add("pr_wxzt_member_chk_status", procSql);

                // Numbers the member's points rows newest first in a temp table, then returns rows
                // @start through @end, inclusive. For example, page 2 of size 10 gives rows 11
                // through 20. @total_count is the count before paging. Types other than 0, 1 and 2
                // are labelled as other.
                procSql = @"create proc pr_wxzt_member_point_detail(
                                @card_id nvarchar(20),
                                @pageindex int,
                                @pagesize int,
                                @total_count int output
                            )
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                declare @start int
                                declare @end int 
                                select @start=(@pageindex-1)*@pagesize+1
                                select @end= @pageindex *@pagesize
	
                                select identity(int ,1,1) as rownum,t.* into #tmpPagingDataTable from (
                                select a.vip_no as card_id,
	                                i.card_flowno as card_no,
	                                a.branch_no as branch_no,
	                                a.oper_id as oper_id,
	                                a.oper_date as ope_date,
	                                a.flow_no as flow_no,
	                                a.sale_amt as consum_amt,
	                                a.acc_num as acc_num,
	                                (case a.oper_type when '0' then '初始值' when '1' then '赠送积分' when '2' then '消费积分' else '其他' end) as memo,
	                                a.memo as oper_des
                                from t_zt_vip_info i inner join t_zt_vip_acc_flow a on i.vip_no = a.vip_no
                                where i.vip_no = @card_id
                                ) t order by  ope_date desc
                                select @total_count=COUNT(1) from #tmpPagingDataTable
                                select * from #tmpPagingDataTable where rownum between @start and @end
                            end";
                // The temporary table is local to the procedure, so it is dropped when the call
                // ends and parallel calls do not share rows. @total_count counts every flow of the
                // card before the page filter; a page index of 0 gives an end of 0 and no rows. A
                // card with no points flows returns an empty page and a total of 0.
                procCln.Add("pr_wxzt_member_point_detail", procSql);

                // Returns one page of recharge-flow rows for the card, newest first. Types '2' and
                // '4' make the amount negative and all others positive, so a 50 payment shows as
                // -50; acc_num is fixed at 0.00 and memo carries other1. Page 1 starts at 0 while
                // row numbers start at 1, so it shows rows 1 to @pagesize, the same as the
                // plus-one formula; page 3 of size 5 gives rows 11 to 15. @total_count is the
                // count before paging.
                procSql = @"create proc pr_wxzt_member_save_detail(
                                @card_id nvarchar(20),
                                @pageindex int,
                                @pagesize int,
                                @total_count int output
                            )
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                declare @start int
                                declare @end int 
                                if @pageindex>1	
	                                begin 
		                                select @start=((@pageindex-1)*@pagesize)+1	
	                                end 
                                else
	                                begin
		                                select @start=(@pageindex-1)*@pagesize
	                                end 
		
                                select @end= @pageindex *@pagesize
	
                                select identity(int ,1,1) as rownum,t.* into #tmpPagingDataTable from
	                                (
	                                select a.vip_no as card_id,
	                                a.card_flowno as card_no,
	                                b.branch_no as branch_no,
	                                b.oper_id as oper_id,
	                                b.oper_date as ope_date,
	                                b.flow_no as flow_no,
	                                (case b.oper_type when '2' then -1 when '4' then -1 else 1 end) * add_amt as consum_amt,
	                                0.00 as acc_num,
	                                b.other1 as memo,
	                                b.memo as oper_des
	                                from t_zt_vip_info a inner join t_zt_vip_recharge_flow b on a.vip_no = b.vip_no
	                                where a.vip_no = @card_id
	                                ) t order by  ope_date desc
                                select @total_count=COUNT(1) from #tmpPagingDataTable
                                select * from #tmpPagingDataTable where rownum between @start and @end
                            end";
                // Entry for the recharge history page.
                procCln.Add("pr_wxzt_member_save_detail", procSql);

                // Writes @pass to vip_pwd as given. An unknown card updates no row and raises no
                // error, and nothing is returned.
                procSql = @"create proc pr_wxzt_member_change_pwd
                            (
	                            @card_id nvarchar(50),
	                            @pass nvarchar(50)
                            )
                            WITH ENCRYPTION
                            as
                            begin
                                --20201218 zhaomk   中台会员
                                update t_zt_vip_info set vip_pwd = @pass where vip_no=@card_id
                            end";
                // Entry for the password change.
                procCln.Add("pr_wxzt_member_change_pwd", procSql);

                // Returns 1 only when t_zt_vip_system has use_pub_yunvip set to '1' and
                // t_sys_system has use_pub_ztvip set to '1'; otherwise 0, including when either
                // row is missing.
                procSql = @"create proc pr_wxsf_pub_yunvip
                            WITH ENCRYPTION
                            AS
                            begin 
	                            if exists(select 1 from t_zt_vip_system where vip_sys_id='use_pub_yunvip' and vip_sys_value='1')
		                            and exists(select 1 from t_sys_system where sys_var_id='use_pub_ztvip' and sys_var_value='1')
	                            begin
		                            select 1
	                            end
	                            else
	                            begin
		                            select 0
	                            end
                            end";
                // Entry for the combined flag check.
                procCln.Add("pr_wxsf_pub_yunvip", procSql);

                // Exposes item rows with status other than '6', adding the class name and the
                // brand name from t_bd_base_code rows of type 'PP'. Left joins keep items with no
                // matching class or brand, whose names come back null. WITH CHECK OPTION rejects
                // inserts and updates through the view that would leave a row with status '6'.
                procSql = @"create view v_ztbd_item_info
                            as 
                               select m.item_no, m.item_subno, m.item_name, m.item_subname, m.item_clsno, 
		                            m.item_brand, m.item_brandname, m.unit_no, m.item_size, m.product_area, m.price, 
		                            m.base_price, m.sale_price, m.vip_price, m.combine_sta, m.status, m.display_flag, 
		                            m.other1, m.other2, m.other3, m.num1, m.num2, m.num3, m.po_cycle, m.so_cycle, 
		                            m.automin_flag, m.en_dis, m.direct, m.change_price, m.purchase_tax, m.sale_tax, 
		                            m.purchase_spec, m.shipment_spec, m.item_supcust, m.lose_rate, m.item_stock, 
		                            m.item_counter, m.main_supcust, m.item_sup_flag, 
		                            m.sup_ly_rate as sup_ly_rate, m.build_date, m.modify_date, m.stop_date, 
		                            m.return_rate, m.abc, m.branch_price as branch_price, m.item_rem, 
		                            m.sale_min_price, m.branch_no, m.cost_compute, m.com_flag, m.base_price1, 
		                            m.base_price2, m.base_price3, m.vip_acc_flag, m.vip_acc_num, m.dpfm_type,
		                            c.item_clsname,p.code_name as brand_name
	                            from t_bd_item_info m 
		                            left join t_bd_item_cls c on m.item_clsno = c.item_clsno
		                            left join t_bd_base_code p on m.item_brand = p.code_id and p.type_no = 'PP'
	                            where m.status <> '6'
	                            with check option ";
                // Entry for the item view; it is the one view among the entries.
                procCln.Add("v_ztbd_item_info", procSql);

                // An empty @gift_type returns every gift type. Otherwise a row matches when its id
                // is a substring of @gift_type, or its id or name is LIKE @gift_type. Because of
                // the substring test, 'A01,A05' matches A01 and A05 and also any id such as 'A0'.
                // type_flag codes 0 to 3 become labels and other codes pass through; gift_type '0'
                // is labelled one way and every other value the other. Rows are sorted by id.
                procSql = @"create proc pr_pub_prom_ztgifttype(@gift_type varchar(40))
                            with encryption
                            as
                            begin
	                            SELECT gift_type = gift_type_id,   
                                     gift_type_name = gift_type_name,   
                                     type_flag = (case type_flag 
                                                   when '0' then '通用券'
                                                   when '1' then '品类券' 
                                                   when '2' then '品牌券'
                                                   when '3' then '单品券'
                                                   else type_flag end),   
                                     gift_type2 = (case when gift_type='0' then '代金券' else '折扣券' end) 
                                 FROM t_pub_gift_type
                                 where (@gift_type ='' or (@gift_type <>'' and (charindex(gift_type_id,@gift_type)>0 or gift_type_id like @gift_type or gift_type_name like @gift_type)))
                                 order by gift_type_id asc
                            end";
                // Entry for the gift type lookup.
                procCln.Add("pr_pub_prom_ztgifttype", procSql);


                // Returns 1 when t_sys_system has use_pub_ztvip set to '1' and 0 otherwise; no
                // plus table is queried.
                procSql = @"create proc pr_wxsf_plus_has
							WITH ENCRYPTION
							AS
							begin 
								if exists(select 1 from t_sys_system where sys_var_id='use_pub_ztvip' and sys_var_value='1')
									--and exists(select 1 from sysobjects where name ='t_zt_vip_plusdetail')
								begin
									--select COUNT(1) from t_zt_vip_plusdetail
									select 1
								end
								else
								begin
									select 0
								end
							end";
                // Last entry; the dictionary now holds each trigger, procedure and the view listed
                // above.
                procCln.Add("pr_wxsf_plus_has", procSql);

                // Returns the dictionary built during this call, so changes a caller makes to it
                // do not reach the next caller.
                return procCln;
            }

        }

        /// <summary>
        /// 检查云会员URL
        /// </summary>
        public static void CheckYunUrl()
        {
            // The context supplies gc.Gparam.IniFilePath, the local file the test-mode setting is
            // read from below.
            var gc = SpContext.GetMcContext();

            // Holds the chosen address in plain form, and later its encrypted form when it has to
            // be saved.
            string yunurl = string.Empty;

            // Reads yunvip_test from the vip section with "0" as default, so a missing key selects
            // the live address. Only the exact value "1" selects the test address.
            if (GFunc.SIIniFile.GetLocalSysParam("vip", "yunvip_test", "0", gc.Gparam.IniFilePath) == "1")
            {
                // Test address, used only when the local setting is "1".
                yunurl = "http://test-member.vipcloud.example";
            }
            else
            {
                // Live address, used for "0", a missing key or any other value.
                yunurl = "https://member.vipcloud.example";
            }

            // The stored VipUrl is read, passed through GFunc.StrDecrypt and SISString.Str2Str,
            // and compared with the chosen address. Only a difference leads to a write, so
            // repeated calls with an unchanged setting write nothing, while flipping the setting
            // in the file changes the stored value on the next call.
            if (SISString.Str2Str(GFunc.StrDecrypt(GFunc.GetSysValue(GFunc.SysType, "VipUrl"))) != yunurl)
            {
                // The value is saved in the GFunc.StrEncrypt form, matching the GFunc.StrDecrypt
                // applied when it is read back above.
                yunurl = GFunc.StrEncrypt(yunurl);

                // Saves the value under the id VipUrl with type key "VIPTYPE", the same literal
                // promUpdateSql uses as vip_typeno when it seeds t_zt_vip_system.
                GCommonBll.SetSysParm("VIPTYPE", "VipUrl", "", yunurl);
            }
        }

        /// <summary>
        /// 更新sql的修改时间
        /// </summary>
        public static System.DateTime altDate
        {
            // Computed on every read, unlike builDate, which is fixed once when the type is first
            // used.
            get
            {
                // This start value never survives: TryParse overwrites the out variable on
                // success, and sets it to DateTime.MinValue on failure.
                System.DateTime altTime = System.DateTime.Now;
                // Parses the fixed timestamp literal with the current thread culture.
                System.DateTime.TryParse("2021-08-30 10:00:00", out altTime);
                // Returns the same fixed timestamp on every read unless the literal fails to
                // parse, in which case it is DateTime.MinValue.
                return altTime;
            }
        }

        /// <summary>
        /// 创建时间,用于更新sql执行复检测
        /// </summary>
        public static string builDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        /// <summary>
        /// 是否需要检查执行，如果安装包有修改，设置为true。每次启动都会执行一次
        /// 且上线检查
        /// </summary>
        public static bool NeedReExec = true;

    }

}
