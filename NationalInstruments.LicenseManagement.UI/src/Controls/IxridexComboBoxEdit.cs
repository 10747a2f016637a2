/*
 * A DevExpress combo box preset for the wizard. It uses a 12 pt Segoe UI Semibold font in a cool
 * gray and is a tab stop. Its text is left-aligned and cannot be typed into. Its own style
 * controller gives the drop-down list a regular 12 pt Segoe UI font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
	[ToolboxItem(true)]
	public class IxridexComboBoxEdit : ComboBoxEdit
	{
		public IxridexComboBoxEdit() : base()
		{
            Font = new Font("Segoe UI Semibold", 12, FontStyle.Regular, GraphicsUnit.Point);
            ForeColor = ControlUtils.NIGrayCool36;
			TabStop = true;
			// HideTextEditor limits the user to picking items from the list, with no free text
			// entry.
			Properties.TextEditStyle = TextEditStyles.HideTextEditor;
			Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			StyleController = new StyleController();
			StyleController.AppearanceDropDown.Font = new Font("Segoe UI", 12, FontStyle.Regular, GraphicsUnit.Point);
			StyleController.AppearanceDropDown.TextOptions.HAlignment = HorzAlignment.Near;
		}
	}
}
