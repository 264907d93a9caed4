/*
 * Drives single game components through scripted frames and checks what they visibly do. It covers
 * the sister's keyboard run and single jump, a joystick example pushing a 3D body, a parallax
 * layer that follows the camera and wraps, the opening camera handing its follow target to the
 * sister after its audio, and the timer's state machine. Scene tests build objects inside
 * Host.Open, then alternate Input key changes with Host.Run frame steps before asserting on
 * transforms, velocities and flags.
 */
using Cinemachine;
using UnityEngine;
using Xunit;
using static Game;

public class MiscTests
{
    [Fact]
    public void KeysRunHerAndSpaceJumpsOnceUntilSheLandsOnGround()
    {
        // Assigned inside the Host.Open setup callback and read right after Open returns, so the
        // test relies on the callback having run by then.
        SisterMove sister = null;
        Host.Open("Test", () =>
        {
            Box(Make("Ground", null, 0, -0.5f), 40, 1).tag = "Ground";
            sister = Make("Sister", null, 0, 1).AddComponent<SisterMove>();
            Body(sister.gameObject, RigidbodyType2D.Dynamic).mass = 10;
            Box(sister.gameObject, 1, 2);
            sister.gameObject.AddComponent<SpriteRenderer>();
        });
        Transform t = sister.transform;
        Rigidbody2D body = sister.GetComponent<Rigidbody2D>();
        // LeftArrow stays held when LeftShift is added, so the second pass measures shifted
        // running: 0.1 units left per frame plainly, 0.04 with shift, each measured after two
        // warm-up frames.
        foreach ((KeyCode key, float step) in new[] { (KeyCode.LeftArrow, -0.1f), (KeyCode.LeftShift, -0.04f) })
        {
            Input.SetKey(key, true);
            Host.Run(2);
            float x = t.position.x;
            Host.Run(1);
            Assert.Equal(x + step, t.position.x, 3);
        }
        Assert.True(sister.GetComponent<SpriteRenderer>().flipX);
        Input.SetKey(KeyCode.LeftArrow, false);
        // Two frames after Space she must rise faster than 7 and no longer count as grounded.
        Input.SetKey(KeyCode.Space, true);
        Host.Run(2);
        Assert.True(body.velocity.y > 7 && !sister.isGrounded);
        Input.SetKey(KeyCode.Space, false);
        Host.Run(5);
        // A second press while airborne must not jump again, so upward speed stays below 7, and
        // after 100 more frames she is back on the ground box.
        Input.SetKey(KeyCode.Space, true);
        Host.Run(2);
        Assert.True(body.velocity.y < 7);
        Host.Run(100);
        Assert.True(sister.isGrounded);
    }

    [Fact]
    public void JoystickPlayerExamplePushesItsBodyTheWayTheStickPoints()
    {
        VariableJoystick joystick = ControlTests.Stick<VariableJoystick>();
        JoystickPlayerExample player = new GameObject("Player").AddComponent<JoystickPlayerExample>();
        (player.rb, player.speed, player.variableJoystick) = (player.gameObject.AddComponent<Rigidbody>(), 10, joystick);
        // Dragging 50 units straight up from the press point must push only along z; with speed 10
        // the velocity after ten frames is exactly (0, 0, 2).
        joystick.OnPointerDown(ControlTests.At(100, 100));
        joystick.OnDrag(ControlTests.At(100, 150));
        Host.Run(10);
        Assert.Equal(new Vector3(0, 0, 2), player.rb.velocity);
    }

    [Fact]
    public void ParallaxLayerFollowsByItsMultiplierAndWrapsByOneTileEitherWay()
    {
        Transform camera = null, layer = null;
        Host.Open("Test", () =>
        {
            camera = Make("Main Camera").transform;
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<Camera>();
            layer = Make("Layer").transform;
            layer.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { texture = new Texture2D(1024, 100) };
            // Game.Set writes the field by name; a 0.5 horizontal multiplier makes the layer move
            // half as far as the camera.
            Game.Set(layer.gameObject.AddComponent<ParallexBackground>(), "parallaxEffectMultiplier", new Vector2(0.5f, 0));
        });
        Host.Run(1);
        foreach (float step in new[] { 0.1f, -0.1f })
        {
            int wraps = 0;
            for (int i = 0; i < 500; i++)
            {
                float x = layer.position.x;
                camera.position += new Vector3(step, 0);
                Host.Run(1);
                // Removes the expected half-step follow, e.g. 0.05 for a 0.1 camera step, so the
                // remainder is zero on ordinary frames and nonzero only on a wrap.
                float wrap = layer.position.x - x - step * 0.5f;
                if (Mathf.Abs(wrap) > 0.001f)
                {
                    // A wrap shifts the layer one tile in the camera's direction: 0.1 × 102.4 =
                    // 10.24, the texture's 1024 width divided by 100.
                    Assert.Equal(step * 102.4f, wrap, 3);
                    wraps++;
                }
            }
            // 500 steps of 0.1 cover 50 units, several tiles, so each direction must wrap at least
            // once.
            Assert.NotEqual(0, wraps);
        }
    }

    [Fact]
    public void OpeningCameraPlaysItsAudioThenHandsOverToTheSister()
    {
        CinemachineVirtualCamera vcam = null;
        SwitchCamera opening = null;
        Host.Open("Test", () =>
        {
            vcam = Make("CM vcam1").AddComponent<CinemachineVirtualCamera>();
            opening = Make("Opening").AddComponent<SwitchCamera>();
            opening.gameObject.AddComponent<AudioSource>();
            opening.sister = Make("Sister");
        });
        // For the first 100 frames the virtual camera follows the opening object and its audio is
        // silent; the audio starts within two more frames.
        Host.Run(100);
        Assert.Same(opening.transform, vcam.Follow);
        Assert.False(opening._audio.isPlaying);
        Host.Run(2);
        Assert.True(opening._audio.isPlaying);
        // The opening object is still active at frame 209 and inactive by 212, when the camera
        // follow has passed to the sister.
        Host.Run(107);
        Assert.True(opening.gameObject.activeSelf);
        Host.Run(3);
        Assert.False(opening.gameObject.activeSelf);
        Assert.Same(opening.sister.transform, vcam.Follow);
    }

    [Fact]
    public void TimerRunsFromGoToItsDurationAndStops()
    {
        // Ticking before Go leaves the timer idle; the third 0.6 tick adds nothing once finished,
        // so elapsed stays 1.2, and Go again resets to running at zero.
        MyTimer timer = new MyTimer();
        timer.Tick(0.5f);
        Assert.Equal(MyTimer.TIMER_STATE.IDLE, timer.state);
        timer.Go();
        timer.Tick(0.6f);
        Assert.Equal(MyTimer.TIMER_STATE.RUN, timer.state);
        timer.Tick(0.6f);
        timer.Tick(0.6f);
        Assert.Equal((MyTimer.TIMER_STATE.FINISHED, 1.2f), (timer.state, timer.elapsedTime));
        timer.Go();
        Assert.Equal((MyTimer.TIMER_STATE.RUN, 0f), (timer.state, timer.elapsedTime));
    }
}
