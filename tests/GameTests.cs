// Jobs 5 to 11 in the Game scene built by the start, then the input and projectile rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Players in the order of Engine.Objects; these tests treat index 0 as pad 1's player and
    /// index 1 as pad 2's until a player is removed.
    /// </summary>
    static Player[] Players => Engine.Objects.Select(g => g.GetComponent<Player>()).Where(p => p != null).ToArray();
    static GameObject[] Named(string name) => Engine.Objects.Where(g => g.name == name).ToArray();
    static float X(int player) => Players[player].transform.position.x;
    static Rigidbody2D Body(int player) => Players[player].GetComponent<Rigidbody2D>();

    /// <summary>
    /// Starts the Game scene with that many pads, then runs one frame before the test's own input.
    /// </summary>
    static void Game(int pads)
    {
        Program.Start(pads, "Game");
        Program.Run("1");
    }

    /// <summary>Pushes the pad's player that many frames right (left if negative), lets it slide, and stops it.</summary>
    static void Walk(int pad, int frames, int slide)
    {
        // Example: Walk(2, -10, 30) holds HorizLeft2=-1 for 10 frames, idles 30, then holds
        // HorizLeft2=1 for 10 frames, so the opposite push cancels the first.
        Program.Run($"{System.Math.Abs(frames)} HorizLeft{pad}={System.Math.Sign(frames)}");
        Program.Run(slide.ToString());
        Program.Run($"{System.Math.Abs(frames)} HorizLeft{pad}={-System.Math.Sign(frames)}");
    }

    [Fact]
    public void EachPadGetsAColouredPlayerAndMeterAndDrivesOnlyIt()
    {
        Game(2);
        Assert.Equal(2, Players.Length);
        Assert.Equal(new Color(0, 0, 1), Players[1].GetComponent<SpriteRenderer>().color);
        Assert.Single(Named("Meter2 (Clone)"));
        // Pad 2 pushes right for five frames: only its player, index 1, leaves x = 0, while pad
        // 1's stays put.
        Program.Run("5 HorizLeft2=1");
        Assert.Equal(0, X(0));
        Assert.True(X(1) > 0);

        // A manager placed in the scene is the one that gets the prefabs and spawns.
        Program.Start(1, "Game");
        Engine.Add<InputManager>(new GameObject("InputManager"));
        Program.Run("5 HorizLeft1=1");
        Assert.Null(GameObject.Find("[InputManager]"));
        Assert.True(X(0) > 0);
    }

    [Fact]
    public void JumpOnlyOnceUntilLandedAndOnlyBumperLeftPlaysTheSound()
    {
        Game(1);
        // Button 0 held for two frames gives one jump: upward speed passes 5, no sound plays, and
        // the animator's isJumping flag is set.
        Program.Run("2 Joystick1Button0");
        Assert.True(Body(0).velocity.y > 5);
        Assert.False(Players[0].GetComponent<AudioSource>().isPlaying);
        Assert.True(Players[0].GetComponent<Animator>().GetBool("isJumping"));
        // Holding button 5 for ten frames gives no second jump in mid-air, so the upward speed has
        // fallen below 5 by then.
        Program.Run("10 Joystick1Button5");
        Assert.True(Body(0).velocity.y < 5);
        // After 100 idle frames the player rests on the ground at y = -2, so the next button can
        // jump again.
        Program.Run("100");
        Assert.Equal(-2, Players[0].transform.position.y, 2);
        // Button 4, the left bumper, jumps too and is the only one of the three that starts the
        // AudioSource.
        Program.Run("2 Joystick1Button4");
        Assert.True(Body(0).velocity.y > 5);
        Assert.True(Players[0].GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ShotsComeEveryHalfSecondInTheShootersColourAndPassItsExplosions()
    {
        Game(1);
        // After two frames of HorizRight1 one projectile exists, tinted red like pad 1's player.
        Program.Run("2 HorizRight1=1");
        GameObject projectile = Assert.Single(Named("Projectile (Clone)"));
        Assert.Equal(new Color(1, 0, 0), projectile.GetComponent<SpriteRenderer>().color);
        Assert.Empty(Named("Explosion (Clone)"));
        // Holding on for 23 more frames: the first projectile has gone, leaving one red explosion,
        // and no second shot is alive at that moment.
        Program.Run("23 HorizRight1=1");
        Assert.Empty(Named("Projectile (Clone)"));
        GameObject first = Assert.Single(Named("Explosion (Clone)"));
        Assert.Equal(new Color(1, 0, 0), first.GetComponent<SpriteRenderer>().color);
        // Twenty frames later a second explosion sits at the same x as the first, to one decimal,
        // so the later shot passed through the earlier explosion.
        Program.Run("20 HorizRight1=1");
        Assert.Equal(2, Named("Explosion (Clone)").Length);
        Assert.All(Named("Explosion (Clone)"), e => Assert.Equal(first.transform.position.x, e.transform.position.x, 1));
        // With the stick released, 16 frames later one explosion has expired and one remains.
        Program.Run("16");
        Assert.Single(Named("Explosion (Clone)"));
    }

    [Fact]
    public void APlayerAloneOnTheHillScoresWearsTheCrownAndWinsTheRound()
    {
        Game(2);
        // Pad 1's player alone reaches the hill: after 50 more frames its score passes .9, the
        // hill takes its red at alpha .3, and the crown sprite turns red.
        Walk(1, 10, 40);
        Program.Run("50");
        float score = Players[0].GetScore();
        Assert.True(score > .9f);
        Assert.Equal(new Color(1, 0, 0, .3f), GameObject.Find("Hill").GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Color(1, 0, 0), Assert.Single(Named("CrownSprite")).GetComponent<SpriteRenderer>().color);

        // With pad 2's player on the hill too, the score stays frozen over 20 frames and the hill
        // goes white at alpha .3.
        Walk(2, 10, 40);
        score = Players[0].GetScore();
        Program.Run("20");
        Assert.Equal(score, Players[0].GetScore());
        Assert.Equal(new Color(1, 1, 1, .3f), GameObject.Find("Hill").GetComponent<SpriteRenderer>().color);

        // Pad 1 walks back with no slide, leaving pad 2's player alone; the loop steps up to 300
        // single frames until the overlay's blue channel turns on, showing pad 2's blue.
        Walk(1, 10, 0);
        SpriteRenderer overlay = GameObject.Find("BackgroundOverlay").GetComponent<SpriteRenderer>();
        for (int i = 0; i < 300 && overlay.color.b == 0; i++) Program.Run("1");
        Assert.Equal(new Color(0, 0, 1), overlay.color);
        // Only one player is left, so index 0 is now that player, with a score of at least 5.
        Assert.True(Players[0].GetScore() >= 5);
        Assert.Single(Players);
        // The lone player remains for 174 more frames; two frames later a scene with build index 3
        // to 12 has loaded, with two players back at zero score.
        Program.Run("174");
        Assert.Single(Players);
        Program.Run("2");
        Assert.InRange(Engine.SceneIndex, 3, 12);
        Assert.Equal(2, Players.Length);
        Assert.All(Players, p => Assert.Equal(0, p.GetScore()));
    }

    [Fact]
    public void CameraFollowsTheHeightAndZoomsToTheSpread()
    {
        Game(2);
        // After 100 idle frames the camera settles at size 4 and height -1, to one decimal.
        Program.Run("100");
        Camera camera = Camera.main;
        Assert.Equal(4, camera.orthographicSize, 1);
        Assert.Equal(-1, camera.transform.position.y, 1);
        // Driving pad 1 right and pad 2 left makes the size match their x distance, while the
        // camera's x stays at 0.
        Walk(1, 10, 30);
        Walk(2, -10, 30);
        Program.Run("150");
        Assert.Equal(X(0) - X(1), camera.orthographicSize, 1);
        Assert.Equal(0, camera.transform.position.x);
        // A second spread pushes them further apart, and the size stops at 10.
        Walk(1, 10, 30);
        Walk(2, -10, 30);
        Program.Run("150");
        Assert.Equal(10, camera.orthographicSize, 1);
    }

    [Fact]
    public void PlayersWrapAcrossTheScreenEdges()
    {
        Game(2);
        // Pad 1 runs right and pad 2 left for 30 frames, then they coast 30: each ends on the far
        // side, pad 1's player between -9 and -5 and pad 2's between 5 and 9.
        Program.Run("30 HorizLeft1=1 HorizLeft2=-1");
        Program.Run("30");
        Assert.InRange(X(0), -9, -5);
        Assert.InRange(X(1), 5, 9);
    }

    [Fact]
    public void LevelPropsBobVanishAndLoseTheirCrown()
    {
        Game(1);
        // After 49 frames the floating crown sits at .25 * sin(1) - 1, a bob of height .25 about y
        // = -1, and the blackhole is still there, then gone within 10 more frames.
        Program.Run("49");
        Assert.Equal(Mathf.Sin(1) * .25f - 1, GameObject.Find("FloatingCrown").transform.position.y, 3);
        Assert.NotNull(GameObject.Find("Blackhole"));
        Program.Run("10");
        Assert.Null(GameObject.Find("Blackhole"));
        // Walking left for 10 frames and waiting 300 removes the floating crown and marks the
        // stand's DestroyUICrown as destroyed.
        Program.Run("10 HorizLeft1=-1");
        Program.Run("300");
        Assert.Null(GameObject.Find("FloatingCrown"));
        Assert.True(GameObject.Find("CrownStand").GetComponent<DestroyUICrown>().isDestroyed);
    }

    [Fact]
    public void EachPadsMappingReachesItsPlayerPastTheDeadZoneOnly()
    {
        Game(4);
        // HorizLeft1=0.6 stays inside the dead zone, so players 0 and 1 keep x = 0, while pad 3's
        // full push moves player 2 and pad 4's button 3 lifts player 3 only.
        Program.Run("5 HorizLeft1=0.6 HorizLeft3=1 Joystick4Button3");
        Assert.Equal(new[] { 0f, 0f }, new[] { X(0), X(1) });
        Assert.True(X(2) > 0);
        Assert.True(Body(3).velocity.y > 0);
        Assert.Equal(0, Body(1).velocity.y);
    }
}
