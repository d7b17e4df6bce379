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
    private const string Login = "MenuView.OnLodinOpne;type LoginView/account demo;type LoginView/password demo123;URLTools.LoginButton;MenuView.OnLodinOff;wait 1;";
    private static readonly int port = StartServer();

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

    private static string[] Run(string commands, bool server = true)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        info.Environment["PORTAL_URL"] = "http://127.0.0.1:" + (server ? port : FreePort());
        Process game = Process.Start(info);
        game.StandardInput.Write(commands.Replace(";", "\n"));
        game.StandardInput.Close();
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return output.Split("ViewManager ViewManager\n");
    }

    [Fact]
    public void StartOpensTheMenuOnTheLiveTab()
    {
        string shown = Run("wait 2;show")[1];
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
        Assert.Single(Run("OutView.OnBackButton;show"));
        Assert.Equal(2, Run("MenuView.OffApp;show;OutView.OnBackButton;show").Length);
    }

    [Fact]
    public void WithTheServerStoppedWifiInterruptOpensAndOffAppQuits()
    {
        string[] shows = Run("show;MenuView.OffApp;show", false);
        Assert.Equal(2, shows.Length);
        Assert.Contains("WifiInterruptView", shows[1]);
    }
}
