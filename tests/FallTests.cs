/*
 * Checks two falling hazards: a Frame that drops when the player is under it, and stones that
 * start to fall when touched. Each scene has a ground box tagged "Ground" whose top edge lies at y
 * 0. The hazards start as Kinematic bodies, and the tests read their body type, gravity scale,
 * sound, tag and collider after moving the player or the trigger into place.
 */
using UnityEngine;
using Xunit;
using static Game;

public class FallTests
{
    [Fact]
    public void FrameFallsWhileThePlayerIsUnderAndGoesInertOnGround()
    {
        Frame frame = null;
        GameObject player = null;
        Host.Open("Test", () =>
        {
            Box(Make("Ground", null, 0, -0.5f), 20, 1).tag = "Ground";
            frame = Make("Frame", null, 0, 5).AddComponent<Frame>();
            frame.tag = "Frame";
            Body(frame.gameObject, RigidbodyType2D.Kinematic);
            frame._collider2D = Box(frame.gameObject, 1, 1);
            // The trigger box below the frame is centred at y 1 with a half-height of 4.5, so it
            // spans y -3.5 to 5.5 across x -0.5 to 0.5. The player at x 5 stays outside it until
            // it is moved to (0, 0.5).
            Box(frame.gameObject, 1, 9, true).offset = new Vector2(0, -4);
            frame.gameObject.AddComponent<AudioSource>();
            player = Make("Sister", null, 5, 1);
            player.tag = "Player";
            Box(player, 1, 1);
        });
        Host.Run(20);
        // Kinematic bodies get no gravity from the physics step, so the frame holds at y 5 while
        // no one is under it.
        Assert.Equal(5, frame.transform.position.y);
        player.transform.position = new Vector3(0, 0.5f);
        Host.Run(2);
        Assert.True(frame.sound.isPlaying);
        // The frame turns Dynamic with a gravity scale of 2 and its sound starts to play.
        Assert.Equal((RigidbodyType2D.Dynamic, 2f), (frame.GetComponent<Rigidbody2D>().bodyType, frame.GetComponent<Rigidbody2D>().gravityScale));
        // The player is moved back out at once. The 60 frames give the frame time to fall onto the
        // ground, after which it drops its tag and turns off its own box.
        player.transform.position = new Vector3(5, 1);
        Host.Run(60);
        Assert.Equal("Untagged", frame.tag);
        Assert.False(frame._collider2D.enabled);
    }

    [Fact]
    public void StoneFallsWhenTouchedAndSettlesStaticAfterFifteenSeconds()
    {
        StoneMove byMask = null, bySister = null;
        GameObject mask = null, sister = null;
        Host.Open("Test", () =>
        {
            Box(Make("Ground", null, 0, -0.5f), 40, 1).tag = "Ground";
            (byMask, bySister) = (Make("Stone", null, 0, 0.5f).AddComponent<StoneMove>(), Make("Stone", null, 10, 0.5f).AddComponent<StoneMove>());
            foreach (StoneMove stone in new[] { byMask, bySister })
            {
                Body(stone.gameObject, RigidbodyType2D.Kinematic);
                Box(stone.gameObject, 1, 1);
                stone.audioSource = stone.gameObject.AddComponent<AudioSource>();
            }
            mask = Make("SpriteMaskBro", null, 0, 5);
            Box(mask, 1, 1, true);
            sister = Make("Sister", null, 10, 5);
            Body(sister, RigidbodyType2D.Dynamic);
            Box(sister, 1, 2);
        });
        Host.Run(5);
        // The mask box at y 5 spans 4.5 to 5.5, well above the stone's top at 1, so nothing has
        // touched yet.
        Assert.False(byMask.startMove);
        // At y 1 the mask spans 0.5 to 1.5 and overlaps the stone by 0.5. A trigger pair counts
        // even when only the stone has a body, so this contact starts the stone.
        mask.transform.position = new Vector3(0, 1);
        Host.Run(100);
        foreach (StoneMove stone in new[] { byMask, bySister })
        {
            Assert.True(stone.startMove);
            Assert.Equal(RigidbodyType2D.Dynamic, stone.GetComponent<Rigidbody2D>().bodyType);
            Assert.True(stone.audioSource.isPlaying);
        }
        Host.Run(630);
        // The component still reads as true after 630 more frames but as false 100 frames later.
        // By then its body is Static and the sound has stopped.
        Assert.True(byMask);
        Host.Run(100);
        Assert.False(byMask);
        Assert.Equal(RigidbodyType2D.Static, byMask.GetComponent<Rigidbody2D>().bodyType);
        Assert.False(byMask.audioSource.isPlaying);
    }
}
