/*
 * Plays the level through Game.Command text commands: clicking named buttons, holding the stick in
 * a direction for some frames, waiting frames and touching. The tests check both the status text
 * that comes back and the objects and GameController fields that change. Most tests first call
 * Level, which rebuilds the scene and picks up the new controller. The glow figures in the
 * expectations follow one pattern: scale fades by 0.0025 a frame, a heart adds 4, and a hurt takes
 * 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Drives the "Level" that the example builds, through its own commands.
public class LevelTests
{
    /// <summary>
    /// xUnit creates a new LevelTests for each test, so these hold only the current test's level.
    /// </summary>
    GameController game;
    GameObject sister;

    static GameObject Find(string name) => GameObject.Find(name);

    void Level()
    {
        sister = WorldTests.Level();
        // The instance is read after the build, so it is the controller of the fresh scene.
        game = GameController.Instance;
    }

    [Fact]
    public void StartMenuStartsTheLevelAndQuits()
    {
        // This test does not go through Level, so it calls Game.Register and loads the Start scene
        // itself. The second load is needed because the first click left the menu for the Level
        // scene.
        Game.Register();
        Host.Load("Start");
        Assert.EndsWith(" Level", Game.Command("click BtnStart"));
        Host.Load("Start");
        Assert.EndsWith("quit", Game.Command("click BtnClose"));
        // hasQuit is a static flag, so it is put back here to keep the quit out of later tests.
        Application.hasQuit = false;
    }

    [Fact]
    public void JoystickWalksHerAndTheJumpButtonLiftsOnlyFromTheGround()
    {
        Level();
        Assert.Contains("sister=(2.32, 1.00) facing=right", Game.Command("stick 1 0 30"));
        Assert.Equal(1, sister.GetComponent<Animator>().GetFloat("Speed"));
        Game.Command("stick -1 0 2");
        Assert.Equal(-1, sister.transform.localScale.x);
        Game.Command("click BtnJump");
        Game.Command("wait 5");
        Rigidbody2D body = sister.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 6);
        Assert.True(sister.GetComponent<Animator>().GetBool("isJump"));
        // After 20 frames she is airborne and the second press gives no lift. Her speed only keeps
        // falling, by 2 × 0.1962 (that is, 9.81 × 0.02 twice).
        Game.Command("wait 20");
        float vy = body.velocity.y;
        Game.Command("click BtnJump");
        Game.Command("wait 1");
        Assert.Equal(vy - 2 * 0.1962f, body.velocity.y, 2);
    }

    [Fact]
    public void SwitchingHandsControlToTheBrotherAndBackAsABooster()
    {
        Level();
        GameObject brother = Find("Brother");
        Game.Command("click BtnSwitch");
        // The switch waits: control is still hers one frame after the click and the brother's 30
        // frames later.
        Assert.Contains("control=sister", Game.Command("wait 1"));
        Assert.Contains("control=brother", Game.Command("wait 30"));
        float y = brother.transform.position.y;
        Game.Command("stick 0 1 30");
        // Holding the stick up for 30 frames lifts the brother by 1.8, while she stays at x 0,
        // faded to alpha 127/255.
        Assert.Equal(y + 1.8f, brother.transform.position.y, 1);
        Assert.Equal((0f, 127 / 255f), (sister.transform.position.x, sister.GetComponent<SpriteRenderer>().color.a));

        // Back to the sister; the brother stays as a booster that her touch turns into a jump.
        Game.Command("click BtnSwitch");
        Assert.Contains("control=sister", Game.Command("wait 1"));
        Assert.NotNull(sister.GetComponent<TwoJump>());
        Game.Command("wait 60");
        // Her pivot is placed on the right edge of his collider's bounding square, so her box
        // overlaps his and the booster fires within one frame.
        sister.transform.position = brother.GetComponent<CircleCollider2D>().ClosestPoint(new Vector2(100, 0));
        Game.Command("wait 1");
        Assert.True(sister.GetComponent<Rigidbody2D>().velocity.y > 6);
        Assert.Equal("StarFlatten", brother.transform.Find("Star").GetComponent<Animator>().playing);

        // The next switch sends him to follow her; none within 30 frames of it.
        Game.Command("click BtnSwitch");
        // Either following component is accepted, and the cast lets ?? combine the two component
        // types.
        Assert.NotNull(brother.GetComponent<FollowSister>() ?? (Component)brother.GetComponent<BrotherFollowing>());
        Assert.Null(sister.GetComponent<TwoJump>());
        Game.Command("click BtnSwitch");
        Assert.Contains("control=sister", Game.Command("wait 20"));
        Assert.NotNull(brother.GetComponent<BrotherFollowing>());
        Assert.Contains("control=brother", Game.Command("wait 20"));
    }

    [Fact]
    public void NoSwitchWhileTheGlowIsLow()
    {
        Level();
        // A glow of 8 is too low to switch, so 40 frames pass without the hand-over that takes
        // about 31 frames in the test above.
        game.scale = 8;
        Game.Command("click BtnSwitch");
        Assert.Contains("control=sister", Game.Command("wait 40"));
    }

    [Fact]
    public void GlowFadesEachStepAndTheBrotherWeakensAtEight()
    {
        Level();
        float before = game.scale;
        Game.Command("wait 100");
        // 100 frames take 0.25 off the glow, and the mask scale and the light's outer radius
        // (scale / 5.7) follow it.
        Assert.Equal(before - 0.25f, game.scale, 3);
        Assert.Equal(game.scale, game.MaskBro.transform.localScale.x);
        Assert.Equal(game.scale / 5.7f, game.pointLight.GetComponent<UnityEngine.Rendering.Universal.Light2D>().pointLightOuterRadius, 4);
        // Two frames of fading take 8.001 to 7.996, just under 8, so the brother's mask shrinks to
        // 0, his death animation starts and the star hides.
        game.scale = 8.001f;
        Game.Command("wait 2");
        Assert.Equal(0, game.MaskBro.transform.localScale.x);
        Assert.True(game.animBrother.GetBool("isDie"));
        Assert.False(game.starBro.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void HeartRaisesTheGlowAndIsGone()
    {
        Level();
        float before = game.scale;
        Game.Command("stick 1 0 60");
        Assert.Equal(1, game.totalHeart);
        // The 60 frames of walking cost 0.15 of glow against the heart's 4, and the heart object
        // is gone afterwards.
        Assert.Equal(before + 4 - 60 * 0.0025f, game.scale, 2);
        Assert.Null(Find("Heart"));
        Assert.Equal("heart", sister.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void SpikeHurtsOnceInTwoSecondsAndThreeHurtsEndTheGame()
    {
        Level();
        sister.transform.position = new Vector3(15.5f, 1);
        Game.Command("stick 1 0 12");
        Assert.Equal(1, game.totalDamage);
        // Starting from 32, the hurt takes 2, and the 13 frames counted here fade a further
        // 0.0325. She is knocked back to the left, plays the hurt clip and takes a green tint of
        // 200/255.
        Assert.Equal(32 - 2 - 13 * 0.0025f, game.scale, 2);
        Assert.True(sister.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal("hurt", sister.GetComponent<AudioSource>().clip.name);
        Assert.Equal(200 / 255f, sister.GetComponent<SpriteRenderer>().color.g, 3);
        // Pushing into the spike for 80 more frames adds no second hurt.
        Game.Command("stick 1 0 80");
        Assert.Equal(1, game.totalDamage);

        // From a low glow, repeated hurts bring the count to 4 and end the game: the GameOver
        // panel shows, the character is hidden and OverSound plays.
        game.scale = 9.9f;
        Game.Command("stick 1 0 400");
        Assert.Equal(4, game.totalDamage);
        Assert.True(Find("GameOver").activeSelf);
        Assert.False(game.character.activeSelf);
        Assert.True(game.transform.Find("OverSound").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("panels: GameOver", Game.Command("wait 1"));
        Assert.EndsWith(" Level", Game.Command("click BtnRestart"));
        Assert.Contains("control=sister sister=(0.00, 1.00)", Game.Command("wait 1"));
        // The restart made a new controller, so this reads GameController.Instance and not the
        // stale game field.
        Assert.Equal(32, GameController.Instance.scale, 1);
    }

    [Fact]
    public void EnemyDynamicStoneCarAndClosetHurtHerAStaticStoneDoesNot()
    {
        // Each case rebuilds the level and sets an unmoving hazard 0.9 right of her with a "Top"
        // child. The whole-number precision of the check absorbs the 0.01 glow fade of the 4
        // frames, and a trigger closet hurts without knocking her back.
        foreach ((string tag, RigidbodyType2D type, bool trigger, float loss, bool knocked) in new[] { ("Enemy", RigidbodyType2D.Kinematic, false, 2f, true),
            ("Stone", RigidbodyType2D.Dynamic, false, 2f, true), ("Stone", RigidbodyType2D.Static, false, 0f, false),
            ("Car", RigidbodyType2D.Kinematic, false, 2f, true), ("Closet", RigidbodyType2D.Kinematic, true, 2f, false) })
        {
            Level();
            GameObject hazard = new GameObject("Hazard") { tag = tag };
            hazard.transform.position = sister.transform.position + new Vector3(0.9f, 0);
            Game.Body(hazard, type).gravityScale = 0;
            Game.Box(hazard, 1, 1, trigger);
            Game.Make("Top", hazard.transform, 0, 0.4f);
            float glow = game.scale;
            Game.Command("stick 1 0 4");
            Assert.Equal(glow - loss, game.scale, 0);
            Assert.Equal(knocked, sister.GetComponent<Rigidbody2D>().velocity.x < -1);
        }
    }

    [Fact]
    public void SucceedAreaShowsItsPanelAndEndsHerControl()
    {
        Level();
        sister.transform.position = new Vector3(76, 1);
        // Two frames inside the succeed area take her control away: her GirlMove is removed, the
        // Succeed panel shows and PassSound plays.
        Assert.Contains("control=none", Game.Command("wait 2"));
        Assert.True(Find("Succeed").activeSelf);
        Assert.True(game.transform.Find("PassSound").GetComponent<AudioSource>().isPlaying);
        Assert.Null(sister.GetComponent<GirlMove>());
    }

    [Fact]
    public void DialogShowsItsLinesInTurnAndHoldsHer()
    {
        Level();
        Assert.Contains("dialog=\"Sister: It is so dark here.\"", Game.Command("stick 1 0 90"));
        Transform bubble = Find("Bubble").transform;
        // Both objects are found while the dialog is showing. Keeping the Dialog reference allows
        // it to be switched back on later.
        GameObject dialog = Find("Dialog");
        Game.Command("wait 60");
        float x = sister.transform.position.x;
        Assert.Contains("dialog=\"Sister: It is so dark here.\"", Game.Command("stick 1 0 60"));
        // While a line shows, holding the stick does not move her.
        Assert.Equal(x, sister.transform.position.x, 3);
        Assert.Equal(0, bubble.rotation.y);
        Assert.Contains("dialog=\"Brother: Stay close to my light.\"", Game.Command("wait 150"));
        // A rotation y of 1 is a half turn about y, so the bubble faces the other way for the
        // brother's line.
        Assert.Equal(1, bubble.rotation.y, 3);
        Assert.Contains("dialog=\"Sister: Then let us go on.\"", Game.Command("touch"));
        Assert.Equal(0, bubble.rotation.y, 3);
        // This touch comes too soon and is ignored: 30 frames later the third line still shows,
        // and only the next touch ends the dialog.
        Game.Command("touch");
        Assert.Contains("dialog=\"Sister: Then let us go on.\"", Game.Command("wait 30"));
        string done = Game.Command("touch");
        Assert.DoesNotContain("dialog=", done);
        Game.Command("stick 1 0 10");
        Assert.True(sister.transform.position.x > x + 0.7f);
        Game.Command("wait 300");
        dialog.SetActive(true);
        x = sister.transform.position.x;
        // Re-enabling the dialog starts it again from its first line and holds her once more.
        Assert.Contains("dialog=\"Sister: It is so dark here.\"", Game.Command("stick 1 0 10"));
        Assert.Equal(x, sister.transform.position.x, 3);
    }
}
