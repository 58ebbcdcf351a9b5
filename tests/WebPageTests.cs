/*
 * Drives a Session from the main menu into web pages, then feeds it the messages a page would
 * send: submit, close and back. Each test checks the result through logged page calls, the outbox
 * file and the menu's flags. Contact opens the contact page and waits for it, and passing serve
 * false gives the no-internet case.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The web pages' messages: close, back and the contact form's submit.</summary>
public class WebPageTests
{
    const string Submit = "page uniwebview://submit?name=Ann%20Lee&email=ann%40example.com&message=Hello";

    static Session Contact(bool serve = true)
    {
        Session s = new Session(serve: serve).Start().Menu();
        s.Tap("main_menu_icon_pack2");
        // Page messages are run only once the web view exists and reports shown.
        s.Until(() => Session.WebView && Session.WebView.shown);
        return s;
    }

    [Fact]
    public void ContactFormSendsTheMessageAndClosesClearingEveryFlag()
    {
        using Session s = Contact();
        s.Run(Submit);
        s.Until(() => s.Logged("web view runs: sendok_contactus(1)"));
        // One tab-separated line: name, email, message, then the device identifier, ending in a
        // newline.
        Assert.Equal("Ann Lee\tann@example.com\tHello\t" + SystemInfo.deviceUniqueIdentifier + "\n",
            File.ReadAllText(s.Settings.Outbox));

        s.Run("page uniwebview://close");
        Assert.False(Session.WebView);
        Main_menu menu = Session.Find<Main_menu>();
        Assert.False(menu.contactus_is_open || menu.is_about_us || menu.spinner_loading);
    }

    [Fact]
    public void MailServerAnswerOtherThanOkTellsThePageItFailed()
    {
        using Session s = Contact();
        // Email left empty; the page gets the failure call and no outbox file is written.
        s.Run("page uniwebview://submit?name=Ann&email=&message=Hello");
        s.Until(() => s.Logged("web view runs: sendfaild_contactus(1)"));
        Assert.False(File.Exists(s.Settings.Outbox));
    }

    [Fact]
    public void NoServerTellsThePageThereIsNoInternet()
    {
        using Session s = Contact(serve: false);
        s.Run(Submit);
        s.Until(() => s.Logged("web view runs: nointernet_contactus(1)"));
    }

    [Fact]
    public void BackClosesThePageSoTheNextIconOpensItsOwn()
    {
        using Session s = new Session().Serve("asset/json_data/demo__1__0__ative_archive.php")
            .Serve("submit_request-mobile.html").Serve("inventoryinquiry-mobile.html").Start().Menu();
        s.Tap("main_menu_sefaresh");
        s.Until(() => Session.WebView && Session.WebView.shown);
        s.Run("back");
        Assert.False(Session.WebView);
        Assert.False(Session.Find<Main_menu>().is_agency);

        s.Tap("main_menu_mojodi");
        s.Until(() => Session.WebView && Session.WebView.shown);
        // The second icon must load its own page, not the one opened before back.
        Assert.EndsWith("inventoryinquiry-mobile.html", Session.WebView.url);
    }
}
