/*
 * Base user control that runs application-wide set-up once, from its static constructor, and
 * thread set-up for every instance it creates. Subclasses can register objects or actions to
 * dispose, and Dispose releases them in the order they were registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    [ToolboxItem(false)]
    [ExcludeFromCodeCoverage]
    public class IxridexUserControl : XtraUserControl
    {
        static IxridexUserControl()
        {
            ControlUtils.PerformApplicationInitialization();
        }

        private readonly List<IDisposable> toDispose = new List<IDisposable>();

        public IxridexUserControl()
        {
            ControlUtils.PerformUIThreadInitialization();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This runs only when disposing is true, so a call from a finalizer does not touch
                // the registered objects.
                foreach (IDisposable disp in this.toDispose)
                {
                    disp.Dispose();
                }
                // Clearing the list stops a second Dispose call from disposing the same objects
                // again.
                this.toDispose.Clear();
            }

            base.Dispose(disposing);
        }

        protected void CallOnDispose(Action action)
        {
            // Wraps the action as a disposable so it runs in order with the objects registered for
            // disposal.
            this.toDispose.Add(new DisposableAction(action));
        }

        protected void DisposeObjectOnDispose(IDisposable obj)
        {
            this.toDispose.Add(obj);
        }
    }
}
