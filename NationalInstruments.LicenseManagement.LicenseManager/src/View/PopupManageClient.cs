using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    /// <summary>
    /// Lets this client ask a network licence server for membership in its groups and send the
    /// user and computer fields the server asks for. Send goes through PermissionRequestHelper and
    /// the answer is shown by ServerResponseNotifier.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class PopupManageClient : IxridexSimpleForm
    {
        private const int PopupWidth = 460;
        private const int FieldTop = 216;
        private const int FieldHeight = 48;

        private readonly IServer server;
        private readonly List<DisplayGroup> groups;
        /// <summary>
        /// Each pair ties a field from the server to the text box that holds its edited value.
        /// Pairs keep the server's field order.
        /// </summary>
        private readonly List<KeyValuePair<ICustomField, TextBox>> userFields = new List<KeyValuePair<ICustomField, TextBox>>();
        private readonly List<KeyValuePair<ICustomField, TextBox>> computerFields = new List<KeyValuePair<ICustomField, TextBox>>();
        private IxridexLabelControl lblTitle;
        private IxridexLabelControl lblGroups;
        private CheckedListBox clbGroups;
        private IxridexSimpleButton btnSend;
        private IxridexSimpleButton btnCancel;

        /// <summary>
        /// A field with the value typed by the user, sent in place of the server's one.
        /// </summary>
        private class EditedField : ICustomField
        {
            public EditedField(ICustomField field, string value)
            {
                Id = field.Id;
                Name = field.Name;
                Value = value;
            }

            public string Id { get; private set; }
            public string Name { get; private set; }
            public string Value { get; private set; }
        }

        public PopupManageClient(IServer server)
        {
            InitializeComponent();
            this.server = server;
            // A server that could not be reached has no groups; the list then stays empty.
            groups = (server.Groups ?? Enumerable.Empty<IGroup>()).Select(group => new DisplayGroup(group)).ToList();
            foreach (var group in groups)
            {
                // Any status other than NotAMember starts ticked, so current members show as
                // checked.
                clbGroups.Items.Add(group, group.MembershipStatus != GroupMembershipStatus.NotAMember);
            }

            // top runs through both sections, so the computer fields sit under the user fields.
            // With no fields at all it stays 216, which puts the buttons at y 224 and makes the
            // client height 261. One user field makes it 216 + 22 + 48 = 286.
            int top = FieldTop;
            top = AddFields("PopupManageClient.lblUserInfo", server.UserInfo, userFields, top);
            top = AddFields("PopupManageClient.lblComputerInfo", server.ComputerInfo, computerFields, top);
            // With PopupWidth 460, Send sits at x 260 and Cancel at 360. Cancel's 88 px width ends
            // at 448, leaving a 12 px margin.
            btnSend.Location = new Point(PopupWidth - 200, top + 8);
            btnCancel.Location = new Point(PopupWidth - 100, top + 8);
            // Replaces the fixed height of 260 set in InitializeComponent, so the form fits the
            // added fields.
            ClientSize = new Size(PopupWidth, top + 45);
        }

        /// <summary>
        /// Adds a heading and one labelled text box per field below top; returns the next free
        /// position.
        /// </summary>
        private int AddFields(string headingLookup, IEnumerable<ICustomField> fields, List<KeyValuePair<ICustomField, TextBox>> boxes, int top)
        {
            var fieldList = (fields ?? Enumerable.Empty<ICustomField>()).ToList();
            if (!fieldList.Any())
            {
                return top;
            }

            Controls.Add(new IxridexLabelControl
            {
                Location = new Point(12, top),
                FontSemibold = true,
                ResourceLookupString = headingLookup,
            });
            top += 22;
            foreach (var field in fieldList)
            {
                Controls.Add(new IxridexLabelControl
                {
                    Location = new Point(20, top),
                    ResourceLookupString = "@" + field.Name,
                });
                var box = new TextBox
                {
                    Location = new Point(20, top + 18),
                    Size = new Size(PopupWidth - 40, 23),
                    Text = field.Value,
                };
                Controls.Add(box);
                boxes.Add(new KeyValuePair<ICustomField, TextBox>(field, box));
                // The label is at top and the box at top + 18. The box is 23 tall and ends at top
                // + 41, leaving 7 px before the next field.
                top += FieldHeight;
            }

            return top;
        }

        private static IEnumerable<ICustomField> GetEditedFields(IEnumerable<KeyValuePair<ICustomField, TextBox>> boxes)
        {
            // ToList reads every box now. At the send, both calls run before the await, so typing
            // during the request does not change what is sent.
            return boxes.Select(pair => new EditedField(pair.Key, pair.Value.Text)).ToList();
        }

        /// <summary>
        /// Only groups this client is not a member of can be ticked; ticking one marks it for a
        /// membership request.
        /// </summary>
        private void ClbGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The item is the same DisplayGroup object held in groups, so a status set here is
            // what the send passes on.
            var group = (DisplayGroup)clbGroups.Items[e.Index];
            if (group.MembershipStatus == GroupMembershipStatus.Member)
            {
                // Forcing the new value keeps a member's box ticked, so a click cannot uncheck it.
                e.NewValue = CheckState.Checked;
                return;
            }

            group.MembershipStatus = e.NewValue == CheckState.Checked ? GroupMembershipStatus.PendingAdd : GroupMembershipStatus.NotAMember;
        }

        private async void BtnSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled while the request runs so a second click cannot send again.
                btnSend.Enabled = false;
                bool? result = await PermissionRequestHelper.SubmitPermissionRequestsToServerAsync(server, GetEditedFields(userFields), GetEditedFields(computerFields), groups);
                ServerResponseNotifier.NotifyServerResponse(this, result, new DefaultPopupManager());
            }
            catch (Exception ex)
            {
                Logger.LogException("The Send button of the Manage Client dialog encountered error: {0}", ex);
                PopupManager.PopupInformation(this, "Global.ErrorMessageCaption", "PopupManageClient.SendRequest.ErrorMessage");
            }
            finally
            {
                // The form can be closed during the await, so the button is only touched while the
                // form still exists.
                if (!IsDisposed)
                {
                    btnSend.Enabled = true;
                }
            }
        }

        private void InitializeComponent()
        {
            lblTitle = new IxridexLabelControl();
            lblGroups = new IxridexLabelControl();
            clbGroups = new CheckedListBox();
            btnSend = new IxridexSimpleButton();
            btnCancel = new IxridexSimpleButton();
            SuspendLayout();
            //
            // lblTitle
            //
            lblTitle.Appearance.Font = new Font("Segoe UI Semibold", 12F);
            lblTitle.Location = new Point(12, 6);
            lblTitle.Name = "lblTitle";
            lblTitle.ResourceLookupString = "PopupManageClient.lblTitle";
            //
            // lblGroups
            //
            lblGroups.Location = new Point(12, 44);
            lblGroups.Name = "lblGroups";
            lblGroups.ResourceLookupString = "PopupManageClient.lblGroups";
            //
            // clbGroups
            //
            clbGroups.CheckOnClick = true;
            clbGroups.DisplayMember = "GroupName";
            clbGroups.IntegralHeight = false;
            clbGroups.Location = new Point(12, 64);
            clbGroups.Name = "clbGroups";
            clbGroups.Size = new Size(PopupWidth - 24, 140);
            clbGroups.TabIndex = 0;
            clbGroups.ItemCheck += ClbGroups_ItemCheck;
            //
            // btnSend
            //
            btnSend.Name = "btnSend";
            btnSend.ResourceLookupString = "PopupManageClient.btnSend";
            btnSend.Size = new Size(88, 25);
            btnSend.TabIndex = 1;
            btnSend.Click += BtnSend_Click;
            //
            // btnCancel
            //
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.ResourceLookupString = "Global.Cancel";
            btnCancel.Size = new Size(88, 25);
            btnCancel.TabIndex = 2;
            //
            // PopupManageClient
            //
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(PopupWidth, 260);
            Controls.Add(lblTitle);
            Controls.Add(lblGroups);
            Controls.Add(clbGroups);
            Controls.Add(btnSend);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupManageClient";
            ResourceLookupString = "Global.EmptyString";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
