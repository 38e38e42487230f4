/*
 * Checks the traffic cars, the road and the overtaking rewards by stepping the scene and watching
 * every EnemyController found on each frame. Active snapshots those cars with their z, and Watch
 * compares each frame's snapshot with the one before, so a check can tell when a car has just
 * appeared. Tests that need exact set-ups use ByHand, which sets the generator's maximum to zero
 * and clears the road. They then use Place, which puts pooled cars from the traffic object's
 * children into chosen lanes and keeps vehicleCount in step by hand. Lanes 0 to 3 sit at x -3.3,
 * -1.2, 1.2 and 3.3, as the lane-switch expectations show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static EnemyController.State;

public class TrafficTests : SceneTest
{
    /// <summary>
    /// Keys are the controllers themselves, so a pooled car keeps its identity across frames;
    /// values are world z at call time.
    /// </summary>
    static Dictionary<EnemyController, float> Active(GameScene s)
    {
        return UnityEngine.Object.FindObjectsOfType<EnemyController>().ToDictionary(c => c, c => c.transform.position.z);
    }

    // Runs frames, checking each active car with its z a frame before (NaN if new).
    static void Watch(GameScene s, float seconds, Action<EnemyController, float> check)
    {
        var z = Active(s);
        for (int i = 0; i < Math.Round(seconds / FRAME); i++)
        {
            SceneRunner.Step(FRAME);
            var now = Active(s);
            foreach (var car in now.Keys)
            {
                // z is replaced by each frame's snapshot, so before is always exactly one frame
                // old, and a car missing from the previous frame gets NaN again even if it was
                // seen earlier.
                check(car, z.TryGetValue(car, out float before) ? before : float.NaN);
            }
            z = now;
        }
    }

    static GameScene ByHand()
    {
        var s = Started(traffic: true);
        // The tests built on this rely on a maximum of zero keeping the generator from adding cars
        // of its own.
        s.traffic.maxActiveVehicles = 0;
        // Cars already out after Started's first frame go through the generator's own removal
        // callback, so the test starts on an empty road.
        Active(s).Keys.ToList().ForEach(s.traffic.onVehicleRemoved);
        return s;
    }

    static EnemyController Place(GameScene s, int i, int lane, float z, float speed)
    {
        // The i-th child of the traffic object is one pooled car, so passing the same i again
        // reuses that car, which the recycle and mid-switch cases depend on.
        var car = s.traffic.transform.GetChild(i).GetComponent<EnemyController>();
        car.setLane(lane, TrafficGenerator.lanePositions[lane]);
        car.gameObject.SetActive(true);
        // x stays as the car has it after setLane; only y is set to road height and z to the given
        // value.
        car.transform.position = new Vector3(car.transform.position.x, GameScene.ROAD_Y, z);
        car.velocityZ = speed;
        // Cars switched on here bypass the generator, so the count is raised by hand;
        // TrafficCarsThatTouchBothGo expects it back at 0 after two placed cars go.
        s.traffic.vehicleCount++;
        return car;
    }

    [Fact]
    public void CarsComeAheadInLanesAndGoBehindOrFarAhead()
    {
        var s = Started(traffic: true);
        // No crash may stop the player: its box is lifted out of the way.
        s.car.GetComponent<BoxCollider>().center = new Vector3(0f, 100f, 0f);
        var lanes = new HashSet<float>();
        var speeds = new HashSet<float>();
        float near = 0f, far = 0f;
        // First come 40 seconds of braking, then 40 of gas, so cars both pull away ahead of the
        // player and drop behind it.
        foreach (bool gas in new[] { false, true })
        {
            s.game.brakePressed = !gas;
            s.game.gasPressed = gas;
            Watch(s, 40f, (car, before) =>
            {
                float ahead = car.transform.position.z - s.car.transform.position.z;
                if (float.IsNaN(before))
                {
                    // A new car must appear 30 to 50 ahead of the player, tagged enemy outside
                    // police mode.
                    Assert.InRange(ahead, 30f, 50f);
                    Assert.Equal("enemy", car.tag);
                    lanes.Add(car.transform.position.x);
                    speeds.Add(car.velocityZ);
                }
                // Every car, new or old, stays between 10 behind and 60 ahead; near and far record
                // the extremes reached.
                Assert.InRange(ahead, -10f, 60f);
                near = Math.Min(near, ahead);
                far = Math.Max(far, ahead);
            });
        }
        // Only x values and speeds seen at arrival are collected, and they must be exactly the
        // four lane positions and the whole speeds 10 to 17, which is what Enumerable.Range(10, 8)
        // yields.
        Assert.Equal(new[] { -3.3f, -1.2f, 1.2f, 3.3f }, lanes.OrderBy(x => x));
        Assert.Equal(Enumerable.Range(10, 8).Select(v => (float)v), speeds.OrderBy(v => v));
        // Extremes past -9.5 and 59.5 show that cars actually reach both edges before they go.
        Assert.True(near < -9.5f && far > 59.5f);
    }

    [Fact]
    public void PoliceTrafficMarksCriminalsOnly()
    {
        var s = Started(police: true, traffic: true);
        s.game.brakePressed = true;
        var tags = new HashSet<string>();
        // Over 60 seconds of braking, each car's criminal_mark child and health bar must be active
        // exactly when the car is tagged criminal.
        Watch(s, 60f, (car, before) =>
        {
            tags.Add(car.tag);
            Assert.Equal(car.tag == "criminal", car.transform.FindChild("criminal_mark").gameObject.activeSelf);
            Assert.Equal(car.tag == "criminal", car.GetComponent<EnemyDamageController>().healthBar.gameObject.activeSelf);
        });
        // Exactly two distinct tags must turn up.
        Assert.Equal(2, tags.Count);
    }

    [Fact]
    public void TwoWayLeftLanesComeTowardThePlayer()
    {
        // IsTwoWay is static; the SceneTest constructor sets it back to false before every test.
        TrafficGenerator.IsTwoWay = true;
        var s = Started(traffic: true);
        s.game.gasPressed = true;
        var fresh = new HashSet<EnemyController>();
        int toward = 0;
        Watch(s, 30f, (car, before) =>
        {
            // way is the z part of the car's forward axis: +1 for a car heading with the player
            // and -1 for one coming toward it.
            float way = (car.transform.rotation * new Vector3(0f, 0f, 1f)).z, z = car.transform.position.z;
            if (float.IsNaN(before))
            {
                // A new car must face -z on the negative-x side and +z on the positive side, to
                // three decimals; toward counts the ones facing -z.
                Assert.Equal(car.transform.position.x < 0f ? -1f : 1f, way, 3);
                fresh.Add(car);
                toward += way < 0f ? 1 : 0;
            }
            else if (fresh.Remove(car) && Math.Abs(z - before) < 1f)
            {
                // Only a car's first frame after arrival is checked, skipping jumps of 1 or more;
                // its z must then change by way * velocityZ / 60, so velocityZ is a speed along
                // its own facing.
                Assert.Equal(way * car.velocityZ * FRAME, z - before, 3);
            }
        });
        Assert.True(toward > 0);
    }

    [Fact]
    public void BlockedCarMovesToAFreeSideLaneElseTakesTheSpeedAhead()
    {
        var s = ByHand();
        // Each of these four is 4 behind a slower car in its lane: left has lanes 0 and 2 free
        // near its z, right has no lane on its left, past has lane 1 taken at its own z by child
        // 6, and stuck has no lane on its right and lane 2 taken at its z by child 9.
        EnemyController left = Place(s, 0, 1, 8f, 15f), right = Place(s, 2, 0, 28f, 15f), past = Place(s, 4, 2, 48f, 15f), stuck = Place(s, 7, 3, 28f, 15f);
        Place(s, 1, 1, 12f, 10f);
        Place(s, 3, 0, 32f, 10f);
        Place(s, 5, 2, 52f, 10f);
        Place(s, 6, 1, 48f, 15f);
        Place(s, 8, 3, 32f, 11f);
        Place(s, 9, 2, 28f, 11f);
        Run(FRAME);
        // After one frame, left goes left although both sides are free, so left is tried first;
        // right and past go right, and stuck stays NORMAL.
        Assert.Equal(new[] { SWITCHING_LEFT, SWITCHING_RIGHT, SWITCHING_RIGHT, NORMAL }, new[] { left.state, right.state, past.state, stuck.state });
        // stuck drops from 15 to the 11 of the car 4 ahead of it.
        Assert.Equal(11f, stuck.velocityZ);
        // After 1.2 seconds, each car is within 0.15 of its target x: -3.3, -1.2 and 3.3, and 3.3
        // for stuck, which never moved.
        Run(1.2f);
        foreach (var (car, x) in new[] { (left, -3.3f), (right, -1.2f), (past, 3.3f), (stuck, 3.3f) })
        {
            Assert.InRange(car.transform.position.x, x - 0.15f, x + 0.15f);
        }
        // An oncoming car's left is toward positive x, and it arrives there.
        Active(s).Keys.ToList().ForEach(s.traffic.onVehicleRemoved);
        // Both cars start 40 ahead of the player in lane 1, with slow 3 lower in z, the side an
        // oncoming car drives toward.
        float z = s.car.transform.position.z + 40f;
        EnemyController oncoming = Place(s, 10, 1, z, 10f), slow = Place(s, 11, 1, z - 3f, 10f);
        oncoming.InitializeOppositeDirection();
        slow.InitializeOppositeDirection();
        Run(1.4f);
        // After 1.4 seconds the switch is over, and oncoming sits near 1.2, the x of lane 2,
        // having started in lane 1 at -1.2.
        Assert.Equal(NORMAL, oncoming.state);
        Assert.InRange(oncoming.transform.position.x, 1.05f, 1.35f);
        // A car taken off mid-switch comes back keeping to its new lane.
        EnemyController taken = Place(s, 12, 3, z, 10f), ahead = Place(s, 13, 3, z + 3f, 10f);
        // One frame with ahead 3 in front in lane 3 starts taken switching left.
        Run(FRAME);
        Assert.Equal(SWITCHING_LEFT, taken.state);
        // Both are removed mid-switch, and taken goes back into lane 3 with nothing ahead; half a
        // second later it must sit at exactly 3.3, so no part of the earlier switch carries over.
        s.traffic.onVehicleRemoved(taken);
        s.traffic.onVehicleRemoved(ahead);
        Place(s, 12, 3, z, 10f);
        Run(0.5f);
        Assert.Equal(3.3f, taken.transform.position.x);
    }

    [Fact]
    public void TrafficCarsThatTouchBothGo()
    {
        var s = ByHand();
        // Two cars in lane 1, one unit apart in z, overlap at once; after one frame both are off,
        // and vehicleCount, raised to 2 by Place, is back at 0.
        EnemyController a = Place(s, 0, 1, 20f, 10f), b = Place(s, 1, 1, 21f, 10f);
        Run(FRAME);
        Assert.False(a.gameObject.activeSelf);
        Assert.False(b.gameObject.activeSelf);
        Assert.Equal(0, s.traffic.vehicleCount);
    }

    [Fact]
    public void RoadPartsStayEndToEndAheadOfTheCamera()
    {
        var s = Started();
        s.game.gasPressed = true;
        float front = float.MaxValue;
        int moved = 0;
        // 2400 frames are 40 seconds of gas.
        for (int i = 0; i < 2400; i++)
        {
            SceneRunner.Step(FRAME);
            float camera = s.car.GetCameraTrackerPosition().z;
            // Parts are sorted by start z on each frame, and all distances are taken from the
            // camera tracker's z.
            var p = s.terrain.terrainParts.OrderBy(t => t.GetStartPositionZ()).ToArray();
            var end = p.Select(t => t.GetEndPositionZ() - camera).ToArray();
            // Take(2) has two items, so this sequence equality also requires exactly three parts,
            // with each part's end equal to the next part's start.
            Assert.Equal(end.Take(2), p.Skip(1).Select(t => t.GetStartPositionZ() - camera));
            // A part may be inactive only once its end is behind the camera.
            Assert.All(p, t => Assert.True(t.gameObject.activeSelf || t.GetEndPositionZ() < camera));
            // Relative ends shrink as the camera moves on, so a larger front end than on the last
            // frame means a part was moved ahead; at that frame, the part now last must end 10 to
            // 10.6 behind the camera.
            if (end[2] > front)
            {
                Assert.InRange(end[0], -10.6f, -10f);
                moved++;
            }
            front = end[2];
        }
        // More than five such moves are expected over the run.
        Assert.True(moved > 5);
    }

    [Fact]
    public void RoadTextureScrollsEveryFrame()
    {
        var road = Started().road.GetComponent<Renderer>().materials[0];
        for (int i = 0; i < 60; i++)
        {
            // The main texture's y offset must drop on every one of 60 frames, with no gas given.
            float before = road.GetTextureOffset("_MainTex").y;
            SceneRunner.Step(FRAME);
            Assert.True(road.GetTextureOffset("_MainTex").y < before);
        }
    }

    [Fact]
    public void RecycledCarPaysAgainWhenPassed()
    {
        var s = ByHand();
        s.game.gasPressed = true;
        // With accelerationZ at 0, the gas is expected to hold the speed at 30.5 for the whole
        // test.
        s.car.accelerationZ = 0f;
        s.car.currentSpeed = 30.5f;
        int money = PrefsHelper.GetMoney();
        for (int i = 0; i < 2; i++)
        {
            // Child 0 goes 3 ahead in lane 2 at speed 10 each time, and in a second the player,
            // 20.5 faster, ends about 17.5 past it.
            Place(s, 0, 2, s.car.transform.position.z + 3f, 10f);
            Run(1f);
        }
        // Each of the two passes pays 30, and each counts as a close overtake.
        Assert.Equal(money + 60, PrefsHelper.GetMoney());
        Assert.Equal(2, s.game.closeOvertakes);
    }

    [Fact]
    public void PoolKeepsToTheMaxAndEveryCarComes()
    {
        var s = Started(traffic: true);
        s.game.brakePressed = true;
        // On every frame of 60 seconds of braking, no more than four cars are out.
        Watch(s, 60f, (car, before) => Assert.True(Active(s).Count <= 4));
        s.traffic.maxActiveVehicles = 1;
        // One car at a time, gone the frame after: no next-slot picks.
        s.traffic.backRemovingDistance = -60f;
        var came = new HashSet<EnemyController>();
        Watch(s, 10f, (car, before) => came.Add(car));
        // Over 600 frames, exactly 20 distinct cars must appear.
        Assert.Equal(20, came.Count);
    }

    [Fact]
    public void OvertakeAboveThresholdPaysOncePerCar()
    {
        var s = ByHand();
        s.game.gasPressed = true;
        s.car.accelerationZ = 0f;
        int money = PrefsHelper.GetMoney();
        // Each tuple is pool child, lane and player speed; the car goes 3 ahead at speed 10, and
        // 0.3 seconds pass.
        foreach (var (i, lane, speed) in new[] { (0, 2, 28.5f), (0, 2, 30.5f), (0, 2, 31.5f), (1, 1, 31.5f) })
        {
            s.car.currentSpeed = speed;
            Place(s, i, lane, s.car.transform.position.z + 3f, 10f);
            Run(0.3f);
        }
        // One trace that fits the totals: nothing at 28.5, then 30 for child 0 at 30.5, nothing
        // for child 0 again at 31.5, and 31 for child 1, giving 61 and two close overtakes.
        Assert.Equal(money + 61, PrefsHelper.GetMoney());
        Assert.Equal(2, s.game.closeOvertakes);
    }

    [Fact]
    public void CrashShowsGameOverTitleThenMenu()
    {
        var s = ByHand();
        var d = s.dialogs;
        // Child 0 is placed standing still at z 1.5 and then moved to x 0, so it overlaps the
        // player right away.
        Place(s, 0, 1, 1.5f, 0f).transform.position = new Vector3(0f, GameScene.ROAD_Y, 1.5f);
        Run(1.9f);
        // At 1.9 seconds only the game-over title shows; by 2.1 seconds the menu has taken its
        // place.
        Assert.True(d.dialogFinishedMessage.activeSelf && !d.dialogFinished.activeSelf);
        Run(0.2f);
        Assert.True(d.dialogFinished.activeSelf && !d.dialogFinishedMessage.activeSelf);
    }
}
