/*
 * xUnit tests that run M9300Wrapper over the stubbed session layer, choosing which VISA resources
 * exist through VISA_RESOURCES before each construction. They then check the lock flag, the source
 * that reads back, and repeated disposal.
 */
using System;
using Xunit;

namespace Keysight.IINA.mmWave.Tests
{
    public class M9300WrapperTests
    {
        /// <summary>
        /// The variable is process-wide and stays set after a test ends, so every test sets it here
        /// instead of relying on the stub's default slot 10 resource.
        /// </summary>
        private static M9300Wrapper Open(string resources)
        {
            Environment.SetEnvironmentVariable("VISA_RESOURCES", resources);
            return new M9300Wrapper();
        }

        [Fact]
        public void OpensModuleInSlot10()
        {
            using (M9300Wrapper reference = Open("PXI::CHASSIS1::SLOT10"))
            {
                Assert.True(reference.Locked);
                Assert.Equal(ReferenceSource.Internal, reference.Source);
            }
        }

        [Fact]
        public void OpensAliasWhenSlot10IsAbsent()
        {
            using (M9300Wrapper reference = Open("M9300A"))
            {
                Assert.True(reference.Locked);
            }
        }

        [Fact]
        public void StaysWithoutModuleWhenNoneIsPresent()
        {
            // "".Split(';') gives one empty entry, so the stub's OpenSession rejects any named
            // resource; the wrapper is still expected to construct, stay unlocked and keep
            // reporting Internal after Ext10MHz is selected.
            using (M9300Wrapper reference = Open(""))
            {
                reference.Source = ReferenceSource.Ext10MHz;
                Assert.False(reference.Locked);
                Assert.Equal(ReferenceSource.Internal, reference.Source);
            }
        }

        [Fact]
        public void SourceReadsBackWhatIsSelected()
        {
            using (M9300Wrapper reference = Open("PXI::CHASSIS1::SLOT10"))
            {
                foreach (ReferenceSource source in new[] { ReferenceSource.Ext10MHz, ReferenceSource.Ext100MHz, ReferenceSource.Internal })
                {
                    reference.Source = source;
                    Assert.Equal(source, reference.Source);
                }
            }
        }

        [Fact]
        public void DisposeClosesModuleAndRepeatsHarmlessly()
        {
            // Dispose is called twice without a using block, so the second call must not throw and
            // Locked must still be readable afterwards.
            M9300Wrapper reference = Open("PXI::CHASSIS1::SLOT10");
            reference.Dispose();
            reference.Dispose();
            Assert.False(reference.Locked);
        }
    }
}
