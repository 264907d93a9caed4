/*
 * Checks patrolling enemies and vehicles against frame counts: mouse and bat turn and mirror on a
 * schedule, the spider goes down and back, the swing opens with a half arc, the motor and cars
 * turn at trigger boxes, the frog hops only from ground and the fly car shuttles between stations.
 * Each test builds a scene with Host.Open, steps it with Host.Run and compares positions, scales
 * and velocities at chosen frame totals.
 */
using System;
using UnityEngine;
using Xunit;
using static Game;

public class PatrolTests
{
    /// <summary>
    /// Opens a new test scene holding one object named Walker at the origin with the given
    /// component added, and returns its transform.
    /// </summary>
    static Transform Alone(Func<GameObject, Component> add)
    {
        Transform walker = null;
        Host.Open("Test", () => walker = add(Make("Walker")).transform);
        return walker;
    }

    [Fact]
    public void MouseAndBatTurnEveryMoveTimeMirroring()
    {
        foreach (Func<GameObject, Component> add in new Func<GameObject, Component>[] { o => o.AddComponent<Mouse>(), o => o.AddComponent<Bat>() })
        {
            // Both components must follow the same schedule: about x = -4 after 100 frames,
            // mirrored near -6 by frame 250, and back to scale 1 near the origin by frame 410.
            Transform walker = Alone(add);
            Host.Run(100);
            Assert.Equal(-4, walker.position.x, 1);
            Host.Run(150);
            Assert.Equal(-1, walker.localScale.x);
            Assert.Equal(-6, walker.position.x, 0);
            Host.Run(160);
            Assert.Equal(1, walker.localScale.x);
            Assert.Equal(0, walker.position.x, 0);
        }
    }

    [Fact]
    public void SpiderGoesDownFirstAndSwingStartsWithAHalfSwing()
    {
        Transform spider = Alone(o => o.AddComponent<SpiderMove>());
        Host.Run(100);
        // The spider is near y = -4 after 100 frames and back near 0 after 200.
        Assert.Equal(-4, spider.position.y, 1);
        Host.Run(100);
        Assert.Equal(0, spider.position.y, 0);

        Transform swing = Alone(o => o.AddComponent<Swing>());
        // For a rotation about z only, 2·atan2(z, w) is the angle in radians, converted here to
        // degrees.
        float Angle() => (float)(2 * Math.Atan2(swing.rotation.z, swing.rotation.w) * 180 / Math.PI);
        // The swing reaches -45 degrees at frame 150 and +45 at frame 450, so its first movement
        // covers half the arc of the later ones.
        Host.Run(150);
        Assert.Equal(-45, Angle(), 1.0);
        Host.Run(300);
        Assert.Equal(45, Angle(), 1.0);
    }

    [Fact]
    public void MotorTurnsAtACarSwitch()
    {
        Transform motor = null;
        Host.Open("Test", () =>
        {
            // A trigger tagged CarSwitch at x = -3; the motor starting at the origin meets it,
            // flips to scale -1 and is back near x = 0 by frame 100.
            Box(Make("Switch", null, -3), 1, 1, true).tag = "CarSwitch";
            motor = Make("Motor").transform;
            Body(motor.gameObject, RigidbodyType2D.Kinematic);
            Box(motor.gameObject, 1, 1);
            motor.gameObject.AddComponent<Motor>();
        });
        Host.Run(100);
        Assert.Equal(-1, motor.localScale.x);
        Assert.Equal(-2 + 2 * 1, motor.position.x, 0);
    }

    [Fact]
    public void FrogJumpsEveryTwoSecondsOnlyFromGround()
    {
        FrogJump frog = null;
        Host.Open("Test", () =>
        {
            Box(Make("Ground", null, 0, -0.5f), 20, 1).tag = "Ground";
            frog = Make("Frog", null, 0, 0.5f).AddComponent<FrogJump>();
            Body(frog.gameObject, RigidbodyType2D.Dynamic);
            Box(frog.gameObject, 1, 1);
            frog.anim = frog.gameObject.AddComponent<Animator>();
        });
        Rigidbody2D body = frog.GetComponent<Rigidbody2D>();
        // The frog rests at y 0.5 for 99 frames, takes off by frame 101 with upward speed above 7
        // and the animator's isGrounded false, lands by 191, rests by 271 and rises again by 291.
        Host.Run(99);
        Assert.Equal(0.5f, frog.transform.position.y, 2);
        Host.Run(2);
        Assert.True(body.velocity.y > 7);
        Assert.False(frog.anim.GetBool("isGrounded"));
        Host.Run(90);
        Assert.True(frog.anim.GetBool("isGrounded"));
        Host.Run(80);
        Assert.Equal(0.5f, frog.transform.position.y, 2);
        Host.Run(20);
        Assert.True(body.velocity.y > 0);
    }

    [Fact]
    public void SmallCarTurnsOnItsTimerWithTheSisterAndFlyCarShuttles()
    {
        SmallCar car = null;
        Transform rider = null;
        FlyCar fly = null;
        Host.Open("Test", () =>
        {
            Traffic light = Make("Light").AddComponent<Traffic>();
            (light.red, light.green) = (Make("Red"), Make("Green"));
            car = Make("SmallCar").AddComponent<SmallCar>();
            car.trafficLight = light.gameObject;
            rider = Make("Sister", car.transform, 0.5f, 1).transform;
            GameObject far = Make("Station02", null, 20, 0);
            fly = Make("FlyCar", null, 10, 0).AddComponent<FlyCar>();
            (fly.Station01, fly.Station02) = (Make("Station01", null, 5, 0), far);
            Body(fly.gameObject, RigidbodyType2D.Kinematic);
            Box(fly.gameObject, 1, 1);
            // Stations at x = 5 and 20 get trigger boxes tagged Station; by frame 210 the fly car
            // has turned to scale -1 with Station02 as its destination and then moves back past
            // 5.5.
            foreach (GameObject station in new[] { fly.Station01, far })
            {
                Box(station, 1, 1, true).tag = "Station";
            }
        });
        Host.Run(210);
        Assert.Equal(-1, car.transform.localScale.x);
        // The Sister child mirrors with the car: local x 0.5 becomes -0.5 and its local scale
        // flips too.
        Assert.Equal((-0.5f, -1f), (rider.localPosition.x, rider.localScale.x));
        Assert.Equal(-8 + 0.5f, car.transform.position.x, 0);
        Assert.Equal(-1, fly.transform.localScale.x);
        Assert.Same(fly.Station02, fly.Destination);
        Host.Run(100);
        Assert.True(fly.transform.position.x > 5.5f);
    }
}
