// Stand-in for Keysight's M9300 driver and the M9300A module: the reference
// settings live in memory, and the module locks once initialized on an open session.
using Keysight.ModularInstruments;
using Keysight.ModularInstruments.Common.IO;
using Keysight.ModularInstruments.M9xxxSupport;
using System;
using System.Collections.Generic;

namespace Keysight.ModularInstruments.M9xxxSupport
{
    public interface IM9xxxReference
    {
        bool Locked { get; }

        bool UseExternalReference { get; set; }

        double ExternalReferenceFrequency { get; set; }

        void Apply(bool wait);

        void Close();
    }
}

namespace Agilent.ModularInstruments.M9300
{
    public class ErrorLog
    {
        private List<Exception> mErrors = new List<Exception>();

        public void AddError(Exception error)
        {
            mErrors.Add(error);
        }
    }

    public class ReferenceModule : IM9xxxReference
    {
        private VisaSession mSession;

        public bool Locked { get; private set; }

        public bool UseExternalReference { get; set; }

        public double ExternalReferenceFrequency { get; set; }

        public ErrorLog ErrorLog { get; } = new ErrorLog();

        public ReferenceModule(IApiSession apiSession, string name, int id, ISession session, object options, IDictionary<string, string> attributes)
        {
            mSession = (VisaSession)session;
        }

        public void Initialize()
        {
            Locked = mSession.Resource != null;
        }

        public void Apply(bool wait)
        {
        }

        public void Close()
        {
            mSession.Dispose();
            Locked = false;
        }
    }
}
