/*
 * Markets a homepage can target; Program parses them by exact name.
 */
namespace CYDAVIK.Core.V1.Utils
{
    public enum MarketLocation
    {
        US,
        INTERNATIONAL
    }
}
