using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.LicenseManager;
using NationalInstruments.LicenseManagement.LicenseManager.View;
using NationalInstruments.LicenseManagement.UI.Common;
using Xunit;

namespace NationalInstruments.LicenseManagement.Tests.LicenseManager
{
    /// <summary>
    /// xUnit creates a new instance for each test, so calls, files and messageBox start empty every
    /// time.
    /// </summary>
    public class ProgramRunApplicationTests
    {
        private readonly List<string> calls = new List<string>();
        private readonly FakeFiles files = new FakeFiles();
        private readonly FakeMessageBox messageBox = new FakeMessageBox();

        /// <summary>
        /// Shares the calls list with FakeSplash, so the relative order of Hide, Run and Exit can
        /// be checked.
        /// </summary>
        private class FakeApplication : IApplicationAdapter
        {
            public FakeApplication(List<string> calls) { Calls = calls; }
            public List<string> Calls { get; }
            public void Run(IFrmMainAdapter frmMain) { Calls.Add("Run"); }
            public void Exit() { Calls.Add("Exit"); }
        }

        private class FakeSplash : IFrmSplashScreenAdapter
        {
            public FakeSplash(List<string> calls) { Calls = calls; }
            public List<string> Calls { get; }
            public void HideSplashScreen() { Calls.Add("Hide"); }
        }

        /// <summary>
        /// Acts as both factory and form. Create throws Error when set and otherwise returns
        /// itself, so disposal can be checked.
        /// </summary>
        private class FakeFactory : IFrmMainAdapterFactory, IFrmMainAdapter
        {
            public Exception Error { get; set; }
            public bool Disposed { get; private set; }
            public FrmMain InnerFrmMain => null;
            public IFrmMainAdapter Create()
            {
                if (Error != null)
                {
                    throw Error;
                }

                return this;
            }

            public void Dispose() { Disposed = true; }
        }

        private class FakeFiles : IFileAdapter
        {
            public HashSet<string> Existing { get; } = new HashSet<string>();
            public List<string> Deleted { get; } = new List<string>();
            /// <summary>
            /// Only paths added to Existing exist; Delete only records the path.
            /// </summary>
            public bool Exists(string path) => Existing.Contains(path);
            public void Delete(string path) { Deleted.Add(path); }
        }

        private class FakeMessageBox : IMessageBoxAdapter
        {
            public List<string> Shown { get; } = new List<string>();
            public DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
            {
                Shown.Add(caption + "|" + message);
                return DialogResult.OK;
            }
        }

        private void Run(FakeFactory factory)
        {
            Program.RunApplication(new FakeApplication(calls), new FakeSplash(calls), factory, files, messageBox);
        }

        private static ConfigurationErrorsException ConfigError(string file)
        {
            return new ConfigurationErrorsException("Configuration system failed to initialize",
                new ConfigurationErrorsException("Root element is missing.", file, 1));
        }

        [Fact]
        public void NormalStartHidesSplashThenRunsAndDisposesTheForm()
        {
            var factory = new FakeFactory();
            Run(factory);
            // The splash is hidden before Run, and the form is disposed after Run returns.
            Assert.Equal(new[] { "Hide", "Run" }, calls);
            Assert.True(factory.Disposed);
            Assert.Empty(messageBox.Shown);
        }

        [Fact]
        public void CorruptUserConfigIsDeletedMessageShownAndExitCalled()
        {
            const string file = "/home/user/.config/app/user.config";
            files.Existing.Add(file);
            // A broken user.config that exists is deleted. The internal-error message is shown
            // under the full product name, and Exit follows Hide.
            Run(new FakeFactory { Error = ConfigError(file) });
            Assert.Equal(new[] { file }, files.Deleted);
            Assert.Equal(new[] { Localizer.GetString("Global.IXRIDEXFullName") + "|" + Localizer.GetString("LicenseManager.InternalExceptionMessage") }, messageBox.Shown);
            Assert.Equal(new[] { "Hide", "Exit" }, calls);
        }

        [Fact]
        public void CorruptUserConfigAlreadyGoneIsNotDeletedButReported()
        {
            // When the named user.config does not exist, nothing is deleted, but the message and
            // Exit still happen.
            Run(new FakeFactory { Error = ConfigError("/tmp/user.config") });
            Assert.Empty(files.Deleted);
            Assert.Single(messageBox.Shown);
            Assert.Contains("Exit", calls);
        }

        [Fact]
        public void OtherConfigurationFileErrorPropagates()
        {
            var error = ConfigError("/tmp/app.exe.config");
            // An error naming any other config file is rethrown as the same instance, with no
            // message and no Exit.
            Assert.Same(error, Assert.Throws<ConfigurationErrorsException>(() => Run(new FakeFactory { Error = error })));
            Assert.Empty(messageBox.Shown);
            Assert.DoesNotContain("Exit", calls);
        }

        [Fact]
        public void AnyOtherErrorPropagates()
        {
            Assert.Throws<InvalidOperationException>(() => Run(new FakeFactory { Error = new InvalidOperationException() }));
            // A configuration error with no inner exception also propagates. calls stays empty, so
            // the splash is never hidden on this path.
            Assert.Throws<ConfigurationErrorsException>(() => Run(new FakeFactory { Error = new ConfigurationErrorsException("no inner") }));
            Assert.Empty(messageBox.Shown);
            Assert.Empty(calls);
        }
    }

    public class ServerResponseNotifierTests
    {
        private class FakePopupManager : IPopupManager
        {
            public List<string> Shown { get; } = new List<string>();
            public DialogResult PopupConfirmation(Form ownerForm, string title, string message) => DialogResult.None;
            public DialogResult PopupConfirmation(Form ownerForm, string title, string message, IEnumerable<string> itemsList) => DialogResult.None;
            public void PopupInformation(Form ownerForm, string title, string message) { Shown.Add(title + "|" + message); }
            public void PopupInformation(Form ownerForm, string title, string message, IEnumerable<string> itemsList) { Shown.Add(title + "|" + message); }
            public void PopupSimple(Form ownerForm, string title, string message) { }
            public void PopupSimple(Form ownerForm, string title, string message, IEnumerable<string> itemsList) { }
            public DialogResult ShowModal(Form ownerForm, Form popupForm) => DialogResult.None;
        }

        /// <summary>
        /// expected is "caption|message" as the notifier passes them. closes means the owner ended
        /// up disposed or hidden.
        /// </summary>
        private static void Check(bool? result, string expected, bool closes)
        {
            UiThread.Run(() =>
            {
                var popups = new FakePopupManager();
                using (var owner = new Form())
                {
                    owner.Show();
                    ServerResponseNotifier.NotifyServerResponse(owner, result, popups);
                    Assert.Equal(new[] { expected }, popups.Shown);
                    Assert.Equal(closes, owner.IsDisposed || !owner.Visible);
                }
            });
        }

        [Fact]
        public void NullMeansNoRequestSentAndCloses()
        {
            // null means no request was sent; the message is shown as an error and the owner
            // closes.
            Check(null, "Global.ErrorMessageCaption|PopupManageClient.SendRequest.NoRequestSentMessage", true);
        }

        [Fact]
        public void FalseShowsTheErrorAndKeepsTheFormOpen()
        {
            // false shows the error and leaves the owner open, presumably so the user can try
            // again.
            Check(false, "Global.ErrorMessageCaption|PopupManageClient.SendRequest.ErrorMessage", false);
        }

        [Fact]
        public void TrueShowsSuccessAndCloses()
        {
            // true shows the success message under the dialog title and closes the owner.
            Check(true, "PopupManageClient.lblTitle|PopupManageClient.SendRequest.SuccessMessage", true);
        }
    }
}
