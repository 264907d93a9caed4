/*
 * Tests the sound component's distance-based volume and repeat gap, the mask controller's
 * activation, resizing by PageUp and PageDown and switching off edge colliders inside the mask,
 * and closets and a door that show their open objects while a visitor overlaps them. Scenes are
 * built in Host.Open, run a few frames and checked through AudioSource state, enabled flags,
 * scales and active states.
 */
using UnityEngine;
using Xunit;
using static Game;

public class SoundAndMaskTests
{
    /// <summary>
    /// Builds a sound source at x with two clips named so tests can tell which one is loaded;
    /// distance and gap go straight into the component's fields.
    /// </summary>
    static SoundEffect Sound(float x, float distance, float gap)
    {
        SoundEffect sound = Make("Sound", null, x).AddComponent<SoundEffect>();
        sound.gameObject.AddComponent<AudioSource>();
        sound.sounds = new[] { new AudioClip { name = "first" }, new AudioClip { name = "second" } };
        sound.soundDistance = distance;
        sound.playGap = gap;
        return sound;
    }

    [Fact]
    public void VolumeFallsWithDistanceAndTheGapRepeatsTheFirstClip()
    {
        SoundEffect atSister = null, half = null, far = null, repeat = null;
        Host.Open("Test", () =>
        {
            Make("Sister");
            (atSister, half, far, repeat) = (Sound(0, 20, 0), Sound(10, 20, 0), Sound(19, 20, 0), Sound(0, 0, 1));
        });
        Host.Run(1);
        Assert.Equal(1, atSister.GetComponent<AudioSource>().volume);
        // Half of the 20-unit distance gives half volume.
        Assert.Equal(0.5f, half.GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0, far.GetComponent<AudioSource>().volume);
        // Index 1 selects the second clip.
        atSister.playonce(1);
        Assert.Equal("second", atSister.GetComponent<AudioSource>().clip.name);

        AudioSource repeated = repeat.GetComponent<AudioSource>();
        Assert.True(repeated.isPlaying);
        Assert.Equal("first", repeated.clip.name);
        repeated.Stop();
        // Once stopped, the repeating source stays silent for 49 frames and plays again on the
        // 50th.
        Host.Run(49);
        Assert.False(repeated.isPlaying);
        Host.Run(1);
        Assert.True(repeated.isPlaying);
    }

    [Fact]
    public void MaskIsOnResizesAndSwitchesOffEdgesInside()
    {
        MaskController controller = null;
        EdgeCollider2D near = null, far = null;
        Host.Open("Test", () =>
        {
            controller = Make("Controller").AddComponent<MaskController>();
            controller.mask = Make("Mask").AddComponent<SpriteMask>();
            SpriteRenderer maskSprite = controller.mask.gameObject.AddComponent<SpriteRenderer>();
            maskSprite.enabled = false;
            controller.mask.enabled = false;
            controller.worldMask = Make("WorldMask");
            controller.worldMask.SetActive(false);
            controller.worldVisiable = Make("WorldVisiable");
            Transform group = Make("Group", controller.worldVisiable.transform, 0, 0).transform;
            near = Make("Near", group, 3, 0).AddComponent<EdgeCollider2D>();
            far = Make("Far", group, 30, 0).AddComponent<EdgeCollider2D>();
            // Both edges sit on layer 8, and 1 << 8 = 256 selects only that layer; only the edge 3
            // units away lies inside the mask and is switched off.
            near.gameObject.layer = far.gameObject.layer = 8;
            controller.maskLayers = 1 << 8;
        });
        // The mask, its sprite and the world mask start disabled, so after two frames they must
        // have been turned on, with the scale set to 20.
        Host.Run(2);
        Assert.True(controller.mask.enabled && controller.mask.GetComponent<SpriteRenderer>().enabled);
        Assert.True(controller.worldMask.activeSelf);
        Assert.Equal(20, controller.mask.transform.localScale.x);
        Assert.False(near.enabled);
        Assert.True(far.enabled);

        Input.SetKey(KeyCode.PageUp, true);
        // Holding PageUp five frames grows the scale from 20 to 30, 2 per frame; three frames of
        // PageDown then shrink it to 24.
        Host.Run(5);
        Input.SetKey(KeyCode.PageUp, false);
        Assert.Equal(30, controller.mask.transform.localScale.x);
        Input.SetKey(KeyCode.PageDown, true);
        Host.Run(3);
        Assert.Equal(24, controller.mask.transform.localScale.x);
    }

    [Fact]
    public void ClosetsOpenUnderTheMaskAndDoorsForThePlayer()
    {
        Closet closet = null;
        Closet2 closet2 = null;
        Door door = null;
        GameObject brother = null, player = null;
        Host.Open("Test", () =>
        {
            closet = Make("Closet", null, 0).AddComponent<Closet>();
            closet2 = Make("Closet2", null, 10).AddComponent<Closet2>();
            door = Make("Door", null, 20).AddComponent<Door>();
            (closet.ClosetOpen, closet2.ClosetOpen, door.DoorOpen) = (Make("Open"), Make("Open2"), Make("DoorOpen"));
            foreach (Component c in new Component[] { closet, closet2, door })
            {
                Box(c.gameObject, 2, 2, true);
            }
            brother = Make("Brother", null, -5);
            player = Make("Sister", null, -5, 0, "Player");
            foreach (GameObject o in new[] { brother, player })
            {
                Body(o, RigidbodyType2D.Kinematic);
            }
            // The brother reaches the closets only through this child trigger made with the fifth
            // Make argument "Mask"; the player's own box opens the door.
            Box(Make("SpriteMaskBro", brother.transform, 0, 0, "Mask"), 1, 1, true);
            Box(player, 1, 1, true);
        });
        foreach ((GameObject visitor, GameObject open, float x) in new[] { (brother, closet.ClosetOpen, 0f), (brother, closet2.ClosetOpen, 10f), (player, door.DoorOpen, 20f) })
        {
            // Each open object is switched off first so the assertion shows the overlap turned it
            // on; moving back to x = -5 turns it off one frame later.
            open.SetActive(false);
            visitor.transform.position = new Vector3(x, 0);
            Host.Run(1);
            Assert.True(open.activeSelf);
            visitor.transform.position = new Vector3(-5, 0);
            Host.Run(1);
            Assert.False(open.activeSelf);
        }
    }
}
