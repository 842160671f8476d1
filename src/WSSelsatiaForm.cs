/*
 * Hosts a web browser on a catalog page and, when the user accepts, reads the shown page into a
 * WSSelsatiaValue for the caller. Accepting runs getInfo, which takes the first h1 as the title
 * and the cells of the highlighted row inside the element with id "f_add", then stores the value
 * in result and closes with DialogResult.OK. The Navigated handler keeps lastUrl equal to the
 * browser's address, so the caller can read the page the user last reached. On Load, the button
 * captions are replaced by resource strings when those are not blank.
 */
using System;
using System.Windows.Forms;
using System.Text;

using ElraRix.Data;
using ElraRix.Manager;

namespace ElraRix.Plugin
{
    public partial class WSSelsatiaForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only by the accept button, and null after cancelling or when the page lacks a title
        /// or order code.
        /// </summary>
        public WSSelsatiaValue result;
        /// <summary>
        /// Null until the first Navigated event, then updated after every navigation.
        /// </summary>
        public Uri lastUrl;

        public WSSelsatiaForm()
        {
            InitializeComponent();

            // Keeps script errors on catalog pages from opening error dialogs over the form.
            this.selsatiaBrowser.ScriptErrorsSuppressed = true;
        }

        public WSSelsatiaForm( Uri url ):this()
        {
            // A null url keeps the start page set in InitializeComponent.
            if ( url != null )
                this.selsatiaBrowser.Url = url;
        }

        public WSSelsatiaValue getInfo()
        {
            WSSelsatiaValue value = null;
            string title = null, specification = null, orderCode = null, preis = null, eannummer = null;

            // Only the first h1 counts, and its InnerText can hold line breaks, which the plugin
            // splits on later.
            HtmlElementCollection h1s = this.selsatiaBrowser.Document.GetElementsByTagName("h1");
            if ( h1s.Count != 0 )
                title = h1s[0].InnerText;

            HtmlElement reiter = this.selsatiaBrowser.Document.GetElementById( "f_add" );

            if ( reiter != null ) 
            {
                foreach ( HtmlElement tbody in reiter.Children )
                {
                    foreach( HtmlElement tr in tbody.Children )
                    {
                        // Only rows whose class contains the active marker are read, and if
                        // several match, later rows overwrite earlier values.
                        if ( tr.GetAttribute("classname").Contains( "ok_datasheet_ruler_active" ) )
                        {
                            foreach( HtmlElement td in tr.Children )
                            {
                                // Contains is a substring test, so a cell with class
                                // "ok_datasheet_col12" also counts as col1, and the else-chain
                                // lets each cell fill at most one field.
                                if ( td.GetAttribute("classname").Contains("ok_datasheet_col01") )
                                    specification = td.InnerText;
                                else
                                if ( td.GetAttribute("classname").Contains("ok_datasheet_col1") )
                                    orderCode = td.InnerText;
                                else
                                if ( td.GetAttribute("classname").Contains("ok_datasheet_col3") )
                                    preis = td.InnerText;
                                else
                                if ( td.GetAttribute("classname").Contains("ok_datasheet_col5") )
                                    eannummer = td.InnerText;                               
                            }
                        }
                    }
                }
            }

            // Both title and order code must be found, so any value returned has a non-null Title
            // and OrderCode.
            if ( title != null && orderCode != null )
                value = new WSSelsatiaValue( title, specification, orderCode, preis, eannummer );

            return value;
        }

        private void selsatiaBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            lastUrl = this.selsatiaBrowser.Url;
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Result is read before closing so the caller can use it after ShowDialog returns, and
            // the result is OK even when getInfo returned null.
            result = getInfo();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void WSSelsatiaForm_Load(object sender, EventArgs e)
        {
            // Blank or missing resources leave the German captions from InitializeComponent.
            string s = WSResourceManager.GetString( "ElraRix_Misc_ApplyButtonText" );

            if ( !String.IsNullOrWhiteSpace( s ) )
                this.acceptButton.Text = s;

            s = WSResourceManager.GetString( "ElraRix_Misc_CanceButtonText");
            if ( !String.IsNullOrWhiteSpace( s ) )
                this.cancelButton.Text = s;
        }
    }

    public class WSSelsatiaValue
    {
        public string Title;
        public string Specification;
        public string OrderCode;
        public string Preis;
        public string EANNummer;

        public WSSelsatiaValue(string title, string specification, string orderCode, string sPreis, string sEANNummer)
        {
            Title = title;
            Specification = specification;
            OrderCode = orderCode;
            Preis = sPreis;
            EANNummer = sEANNummer;
        }
    }
}
