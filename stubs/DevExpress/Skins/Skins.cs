// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.Skins
{
    /// <summary>Keeps the assemblies that bring skins.</summary>
    public class SkinManager
    {
        private readonly List<Assembly> assemblies = new List<Assembly>();

        public static SkinManager Default { get; } = new SkinManager();

        public void RegisterAssembly(Assembly assembly)
        {
            if (!assemblies.Contains(assembly))
            {
                assemblies.Add(assembly);
            }
        }
    }

    /// <summary>One painted part of a skin with its default colors.</summary>
    public class SkinElement
    {
        private readonly AppearanceDefault appearance;

        public SkinElement(string name, AppearanceDefault appearance)
        {
            Name = name;
            this.appearance = appearance;
        }

        public string Name { get; private set; }

        public AppearanceDefault GetAppearanceDefault()
        {
            return new AppearanceDefault(appearance.ForeColor, appearance.BackColor) { Font = appearance.Font };
        }
    }

    /// <summary>The elements of one skin by name; unknown names give the control colors.</summary>
    public class Skin
    {
        private readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        internal Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public SkinElement this[string elementName]
        {
            get
            {
                SkinElement element;
                return elements.TryGetValue(elementName, out element) ? element : new SkinElement(elementName, new AppearanceDefault(SystemColors.ControlText, SystemColors.Control));
            }
        }

        internal void Add(SkinElement element)
        {
            elements[element.Name] = element;
        }

        /// <summary>The color the skin paints in place of a system color.</summary>
        public Color TranslateColor(Color color)
        {
            return color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;
        }
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return new Skin(lookAndFeel.ActiveSkinName);
        }
    }

    public static class GridSkins
    {
        public const string SkinGridGroupRow = "GridGroupRow";

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            var skin = new Skin(lookAndFeel.ActiveSkinName);
            bool highContrast = lookAndFeel.ActiveSkinName == "High Contrast";
            skin.Add(new SkinElement(SkinGridGroupRow, new AppearanceDefault(SystemColors.ControlText, highContrast ? SystemColors.Control : Color.FromArgb(233, 235, 236))));
            return skin;
        }
    }
}
