// Stand-in for the SDK of the ElraRix host program: only what the plug-in and the example call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ElraRix.Data;

namespace ElraRix
{
    public interface IWSPluginInfo
    {
        int PluginType { get; }
        int ID { get; }
        MLangText Name { get; }
        MLangText Tooltip { get; }
        MLangText Description { get; }
        Version VersionInfo { get; }
        string Author { get; }
        RectangleF? LastWindowPosition { get; set; }
        bool Activated { get; set; }
        void Init();
        bool HasConfiguration { get; }
        string CFGSectionName { get; }
    }

    public interface IWSPlugin2 : IWSPluginInfo
    {
    }

    public interface IWS_Plugin_ArtikelGetter
    {
        Dictionary<WSCADFIELDID, string> GetArtikelInfo(string sPreSelectArtikelNum, object PreselectInfo);
        void SetExtraTag(object Tag);
        object GetReturnInfo();
        void ShowConfiguration(IWin32Window owner);
    }

    public interface IWSPlugin_Updater
    {
        string VersionInfoURL(Version AppVersion);
        string PackageURL(Version AppVersion);
        string UserName { get; }
        string Password { get; }
    }

    public class MLangText
    {
        private readonly string text;

        public MLangText(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace ElraRix.Data
{
    public enum WSCADFIELDID
    {
        WSD_FIELD_PARTNUMBER,
        WSD_FIELD_MNUFPARTNUM,
        WSD_FIELD_ARTBEZ,
        WSD_FIELD_GTIN,
        WSD_FIELD_BRAND,
        WSD_FIELD_PREIS,
        WSD_FIELD_PREISEINH,
        WSD_FIELD_OPTIONAL5
    }
}

namespace ElraRix.Configuration
{
    public class WSPluginSection
    {
        internal readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();

        public WSPluginSection(Version version)
        {
            SectionVersion = version;
        }

        public Version SectionVersion { get; }

        public string GetParameterFromAttibute(string name)
        {
            Parameters.TryGetValue(name, out string value);
            return value;
        }

        public void AddParameterAsAttibute(string name, string value)
        {
            Parameters[name] = value;
        }
    }

    // The host's plugin configuration: one XML file in the program's folder, a section an element.
    public class WSConfigurationPluginManager
    {
        private static readonly string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PluginConfiguration.xml");
        private static WSConfigurationPluginManager instance;
        private readonly Dictionary<string, WSPluginSection> sections = new Dictionary<string, WSPluginSection>();

        public static WSConfigurationPluginManager GetInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WSConfigurationPluginManager();
                    if (File.Exists(FileName))
                    {
                        foreach (XElement element in XElement.Load(FileName).Elements())
                        {
                            WSPluginSection section = new WSPluginSection(Version.Parse((string)element.Attribute("Version")));
                            foreach (XAttribute attribute in element.Attributes().Where(a => a.Name != "Version"))
                                section.AddParameterAsAttibute(attribute.Name.LocalName, attribute.Value);
                            instance.sections[element.Name.LocalName] = section;
                        }
                    }
                }
                return instance;
            }
        }

        public WSPluginSection GetSection(string name)
        {
            sections.TryGetValue(name, out WSPluginSection section);
            return section;
        }

        public void SetSection(string name, WSPluginSection section)
        {
            sections[name] = section;
        }

        public void Save()
        {
            new XElement("Plugins", sections.Where(s => s.Value != null).Select(s => new XElement(s.Key,
                new XAttribute("Version", s.Value.SectionVersion),
                s.Value.Parameters.Select(p => new XAttribute(p.Key, p.Value))))).Save(FileName);
        }
    }
}

namespace ElraRix.Util
{
    public static class WSParseUtil
    {
        public static RectangleF ParseToRectangleF(string text, RectangleF fallback)
        {
            string[] parts = (text ?? "").Split(';');
            float[] values = new float[4];
            if (parts.Length != 4)
                return fallback;
            for (int i = 0; i < 4; i++)
                if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                    return fallback;
            return new RectangleF(values[0], values[1], values[2], values[3]);
        }

        public static string RectangleFToString(RectangleF rect)
        {
            return string.Join(";", new[] { rect.X, rect.Y, rect.Width, rect.Height }.Select(f => f.ToString("R", CultureInfo.InvariantCulture)));
        }

        public static bool ParseToBool(string text, bool fallback)
        {
            return bool.TryParse(text, out bool value) ? value : fallback;
        }

        public static string BoolToString(bool value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace ElraRix.Manager
{
    public static class WSResourceManager
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "ElraRix_Misc_ApplyButtonText", "Apply" },
            { "ElraRix_Misc_CanceButtonText", "Cancel" }
        };

        public static string GetString(string key)
        {
            texts.TryGetValue(key, out string text);
            return text;
        }
    }
}
