/*
 * A single shared stack of cleanup handlers for the module. Its private constructor runs once,
 * when the static field is initialized, and hooks SingletonDomainUnload to both DomainUnload and
 * ProcessExit. AddHandler pushes each handler while holding the static lock. When either event
 * fires, SingletonDomainUnload takes the same lock and calls every stored handler with the event's
 * own source and arguments.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Threading;

namespace CrtImplementationDetails
{
	internal class ModuleUninitializer : Stack
	{
		// Fields
		private static object _lock = new object();
		/// <summary>
		/// Creating the instance here is what subscribes to the unload events, so that happens
		/// exactly once.
		/// </summary>
		internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		// Methods
		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(_lock, ref lockTaken);
                // Prepares the delegate when it is added, so it can later run inside the
                // constrained region during unload.
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_lock);
                }
            }
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler handler = new EventHandler(this.SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		[PrePrepareMethod, SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Monitor.Enter(_lock, ref lockTaken);
                // The stack is enumerated rather than popped, so it still holds every handler
                // after a run.
                IEnumerator enumerator = GetEnumerator();

                try
                {
                    // A Stack enumerates from the most recently pushed item, so handlers run in
                    // reverse order of registration: if A is added before B, B runs first.
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_lock);
                }
            }
		}
	}

}
