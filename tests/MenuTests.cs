// Jobs 1 to 4: the menu scenes, built by the start and run through the engine stand-in's frames.
using UnityEngine;
using Xunit;

// The engine is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// Name of the active scene, looked up in Engine.Scenes by the engine's scene index.
    /// </summary>
    static string Scene => Engine.Scenes[Engine.SceneIndex].name;

    [Fact]
    public void SplashLoadsMainMenuOnAKeyAndKeepsControllerRoot()
    {
        Program.Start(1, "Splash");
        Program.Run("20");
        Assert.Equal("Splash", Scene);
        // Any button on any pad, here pad 2's button 3, starts the change, but the scene is still
        // Splash 40 frames later and MainMenu 20 frames after that; ControllerRoot survives the
        // load.
        Program.Run("1 Joystick2Button3");
        Program.Run("40");
        Assert.Equal("Splash", Scene);
        Program.Run("20");
        Assert.Equal("MainMenu", Scene);
        Assert.NotNull(GameObject.Find("ControllerRoot"));
    }

    [Theory]
    [InlineData("Joystick1Button0", "Game")]
    [InlineData("JoystickButton7", "Controls")]
    public void MainMenuButtonsLoadTheirScene(string button, string scene)
    {
        Program.Start(1, "MainMenu");
        Program.Run("20");
        // JoystickButton7 is the any-pad code, so it behaves like button 7 on pad 1, as
        // Joystick1Button7 does in the next test.
        Program.Run("1 " + button);
        Program.Run("60");
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void MainMenuButtonOneQuitsAndAFadeIgnoresFurtherButtons()
    {
        Program.Start(1, "MainMenu");
        Program.Run("20");
        // Button 7 starts the fade to Controls; button 1 pressed two frames later is ignored, so
        // no quit is requested.
        Program.Run("1 Joystick1Button7");
        Program.Run("1");
        Program.Run("1 Joystick1Button1");
        Program.Run("60");
        Assert.False(Engine.QuitRequested);
        Assert.Equal("Controls", Scene);

        Program.Start(1, "MainMenu");
        // With no fade running, button 1 on pad 3 quits.
        Program.Run("1 Joystick3Button1");
        Program.Run("60");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ControlsGoesBackToMainMenu()
    {
        Program.Start(1, "Controls");
        // Button 1 returns to MainMenu within two frames, with no fade to wait for.
        Program.Run("2 Joystick1Button1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ColorWheelShowsTheMarkerAndMovesItWithPadOne()
    {
        Program.Start(2, "ColorWheel");
        Program.Run("2");
        GameObject marker = GameObject.Find("Marker");
        Assert.False(marker.GetComponent<SpriteRenderer>().enabled);
        // Pad 2's stick leaves the hidden marker at x = 0; pad 1's button 0 shows it, its stick
        // moves it to (3, 1) in one frame, and the any-pad button 1 goes back to MainMenu.
        Program.Run("1 HorizLeft2=1");
        Assert.Equal(0f, marker.transform.position.x);
        Program.Run("1 Joystick1Button0 HorizLeft1=1");
        Assert.True(marker.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(new Vector3(3, 1), marker.transform.position);
        Program.Run("1 JoystickButton1");
        Assert.Equal("MainMenu", Scene);
    }
}
