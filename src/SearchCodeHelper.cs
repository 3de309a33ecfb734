/*
 * Maps a SearchCodeFlag to grid columns, LIKE filter parameters and lookup data. GetData picks a
 * GCommonBll query by flag and passes the first search value, trimmed for the exact flags or with
 * a trailing % for the rest. For VipType it switches to YunVipBll when the shared context's
 * Gparam.Yun_YesOrNo is "1". The static _spCon is shared by every instance and by the static
 * methods; the constructor sets it, and GetData fills it if it is still null.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    public class SearchCodeHelper
    {
        private SearchCodeFlag searchCode;
        /// <summary>
        /// Because this field is static, every instance and the static GetData read the same
        /// context, and each constructor call reassigns it to the same singleton from
        /// SpContext.GetMcContext.
        /// </summary>
        private static SpContext _spCon;
        private ListParams listParams;
        private List<object> list;
        private string lbText;

        public SearchCodeHelper()
        {
            _spCon = SpContext.GetMcContext();
        }
        /// <summary>
        /// 查询代码 类
        /// </summary>
        public SearchCodeFlag SearchCode { get => searchCode; set => searchCode = value; }

        public ListParams ListParams { get => listParams; set => listParams = value; }

        public List<Object> List { get => list; set => list = value; }

        public string LbText { get => lbText; set => lbText = value; }

        /// <summary>
        /// 顯示欄位 【編碼，名稱】
        /// </summary>
        /// <param name="searchCodeFlag"></param>
        /// <returns></returns>
        public static List<object> GetColumnsList(SearchCodeFlag searchCodeFlag)
        {
            // ItemClsNo through Cashier share the same two columns, type_no and type_name; any
            // other flag, such as Stock, Payment or the exact variants, gets an empty list.
            List<object> list = new List<object>();
            switch (searchCodeFlag)
            {
                case SearchCodeFlag.ItemClsNo:
                case SearchCodeFlag.ItemBrandNo:
                case SearchCodeFlag.VipType:
                case SearchCodeFlag.Branch:
                case SearchCodeFlag.BranchAll:
                case SearchCodeFlag.ItemInfo:
                case SearchCodeFlag.supCust:
                case SearchCodeFlag.SaleMan:
                case SearchCodeFlag.Cashier:
                    list.Add(new DataColumnParm("type_no", "编码", 120));
                    list.Add(new DataColumnParm("type_name", "名称", 200));
                    break;
            }
            return list;
        }
        /// <summary>
        /// 傳入WHERE參數
        /// </summary>
        /// <param name="searchCodeFlag"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static ListParams GetListBllParms(SearchCodeFlag searchCodeFlag, params string[] values)
        {
            // Only the first value is used, wrapped as %value% for a LIKE on type_no, so "01"
            // becomes "%01%" and no value gives "%%". BranchAll, SaleMan, Cashier and other
            // unlisted flags return an empty ListParams.
            var value = string.Empty;
            if (values.Length > 0)
            {
                value = values[0];
            }
            ListParams list = new ListParams();
            switch (searchCodeFlag)
            {
                case SearchCodeFlag.ItemClsNo:
                case SearchCodeFlag.ItemBrandNo:
                case SearchCodeFlag.VipType:
                case SearchCodeFlag.Branch:
                case SearchCodeFlag.ItemInfo:
                case SearchCodeFlag.supCust:
                    list.Add("type_no", ComparOperators.Like, ParamDataType.String, string.Format("%{0}%", value));
                    break;
            }
            return list;
        }

        /// <summary>
        /// 获取数据(值)
        /// </summary>
        /// <param name="searchCodeFlag"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static DataTable GetData(SearchCodeFlag searchCodeFlag, params string[] values)
        {
            // The context is fetched here when no instance was constructed first, since this
            // method is static.
            if (_spCon == null)
            {
                _spCon = SpContext.GetMcContext();
            }
            var value = string.Empty;
            if (values == null || values.Length == 0)
            {
                values = new string[] { "" };
            }
            else
            {
                value = values[0];
            }
            // Exact flags pass the trimmed value as it is; all others get a trailing %, so "01"
            // becomes "01%" and no value becomes "%".
            if (searchCodeFlag == SearchCodeFlag.ItemClsNoExact || searchCodeFlag == SearchCodeFlag.ItemInfoExact)
            {
                value = SISString.TryStr(value);
            }
            else
            {
                value = SISString.TryStr(value) + "%";
            }
            DataTable tab = null;

            switch (searchCodeFlag)
            {
                //商品系列查询编码
                case SearchCodeFlag.ItemClsNo:
                case SearchCodeFlag.ItemClsNoExact:
                    tab = GCommonBll.GetItemClsOrBrand(value, "itemcls");
                    break;
                case SearchCodeFlag.ItemBrandNo:
                    tab = GCommonBll.GetItemClsOrBrand(value, "itembrand");
                    break;
                case SearchCodeFlag.Branch:
                    tab = GCommonBll.GetItemClsOrBrand(value, "branch");
                    break;
                case SearchCodeFlag.BranchAll:
                    tab = GCommonBll.GetItemClsOrBrand(value, "branchall");
                    break;
                case SearchCodeFlag.Stock:
                    tab = GCommonBll.GetItemClsOrBrand(value, "stock");
                    break;
                case SearchCodeFlag.ItemInfo:
                case SearchCodeFlag.ItemInfoExact:
                    tab = GCommonBll.GetItemClsOrBrand(value, "iteminfo");
                    break;
                case SearchCodeFlag.VipType:
                    // When Yun_YesOrNo is "1", VipType does not use the search value and calls
                    // YunVipBll.GetYunVipType instead; Gparam must already be set on the shared
                    // context.
                    if (_spCon.Gparam.Yun_YesOrNo == "1")
                    {
                        var bll = new YunVipBll();
                        tab = bll.GetYunVipType();
                    }
                    else
                    {
                        tab = GCommonBll.GetVipTypeCode(value);
                    }
                    break;
                case SearchCodeFlag.supCust:
                    tab = GCommonBll.GetItemClsOrBrand(value, "supcust");
                    break;
                case SearchCodeFlag.SaleMan:
                    tab = GCommonBll.GetItemClsOrBrand(value, "saleman");
                    break;
                case SearchCodeFlag.Payment:
                    tab = GCommonBll.GetItemClsOrBrand(value, "payment");
                    break;
                case SearchCodeFlag.Cashier:
                    tab = GCommonBll.GetSysOperator(value);
                    break;
            }
            // A flag with no case leaves tab null.
            return tab;
        }

    }
}
