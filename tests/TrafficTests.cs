/*
 * Runs one car under a traffic light through a green, red, green cycle, checking its tag, position
 * and facing as it turns at a CarSwitch marker and holds still on red.
 */
using UnityEngine;
using Xunit;
using static Game;

public class TrafficTests
{
    [Fact]
    public void CarsRunOnGreenStopOnRedAndTurnAtMarkers()
    {
        Traffic light = null;
        CarMove car = null;
        Host.Open("Test", () =>
        {
            light = Make("Light").AddComponent<Traffic>();
            light.red = Make("Red", light.transform, 0, 0);
            light.green = Make("Green", light.transform, 0, 0);
            Box(Make("Switch", null, -5, 0), 1, 1, true).tag = "CarSwitch";
            GameObject body = Make("Car");
            Body(body, RigidbodyType2D.Kinematic);
            Box(body, 1, 1);
            car = body.AddComponent<CarMove>();
            car.trafficLight = light.gameObject;
        });
        // After 50 frames the car is tagged Car and near x = -2.
        Host.Run(50);
        Assert.Equal("Car", car.tag);
        Assert.Equal(-2, car.transform.position.x, 1);
        Host.Run(440);
        Assert.True(light.isgreen);
        Assert.True(light.green.activeSelf);
        // Turned at the marker at -5 after 2 s and came back.
        Assert.Equal(-4 + 2 * 7.8f, car.transform.position.x, 0);
        Assert.Equal(-1, car.transform.localScale.x);

        // Red arrives between frames 490 and 510 and tags the car CarStop; its position stays
        // unchanged for 230 frames, and green returns within 20 more.
        Host.Run(20);
        Assert.False(light.isgreen);
        Assert.True(light.red.activeSelf);
        Assert.Equal("CarStop", car.tag);
        float stopped = car.transform.position.x;
        Host.Run(230);
        Assert.Equal(stopped, car.transform.position.x);
        Assert.False(light.isgreen);
        Host.Run(20);
        Assert.True(light.isgreen);
        Assert.Equal("Car", car.tag);
    }
}
