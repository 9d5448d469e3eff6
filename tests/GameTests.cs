// One short test a job of the game, each through the scenes as the start builds them and frames
// played with typed input. The level, the tutorial flag and the engine are static, so every test
// puts them back as it starts; the tests of one class do not run in parallel.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        // Register writes the same dictionary keys again, so running it once per test is harmless,
        // and clearing the log makes every Played count start from zero.
        Scenes.Register();
        SetLevel(1);
        TutorialLevel.tutorial = true;
        Engine.quit = false;
        Engine.log.Clear();
    }

    static void SetLevel(int level) =>
        typeof(ButtonScript).GetField("level", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, level);

    /// <summary>
    /// First throws when no object has that name, and a missing component gives null.
    /// </summary>
    static T Find<T>(string name) => Engine.objects.First(o => o.name == name).GetComponent<T>();

    /// <summary>
    /// AudioSource.Play logs its GameObject's name, so sounds are told apart by the names the scene
    /// builder gave their objects.
    /// </summary>
    static int Played(string sound) => Engine.log.Count(line => line == "sound: " + sound);

    /// <summary>Walks onto the bird's diagonal, waits for it and carries it to the shrine.</summary>
    static void CatchBirdAndReturn()
    {
        // 43 frames at 0.02 s each is 0.86 s of holding right, and the next line is 1.4 s of
        // standing still.
        Scenes.Line("right 43");
        Scenes.Line("70");
        Scenes.Line("left up 60");
    }

    [Fact]
    public void MenuButtonsPlayTheirSoundAndLoadTheirSceneAfterADelay()
    {
        Engine.Load("Main Menu");
        // The click happens before the 19 frames are played, yet the scene changes only on the
        // 20th frame, 0.4 s after the click.
        Scenes.Line("click HowToPlay 19");
        Assert.Equal(1, Played("buttons"));
        Assert.Equal("Main Menu", Engine.scene);
        Scenes.Line("1");
        Assert.Equal("How to Play", Engine.scene);
        Scenes.Line("click NextPage 20");
        Assert.Equal("How to Play 2", Engine.scene);
        Scenes.Line("click ReturnToMainMeun 20");
        Assert.Equal("Main Menu", Engine.scene);
        Scenes.Line("click PlayGame 20");
        Assert.Equal("Level1", Engine.scene);
        Engine.Load("Main Menu");
        Scenes.Line("click ExitGame 20");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WalkingMovesFacesAndLoopsFootstepsOnceUntilStanding()
    {
        Engine.Load("Level1");
        var body = Find<Rigidbody2D>("traveller");
        var sprite = Find<SpriteRenderer>("traveller");
        var footfalls = Find<AudioSource>("footfalls");
        body.rotation = 30;
        Scenes.Line("right down 11");
        // Seven steps of 0.2 units, which is 10 units per second over 0.02 s frames, are expected
        // in 11 frames, compared to 3 decimal places.
        Assert.Equal(-12 + 7 * 0.2f, body.position.x, 3);
        Assert.Equal(-6 - 7 * 0.2f, body.position.y, 3);
        Assert.True(sprite.flipX);
        Assert.Equal(0, body.rotation);
        Assert.Equal(1, Played("footfalls"));
        Assert.True(footfalls.isPlaying && footfalls.loop);
        Scenes.Line("1");
        Assert.False(footfalls.isPlaying);
        // A second walk logs a second footfalls sound, so the loop is started once per walk and
        // not once per frame.
        Scenes.Line("left up 2");
        Assert.False(sprite.flipX);
        Assert.Equal(2, Played("footfalls"));
    }

    [Fact]
    public void EachSongMakesTheBirdChirpAndTheFoxMimicAndTurnOnce()
    {
        Engine.Load("Level1");
        var events = Find<EventHandler>("events");
        var fox = Find<Rigidbody2D>("fox");
        // The positions are copied before any frame is played, so the expected heading is toward
        // where the traveller stood: from (12, -2) to (-12, -6) the gap is about 24.33, so the
        // velocity is about (-9.864, -1.644).
        Vector2 from = fox.position, to = Find<Rigidbody2D>("traveller").position;
        Scenes.Line("x");
        Assert.True(events.isJustSung());
        Assert.Equal(1, Played("song"));
        Scenes.Line("1");
        Assert.False(events.isJustSung());
        Assert.Equal(1, Played("chirp"));
        Assert.Equal(1, Played("fox"));
        float gap = new Vector2(to.x - from.x, to.y - from.y).magnitude;
        Assert.Equal(10 * (to.x - from.x) / gap, fox.velocity.x, 3);
        Assert.Equal(10 * (to.y - from.y) / gap, fox.velocity.y, 3);
        // After three quiet frames, a second song gives a second chirp and a second fox sound.
        Scenes.Line("3");
        Scenes.Line("x");
        Scenes.Line("3");
        Assert.Equal(2, Played("chirp"));
        Assert.Equal(2, Played("fox"));
    }

    [Fact]
    public void TheBirdFliesItsDiagonalReversesAtTheBoundsAndIsCarriedOnceTouched()
    {
        Engine.Load("Level1");
        var bird = Find<Rigidbody2D>("bird");
        Scenes.Line("1");
        Assert.Equal((10f, 10f), (bird.velocity.x, bird.velocity.y));
        Assert.True(Find<AudioSource>("flap").isPlaying && Find<AudioSource>("flap").loop);
        // The top wall's box reaches the bird once its centre is above 8.5, which takes about 43
        // steps of 0.2 from (0, 0), before the right wall at 15.5.
        Scenes.Line("45");
        Assert.Equal((-10f, -10f), (bird.velocity.x, bird.velocity.y));
        Scenes.Line("right 43");
        Scenes.Line("70");
        var traveller = Find<MainCharacterMovement>("traveller");
        Assert.False(bird.gameObject.activeSelf);
        Assert.True(traveller.bird_caught);
        // Sprites are blank in this stub, so reference identity is the only thing this can check.
        Assert.Same(traveller.bird_caught_sprite, traveller.standard_mcsprite.sprite);
    }

    [Fact]
    public void TheFoxBouncesTurnsAwayFromWhatItHitsAfterASongTooAndFacesItsWay()
    {
        SetLevel(2);
        TutorialLevel.tutorial = false;
        Engine.Load("Level2");
        var fox = Find<Rigidbody2D>("fox");
        Scenes.Line("1");
        Assert.Equal((10f, 10f), (fox.velocity.x, fox.velocity.y));
        Assert.True(Find<SpriteRenderer>("fox").flipX);
        // From (12, -2) the right wall is reached once x passes 15.5, after about 18 steps of 0.2,
        // well before the top wall.
        Scenes.Line("25");
        Assert.Equal((-10f, -10f), (fox.velocity.x, fox.velocity.y));
        Assert.False(Find<SpriteRenderer>("fox").flipX);
        var shrine = Find<Transform>("shrine");
        // At a gap of 1.1 the unit boxes do not touch yet, and one frame at (-10, -10) closes it
        // to 0.9 across and 0.7 up, so only the x part of the velocity flips.
        shrine.position = new Vector3(fox.position.x - 1.1f, fox.position.y + 0.5f, 0);
        Scenes.Line("2");
        Assert.Equal((10f, -10f), (fox.velocity.x, fox.velocity.y));
        Scenes.Line("x");
        Scenes.Line("1");
        var heading = fox.velocity;
        // The shrine is put 0.07 s of travel along the fox's current heading, inside one unit on
        // both axes, so it is touched at once and the whole velocity is expected to reverse.
        shrine.position = new Vector3(fox.position.x + heading.x * 0.07f, fox.position.y + heading.y * 0.07f, 0);
        Scenes.Line("2");
        Assert.Equal((-heading.x, -heading.y), (fox.velocity.x, fox.velocity.y));
    }

    [Fact]
    public void TheFoxStandsStillInTheTutorialUntilASongThenCatchesTheTraveller()
    {
        Engine.Load("Level1");
        Scenes.Line("30");
        Assert.Equal((12f, -2f), (Find<Rigidbody2D>("fox").position.x, Find<Rigidbody2D>("fox").position.y));
        Scenes.Line("x");
        // 200 frames is 4 s after the song for the fox to reach the traveller.
        Scenes.Line("200");
        Assert.Equal("Lose Screen", Engine.scene);
    }

    [Fact]
    public void BringingTheBirdToTheShrineWinsAndPlayGameLoadsTheNextLevel()
    {
        Engine.Load("Level1");
        CatchBirdAndReturn();
        Assert.Equal("Win Screen", Engine.scene);
        Assert.Equal(2, ButtonScript.getLevel());
        Assert.False(TutorialLevel.tutorial);
        Scenes.Line("click PlayGame 20");
        Assert.Equal("Level2", Engine.scene);
    }

    [Fact]
    public void TheShrineEndsTheFourthLevelWithTheCompleteScreen()
    {
        SetLevel(4);
        TutorialLevel.tutorial = false;
        Engine.Load("Level4");
        CatchBirdAndReturn();
        Assert.Equal("Complete Screen", Engine.scene);
    }

    [Fact]
    public void TheShrineDoesNothingWithoutTheBird()
    {
        Engine.Load("Level1");
        Scenes.Line("up 60");
        Scenes.Line("left 10");
        Assert.Equal("Level1", Engine.scene);
        Assert.Equal(1, ButtonScript.getLevel());
    }

    [Fact]
    public void TheTutorialTextFollowsMovingSingingAndCatching()
    {
        Engine.Load("Level1");
        var text = Find<Text>("tutorial text");
        Scenes.Line("right 43");
        Assert.Equal("Great! Now press X to sing.", text.text);
        Scenes.Line("x");
        Assert.Equal("Listen carefully and try to follow the correct notes. Make sure to watch out for the fox!", text.text);
        Scenes.Line("70");
        Assert.Equal("Quickly! Return to the shrine.", text.text);
    }

    [Theory]
    [InlineData(2, "Level2", null)]
    [InlineData(3, "Level3", "track one")]
    [InlineData(4, "Win Screen", "track two")]
    [InlineData(5, "Complete Screen", "final track")]
    public void MusicLoopsTheTrackOfTheLevel(int level, string scene, string track)
    {
        // Each case sets the level before loading, and a null track means that none of the three
        // tracks should be playing.
        SetLevel(level);
        Engine.Load(scene);
        var tracks = new[] { "track one", "track two", "final track" };
        foreach (var name in tracks) Assert.Equal(name == track, Find<AudioSource>(name).isPlaying && Find<AudioSource>(name).loop);
    }

    [Fact]
    public void TheCameraFollowsTheTravellerAndRestsWithinItsError()
    {
        Engine.Load("Level1");
        var camera = Find<Transform>("camera");
        Scenes.Line("right 30");
        // The camera must have moved at least 0.1 from -12 while still trailing the traveller by
        // at least 0.1.
        Assert.InRange(camera.position.x, -11.9f, Find<Rigidbody2D>("traveller").position.x - 0.1f);
        // After 600 quiet frames, or 12 s, the camera must rest within 0.0001 of the traveller
        // while keeping its depth of -10.
        Scenes.Line("600");
        var traveller = Find<Rigidbody2D>("traveller").position;
        Assert.True(Vector3.Distance(camera.position, new Vector3(traveller.x, traveller.y, -10)) <= 0.0001);
        Assert.Equal(-10, camera.position.z);
    }
}
