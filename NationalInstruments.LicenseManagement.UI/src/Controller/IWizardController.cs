using System;
using NationalInstruments.LicenseManagement.EngineInterface;

namespace NationalInstruments.LicenseManagement.UI.Controller
{
    /// <summary>
    /// Runs the activation wizard; its steps call back here for the user's choices.
    /// </summary>
    internal interface IWizardController : IDisposable
    {
        /// <summary>
        /// Shows the wizard modally and returns the user's choice.
        /// </summary>
        WizardResponse ShowWizard();

        /// <summary>
        /// Sends the activation requests of the serial numbers entered.
        /// </summary>
        void Activate();

        /// <summary>
        /// Starts the evaluation of the core product and closes the wizard.
        /// </summary>
        void Evaluate();

        /// <summary>
        /// Closes the wizard so the activated product launches.
        /// </summary>
        void Launch();

        /// <summary>
        /// Closes the wizard without launching.
        /// </summary>
        void Exit();
    }
}
