/*
 * Drives the plug-in's article dialog the way the host would and checks what it returns. Pick
 * starts a WinForms timer and then calls GetArtikelInfo. The timer ticks on the test thread, so
 * they run inside that call while it pumps messages. Each tick looks for the open WSSelsatiaForm
 * and waits until its lastUrl is the requested page. It then records the form's bounds and button
 * texts and clicks a button found by its control name. That click ends the dialog, so
 * GetArtikelInfo returns the fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElraRix.Data;
using ElraRix.Plugin;
using Xunit;

public class DialogTests
{
    private readonly WSSelsatiaPlugin plugin = new WSSelsatiaPlugin();
    private Rectangle shownAt;
    private string[] buttonTexts;

    /// <summary>
    /// Builds an absolute file URI for a catalog page in the katalog/de_DE folder next to the test
    /// binaries.
    /// </summary>
    private static Uri Page(string name)
    {
        return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "katalog", "de_DE", name));
    }

    // Opens the dialog as the host does and clicks one of its buttons once the page has come.
    private Dictionary<WSCADFIELDID, string> Pick(string page, string button)
    {
        // Ticks are counted only while the form is open but still on another page. After 100 ticks
        // of 100 ms, about ten seconds, the button is clicked anyway.
        int ticks = 0;
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            WSSelsatiaForm shown = Application.OpenForms.OfType<WSSelsatiaForm>().FirstOrDefault();
            if (shown == null || (shown.lastUrl != Page(page) && ++ticks < 100))
                return;
            timer.Stop();
            shownAt = shown.Bounds;
            // Button texts are taken in the order of the form's Controls collection.
            buttonTexts = shown.Controls.OfType<Button>().Select(b => b.Text).ToArray();
            ((Button)shown.Controls[button]).PerformClick();
        };
        timer.Start();
        // Disposes the timer only after GetArtikelInfo has returned, that is, after the click.
        using (timer)
            return plugin.GetArtikelInfo(null, Page(page));
    }

    [Fact]
    public void AcceptOnAnArticlePageGivesItsFields()
    {
        Dictionary<WSCADFIELDID, string> fields = Pick("art.html", "acceptButton");

        Assert.Equal("18021003", fields[WSCADFIELDID.WSD_FIELD_PARTNUMBER]);
        Assert.Equal("NYM-J 3x1,5 Ring 100 m", fields[WSCADFIELDID.WSD_FIELD_MNUFPARTNUM]);
        Assert.Equal("NYM-J 3x1,5 Mantelleitung Ring 100 m", fields[WSCADFIELDID.WSD_FIELD_ARTBEZ]);
        Assert.Equal("4012345678901", fields[WSCADFIELDID.WSD_FIELD_GTIN]);
        Assert.Equal("Selsatia Example GmbH&Co.KG", fields[WSCADFIELDID.WSD_FIELD_BRAND]);
        Assert.Equal("89,90", fields[WSCADFIELDID.WSD_FIELD_PREIS]);
        Assert.Equal("EUR", fields[WSCADFIELDID.WSD_FIELD_PREISEINH]);
        // The optional field carries the URI of the page the article came from.
        Assert.Equal(Page("art.html").ToString(), fields[WSCADFIELDID.WSD_FIELD_OPTIONAL5]);
        Assert.Equal(Page("art.html"), plugin.GetReturnInfo());
        // The window position is compared after rounding, since the plug-in stores it as a
        // RectangleF.
        Assert.Equal(shownAt, Rectangle.Round(plugin.LastWindowPosition.Value));
    }

    [Fact]
    public void TheDialogOpensWhereItWasLeft()
    {
        // This is set before the dialog opens, so the form must take these bounds from the stored
        // position.
        plugin.LastWindowPosition = new RectangleF(40, 30, 700, 500);
        Pick("dir.html", "cancelButton");
        Assert.Equal(new Rectangle(40, 30, 700, 500), shownAt);
    }

    [Fact]
    public void CancelGivesNoFieldsAndShowsTheHostsButtonTexts()
    {
        Assert.Empty(Pick("art.html", "cancelButton"));
        // The texts come from the host's resource strings, which give Cancel and Apply.
        Assert.Equal(new[] { "Cancel", "Apply" }, buttonTexts);
    }

    [Fact]
    public void AcceptOnThePageWithoutAnActiveRowGivesNoFields()
    {
        // Accepting a page with no active article row gives an empty dictionary, just as
        // cancelling does.
        Assert.Empty(Pick("dir.html", "acceptButton"));
    }
}
