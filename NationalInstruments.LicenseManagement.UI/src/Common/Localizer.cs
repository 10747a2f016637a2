using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.Engine;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// Looks up the user interface strings of the current locale and applies them to controls.
    /// </summary>
    public static class Localizer
    {
        /// <summary>
        /// A lookup string with this value (or none) is derived from the resource owner and the
        /// control name.
        /// </summary>
        private const string DefaultLookupString = "[Default]";

        /// <summary>
        /// A lookup string starting with this character is shown as written, without the character.
        /// </summary>
        private const char LiteralPrefix = '@';

        private static readonly ResourceManager strings =
            new ResourceManager("NationalInstruments.LicenseManagement.UI.Resources.Strings", typeof(Localizer).Assembly);

        /// <summary>
        /// Marks a control whose children localize themselves, so LocalizeUserControl does not walk
        /// into it.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class, Inherited = true)]
        public sealed class DoNotLocalizeChildrenAttribute : Attribute
        {
        }

        /// <summary>
        /// The locale of every lookup; null uses the current thread's UI culture.
        /// </summary>
        public static CultureInfo Locale { get; set; }

        /// <summary>
        /// Format of a date shown as month, day and year.
        /// </summary>
        public static string FormatStringMonthDayYear => "MMM d, yyyy";

        private static CultureInfo Culture => Locale ?? Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// Gets the string of a lookup key. A missing key is logged and the key itself is returned.
        /// </summary>
        public static string GetString(string lookup)
        {
            if (string.IsNullOrEmpty(lookup))
            {
                return string.Empty;
            }

            if (lookup[0] == LiteralPrefix)
            {
                return lookup.Substring(1);
            }

            string value = strings.GetString(lookup, Culture);
            if (value == null)
            {
                Logger.AssertMessage("No localized string for the lookup [{0}]", lookup);
                return lookup;
            }

            return value;
        }

        /// <summary>
        /// Gets the string of a lookup key with its {n} placeholders filled from args.
        /// </summary>
        public static string GetFormattedString(string lookup, params object[] args)
        {
            return Format(GetString(lookup), args);
        }

        /// <summary>
        /// Gets the string of a lookup key with {0} filled by the number, formatted for the locale.
        /// </summary>
        public static string GetFormattedNumericString(string lookup, int number)
        {
            return Format(GetString(lookup), number);
        }

        /// <summary>
        /// Formats with the locale's conventions.
        /// </summary>
        public static string Format(string format, params object[] args)
        {
            try
            {
                return string.Format(Culture, format, args);
            }
            catch (FormatException ex)
            {
                Logger.LogException("The string [" + format + "] could not be formatted. Details: {0}", ex);
                return format;
            }
        }

        /// <summary>
        /// Formats a value (for example a date) with the locale's conventions; null gives an empty
        /// string.
        /// </summary>
        public static string Format(IFormattable value, string format)
        {
            return value?.ToString(format, Culture) ?? string.Empty;
        }

        /// <summary>
        /// Gives the lookup key of a localizable item: the stored key, or for an unset or
        /// "[Default]" key "&lt;resource owner&gt;.&lt;item name&gt;" followed by the suffix.
        /// </summary>
        /// <param name="lookupString">The key stored in the item.</param>
        /// <param name="item">The control, or an item owned by a control through IResourceOwnerProvider.</param>
        /// <param name="suffix">Appended to a derived key only.</param>
        public static string GetLookupString(string lookupString, object item, string suffix = null)
        {
            if (!string.IsNullOrEmpty(lookupString) && lookupString != DefaultLookupString)
            {
                return lookupString;
            }

            Control owner = item is IResourceOwnerProvider provider ? provider.Owner : item as Control;
            string ownerName = ControlUtils.GetResourceOwnerName(owner);
            string name = item is Control control ? control.Name : GetItemName(item);
            string key = string.IsNullOrEmpty(ownerName) ? name : ownerName + "." + name;
            return key + suffix;
        }

        /// <summary>
        /// Sets the text of every localizable control inside the control, and lets custom providers
        /// localize themselves; children of controls marked DoNotLocalizeChildren are left to them.
        /// </summary>
        public static void LocalizeUserControl(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is ILocalizable localizable)
                {
                    child.Text = GetString(localizable.ResourceLookupString);
                }

                if (child is ICustomLocalizationProvider customProvider)
                {
                    customProvider.Localize();
                }

                if (!child.GetType().IsDefined(typeof(DoNotLocalizeChildrenAttribute), true))
                {
                    LocalizeUserControl(child);
                }
            }
        }

        private static string GetItemName(object item)
        {
            PropertyDescriptor nameProperty = item == null ? null : TypeDescriptor.GetProperties(item)["Name"];
            return nameProperty?.GetValue(item) as string ?? string.Empty;
        }
    }
}
