/*
 * Opens an M9300 reference wrapper, prints its lock state and source, then switches to 10 MHz
 * external, 100 MHz external and back to Internal, printing after each change, before the using
 * block disposes it.
 */
using System;

namespace Keysight.IINA.mmWave.Example
{
    public static class Program
    {
        public static void Main()
        {
            using (M9300Wrapper reference = new M9300Wrapper())
            {
                Console.WriteLine("Locked: {0}, Source: {1}", reference.Locked, reference.Source);
                foreach (ReferenceSource source in new[] { ReferenceSource.Ext10MHz, ReferenceSource.Ext100MHz, ReferenceSource.Internal })
                {
                    reference.Source = source;
                    Console.WriteLine("Locked: {0}, Source: {1}", reference.Locked, reference.Source);
                }
            }
        }
    }
}
