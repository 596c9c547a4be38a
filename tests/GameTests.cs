using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Each test runs the example program, the README's start, on what a new user types.</summary>
public class GameTests
{
    const string Menu = "wait 15\nProfileScript.CloseProfileDialog\nwait 1";
    const string Order1 = Menu + "\nMainMenuScript.LevelSelectButton_OnClick 9\nwait 1\nLevelSelectionScript.StartButton_OnClick\nwait 12";
    const string Ok = "GamePlayScript.OkButton_OnClick";

    static string Play(params string[] lines)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", lines) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd().Replace("\r", "");
        process.WaitForExit();
        Assert.DoesNotContain("Exception:", output);
        return output;
    }

    /// <summary>What each `show` printed, in order.</summary>
    static string[] Shows(string output) =>
        output.Split("> show\n").Skip(1).Select(s => "\n" + s.Split("\n> ")[0]).ToArray();

    [Fact]
    public void SplashShowsTheLogoThenOpensTheMainMenu()
    {
        string output = Play("wait 0.5", "show", "wait 1.2", "show", "wait 1");
        var shown = Shows(output);
        Assert.DoesNotContain("\nlogo", shown[0]);
        Assert.Contains("\nlogo\npizzaIcon image", shown[1]);
        Assert.Contains("Scene: MainMenu", output);
    }

    [Fact]
    public void FirstMenuLoadRunsTheLoadingStepsThenAsksForTheProfile()
    {
        var shown = Shows(Play("wait 3", "show", "wait 12", "show"));
        Assert.Contains("  loadingParent\n    loading_Text", shown[0]);
        Assert.DoesNotContain("100%", shown[0]);
        Assert.DoesNotContain("profileDialog_UI", shown[0]);
        Assert.DoesNotContain("loadingParent", shown[1]);
        Assert.Contains("\nprofileDialog_UI\n", shown[1]);
        Assert.Contains("mainMenu_Track playing menuMusic", shown[1]);
    }

    [Fact]
    public void EscapeOpensTheExitDialog_NoReturns_YesQuits()
    {
        string output = Play(Menu, "key Escape", "show", "wait 0.5", "show", "MainMenuScript.NoExitButton_OnClick", "show",
            "key Escape", "wait 0.5", "MainMenuScript.YesExitButton_OnClick", "show");
        var shown = Shows(output);
        Assert.DoesNotContain("mainMenu_UI", shown[0]);
        Assert.DoesNotContain("exitDialog_UI", shown[0]);
        Assert.Contains("\nexitDialog_UI\n", shown[1]);
        Assert.DoesNotContain("sceneTitle_Image", shown[1]);
        Assert.Contains("\nmainMenu_UI\n", shown[2]);
        Assert.DoesNotContain("exitDialog_UI", shown[2]);
        Assert.EndsWith("Application.Quit", output.TrimEnd());
    }

    [Fact]
    public void ProfileSavesWhatIsTyped_KeepsEmptyFields_TabMovesOneField()
    {
        string output = Play("wait 15", "type name_InputField Tony", "key Tab", "show",
            "type age_InputField 23", "type employeeNumber_InputField 7", "ProfileScript.SaveChanges", "wait 1", "show",
            "profileDialog_UI.SetActive true", "type name_InputField", "type age_InputField", "ProfileScript.SaveChanges", "prefs");
        var shown = Shows(output);
        Assert.Contains("name_InputField [Tony]\n  age_InputField [] focused\n  employeeNumber_InputField []\n", shown[0]);
        Assert.DoesNotContain("profileDialog_UI", shown[1]);
        Assert.Contains("riderName_Text \"Tony\"", shown[1]);
        Assert.Contains("employeenumber = 7\nfinalage = 23\nfinalname = Tony\n", output.Split("> prefs")[1]);
    }
}
