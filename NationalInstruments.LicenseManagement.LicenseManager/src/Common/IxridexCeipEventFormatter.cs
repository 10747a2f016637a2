/*
 * Builds the usage payload for a My Account link click. The source is stored in a dictionary under
 * MyAccountEventProperty.Source, and the dictionary is handed to the replaceable serializer.
 */
using System.Collections.Generic;
using NationalInstruments.LicenseManagement.Ceip;

namespace NationalInstruments.LicenseManagement.LicenseManager.Common
{
    internal class IxridexCeipEventFormatter : IIxridexCeipEventFormatter
    {
        internal IUsageDataSerializer UsageDataSerializer { get; set; } = new UsageDataSerializer();

        public string FormatMyAccountLinkClickedEvent(string source)
        {
            var dictionary = new Dictionary<MyAccountEventProperty, object>
            {
                {MyAccountEventProperty.Source, source}
            };
            return SerializeCeipEvent(dictionary);
        }

        private string SerializeCeipEvent(object value)
        {
            // The Try result is not checked, so the returned text is whatever the serializer
            // leaves in the out value.
            UsageDataSerializer.TrySerializeUsageDataEventValue(value, out var json);
            return json;
        }
    }
}
