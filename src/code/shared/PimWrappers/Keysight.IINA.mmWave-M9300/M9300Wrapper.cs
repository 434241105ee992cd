/*
 * Wraps a reference-clock module so callers can read its lock state and choose an internal or
 * external 10 MHz or 100 MHz reference. The constructor opens the module by chassis and slot
 * address and falls back to a second resource name. If both attempts fail, the module field stays
 * null: Locked reads false, Source reads Internal, and setting Source does nothing.
 * CreateReference uses a named mutex so that only one opener works at a time, then opens a VISA
 * session and builds and initializes the module. Dispose closes the module once.
 */
using Agilent.ModularInstruments.M9300;
using Keysight.ModularInstruments;
using Keysight.ModularInstruments.Common.IO;
using Keysight.ModularInstruments.Core.Utility;
using Keysight.ModularInstruments.M9xxxSupport;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Keysight.IINA.mmWave
{
    public class M9300Wrapper : IReference, IDisposable
    {
        /// <summary>
        /// Null when neither resource opened or after Dispose, so every member checks it before
        /// use.
        /// </summary>
        private IM9xxxReference mRefMod;

        private bool mDisposed;

        public bool Locked
        {
            get
            {
                return mRefMod != null && mRefMod.Locked;
            }
        }

        public ReferenceSource Source
        {
            get
            {
                if (mRefMod == null)
                {
                    return ReferenceSource.Internal;
                }
                if (!mRefMod.UseExternalReference)
                {
                    return ReferenceSource.Internal;
                }
                // The external frequency matches within 1 Hz, so 10000000.4 reads as Ext10MHz; any
                // other external frequency reads as Unknow.
                if (Math.Abs(mRefMod.ExternalReferenceFrequency - 10000000.0) < 1)
                {
                    return ReferenceSource.Ext10MHz;
                }
                if (Math.Abs(mRefMod.ExternalReferenceFrequency - 100000000.0) < 1)
                {
                    return ReferenceSource.Ext100MHz;
                }
                return ReferenceSource.Unknow;
            }
            set
            {
                if (mRefMod == null)
                {
                    return;
                }
                // Values other than the three cases, such as Unknow, leave the module unchanged;
                // each case sets its fields first and then calls Apply(true).
                switch (value)
                {
                    case ReferenceSource.Internal:
                        mRefMod.UseExternalReference = false;
                        mRefMod.Apply(true);
                        break;
                    case ReferenceSource.Ext10MHz:
                        mRefMod.UseExternalReference = true;
                        mRefMod.ExternalReferenceFrequency = 10000000.0;
                        mRefMod.Apply(true);
                        break;
                    case ReferenceSource.Ext100MHz:
                        mRefMod.UseExternalReference = true;
                        mRefMod.ExternalReferenceFrequency = 100000000.0;
                        mRefMod.Apply(true);
                        break;
                }
            }
        }

        public M9300Wrapper()
        {
            try
            {
                // Any exception from the slot address moves on to the second resource name.
                mRefMod = CreateReference("PXI::CHASSIS1::SLOT10");
            }
            catch (Exception)
            {
                // A second failure is swallowed, leaving mRefMod null.
                try
                {
                    mRefMod = CreateReference("M9300A");
                }
                catch
                {
                    //not found, fail silently.
                }
            }
        }

        private IM9xxxReference CreateReference(string visaResource)
        {
            IApiSession apiSession = new CoreApiSession();
            ISession session = null;
            Mutex mutex = null;
            try
            {
                ReferenceModule result = null;
                Dictionary<string, string> attrs = new Dictionary<string, string>();
                // The mutex is named, so every opener using this name waits on the same lock; if
                // 20000 ms pass without it, result stays null and null is returned.
                mutex = new Mutex(false, "9b8325ce-e8fa-4320-9d0a-93780236615d");
                if (mutex.WaitOne(20000))
                {
                    session = new VisaSession();
                    Support.OpenSession(session, visaResource, 10000);
                    result = new ReferenceModule(apiSession, "Reference", 4665, session, null, attrs);
                    // The module now holds the session, so clearing the local keeps the catch
                    // block from disposing it.
                    session = null;
                    try
                    {
                        // Initialization errors go to the module's ErrorLog instead of being
                        // thrown, so a module is still returned.
                        result.Initialize();
                    }
                    catch (Exception ex)
                    {
                        result.ErrorLog.AddError(ex);
                    }
                }
                return result;
            }
            catch
            {
                // Disposes the session only when the failure came before it was handed to the
                // module.
                session?.Dispose();
                throw;
            }
            finally
            {
                mutex?.ReleaseMutex();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing, and so does a call with disposing false.
            if (mDisposed || !disposing)
            {
                return;
            }
            mRefMod?.Close();
            mRefMod = null;
            mDisposed = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
