/*
 * Calls the screenless PromManager jobs for members, face ids, stored value, points and
 * distributor commission directly and checks the ResultClass each returns. Init(true) gives server
 * mode on an empty database, so a missing card answers ErrorCode "101" and the other missing data
 * answers "0". Requests that fail a field check come back with ErrorCode "0" and a JSON list of
 * FieidEntity messages, which Fields reads. Init(false) gives till mode, where the server-only
 * jobs here answer with Offline; the cloud tests serve canned member-service replies by path and
 * record each path called.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Newtonsoft.Json;
using Xunit;

namespace PubVIP.Tests
{
    // Jobs 15-18, the calls without a screen: register, face id and update of a member; stored value
    // top-up and payment; points; distributor commission. On the empty server stand-in every member
    // is unknown, so each job answers "not found"; the request checks and the till branches are
    // checked besides, and cloud mode against a member service that the test starts.
    public class JobsServerTests
    {
        /// <summary>
        /// The message that the server-only jobs here return once Init(false) has put the host in
        /// till mode.
        /// </summary>
        const string Offline = "必须在联网状态下才可使用该功能！";

        /// <summary>
        /// Parses a job's JSON answer into a ResultClass.
        /// </summary>
        static ResultClass R(string json)
        {
            return TestHost.Result(json);
        }

        // The field check messages come back as JSON in ErrorMessage.
        static List<FieidEntity> Fields(ResultClass r)
        {
            // Asserting ErrorCode "0" first makes an answer of the wrong kind fail here, rather
            // than in deserialization.
            Assert.Equal("0", r.ErrorCode);
            return JsonConvert.DeserializeObject<List<FieidEntity>>(r.ErrorMessage);
        }

        [Fact]
        public void MemberRegisterFaceAndUpdateFindNoMemberOnAnEmptyServer()
        {
            PromManager m = TestHost.Init(true);
            // An unknown face id is treated as a missing member, ErrorCode "101".
            Assert.Equal("101", R(m.PromPOSGetVipInfoByFaceid("F1")).ErrorCode);
            // no operId: it falls back to 1001, so the request passes its check
            ResultClass r = R(m.PromPOSVipBindingFaceid("{\"vipNo\":\"V1\",\"faceId\":\"F1\",\"faceType\":\"wx\"}"));
            Assert.Equal(("101", "会员卡号不存在"), (r.ErrorCode, r.ErrorMessage));
            // registType 1 is a phone registration, which needs no camera type
            r = R(m.PromPOSRegisterVipInfo("{\"branchNo\":\"001\",\"operId\":\"1001\",\"keyValue\":\"13800138000\",\"registType\":1}"));
            // The phone registration passes its checks and fails on the member type, with
            // ErrorCode "0".
            Assert.Equal(("0", "会员类别编码类型系统中不存在"), (r.ErrorCode, r.ErrorMessage));
            r = R(m.PromPOSUpdateVIPInfo("{\"vip_no\":\"V1\",\"type_no\":\"01\",\"vip_sex\":\"男\"}"));
            Assert.Equal(("101", "请输入正确的会员卡号，卡号不存在！"), (r.ErrorCode, r.ErrorMessage));
        }

        [Fact]
        public void FaceRequestsRefuseAnUnknownCameraType()
        {
            PromManager m = TestHost.Init(true);
            // Camera type "qq" is refused in registration (registType 2), in binding, and in an
            // update that gives a faceId without a faceType. A binding without a faceId is refused
            // even with a valid type.
            Assert.Equal("摄像头类型不符合要求", Fields(R(m.PromPOSRegisterVipInfo(
                "{\"branchNo\":\"001\",\"operId\":\"1001\",\"keyValue\":\"F1\",\"registType\":2,\"faceType\":\"qq\"}")))[0].ErrorMessage);
            Assert.Equal("摄像头类型应为ali/wx", Fields(R(m.PromPOSVipBindingFaceid(
                "{\"vipNo\":\"V1\",\"operId\":\"1001\",\"faceId\":\"F1\",\"faceType\":\"qq\"}")))[0].ErrorMessage);
            Assert.Equal("摄像头类型不符合要求", Fields(R(m.PromPOSUpdateVIPInfo(
                "{\"vip_no\":\"V1\",\"type_no\":\"01\",\"vip_sex\":\"男\",\"faceId\":\"F1\"}")))[0].ErrorMessage);
            Assert.Equal("人脸识别码不能为空", Fields(R(m.PromPOSVipBindingFaceid(
                "{\"vipNo\":\"V1\",\"operId\":\"1001\",\"faceType\":\"wx\"}")))[0].ErrorMessage);
        }

        [Fact]
        public void VipNoIsBranchThenSecondsThenTwoRandomDigits()
        {
            var at = new DateTime(2024, 1, 2, 3, 4, 5);
            string no = new PromManager().CreateVipNo("001", at);
            // DateTimeOffset treats the unspecified-kind time as local, so the expected seconds
            // follow the machine's time zone; the suffix pattern allows 01 to 99 but never 00.
            Assert.Matches("^001" + new DateTimeOffset(at).ToUnixTimeSeconds() + "(0[1-9]|[1-9][0-9])$", no);
        }

        [Fact]
        public void StoredValueJobsFindNoBranchMemberOrTicketOnAnEmptyServer()
        {
            PromManager m = TestHost.Init(true);
            // no operId: it falls back to 1001; the branch list is empty
            ResultClass r = R(m.PromPOSVipRechargeInfo("{\"branchNo\":\"001\",\"payWay\":\"RMB\",\"addAmt\":10,\"vipNo\":\"V1\",\"stockNo\":\"01\"}"));
            // With no branches in the empty database, the top-up fails on branch 001 with
            // ErrorCode "0".
            Assert.Equal(("0", "门店编码系统中不存在"), (r.ErrorCode, r.ErrorMessage));
            r = R(m.PromPOSVIPRechargePay("{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"flowNo\":\"F1\",\"saleAmt\":10,\"payAmt\":10,\"operId\":\"1001\"}"));
            Assert.Equal(("101", "请输入正确的会员卡号，卡号不存在！"), (r.ErrorCode, r.ErrorMessage));
            r = R(m.PromPOSQueryVipAmountData("{\"flowNo\":\"F1\",\"branchNo\":\"001\"}"));
            // A ticket query for an unknown flow number finds no data.
            Assert.Equal(("0", "查询不到数据"), (r.ErrorCode, r.ErrorMessage));
        }

        [Fact]
        public void InCloudModeLookupsGiveYuanOrNotFoundAndAReturnIsRefunded()
        {
            PromManager m = TestHost.Init(true);
            var paths = new List<string>();
            using (TestHost.Cloud(new Dictionary<string, string>
            {
                ["/member/account/face"] = "{\"returnCode\":1000,\"dataInfo\":[{\"cardNo\":\"V1\",\"status\":1}]}",
                ["/member/account/get"] = "{\"returnCode\":1000,\"dataInfo\":{\"cardNo\":\"V1\",\"status\":1,\"levelNo\":\"01\",\"limitQuantity\":9}}",
                ["/finance/account/get"] = "{\"returnCode\":1000,\"dataInfo\":{\"cardNo\":\"V1\",\"balance\":5000,\"consumeAmount\":1234}}",
                ["/member/level/list"] = "{\"returnCode\":1000,\"dataInfo\":[{\"levelNo\":\"01\",\"financeAbility\":1}]}"
            }, paths))
            {
                // The finance account's consumeAmount 1234 comes back as pay_sumamt 12.34, that
                // is, divided by 100.
                Assert.Equal(12.34m, JsonConvert.DeserializeObject<ResultResponse<t_zt_vip_info>>(m.PromPOSGetVipInfoByFaceid("FACE1")).data.pay_sumamt);
                // States 1 with retFlowNo F2 is a return. The paths recorded after the block show
                // that the refund path was called and the add path was not.
                ResultClass r = R(m.PromPOSVIPRechargePay("{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"flowNo\":\"F3\",\"retFlowNo\":\"F2\",\"saleAmt\":10,\"payAmt\":10,\"operId\":\"1001\",\"states\":1}"));
                Assert.Equal("1", r.ErrorCode);
            }
            Assert.Contains("/finance/order/refund", paths);
            Assert.DoesNotContain("/finance/order/add", paths);
            // The same paths list is reused; a mobile lookup with an empty match list gives
            // ErrorCode "101".
            using (TestHost.Cloud(new Dictionary<string, string> { ["/member/account/mobile"] = "{\"returnCode\":1000,\"dataInfo\":[]}" }, paths))
                Assert.Equal("101", R(m.PromPOSGetVipInfo("13900000000")).ErrorCode);
        }

        [Fact]
        public void StoredValuePayChecksTheRequestAndIsRefusedAtAnOfflineTill()
        {
            PromManager m = TestHost.Init(true);
            // a return (states 1) must name the original ticket
            ResultClass r = R(m.PromPOSVIPRechargePay("{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"flowNo\":\"F2\",\"saleAmt\":10,\"payAmt\":10,\"operId\":\"1001\",\"states\":1}"));
            // A return without retFlowNo is refused with ErrorCode "0" before any lookup.
            Assert.Equal(("0", "退货小票号不能为空"), (r.ErrorCode, r.ErrorMessage));
            // A negative payAmt fails the pay request's field check, and an unknown payWay fails
            // the top-up's.
            Assert.Equal("支付金额不正确", Fields(R(m.PromPOSVIPRechargePay(
                "{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"flowNo\":\"F2\",\"saleAmt\":10,\"payAmt\":-1,\"operId\":\"1001\"}")))[0].ErrorMessage);
            Assert.Equal("付款方式不符合规定", Fields(R(m.PromPOSVipRechargeInfo(
                "{\"branchNo\":\"001\",\"payWay\":\"XXX\",\"addAmt\":10,\"vipNo\":\"V1\",\"stockNo\":\"01\"}")))[0].ErrorMessage);

            // Re-initialising in till mode turns the same valid request into the Offline refusal.
            m = TestHost.Init(false);
            Assert.Equal(Offline, R(m.PromPOSVIPRechargePay("{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"flowNo\":\"F2\",\"saleAmt\":10,\"payAmt\":10,\"operId\":\"1001\"}")).ErrorMessage);
        }

        [Fact]
        public void PointJobsFindNoMemberOrTicketOnAnEmptyServer()
        {
            PromManager m = TestHost.Init(true);
            ResultClass r = R(m.PromPOSUpOrDownAcc("{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"operId\":\"1001\",\"addOrDec\":true,\"dclAcc\":5}"));
            Assert.Equal(("101", "请输入正确的会员卡号，卡号不存在！"), (r.ErrorCode, r.ErrorMessage));
            r = R(m.PromPOSAccPay("{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"operId\":\"1001\",\"dclAcc\":5,\"payAmt\":1}"));
            Assert.Equal(("101", "请输入正确的会员卡号，卡号不存在！"), (r.ErrorCode, r.ErrorMessage));
            r = R(m.PromPOSQueryVipAccData("{\"flowNo\":\"F1\",\"branchNo\":\"001\"}"));
            Assert.Equal(("0", "查询不到数据"), (r.ErrorCode, r.ErrorMessage));
            // SetVipLimit on an unknown card at the server only has to return without throwing.
            m.SetVipLimit("V1");
        }

        [Fact]
        public void PointRequestsNeedAtLeastOnePointAndAShortMemo()
        {
            PromManager m = TestHost.Init(true);
            // Half a point is below one point and is refused; a 51-character memo is refused as
            // too long.
            Assert.Equal("操作积分不合理", Fields(R(m.PromPOSAccPay(
                "{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"operId\":\"1001\",\"dclAcc\":0.5,\"payAmt\":1}")))[0].ErrorMessage);
            Assert.Equal("备注输入超长，请重新输入", Fields(R(m.PromPOSUpOrDownAcc(
                "{\"vipNo\":\"V1\",\"branchNo\":\"001\",\"operId\":\"1001\",\"dclAcc\":5,\"memo\":\"" + new string('a', 51) + "\"}")))[0].ErrorMessage);
        }

        [Fact]
        public void SetVipLimitAtTheTillUsesUpOnePurchaseOfTheLocalMember()
        {
            TestHost.Init(false);
            SqliteHelper local = SpContext.GetMcContext().sqliteHelp;
            local.ExecuteSql("insert into t_zt_vip_info(vip_no,type_no,status,limit_qty) values(@no,'01','0',3)",
                new[] { new SQLiteParameter("@no", "V1") });
            // The padded card number still finds V1, and one call lowers limit_qty from 3 to 2.
            new PromManager().SetVipLimit(" V1 ");
            Assert.Equal(2, SISString.TryInt(local.GetSingle("select limit_qty from t_zt_vip_info where vip_no = 'V1'")));
        }

        [Fact]
        public void DistributorJobsFindNoDistributorOnAnEmptyServer()
        {
            PromManager m = TestHost.Init(true);
            const string unknown = "请输入正确的分销员卡号，卡号不存在！";
            Assert.Equal(unknown, R(m.PromWxsfDistributionCash("V1", 10)).ErrorMessage);
            decimal real = 5;
            Assert.Equal(unknown, R(m.PromWxsfDistributionCashToWx("V1", 10, "O1", ref real)).ErrorMessage);
            // With the distributor unknown, the ref amount passed in is left at 5.
            Assert.Equal(5, real);
            ResultClass r = R(m.PromWxsfDistributionIncome("V1"));
            Assert.Equal(("0", unknown), (r.ErrorCode, r.ErrorMessage));
            // A blank card number is refused with its own message.
            Assert.Equal("分销员卡号不能为空！", R(m.PromWxsfDistributionIncome(" ")).ErrorMessage);

            m = TestHost.Init(false);
            // In till mode the cash-out answers with the Offline message.
            Assert.Equal(Offline, R(m.PromWxsfDistributionCash("V1", 10)).ErrorMessage);
        }
    }
}
