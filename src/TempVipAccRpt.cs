/*
 * Carries a date range, vip and branch filters, vip type and status strings, and paging values for
 * a member account report; it has no logic and checks nothing.
 */
using System;

namespace PubVIP
{
    public class TempVipAccRpt
    {
        public DateTime dtBegin { get; set; }
        public DateTime dtEnd { get; set; }        
        public string vipNo { get; set; }
        public string vipFlow { get; set; }
        public string branchNo { get; set; }
        public string vipType { get; set; }    
        public string status { get; set; }

        public int pageIndex { get; set; }
        public int pageSize { get; set; }
        public int totalCount { get; set; }
    }
}
