/*
 * Tests the sister's CC2D controller and the on-screen joysticks. Each test builds a small scene
 * inside the Host.Open callback, advances it with Host.Run and then checks positions, velocities
 * and joystick readings. Stick builds a joystick that the joystick tests press, drag and release
 * by calling its pointer handlers directly with PointerEventData made by At.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Game;

public class ControlTests
{
    [Fact]
    public void SisterRunsFacesAndJumpsOnlyFromTheGround()
    {
        CC2D cc = null;
        Host.Open("Test", () =>
        {
            Box(Make("Ground", null, 0, -0.5f), 40, 1);
            GameObject sister = Make("Sister", null, 0, 1);
            Body(sister, RigidbodyType2D.Dynamic);
            Box(sister, 1, 2);
            Make("GroundCheck", sister.transform, 0, -1);
            cc = sister.AddComponent<CC2D>();
        });
        // Her 1-by-2 box centred at y 1 already rests on the ground's top edge at y 0, and the
        // GroundCheck child sits at her feet on that edge. Three frames let the scene settle
        // before isGounded is read.
        Host.Run(3);
        Transform sis = cc.transform;
        Rigidbody2D body = cc.GetComponent<Rigidbody2D>();
        Assert.True(cc.isGounded);

        float x = sis.position.x;
        cc.Move(4, false);
        Host.Run(1);
        // The expected shift of 0.08 is the input 4 times 0.02, after one frame.
        Assert.Equal(x + 0.08f, sis.position.x, 3);
        Assert.True(cc.m_FacingRight);
        // Turning takes effect inside Move itself, with no frame run, and mirrors her by setting
        // localScale.x to -1.
        cc.Move(-4, false);
        Assert.False(cc.m_FacingRight);
        Assert.Equal(-1, sis.localScale.x);

        // A jump from the ground sets her upward speed to about 8 straight away.
        cc.Move(0, true);
        Assert.Equal(8, body.velocity.y, 1);
        Host.Run(15);
        // After 15 frames she is in the air. A plain second jump then leaves her velocity
        // unchanged, but with twoJump set the jump adds 8 to her current speed instead of
        // replacing it.
        Assert.False(cc.isGounded);
        float vy = body.velocity.y;
        cc.Move(0, true);
        Assert.Equal(vy, body.velocity.y);
        cc.twoJump = true;
        cc.Move(0, true);
        Assert.Equal(vy + 8, body.velocity.y, 3);
    }

    /// <summary>
    /// The background is 100 by 100 and sits at (100, 100), so a pointer 50 units from that point
    /// reaches the rim. The fields are set by name through Game.Set before the first frame runs,
    /// and every kind of stick is given JoystickType.Dynamic.
    /// </summary>
    internal static T Stick<T>(float deadZone = 0, AxisOptions axes = AxisOptions.Both) where T : Joystick, new()
    {
        T joystick = null;
        Host.Open("Test", () =>
        {
            GameObject baseRect = new GameObject("Joystick", typeof(RectTransform));
            baseRect.transform.position = new Vector3(100, 100);
            RectTransform background = (RectTransform)new GameObject("Background", typeof(RectTransform)).transform;
            background.SetParent(baseRect.transform);
            background.localPosition = Vector3.zero;
            background.sizeDelta = new Vector2(100, 100);
            Transform handle = new GameObject("Handle", typeof(RectTransform)).transform;
            handle.SetParent(background);
            joystick = baseRect.AddComponent<T>();
            Game.Set(joystick, "background", background);
            Game.Set(joystick, "handle", handle);
            Game.Set(joystick, "deadZone", deadZone);
            Game.Set(joystick, "axisOptions", axes);
            Game.Set(joystick, "joystickType", JoystickType.Dynamic);
        });
        Host.Run(1);
        return joystick;
    }

    internal static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    [Fact]
    public void JoystickFollowsTheDragWithinItsRim()
    {
        Joystick fixedStick = Stick<FixedJoystick>();
        // A press 25 right of centre reads 0.5, half of the 50 radius. A drag 200 straight up is
        // held to the rim and reads (0, 1).
        fixedStick.OnPointerDown(At(125, 100));
        Assert.Equal((0.5f, 0f), (fixedStick.Horizontal, fixedStick.Vertical));
        fixedStick.OnDrag(At(100, 300));
        Assert.Equal((0f, 1f), (fixedStick.Horizontal, fixedStick.Vertical));
        fixedStick.OnPointerUp(At(100, 300));
        Assert.Equal((0f, 0f), (fixedStick.Horizontal, fixedStick.Vertical));

        Joystick deadZone = Stick<FixedJoystick>(0.2f);
        // With a dead zone of 0.2, a 5-unit offset (0.1) reads 0. A 30-unit offset reads 0.6,
        // which is the raw value and is not rescaled past the dead zone.
        deadZone.OnPointerDown(At(105, 100));
        Assert.Equal(0f, deadZone.Horizontal);
        deadZone.OnDrag(At(130, 100));
        Assert.Equal(0.6f, deadZone.Horizontal, 3);

        Joystick horizontal = Stick<FixedJoystick>(0, AxisOptions.Horizontal);
        // Locked to the horizontal axis, the press at (+15, +40) keeps only 15 / 50 = 0.3 and
        // drops the vertical part.
        horizontal.OnPointerDown(At(115, 140));
        Assert.Equal((0.3f, 0f), (horizontal.Horizontal, horizontal.Vertical));
    }

    [Fact]
    public void FloatingAndDynamicJoysticksAppearWhereTouched()
    {
        Joystick floating = Stick<FloatingJoystick>();
        Transform background = floating.transform.GetChild(0);
        // The floating background stays hidden until a press. It then appears at the press point,
        // does not follow the drag, and hides again on release.
        Assert.False(background.gameObject.activeSelf);
        floating.OnPointerDown(At(300, 50));
        Assert.True(background.gameObject.activeSelf);
        Assert.Equal(new Vector3(300, 50), background.position);
        floating.OnDrag(At(400, 50));
        Assert.Equal(new Vector3(300, 50), background.position);
        floating.OnPointerUp(At(400, 50));
        Assert.False(background.gameObject.activeSelf);

        // DynamicJoystick's worked case: magnitude 1.4 past threshold 1 with radius 50 moves it by 20.
        foreach (Joystick dynamic in new Joystick[] { Stick<DynamicJoystick>(), Stick<VariableJoystick>() })
        {
            dynamic.OnPointerDown(At(300, 50));
            dynamic.OnDrag(At(370, 50));
            Assert.Equal(new Vector3(320, 50), dynamic.transform.GetChild(0).position);
            Assert.Equal(1f, dynamic.Horizontal);
        }
    }
}
