/*
 * Gives the host article data by letting the user pick a product in WSSelsatiaForm and mapping the
 * scraped strings to CAD field ids. Window position and an activation flag are kept in a
 * configuration section named from ID, and a stored section is ignored when its version differs
 * from VersionInfo. Every setter writes the section and saves at once. The URL of the last
 * accepted page is kept in m_LastUrl, returned by GetReturnInfo and written into the result, and
 * GetArtikelInfo accepts a Uri as PreselectInfo to reopen a page. The updater members build update
 * addresses from one fixed format string.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using ElraRix;
using ElraRix.Data;
using ElraRix.Util;
using ElraRix.Configuration;
using System.Drawing;

namespace ElraRix.Plugin
{
    public class WSSelsatiaPlugin : IWS_Plugin_ArtikelGetter, ElraRix.IWSPlugin2, ElraRix.IWSPlugin_Updater
    {
        /// <summary>
        /// Written only when the user accepts a non-null value, and null until then.
        /// </summary>
        private Uri m_LastUrl;

        public WSSelsatiaPlugin()
        {
        }

        #region Interface IWSPluginInfo

        public int PluginType { get{ return 2; } }

        public int ID { get{ return 109; } }

        public ElraRix.MLangText Name { get { return new ElraRix.MLangText("SELSATIA"); } }

        public ElraRix.MLangText Tooltip { get { return this.Description; } }

        public ElraRix.MLangText Description { get{ return new ElraRix.MLangText( "Artikel aus SELSATIA Online Katalog" ); } }

        public System.Version VersionInfo { get { return new System.Version( 1, 0, 0, 5 ); } }

        public string Author { get { return "ELRARIX electronic GmbH"; } }

        public RectangleF? LastWindowPosition
        {
            get
            {
                WSPluginSection sec = WSConfigurationPluginManager.GetInstance.GetSection( CFGSectionName );
                // A section saved under another VersionInfo counts as missing, so the caller gets
                // null and the window opens at its default position.
                if ( sec != null && sec.SectionVersion.Equals( this.VersionInfo ) )
                {
                    string s = sec.GetParameterFromAttibute( "LastWindowPosition" );
                    if ( String.IsNullOrEmpty( s ) )
                        return null;

                    // RectangleF.Empty is passed as the fallback for text that does not parse.
                    return WSParseUtil.ParseToRectangleF( s, RectangleF.Empty );
                }

                return null;
            }
            set
            {
                WSPluginSection sec = WSConfigurationPluginManager.GetInstance.GetSection( CFGSectionName );
                // A missing or outdated section is replaced by a new one for the current version
                // rather than updated.
                if ( sec == null || !sec.SectionVersion.Equals( this.VersionInfo ) )
                    sec = new WSPluginSection( VersionInfo );

                sec.AddParameterAsAttibute( "LastWindowPosition", WSParseUtil.RectangleFToString( (RectangleF)value ) );
                WSConfigurationPluginManager.GetInstance.SetSection( CFGSectionName, sec );
                WSConfigurationPluginManager.GetInstance.Save();
            }
        }

        public bool Activated
        {
            get
            {
                WSPluginSection sec = WSConfigurationPluginManager.GetInstance.GetSection( CFGSectionName );
                if ( sec != null && sec.SectionVersion.Equals( this.VersionInfo ) )
                {
                    string s = sec.GetParameterFromAttibute( "Activated" );
                    // Activation defaults to true when the section is missing, outdated or the
                    // text does not parse as a bool.
                    return WSParseUtil.ParseToBool( s, true );
                }

                return true;
            }
            set
            {
                WSPluginSection sec = WSConfigurationPluginManager.GetInstance.GetSection( CFGSectionName );
                if ( sec == null || !sec.SectionVersion.Equals( this.VersionInfo ) )
                    sec = new WSPluginSection( this.VersionInfo );

                sec.AddParameterAsAttibute( "Activated", WSParseUtil.BoolToString( value ) );
                WSConfigurationPluginManager.GetInstance.SetSection( CFGSectionName, sec );
                WSConfigurationPluginManager.GetInstance.Save();
            }
        }

        public void Init()
        {
        }

        public bool HasConfiguration { get{ return false; } }

        /// <summary>
        /// Built from ID, so with ID 109 the section is "Plugin_Selsatia_109".
        /// </summary>
        public string CFGSectionName { get{ return string.Format( "Plugin_Selsatia_{0}", this.ID ); } }

        #endregion
        #region Interface IWS_Plugin_ArtikelGetter

        /// <summary>
        /// Returns an empty dictionary when the dialog is cancelled, nothing could be read or the
        /// order code is blank.
        /// </summary>
        public Dictionary<WSCADFIELDID, string> GetArtikelInfo( string sPreSelectArtikelNum, object PreselectInfo )
        {
            Dictionary<WSCADFIELDID, string> dict = new Dictionary<WSCADFIELDID, string>();

            Uri url = null;
            // The as cast gives null for anything that is not a Uri, and the form then keeps its
            // default start page.
            if ( PreselectInfo != null )
                url = PreselectInfo as Uri;

            using ( WSSelsatiaForm frm = new WSSelsatiaForm( url ) ) 
            {
                RectangleF? rect = this.LastWindowPosition;
                // A saved position forces manual placement, and the float values are truncated to
                // whole pixels.
                if ( rect != null )
                {
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.Location = new Point( (int)rect.Value.Location.X, (int)rect.Value.Location.Y );
                    frm.Size = new Size( (int)rect.Value.Size.Width, (int)rect.Value.Size.Height );
                }
         
                // Show the dialog.
                DialogResult result = frm.ShowDialog();
                if ( result == DialogResult.OK )
                {
                    WSSelsatiaValue value = frm.result;
                    if ( value != null )
                    {
                        m_LastUrl = frm.lastUrl;

                        if (!String.IsNullOrWhiteSpace( value.OrderCode ) )
                        {
                            // Spaces are removed, so "12 345" becomes "12345", and Add cannot
                            // collide because the dictionary is new.
                            dict.Add( WSCADFIELDID.WSD_FIELD_PARTNUMBER, value.OrderCode.Replace(" ",""));

                            // Title is not null because getInfo builds a value only when it found
                            // a title. For "ABC\r\nDEF" with specification "X", the manufacturer
                            // part number is "ABC X".
                            string[] titleLines = value.Title.Split( new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
                            if ( titleLines.Length > 1 )
                                dict[ WSCADFIELDID.WSD_FIELD_MNUFPARTNUM ] = string.Format( "{0} {1}", titleLines[0], value.Specification );
                            else
                                dict[ WSCADFIELDID.WSD_FIELD_MNUFPARTNUM ] = string.Format( "{0} {1}", value.Title.Replace( "\r\n", " " ), value.Specification );

                            /* Artikelbeschreibung */
                            dict[ WSCADFIELDID.WSD_FIELD_ARTBEZ] = string.Format( "{0} {1}", value.Title.Replace( "\r\n", " " ), value.Specification );

                            /* GTIN(EAN-Nummer) */
                            dict[ WSCADFIELDID.WSD_FIELD_GTIN ] = value.EANNummer;

                            /* Hersteller */
                            dict[ WSCADFIELDID.WSD_FIELD_BRAND ] = "Selsatia Example GmbH&Co.KG";

                            /* Preis */
                            dict[WSCADFIELDID.WSD_FIELD_PREIS] = value.Preis;
                            // The currency is fixed, whatever the scraped price text contains.
                            dict[ WSCADFIELDID.WSD_FIELD_PREISEINH] = "EUR";

                            // Stores the URL of the accepted page, taken from the form's lastUrl.
                            dict[WSCADFIELDID.WSD_FIELD_OPTIONAL5] = this.m_LastUrl.ToString();
                            

                        }
                    }
                }

                // Runs after both accepting and cancelling and before the using block disposes the
                // form, so the last size and position are always saved.
                this.LastWindowPosition = new RectangleF( frm.Location.X, frm.Location.Y, frm.Width, frm.Height );
            }

            return dict;
        }

        public void SetExtraTag(object Tag)
        {
        }

        public object GetReturnInfo()
        {
            // Null until a value has been accepted, and otherwise the last accepted page, which
            // can be passed back as PreselectInfo.
            return m_LastUrl;
        }

        public void ShowConfiguration(IWin32Window owner)
        {
        }
        #endregion
        #region Interface IWSPlugin_Updater

        /// <summary>
        /// The version fills the {0} placeholder in UpdatePathFormat, and the flag chooses between
        /// the XML version descriptor and the package file.
        /// </summary>
        private string GetUrlForVersion(string sVersion, bool bVersionInfo)
        {
            if (bVersionInfo)
                return string.Format( UpdatePathFormat + "Selsatia/Selsatia.xml", sVersion );
            else
                return string.Format( UpdatePathFormat + "Selsatia/Selsatia.plug", sVersion );
        }

        private string sCurrentAppVersion { get{ return "61"; }}
        private string UpdatePathFormat { get{ return "https://www.elrarix.example/release/ELRARIX/{0}_Plugins/"; } }

        /// <summary>
        /// AppVersion is not used, and the address always comes from sCurrentAppVersion, as in
        /// PackageURL.
        /// </summary>
        public string VersionInfoURL(System.Version AppVersion)
        {
            return GetUrlForVersion(sCurrentAppVersion, true);
        }

        public string PackageURL(System.Version AppVersion)
        {
            return GetUrlForVersion(sCurrentAppVersion, false);
        }

        /// <summary>
        /// Empty credentials, here and in Password, for the update download.
        /// </summary>
        public string UserName { get{ return string.Empty; } }

        public string Password { get{ return string.Empty; } }

        #endregion
    }
}
