/*
 * A sealed DevExpress MemoEdit offered in the designer toolbox; its constructor only calls the
 * base and adds no settings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
	[ToolboxItem(true)]
	public sealed class IxridexTextBox:MemoEdit
	{
		public IxridexTextBox() : base()
		{
		}
	}
}
