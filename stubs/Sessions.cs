// Stand-in for Keysight's IO libraries and VISA: sessions open only on the
// resources that VISA_RESOURCES lists (';'-separated), by default one M9300A in slot 10.
using Keysight.ModularInstruments.Common.IO;
using System;

namespace Keysight.ModularInstruments
{
    public interface IApiSession
    {
    }

    public class CoreApiSession : IApiSession
    {
    }
}

namespace Keysight.ModularInstruments.Common.IO
{
    public interface ISession : IDisposable
    {
    }

    public class VisaSession : ISession
    {
        internal string Resource { get; set; }

        public void Dispose()
        {
            Resource = null;
        }
    }
}

namespace Keysight.ModularInstruments.Core.Utility
{
    public static class Support
    {
        public static void OpenSession(ISession session, string visaResource, int timeout)
        {
            string resources = Environment.GetEnvironmentVariable("VISA_RESOURCES") ?? "PXI::CHASSIS1::SLOT10";
            if (Array.IndexOf(resources.Split(';'), visaResource) < 0)
            {
                throw new InvalidOperationException("VISA resource not found: " + visaResource);
            }
            ((VisaSession)session).Resource = visaResource;
        }
    }
}
