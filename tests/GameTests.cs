/*
 * Runs the built example program as a child process, feeds it a script of console commands on
 * standard input, and checks the text it prints. Play sends the script and fails the test if any
 * exception was printed. Shows then cuts the output into the blocks printed by each `show`, and
 * the tests check those blocks by index against what a user should see. Menu and Order1 are shared
 * script openings that reach the main menu and the first order, so each test begins from a known
 * screen.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Each test runs the example program, the README's start, on what a new user types.</summary>
public class GameTests
{
    /// <summary>
    /// Waits through the opening and the first menu load until the profile dialog is up, then
    /// closes it, leaving the plain main menu.
    /// </summary>
    const string Menu = "wait 15\nProfileScript.CloseProfileDialog\nwait 1";
    /// <summary>
    /// Continues from Menu to the order selection, starts the selected order and waits long enough
    /// for the GamePlay scene to finish loading.
    /// </summary>
    const string Order1 = Menu + "\nMainMenuScript.LevelSelectButton_OnClick 9\nwait 1\nLevelSelectionScript.StartButton_OnClick\nwait 12";
    /// <summary>
    /// Closes the objective dialog. The timer checks in the pause and revive tests show the order
    /// clock counts down only after this click.
    /// </summary>
    const string Ok = "GamePlayScript.OkButton_OnClick";

    /// <summary>
    /// Each call starts a new process, so no state carries over between tests except the saved
    /// prefs that some tests read back with the `prefs` command.
    /// </summary>
    static string Play(params string[] lines)
    {
        // Example.dll is looked up next to the test assembly, so it has to be copied into the test
        // output folder.
        var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // Nothing is written until the whole script is ready; the script is sent in one write and
        // the input is closed afterwards.
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", lines) + "\n");
        // Closing the input gives the program end of input after the last command, so it can
        // finish and ReadToEnd can return.
        process.StandardInput.Close();
        // The output is read to the end before WaitForExit, so a full output pipe can't hold up
        // the child process while this process waits. Removing carriage returns lets the
        // assertions use plain \n on every platform.
        string output = process.StandardOutput.ReadToEnd().Replace("\r", "");
        process.WaitForExit();
        // Every test fails on a printed exception, even one whose own assertions would pass.
        Assert.DoesNotContain("Exception:", output);
        return output;
    }

    /// <summary>What each `show` printed, in order.</summary>
    static string[] Shows(string output) =>
        output.Split("> show\n").Skip(1).Select(s => "\n" + s.Split("\n> ")[0]).ToArray();

    [Fact]
    public void SplashShowsTheLogoThenOpensTheMainMenu()
    {
        // The first show comes 0.5 into the splash, when the logo is not visible yet. The second
        // comes 1.7 in, when it is.
        string output = Play("wait 0.5", "show", "wait 1.2", "show", "wait 1");
        var shown = Shows(output);
        Assert.DoesNotContain("\nlogo", shown[0]);
        Assert.Contains("\nlogo\npizzaIcon image", shown[1]);
        Assert.Contains("Scene: MainMenu", output);
    }

    [Fact]
    public void FirstMenuLoadRunsTheLoadingStepsThenAsksForTheProfile()
    {
        // At 3 the loading bar is still short of 100% and the profile dialog has not opened. At 15
        // the loading is gone, the profile dialog is open and the menu music is playing.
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
        // Each Escape is followed by a 0.5 wait before the exit dialog is checked or used, so the
        // dialog has had time to appear. The final Yes must make Application.Quit the last line
        // printed.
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
        // Tab is pressed once after typing the name, so only the age field should take focus. The
        // second round opens the dialog again and saves an empty name and age. The prefs dump must
        // still hold Tony and 23, so empty fields keep the earlier values.
        string output = Play("wait 15", "type name_InputField Tony", "key Tab", "show",
            "type age_InputField 23", "type employeeNumber_InputField 7", "ProfileScript.SaveChanges", "wait 1", "show",
            "profileDialog_UI.SetActive true", "type name_InputField", "type age_InputField", "ProfileScript.SaveChanges", "prefs");
        var shown = Shows(output);
        Assert.Contains("name_InputField [Tony]\n  age_InputField [] focused\n  employeeNumber_InputField []\n", shown[0]);
        Assert.DoesNotContain("profileDialog_UI", shown[1]);
        Assert.Contains("riderName_Text \"Tony\"", shown[1]);
        Assert.Contains("employeenumber = 7\nfinalage = 23\nfinalname = Tony\n", output.Split("> prefs")[1]);
    }

    [Fact]
    public void SettingsAreSavedAndRestoredOnTheNextOpening_LinksOpen()
    {
        // The same opening script is run twice: once to see the default settings, and again after
        // a full trip into gameplay and back, to see that the saved choices were restored.
        const string open = "settingDialog_UI.SetActive true\nmainMenu_UI.SetActive false\nMainMenuCameraControl.MoveToTarget 7\nwait 0.1\nshow";
        string output = Play(Menu, open, "toggle low on", "SettingScript.QualityToggleChange low",
            "toggle musicToggle off", "SettingScript.MusicToggle_OnClick", "toggle soundToggle off", "SettingScript.SoundToggle_OnClick",
            "SettingScript.RateUs_Button_OnClick", "SettingScript.MoreGame_Button_OnClick", "SettingScript.Privacy_Button_OnClick",
            "SettingScript.SettingBackButton_OnClick", "show",
            "MainMenuScript.LevelSelectButton_OnClick 9", "wait 1", "LevelSelectionScript.StartButton_OnClick", "wait 12",
            "GamePlayScript.MainMenuButton_OnClick", "wait 12", open);
        var shown = Shows(output);
        // Defaults on the first opening: high quality, music and sound on. After the changes the
        // quality is low and both toggles are off.
        Assert.Contains("low off\n    medium off\n    high on\n  musicToggle on\n  soundToggle on\n", shown[0]);
        Assert.Contains("mainMenu_Track playing menuMusic", shown[0]);
        Assert.Contains("\nmainMenu_UI\n", shown[1]);
        Assert.Contains("mainMenu_Track muted", shown[1]);
        Assert.Contains("volume 0, quality 0", shown[1]);
        Assert.Contains("low on\n    medium off\n    high off\n  musicToggle off\n  soundToggle off\n", shown[2]);
        Assert.Contains("mainMenu_Track muted", shown[2]);
        Assert.Contains("volume 0, quality 0", shown[2]);
        // Splitting on the URL prefix gives one more piece than the number of matches, so three
        // pieces minus one means exactly three URLs were opened, one for each link button.
        Assert.Equal(3, output.Split("OpenURL https://example.com/").Length - 1);
    }

    [Fact]
    public void CharacterColours_OwnedEquips_NotOwnedIsComingSoon()
    {
        // Colour 1 is owned and shows the equip mark. Colour 2 is not owned and shows the coming
        // soon button instead of equip. The dialog is cancelled and then opened again from that
        // button.
        var shown = Shows(Play(Menu, "MainMenuScript.CharacterButton_OnClick 6", "wait 1", "CharacterSelectionScript.InitialValue",
            "CharacterSelectionScript.PressedColorButton_OnClick 1", "show", "CharacterSelectionScript.PressedColorButton_OnClick 2", "show",
            "CharacterSelectionScript.CancelComingSoon_Dialog", "show", "CharacterSelectionScript.ComingSoonButton_OnClick", "show"));
        Assert.Contains("equipImage", shown[0]);
        Assert.DoesNotContain("comingSoon", shown[0]);
        Assert.DoesNotContain("equipImage", shown[1]);
        Assert.Contains("comingSoon_Button button\n  comingSoon_Dailog\n", shown[1]);
        Assert.DoesNotContain("comingSoon_Dailog", shown[2]);
        Assert.Contains("comingSoon_Dailog", shown[3]);
    }

    [Fact]
    public void RideShowroom_TypesAndLockedAndEquippedRides()
    {
        // Menu argument 1 opens the showroom on the first ride type with ride 1 already equipped.
        // Ride 2 is locked, so it offers coming soon and no equip. Menu argument 3 opens the ride
        // type whose list starts at Ride 6.
        string output = Play(Menu, "MainMenuScript.RideSelectButton_OnClick 1", "wait 1", "show",
            "RideSelectionScript.PressedCarButton_OnClick 2", "show", "RideSelectionScript.EquipButton_OnClick",
            "MainMenuScript.RideSelectButton_OnClick 3", "show", "prefs");
        var shown = Shows(output);
        Assert.Contains("  equipImage image\n", shown[0]);
        Assert.DoesNotContain("equipButton", shown[0]);
        Assert.Contains("cycleScroller\n    carButton1 button\n    carButton2 button\n      lockedImage2 image\n", shown[0]);
        Assert.Contains("vehicleName \"Ride 1\"", shown[0]);

        Assert.Contains("comingSoon_Button", shown[1]);
        Assert.DoesNotContain("equip", shown[1]);
        Assert.Contains("\nCars2\n", shown[1]);
        Assert.DoesNotContain("\nCars1\n", shown[1]);
        // The expected log text is matched exactly as the program prints it, including the Ë.
        Assert.Contains("Ëquip Car Number is: 1", output);
        Assert.Contains("selectedcar = 1\n", output);
        Assert.Contains("vehicleName \"Ride 6\"", shown[2]);
        Assert.Contains("carScroller", shown[2]);
        Assert.Contains("comingSoon_Button", shown[2]);
    }

    [Fact]
    public void BikesWithBike3LockedShowComingSoonAndNoEquip()
    {
        string shown = Shows(Play(Menu, "MainMenuScript.RideSelectButton_OnClick 2", "wait 1", "show"))[0];
        Assert.Contains("vehicleName \"Ride 3\"", shown);
        Assert.Contains("comingSoon_Button", shown);
        Assert.DoesNotContain("equip", shown);
    }

    [Fact]
    public void OrderSelection_LockedOrder_Paging_StartLoadsGamePlay()
    {
        string output = Play(Menu, "MainMenuScript.LevelSelectButton_OnClick 9", "wait 1", "LevelSelectionScript.PressedLeveButton_OnClick 2", "show",
            "LevelSelectionScript.Locked_OKBUtton_OnClick", "LevelSelectionScript.NextButton_OnClick", "LevelSelectionScript.NextButton_OnClick",
            "wait 0.6", "show", "LevelSelectionScript.NextButton_OnClick", "wait 0.6", "show", "LevelSelectionScript.PreviousButton_OnClick",
            "wait 0.6", "show", "LevelSelectionScript.StartButton_OnClick", "wait 3", "show", "wait 10");
        var shown = Shows(output);
        Assert.Contains("\n  lockDialog\n", shown[0]);
        Assert.Contains("levelNumber_Text \"Order# 1\"", shown[0]);
        Assert.DoesNotContain("locked_Images1 image", shown[0]);
        Assert.Contains("locked_Images2 image", shown[0]);
        Assert.DoesNotContain("lockDialog", shown[1]);
        Assert.Contains("levelImage_Child image at (-950.0, 0.0, 0.0)", shown[1]);
        Assert.Contains("prevLevel_Button button\n  nextLevel_Button button\n", shown[1]);
        Assert.Contains("levelImage_Child image at (-1900.0, 0.0, 0.0)", shown[2]);
        Assert.Contains("nextLevel_Button button disabled", shown[2]);
        Assert.Contains("levelImage_Child image at (-950.0, 0.0, 0.0)", shown[3]);
        Assert.Contains("prevLevel_Button button\n  nextLevel_Button button\n", shown[3]);
        Assert.Contains("loadingParent", shown[4]);
        Assert.Contains("Scene: GamePlay", output);
    }

    [Fact]
    public void FreshStartPlaysOrder1WithRide1AtItsSpawnPoint_ClockRunsAfterOk()
    {
        // Order 1 begins with Ride 1 at (100, 0, 50) and the minimap hidden behind the objective
        // dialog. After Ok and a wait of 10 the clock reads 00:50, so the order starts with 60 on
        // the clock.
        var shown = Shows(Play(Order1, "show", "wait 5", Ok, "wait 10", "show"));
        Assert.Contains("objectiveTitle_Text \"Order#1\"\n  objective_Text \"THIS IS YOUR FIRST DAY", shown[0]);
        Assert.Contains("\nVehicles1 at (100.0, 0.0, 50.0)", shown[0]);
        Assert.DoesNotContain("gamePlay_UI", shown[0]);
        Assert.Contains("miniMap_Canvas hidden", shown[0]);
        Assert.DoesNotContain("objective_Dialog_UI", shown[1]);
        Assert.Contains("timer_Text \"00:50\"", shown[1]);
        Assert.Contains("\nvehicles_UI1\n", shown[1]);
        Assert.Contains("\nminiMap_Canvas\n", shown[1]);
    }

    [Fact]
    public void PauseHoldsTheClock_ResumeRestartAndMainMenu()
    {
        // While paused, timeScale is 0 and the wait of 5 does not count. After Resume, the wait of
        // 2 takes the clock from 60 to 00:58. Restart loads GamePlay again, so the scene line
        // appears twice and the split gives three pieces.
        string output = Play(Order1, Ok, "GamePlayScript.PauseButton_OnClick", "wait 5", "show", "GamePlayScript.ResumeButton_OnClick",
            "wait 2", "show", "GamePlayScript.PauseButton_OnClick", "GamePlayScript.RestartButton_OnClick", "wait 12", "show",
            Ok, "GamePlayScript.PauseButton_OnClick", "GamePlayScript.MainMenuButton_OnClick", "wait 12", "show");
        var shown = Shows(output);
        Assert.Contains("\npause_Dialog_UI\n", shown[0]);
        Assert.Contains("timeScale 0", shown[0]);
        Assert.Contains("timer_Text \"00:58\"", shown[1]);
        Assert.Contains("timeScale 1", shown[1]);
        Assert.Equal(3, output.Split("Scene: GamePlay").Length);
        Assert.Contains("objectiveTitle_Text \"Order#1\"", shown[2]);
        Assert.Contains("\nmainMenu_UI\n", shown[3]);
        Assert.DoesNotContain("loadingParent", shown[3]);
        // Coming back from gameplay skips the loading steps and the profile dialog, which only run
        // on the first menu load, while the menu music plays again.
        Assert.DoesNotContain("profileDialog_UI", shown[3]);
        Assert.Contains("mainMenu_Track playing menuMusic", shown[3]);
    }

    [Fact]
    public void ClockAtZeroOffersARevive_ThenWithoutAVideoTheOrderIsLate()
    {
        // After 60 the clock is at zero: the revive dialog is up and time is stopped. After
        // Revive_Yes and a wait of 1 it reads 00:44, so the clock went on from 45. Another 45 then
        // ends the order as late, with no reward and no Next button.
        string output = Play(Order1, Ok, "wait 60", "show", "wait 5", "GameOverScript.Revive_Yes", "wait 1", "show", "wait 45", "show");
        var shown = Shows(output);
        Assert.Contains("\nrevive_Dialog\n", shown[0]);
        Assert.Contains("timeScale 0", shown[0]);
        Assert.DoesNotContain("revive_Dialog", shown[1]);
        Assert.Contains("timer_Text \"00:44\"", shown[1]);
        Assert.Contains("gameOverTitle_Text \"YOU ARE LATE!\"", shown[2]);
        Assert.Contains("missionReward_Text \"0\"", shown[2]);
        Assert.DoesNotContain("next_Button", shown[2]);
    }

    [Fact]
    public void DeliveryPointDeliversTheOrder_OnlyInPlay()
    {
        // Standing on the delivery point before Ok leaves the objective dialog open, so it does
        // not deliver. After Ok it pays 500, unlocks order 2, and Next loads Order#2.
        string output = Play(Order1, "stay DeliveryPoint", "wait 2", "show", Ok, "stay DeliveryPoint", "wait 1.5", "show", "prefs",
            "GameOverScript.NextButton_OnClick", "wait 12", "show");
        var shown = Shows(output);
        Assert.Contains("\nobjective_Dialog_UI\n", shown[0]);
        Assert.Contains("gameOverTitle_Text \"ORDER DELIVERED\"", shown[1]);
        Assert.Contains("missionReward_Text \"500\"", shown[1]);
        Assert.Contains("\n  next_Button button\n", shown[1]);
        Assert.Contains("cash = 500\n", output);
        Assert.Contains("unlocklevel = 2\n", output);
        Assert.Contains("objectiveTitle_Text \"Order#2\"", shown[2]);
    }

    [Fact]
    public void WaterFailsTheOrderWithoutReward()
    {
        // Falling into water ends the order as failed, with no cash and nothing unlocked.
        string output = Play(Order1, Ok, "stay Water", "wait 1.5", "show", "prefs");
        string shown = Shows(output)[0];
        Assert.Contains("gameOverTitle_Text \"LEVEL FAILED!\"", shown);
        Assert.Contains("You destroy pizzas into water", shown);
        Assert.Contains("missionReward_Text \"0\"", shown);
        Assert.DoesNotContain("next_Button", shown);
        Assert.Contains("cash = 0\n", output);
        Assert.Contains("unlocklevel = 1\n", output);
    }

    [Fact]
    public void AfterTheLastOrderTheSelectionOpensOnOrder10WithAllUnlocked()
    {
        // Each delivery is Ok, a stay on the delivery point and a wait. Joining ten of them puts a
        // Next click and a reload between each pair, so the script delivers orders 1 through 10
        // and stops on the result screen of the tenth.
        string deliver = Ok + "\nstay DeliveryPoint\nwait 1.5";
        string allOrders = string.Join("\nGameOverScript.NextButton_OnClick\nwait 12\n", Enumerable.Repeat(deliver, 10));
        string output = Play(Order1, allOrders, "GameOverScript.MainMenuButton_OnClick", "wait 12",
            "MainMenuScript.LevelSelectButton_OnClick 9", "wait 1", "show", "LevelSelectionScript.StartButton_OnClick", "wait 12", "show");
        var shown = Shows(output);
        // After all ten orders the selection opens on the last one, with no lock images left.
        Assert.Contains("levelNumber_Text \"Order# 10\"", shown[0]);
        Assert.DoesNotContain("locked_Images", shown[0]);
        Assert.Contains("objectiveTitle_Text \"Order#10\"", shown[1]);
    }
}
