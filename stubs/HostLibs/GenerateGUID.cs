// Stands in for SISS.GUID.GenerateGUID, the maker's id library, which can't be had: Do() hands out a new
// unique id. Callers store it as pos_no (char(40)), so it is a GUID's 32 hex digits without dashes.
namespace SISS.GUID
{
    public static class GenerateGUID
    {
        public static string Do()
        {
            return System.Guid.NewGuid().ToString("N").ToUpperInvariant();
        }
    }
}
