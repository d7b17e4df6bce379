/*
 * Runs the built game in a separate dotnet process for each test, feeding a scripted command list
 * through standard input and cutting its standard output into one snapshot per "show" command. A
 * single Portal server is started on a free loopback port when the class is first used, and every
 * run reaches it through the PORTAL_URL variable; a run without the server gets a fresh port where
 * nothing listens. Tests assert which views, texts and selected buttons appear in given snapshots,
 * and can change server state, as with Portal.MarkPaid, before launching the game.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PortalServer;
using Xunit;

/// <summary>
/// Runs the game as ./run.sh does, commands on standard input (';' between them), against the stand-in
/// server; each "show" gives one state.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Logs in as the demo user and closes the login view, ending with a one-second wait; tests put
    /// it first to act as a member.
    /// </summary>
    private const string Login = "MenuView.OnLodinOpne;type LoginView/account demo;type LoginView/password demo123;URLTools.LoginButton;MenuView.OnLodinOff;wait 1;";
    /// <summary>
    /// The static initializer runs once, so every run with the server option shares this one server
    /// and port.
    /// </summary>
    private static readonly int port = StartServer();

    /// <summary>
    /// Binding to port 0 lets the OS pick an unused loopback port; the listener is stopped at once,
    /// so nothing listens on the returned port afterwards.
    /// </summary>
    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static int StartServer()
    {
        int port = FreePort();
        new Portal(port);
        return port;
    }

    /// <summary>
    /// Element 0 of the result is output before the first show, and element n is the nth show; for
    /// example, output holding two show blocks splits into three elements.
    /// </summary>
    private static string[] Run(string commands, bool server = true)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        // With server false, the URL points at a newly freed port, so the game's requests find no
        // server.
        info.Environment["PORTAL_URL"] = "http://127.0.0.1:" + (server ? port : FreePort());
        Process game = Process.Start(info);
        game.StandardInput.Write(commands.Replace(";", "\n"));
        // Closing standard input marks the end of the script for the game.
        game.StandardInput.Close();
        // Output is read to the end before WaitForExit, so the child never blocks on a full output
        // pipe while the test waits for it.
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output.Split("ViewManager ViewManager\n");
    }

    [Fact]
    public void StartOpensTheMenuOnTheLiveTab()
    {
        string[] shows = Run("wait 2;show;NoticeView.GetNotice https://apis.vrportal.example/v1/operate/getNoticeList?pageNum=2&pageSize=1;show");
        string shown = shows[1];
        Assert.DoesNotContain("Exception", shown);
        Assert.Contains("\"Welcome to the portal\"", shows[2]);
        Assert.Contains("GvrEventSystem GvrPointerInputModule CurvedUIInputModule(off)", shown);
        Assert.Contains("live Button(selected)", shown);
        Assert.Contains("\"Free live\"", shown);
        Assert.Contains("\"Coast\"", shown);
        Assert.Contains("imageGG RawImage[69 bytes]\n  textGG Text \"Welcome to the portal\"", shown);
        Assert.Contains("OutView OutView", shown);
    }

    [Fact]
    public void TabsOpenTheirPanelAndReloadOnlyWhenAsked()
    {
        // Shows 1 and 2 follow the first and second click on the same tab; only the first click
        // displays Loding_object, while OnOutLoginButton 3 loads again, this time with the live
        // topic.
        string[] shows = Run("MenuView.OnButtonClick 1;show;wait 1;MenuView.OnButtonClick 1;show;MenuView.OnOutLoginButton 3;show");
        Assert.Contains("Loding_object", shows[1]);
        Assert.Contains("video Button(selected)", shows[1]);
        Assert.Contains("\"Paid video\"", shows[1]);
        Assert.DoesNotContain("Live_PanelView", shows[1]);
        Assert.DoesNotContain("Loding_object", shows[2]);
        Assert.Contains("Loding_object", shows[3]);
        Assert.Contains("\"Live topic\"", shows[3]);
        Assert.DoesNotContain("Video_PanelView", shows[3]);
    }

    [Fact]
    public void ToolsPanelHides()
    {
        Assert.DoesNotContain("tools", Run("MenuView.OnOffButtonClick;show")[1]);
    }

    [Theory]
    [InlineData("HelpUIOpen", "HelpUIOff", "HelpView")]
    [InlineData("OnSearchOpen", "OnSearchOff", "SearchView")]
    [InlineData("MyConcernsOpen", "OnLodinOff", "LoginView")]
    [InlineData("MyRecordOpen", "OnLodinOff", "LoginView")]
    [InlineData("OnButtonSpecial;wait 0.1", "OnLodinOff", "LoginView")]
    [InlineData("OnLodinOpne", "OnLodinOff", "LoginView")]
    public void RoutesLeaveTheMenuAndComeBack(string open, string off, string view)
    {
        // Each route replaces the menu and AreaView with its own view; the matching off call plus
        // a wait must bring back the menu with its live list and notice.
        string[] shows = Run("wait 1;MenuView." + open + ";show;MenuView." + off + ";wait 1;show");
        Assert.Contains(view, shows[1]);
        Assert.DoesNotContain("MenuView", shows[1]);
        Assert.DoesNotContain("AreaView", shows[1]);
        Assert.DoesNotContain(view, shows[2]);
        Assert.Contains("\"Free live\"", shows[2]);
        Assert.Contains("\"Welcome to the portal\"", shows[2]);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // A lone back button ends the game before the show prints anything, leaving one element;
        // in the second run, OffApp with the server up lets one show print before the back button
        // quits.
        Assert.Single(Run("OutView.OnBackButton;show"));
        Assert.Equal(2, Run("MenuView.OffApp;show;OutView.OnBackButton;show").Length);
    }

    [Fact]
    public void WithTheServerStoppedWifiInterruptOpensAndOffAppQuits()
    {
        // With no server, the wifi view is in the first show and OffApp quits before the second
        // one, giving two elements.
        string[] shows = Run("show;MenuView.OffApp;show", false);
        Assert.Equal(2, shows.Length);
        Assert.Contains("WifiInterruptView", shows[1]);
    }

    [Fact]
    public void LoginRefusesEmptyFieldsAndWrongPasswords()
    {
        // The snapshots cover empty fields (prompt), the prompt gone after 2.1 seconds, a wrong
        // password (prompt, no success view), the right password (success view) and the menu
        // nickname after closing.
        string[] shows = Run("MenuView.OnLodinOpne;URLTools.LoginButton;show;wait 2.1;show;type LoginView/account demo;type LoginView/password nope;URLTools.LoginButton;show;wait 2.1;type LoginView/password demo123;URLTools.LoginButton;show;MenuView.OnLodinOff;wait 1;show");
        Assert.Contains("PromptLogin_View", shows[1]);
        Assert.DoesNotContain("PromptLogin_View", shows[2]);
        Assert.Contains("PromptLogin_View", shows[3]);
        Assert.DoesNotContain("LoginSuccessfulView", shows[3]);
        Assert.Contains("LoginSuccessfulView", shows[4]);
        Assert.Contains("nickname Text \"Demo\"", shows[5]);
    }

    [Fact]
    public void AccountPopupTogglesAndClosesItself()
    {
        // Opening twice toggles the account popup closed; the user logo opens it again, and it is
        // gone after 5.1 seconds without input.
        string[] shows = Run(Login + "MenuView.OnLodinOpne;MenuView.OnLodinOpne;show;MenuView.OnbuttonuserLogo;show;wait 5.1;show");
        Assert.DoesNotContain("LoginSuccessfulView", shows[1]);
        Assert.Contains("LoginSuccessfulView", shows[2]);
        Assert.DoesNotContain("LoginSuccessfulView", shows[3]);
    }

    [Fact]
    public void LogOutMakesTheUserAGuest()
    {
        // After OffLoginUI, opening followed channels leads to the login view, as for a guest.
        string shown = Run(Login + "MenuView.OffLoginUI;MenuView.MyConcernsOpen;show")[1];
        Assert.Contains("LoginView", shown);
        Assert.DoesNotContain("LoginSuccessfulView", shown);
        Assert.DoesNotContain("MyConcernsView", shown);
    }

    [Fact]
    public void FollowedChannelsPageForwardAndBack()
    {
        // Channel 3 appears on the first page, Channel 5 after two steps right and Channel 1 after
        // two steps left; after closing and reopening, one step right shows Channel 4.
        string[] shows = Run(Login + "MenuView.OnbuttonuserLogo;MenuView.MyConcernsOpen;wait 0.1;show;click MyConcernsView/right;click MyConcernsView/right;show;click MyConcernsView/left;click MyConcernsView/left;show;MenuView.MyConcernsOff;wait 1;MenuView.MyConcernsOpen;wait 0.1;click MyConcernsView/right;show");
        Assert.Contains("\"Channel 3\"", shows[1]);
        Assert.DoesNotContain("LoginSuccessfulView", shows[1]);
        Assert.Contains("\"Channel 5\"", shows[2]);
        Assert.DoesNotContain("\"Channel 3\"", shows[2]);
        Assert.Contains("\"Channel 1\"", shows[3]);
        Assert.Contains("\"Channel 4\"", shows[4]);
    }

    [Fact]
    public void HistoryOpensForAMemberAndReturnsToTheVideoTab()
    {
        string[] shows = Run(Login + "MenuView.OnButtonSpecial;wait 0.1;show;MenuView.MyRecordOff;wait 1;show");
        Assert.Contains("HistoricalRecordsView", shows[1]);
        Assert.DoesNotContain("MenuView", shows[1]);
        Assert.Contains("video Button(selected)", shows[2]);
        Assert.Contains("\"Free video\"", shows[2]);
    }

    [Fact]
    public void PaidItemsAskAGuestToLogInAndShowAMemberThePrice()
    {
        // As a guest, item s1 gives no prompt but s2 does; as a member, s2 shows price 30 and
        // unpaid, EnterPay keeps the view open, live item s2 costs 12, and OffVideoKeyView closes
        // the view.
        string[] shows = Run("MenuView.OnButtonClick 1;wait 1;click Video_PanelView/Items/s1;show;click Video_PanelView/Items/s2;show;" + Login + "MenuView.OnButtonClick 1;wait 1;click Video_PanelView/Items/s2;wait 0.1;show;PayToWatchView.EnterPay;show;PayToWatchView.OffVideoKeyView;MenuView.OnButtonClick 2;wait 1;click Live_PanelView/Items/s2;wait 0.1;show;PayToWatchView.OffVideoKeyView;show");
        Assert.DoesNotContain("PromptLogin_View", shows[1]);
        Assert.Contains("PromptLogin_View", shows[2]);
        Assert.Contains("money Text \"30\"", shows[3]);
        Assert.EndsWith("unpaid\n", shows[3]);
        Assert.Contains("PayToWatchView", shows[4]);
        Assert.Contains("money Text \"12\"", shows[5]);
        Assert.DoesNotContain("PayToWatchView", shows[6]);
    }

    [Fact]
    public void PayClosesTheViewOnceTheItemIsPaid()
    {
        // Item "v3" is marked paid on the in-process server before the game starts, so EnterPay is
        // expected to close the view.
        Portal.MarkPaid("v3");
        string[] shows = Run(Login + "MenuView.OnButtonClick 1;wait 1;click Video_PanelView/Items/s3;wait 0.1;show;PayToWatchView.EnterPay;show");
        Assert.Contains("money Text \"45\"", shows[1]);
        Assert.DoesNotContain("PayToWatchView", shows[2]);
    }

    [Fact]
    public void SpecialTopicsOpenTheirDetails()
    {
        // Topic s1 lists video 3, right moves to video 4, left back to 3, and back closes the
        // details before topic s2 shows its live item.
        string[] shows = Run("MenuView.OnButtonClick 3;wait 1;click Special_PanelView/Items/s1;show;click SpecialDetailsVideoView/right;show;click SpecialDetailsVideoView/left;show;click SpecialDetailsVideoView/back;click Special_PanelView/Items/s2;show");
        Assert.Contains("\"Topic video 3\"", shows[1]);
        Assert.Contains("\"Topic video 4\"", shows[2]);
        Assert.DoesNotContain("\"Topic video 3\"", shows[2]);
        Assert.Contains("\"Topic video 3\"", shows[3]);
        Assert.DoesNotContain("SpecialDetailsVideoView", shows[4]);
        Assert.Contains("\"Topic live 1\"", shows[4]);
    }
}
