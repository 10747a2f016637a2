// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
namespace DevExpress.Utils.Localization
{
    /// <summary>Gives the text of a control string by its id; a derived localizer replaces texts.</summary>
    public abstract class XtraLocalizer<T>
    {
        public virtual string Language
        {
            get { return "English"; }
        }

        public abstract string GetLocalizedString(T id);
    }
}
