/*
 * Plays the loaded Level scene through text commands and checks whole-game behaviour: a moving car
 * hurts her and turns, vehicles carry her as a child, the mushroom bounces only from above and the
 * ending panel fades in stages. The moon door test instead builds its own scene and times the
 * door's pictures.
 */
using UnityEngine;
using Xunit;
using static Game;

public class WorldTests
{
    /// <summary>
    /// Registers the game, loads the scene named Level, issues one wait command and returns the
    /// object named Sister; each Level test calls this first.
    /// </summary>
    internal static GameObject Level()
    {
        Game.Register();
        Host.Load("Level");
        Game.Command("wait 1");
        return GameObject.Find("Sister");
    }

    [Fact]
    public void AMovingCarRunningIntoHerHurtsAndTurnsSheRidesThePlatformAndTheCar()
    {
        GameObject sister = Level();
        Transform car = GameObject.Find("Car").transform;
        // A drop in GameController.Instance.scale after contact is how the test observes harm.
        float glow = GameController.Instance.scale;
        sister.transform.position = new Vector3(car.position.x - 2.3f, 1);
        Game.Command("wait 60");
        Assert.True(GameController.Instance.scale < glow && car.localScale.x < 0);
        foreach ((string ride, float top) in new[] { ("Platform", 1.5f), ("Car", 1.5f) })
        {
            Transform vehicle = GameObject.Find(ride).transform;
            float x = vehicle.position.x;
            // Placed one unit above the top, she must be parented to the vehicle within 50 frames
            // and keep her x offset while it moves; moved six units left of the start, she is back
            // under Character one frame later.
            sister.transform.position = new Vector3(x, top + 1);
            Game.Command("wait 50");
            Assert.Same(vehicle, sister.transform.parent);
            float offset = sister.transform.position.x - vehicle.position.x;
            Game.Command("wait 20");
            Assert.NotEqual(x, vehicle.position.x);
            Assert.Equal(offset, sister.transform.position.x - vehicle.position.x, 3);
            sister.transform.position = new Vector3(x - 6, 1);
            Game.Command("wait 1");
            Assert.Equal("Character", sister.transform.parent.name);
        }
    }

    [Fact]
    public void MushroomBouncesFromAboveOnly()
    {
        GameObject sister = Level();
        Animator mushroom = GameObject.Find("Mushroom").GetComponent<Animator>();
        sister.transform.position = new Vector3(32.4f, 1);
        // Moving in from the side must not bounce: upward speed stays below 1 and the mushroom
        // animator plays nothing.
        Game.Command("stick 1 0 10");
        Assert.True(sister.GetComponent<Rigidbody2D>().velocity.y < 1);
        Assert.Null(mushroom.playing);
        // Landing from just above gives upward speed over 13 within six frames and starts both the
        // mushroom and Cap animations.
        sister.transform.position = new Vector3(34, 2.02f);
        Game.Command("wait 6");
        Assert.True(sister.GetComponent<Rigidbody2D>().velocity.y > 13);
        Assert.Equal("mushjump", mushroom.playing);
        Assert.Equal("MushMove", mushroom.transform.Find("Cap").GetComponent<Animator>().playing);
    }

    [Fact]
    public void EndingAreaFadesItsPanelInStages()
    {
        GameObject sister = Level();
        sister.transform.position = new Vector3(70, 1);
        Game.Command("wait 100");
        Transform panel = GameObject.Find("GoodEndingPanel").transform;
        float Alpha(int layer) => panel.GetChild(layer).GetComponent<CanvasGroup>().alpha;
        // After 100 frames the first layer is near 0.8 alpha while the others are zero; later
        // checks show the layers filling in order.
        Assert.Equal(0.8f, Alpha(0), 0.02);
        Assert.Equal((0f, 0f), (Alpha(1), Alpha(2)));
        Game.Command("wait 130");
        Assert.True(Alpha(0) == 1 && Alpha(1) > 0.7f && Alpha(2) < 0.2f);
        Game.Command("wait 150");
        Assert.True(Alpha(1) == 1 && Alpha(2) > 0.9f);
    }

    [Fact]
    public void MoonDoorShowsPicturesOneToFiveOneASecond()
    {
        EndMoon moon = null;
        Transform door = null;
        Host.Open("Test", () =>
        {
            moon = Make("EndMoon").AddComponent<EndMoon>();
            Box(moon.gameObject, 2, 2, true);
            door = Make("MoonDoor").transform;
            door.gameObject.AddComponent<EnterMoonDoor>();
            // Six hidden children, Picture0 to Picture5, are made under a door that also starts
            // inactive.
            for (int i = 0; i <= 5; i++)
            {
                Make("Picture" + i, door, 0, 0).SetActive(false);
            }
            door.gameObject.SetActive(false);
            moon.moonDoor = door.gameObject;
            GameObject player = Make("Sister", null, 5);
            player.tag = "Player";
            Body(player, RigidbodyType2D.Kinematic);
            Box(player, 1, 1);
        });
        Host.Run(2);
        Assert.False(door.gameObject.activeSelf);
        // Moving the player onto the moon trigger activates the door within one frame.
        GameObject.Find("Sister").transform.position = Vector3.zero;
        Host.Run(1);
        Assert.True(door.gameObject.activeSelf);
        int frames = 0, last = 0;
        for (int shown = 1; shown <= 5; shown++)
        {
            // Counts frames until each of pictures 1 to 5 appears, capped at 300 in total so a
            // missing picture ends the wait and fails the range check; successive pictures must
            // come 50 to 53 frames apart.
            while (!door.GetChild(shown).gameObject.activeSelf && frames < 300)
            {
                Host.Run(1);
                frames++;
            }
            Assert.InRange(frames - last, 50, 53);
            last = frames;
        }
        Host.Run(100);
        Assert.False(door.GetChild(0).gameObject.activeSelf);
    }
}
