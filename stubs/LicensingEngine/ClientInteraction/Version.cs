// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Globalization;
using System.Linq;

namespace NationalInstruments.LicenseManagement.ClientInteraction
{
    /// <summary>
    /// A dotted version such as "2024.1"; missing parts count as 0, so "2.0" equals "2". The
    /// default value is version 0.
    /// </summary>
    public struct Version : IComparable, IComparable<Version>, IEquatable<Version>
    {
        private readonly int[] parts;

        public Version(string text)
        {
            if (!TryParseParts(text, out parts))
            {
                throw new FormatException("Invalid version [" + text + "]");
            }
        }

        internal static bool TryParse(string text, out Version version)
        {
            int[] parsed;
            bool valid = TryParseParts(text, out parsed);
            version = valid ? new Version(text) : default(Version);
            return valid;
        }

        private static bool TryParseParts(string text, out int[] result)
        {
            result = null;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            string[] pieces = text.Trim().Split('.');
            var numbers = new int[pieces.Length];
            for (int i = 0; i < pieces.Length; i++)
            {
                if (!int.TryParse(pieces[i], NumberStyles.None, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return false;
                }
            }

            result = numbers;
            return true;
        }

        private int Part(int index)
        {
            return parts != null && index < parts.Length ? parts[index] : 0;
        }

        public int CompareTo(Version other)
        {
            int length = Math.Max(parts?.Length ?? 0, other.parts?.Length ?? 0);
            for (int i = 0; i < length; i++)
            {
                int result = Part(i).CompareTo(other.Part(i));
                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }

        public int CompareTo(object obj)
        {
            return obj is Version ? CompareTo((Version)obj) : 1;
        }

        public bool Equals(Version other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is Version && Equals((Version)obj);
        }

        public override int GetHashCode()
        {
            int length = parts?.Length ?? 0;
            while (length > 0 && parts[length - 1] == 0)
            {
                length--;
            }

            return parts == null ? 0 : parts.Take(length).Aggregate(17, (hash, part) => hash * 31 + part);
        }

        public override string ToString()
        {
            return parts == null ? "0" : string.Join(".", parts.Select(part => part.ToString(CultureInfo.InvariantCulture)));
        }

        public static bool operator <=(Version left, Version right) => left.CompareTo(right) <= 0;

        public static bool operator >=(Version left, Version right) => left.CompareTo(right) >= 0;
    }
}
