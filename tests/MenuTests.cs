/*
 * Tests the main menu. Before most sections open a page in UniWebView, the menu checks the server
 * by requesting the Check path. Menu serves that file unless told not to, and then the check fails
 * and the no_internet notice is shown. The bundled about and contact pages open without the check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu's icons, the server check, the spinner and the notice.</summary>
public class MenuTests
{
    /// <summary>
    /// Serving this path is what lets the server check succeed.
    /// </summary>
    const string Check = "asset/json_data/demo__1__0__ative_archive.php";

    static Session Menu(bool checkAnswers = true)
    {
        Session s = new Session();
        if (checkAnswers) s.Serve(Check);
        return s.Start().Menu();
    }

    [Fact]
    public void InventoryChecksTheServerThenShowsItsPage()
    {
        using Session s = Menu().Serve("inventoryinquiry-mobile.html", "<html>stock</html>");
        s.Tap("main_menu_mojodi");
        // The spinner shows while the check runs and is gone on the frame after the web view is
        // shown.
        Assert.Single(s.Drawn("spinner"));
        s.Until(() => Session.WebView && Session.WebView.shown);
        Assert.Equal("http://catalog-shop.example/inventoryinquiry-mobile.html", Session.WebView.url);
        Assert.Equal("<html>stock</html>", Session.WebView.page);
        s.Player.Frame();
        Assert.Empty(s.Drawn("spinner"));
    }

    [Theory]
    [InlineData(null, "main_menu_sefaresh", "submit_request-mobile.html")]
    [InlineData(null, "main_menu_sabtenam", "registration-mobile.html")]
    [InlineData("main_menu_mahsolat", "mahsol_kaghaz", "products-wallpaper")]
    [InlineData("main_menu_mahsolat", "mahsol_proje", "products-project.html")]
    [InlineData("main_menu_mahsolat", "mahsol_parket", "products-parket")]
    public void EachSectionOpensItsOwnPage(string submenu, string icon, string page)
    {
        using Session s = Menu().Serve(page);
        if (submenu != null) s.Tap(submenu);
        s.Tap(icon);
        s.Until(() => Session.WebView && Session.WebView.shown);
        Assert.Equal("http://catalog-shop.example/" + page, Session.WebView.url);
    }

    [Fact]
    public void FailedCheckShowsTheNoticeUntilTappedAndTheSpinnerClearsAfterFourSeconds()
    {
        using Session s = Menu(checkAnswers: false);
        s.Tap("main_menu_sabtenam");
        s.Until(() => s.Drawn("no_internet").Any());
        Assert.False(Session.WebView);
        // A tap in the middle of the screen dismisses the notice. The spinner stays until four
        // seconds have passed.
        s.Tap(640, 400);
        Assert.Empty(s.Drawn("no_internet"));
        Assert.Single(s.Drawn("spinner"));
        s.Run("wait 4");
        Assert.Empty(s.Drawn("spinner"));

        s.Tap("main_menu_sabtenam");
        s.Until(() => s.Drawn("no_internet").Any());
        s.Tap(640, 400);
        // The first tap closes the notice and the second clears the spinner at once.
        s.Tap(640, 400);
        Assert.Empty(s.Drawn("spinner"));
    }

    [Fact]
    public void AboutAndContactOpenTheBundledPages()
    {
        using Session s = Menu(checkAnswers: false);
        s.Tap("main_menu_moarefi");
        s.Until(() => Session.WebView && Session.WebView.shown);
        Assert.Equal("file:///android_asset/about.html", Session.WebView.url);
        Assert.Contains("uniwebview://close", Session.WebView.page);
        // "back" closes the web view before the next icon is tapped.
        s.Run("back");

        s.Tap("main_menu_icon_pack2");
        s.Until(() => Session.WebView && Session.WebView.shown);
        Assert.Equal("file:///android_asset/index.html", Session.WebView.url);
        Assert.Contains("uniwebview://submit?", Session.WebView.page);
    }

    [Fact]
    public void ProductsSubmenuOpensAndItsBackButtonClosesIt()
    {
        using Session s = Menu();
        s.Tap("main_menu_mahsolat");
        Assert.Single(s.Drawn("mahsol_header"));
        s.Tap("back_btn");
        Assert.Empty(s.Drawn("mahsol_header"));
        Assert.Single(s.Drawn("main_menu_ar"));
    }

    [Fact]
    public void SettingsFlagsPersistentStateAndOpensTheArScene()
    {
        using Session s = Menu();
        // The settings icon sets is_setting_on and loads main_test_1.
        s.Tap("main_menu_icon_pack");
        s.Until(() => Engine.SceneName == "main_test_1");
        Assert.True(Session.Ps1.is_setting_on);
    }

    [Fact]
    public void ExitQuits()
    {
        using Session s = Menu();
        s.Tap("exit_icon");
        Assert.True(Engine.QuitRequested);
    }
}
