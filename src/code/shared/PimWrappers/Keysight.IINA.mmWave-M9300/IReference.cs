/*
 * Contract for a frequency reference: a read-only lock flag and a selectable source.
 */
namespace Keysight.IINA.mmWave
{
    public interface IReference
    {
        bool Locked { get; }

        ReferenceSource Source { get; set; }
    }
}
