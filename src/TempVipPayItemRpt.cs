/*
 * Carries a date range, vip, branch and operator filters, and paging values; DateTime members read
 * as DateTime.MinValue when left unset.
 */
using System;

namespace PubVIP
{
    public class TempVipPayItemRpt
    {
        public DateTime dtBegin { get; set; }
        public DateTime dtEnd { get; set; }        
        public string vipNo { get; set; }
        public string branchNo { get; set; }
        public string operId { get; set; }       

        public int pageIndex { get; set; }
        public int pageSize { get; set; }
        public int totalCount { get; set; }
    }
}
