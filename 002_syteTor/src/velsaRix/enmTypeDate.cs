/*
 * Selects whether a date-time value is handled in full, as a date only or as a time only.
 */
namespace syteTor.velsaRix
{
    public enum enmTypeDate
    {
        etd_Full, 
        etd_OnlyDate,
        etd_OnlyTime
    }
}
