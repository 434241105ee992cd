/*
 * Reference choices: internal, or external at 10 MHz or 100 MHz.
 */
namespace Keysight.IINA.mmWave
{
    public enum ReferenceSource
    {
        Internal,
        Ext10MHz,
        Ext100MHz,
        Unknow
    }
}
