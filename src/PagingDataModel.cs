/*
 * Carries paging inputs (sort string, page index and size, an all-data flag) alongside a row
 * count, a result DataTable and a string-to-decimal map, all as plain auto-properties.
 */
using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    public class PagingDataModel
    {
       public string OrderStr { get; set; }
       public int PageIndex { get; set; }
       public int PageSize { get; set; }
       public int RowCount { get; set; }

       //是否获取所有数据
       public bool GeAllData { get; set; }

       public DataTable ResultDt { get; set; }

       public Dictionary<string, decimal> DicSum { get; set; }
       public string ColSortStr { get; set; }

    }
}
