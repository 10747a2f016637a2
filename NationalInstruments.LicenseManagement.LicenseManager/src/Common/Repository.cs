/*
 * Holds one static table that maps enum values of several licensing types to a localization key
 * and an optional image index, plus the shared image list those indexes point into. The static
 * constructor fills the table once and adds each image while registering its value, so an index is
 * that image's position in the list. GetImageIndex and GetDisplayString look a value up; when it
 * is missing they assert and return -1 or null. ConfigureEnumComboBox fills a read-only image
 * combo box with every entry of one enum type.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Common;
using Localizer = NationalInstruments.LicenseManagement.UI.Common.Localizer;

namespace NationalInstruments.LicenseManagement.LicenseManager.Common
{
    /// <summary>
    /// A central location for all centralized repositories in the application.
    /// </summary>
    internal static class Repository
    {
        /// <summary>
        /// Casting int.MinValue and int.MinValue + 1 gives two extra statuses that share the table
        /// with the real LicensingStatus members. UnknownLicensingStatus maps to Global.Calculating
        /// with a spinner image.
        /// </summary>
        public const LicensingStatus UnknownLicensingStatus = (LicensingStatus)int.MinValue;
        public const LicensingStatus EvaluationAvailable = (LicensingStatus)(int.MinValue + 1);
        private static readonly ImageCollection ImageCollectionValue = new ImageCollection();

        private class EnumInfo
        {
            public EnumInfo(string lookupString, int imageIndex = -1)
            {
                LookupString = lookupString;
                ImageIndex = imageIndex;
            }

            public string LookupString { get; private set; }
            public int ImageIndex { get; private set; }
        }

        /// <summary>
        /// Keys are boxed enum values of different types. Boxed enum Equals compares type as well
        /// as value, so equal numbers from two enums stay separate entries.
        /// </summary>
        private static readonly Dictionary<object, EnumInfo> EnumInfoLookup = new Dictionary<object, EnumInfo>();

        static Repository()
        {
            // Each call is passed the member count that the entries following it are written for.
            Logger.AssertAssumedEnumValueCount(typeof(LicensingStatus), 4);
            EnumInfoLookup[LicensingStatus.Licensed] = new EnumInfo("Global.Licensed", ImageCollectionValue.Images.Add(UI.Properties.Resources.Licensed));
            EnumInfoLookup[LicensingStatus.Evaluation] = new EnumInfo("Global.Evaluation", ImageCollectionValue.Images.Add(UI.Properties.Resources.Evaluation));
            EnumInfoLookup[LicensingStatus.Unlicensed] = new EnumInfo("Global.Unlicensed", ImageCollectionValue.Images.Add(UI.Properties.Resources.Unlicensed));
            // Unusable adds the Unlicensed picture a second time and so gets its own index.
            // Starting from an empty list, the indexes are Licensed 0, Evaluation 1, Unlicensed 2,
            // Unusable 3, spinner 4, EvaluationAvailable 5 and Blocked 6.
            EnumInfoLookup[LicensingStatus.Unusable] = new EnumInfo("Global.Unusable", ImageCollectionValue.Images.Add(UI.Properties.Resources.Unlicensed));
            EnumInfoLookup[UnknownLicensingStatus] = new EnumInfo("Global.Calculating", ImageCollectionValue.Images.Add(UI.Properties.Resources.Spinner));
            EnumInfoLookup[EvaluationAvailable] = new EnumInfo("Global.EvaluationAvailable", ImageCollectionValue.Images.Add(UI.Properties.Resources.EvaluationAvailable));

            Logger.AssertAssumedEnumValueCount(typeof(LicenseCategory), 2);
            EnumInfoLookup[LicenseCategory.Application] = new EnumInfo("Global.Application");
            EnumInfoLookup[LicenseCategory.Addons] = new EnumInfo("Global.Addons");

            Logger.AssertAssumedEnumValueCount(typeof(LicenseFileType), 7);
            EnumInfoLookup[LicenseFileType.DisconnectedLicense] = new EnumInfo("Global.DisconnectedLicense");
            EnumInfoLookup[LicenseFileType.HomeLicense] = new EnumInfo("Global.HomeLicense");
            EnumInfoLookup[LicenseFileType.DongleLicense] = new EnumInfo("Global.DongleLicense");
            EnumInfoLookup[LicenseFileType.TrialLicense] = new EnumInfo("Global.TrialLicense");
            EnumInfoLookup[LicenseFileType.OtherLicense] = new EnumInfo("Global.OtherLicense");

            Logger.AssertAssumedEnumValueCount(typeof(Model), 5);
            EnumInfoLookup[Model.UserBased] = new EnumInfo("Global.UserBased");
            EnumInfoLookup[Model.ComputerBased] = new EnumInfo("Global.ComputerBased");
            EnumInfoLookup[Model.UserBasedConcurrent] = new EnumInfo("Global.UserBasedConcurrent");
            EnumInfoLookup[Model.ComputerBasedConcurrent] = new EnumInfo("Global.ComputerBasedConcurrent");
            EnumInfoLookup[Model.UnmanagedConcurrent] = new EnumInfo("Global.UnmanagedConcurrent");

            Logger.AssertAssumedEnumValueCount(typeof(BlockStatus), 2);
            EnumInfoLookup[BlockStatus.Blocked] = new EnumInfo("Global.Blocked", ImageCollectionValue.Images.Add(UI.Properties.Resources.Blocked));
            // Unblocked is registered without an image, so its index stays -1.
            EnumInfoLookup[BlockStatus.Unblocked] = new EnumInfo("Global.Unblocked");
        }

        public static object ImageCollection
        {
            get
            {
                return ImageCollectionValue;
            }
        }

        public static int GetImageIndex<T>(T enumValue) where T : struct
        {
            // ContainsKey compares boxed values, so a value of an unregistered type is not found,
            // even if its number matches a registered key.
            if (EnumInfoLookup.ContainsKey(enumValue))
            {
                return EnumInfoLookup[enumValue].ImageIndex;
            }

            Logger.AssertMessage("Unable to get image index for unexpected value [{0}] of type [{1}]", enumValue, enumValue.GetType());
            // A registered value without an image also yields -1, so callers cannot tell the two
            // cases apart.
            return -1;
        }

        public static string GetDisplayString<T>(T enumValue) where T : struct
        {
            if (EnumInfoLookup.ContainsKey(enumValue))
            {
                return Localizer.GetString(EnumInfoLookup[enumValue].LookupString);
            }

            Logger.AssertMessage("Unable to get display string for unexpected value [{0}] of type [{1}]", enumValue, enumValue.GetType());
            return null;
        }

        /// <summary>
        /// Configure the given combo box with the items corresponding to the specified type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "There is no way to have type inference for this generic method")]
        public static void ConfigureEnumComboBox<T>(RepositoryItemImageComboBox comboBox, bool showImages = true) where T : struct
        {
            // The box becomes read-only, unfocusable and borderless, with no buttons, so it only
            // displays the item that matches its value.
            comboBox.ReadOnly = true;
            comboBox.AllowFocused = false;
            comboBox.BorderStyle = BorderStyles.NoBorder;
            comboBox.Buttons.Clear();

            if (showImages)
            {
                // When showImages is false, SmallImages is left unchanged.
                comboBox.SmallImages = ImageCollectionValue;
            }

            comboBox.Items.Clear();

            // "is T" keeps only keys that are boxed T. For LicensingStatus this includes the two
            // extra statuses, which gives six items.
            foreach (var item in EnumInfoLookup.Where(item => item.Key is T))
            {
                comboBox.Items.Add(new ImageComboBoxItem(Localizer.GetString(item.Value.LookupString), item.Key, item.Value.ImageIndex));
            }

            // A count of zero means T has no entries in the table.
            Logger.AssertTrue(comboBox.Items.Count > 0, "Unable to configure combo box [{0}] with type [{1}]", comboBox.Name, typeof(T));
        }
    }
}
