/*
 * Lists the three period lengths: month, quarter and year, valued zero to two.
 */
namespace NorteNix.Models
{
    public enum PeriodType
    {
        month,
        quarter,
        year
    };
}
