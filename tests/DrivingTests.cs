/*
 * Checks the player car's driving, skids, crash, police siren and lights, dialogs, pause and
 * engine sound. Each test builds its scene through SceneTest.Started, which begins from a cleared
 * scene with steering preference 0 saved and the traffic object switched off. The tests then set
 * input flags on the game object or the static Input.acceleration and step whole 1/60-second
 * frames with Run. Results are read back from the car's speed and transform, the enabled state of
 * its skid trails, the clips recorded on the sound manager's AudioSource, the siren lights'
 * intensity and which dialog objects are active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests : SceneTest
{
    /// <summary>
    /// Counts every recorded play with that clip name since the scene was built, so the asserts are
    /// running totals: a second fence hit expects 2, not a fresh 1.
    /// </summary>
    static int Played(GameScene scene, string clip)
    {
        return scene.soundManager.GetComponent<AudioSource>().playedClips.Count(c => c.name == clip);
    }

    /// <summary>
    /// Reaches the trail renderer through the car's direct child named side plus "Skid", so "left"
    /// finds "leftSkid"; an enabled trail is what the tests read as a visible skid.
    /// </summary>
    static TrailRenderer Skid(GameScene scene, string side)
    {
        return scene.car.transform.FindChild(side + "Skid").GetComponent<TrailRenderer>();
    }

    [Fact]
    public void GasBrakeAndCoastingKeepTheSpeedInItsLimits()
    {
        var scene = Started();
        scene.game.gasPressed = true;
        // Run(12f) steps 720 frames of gas, enough to reach the 32 the next line expects exactly.
        Run(12f);
        Assert.Equal(32f, scene.car.currentSpeed);
        // Brake is pressed while gas is still held; the speed staying at 32 shows that gas wins
        // while both are down.
        scene.game.brakePressed = true;
        Run(0.5f);
        Assert.Equal(32f, scene.car.currentSpeed);
        // Braking alone for 3 seconds must end at exactly 7, well short of zero.
        scene.game.gasPressed = false;
        Run(3f);
        Assert.Equal(7f, scene.car.currentSpeed);
        scene.game.brakePressed = false;
        // Coasting from 11 with neither pedal for 180 frames must end between 7.95 and 8.01, a
        // loss of about 3 in 3 seconds.
        scene.car.currentSpeed = 11f;
        Run(3f);
        Assert.InRange(scene.car.currentSpeed, 7.95f, 8.01f);
    }

    [Fact]
    public void ButtonsSteerAndTheFenceStopsAndSlowsTheCar()
    {
        var scene = Started();
        scene.game.gasPressed = true;
        // Within 12 frames of holding the left button flag, the car must be past x = -0.5.
        scene.game.leftCtrlDown = true;
        Run(0.2f);
        Assert.True(scene.car.transform.position.x < -0.5f);
        Run(1f);
        float speed = scene.car.currentSpeed;
        // After 1.7 seconds of steering left, the car must sit exactly on the fence at x = -3.6
        // and have lost speed despite the gas, with a single fence_hit sound.
        Run(0.5f);
        Assert.Equal(-3.6f, scene.car.transform.position.x);
        Assert.True(scene.car.currentSpeed < speed);
        Assert.Equal(1, Played(scene, "fence_hit"));
        scene.game.leftCtrlDown = false;
        // rightCrtlDown is the right button's flag under that name; 2 seconds carry the car across
        // to the other fence at exactly 3.6, and the hit count reaches 2.
        scene.game.rightCrtlDown = true;
        Run(2f);
        Assert.Equal(3.6f, scene.car.transform.position.x);
        Assert.Equal(2, Played(scene, "fence_hit"));
    }

    [Fact]
    public void HardTurnsAndHardBrakingShowSkidsAndWheelsSpin()
    {
        var scene = Started();
        // Full tilt at the car's starting speed, without gas, must not yet leave a skid.
        Input.acceleration = new Vector3(1f, 0f, 0f);
        Run(0.3f);
        Assert.False(Skid(scene, "left").enabled);
        // At speed 20 with gas, the same tilt must enable the left trail within 0.3 seconds.
        scene.car.currentSpeed = 20f;
        scene.game.gasPressed = true;
        Run(0.3f);
        Assert.True(Skid(scene, "left").enabled);
        // Tilting the other way swaps the trails: the right one on and the left one off.
        Input.acceleration = new Vector3(-1f, 0f, 0f);
        Run(0.5f);
        Assert.True(Skid(scene, "right").enabled && !Skid(scene, "left").enabled);
        // A level device must switch the right trail off within a second.
        Input.acceleration = Vector3.zero;
        Run(1f);
        Assert.False(Skid(scene, "right").enabled);
        scene.game.gasPressed = false;
        // Braking alone from 30 must enable both trails within 0.3 seconds.
        scene.game.brakePressed = true;
        scene.car.currentSpeed = 30f;
        Run(0.3f);
        Assert.True(Skid(scene, "left").enabled && Skid(scene, "right").enabled);
        // The tire_skid total is then 3, as many as the skid episodes above.
        Assert.Equal(3, Played(scene, "tire_skid"));
        // After 1.2 more seconds of braking, both trails must be off again.
        Run(1.2f);
        Assert.False(Skid(scene, "left").enabled || Skid(scene, "right").enabled);
        var wheels = new[] { scene.car.wheelFL, scene.car.wheelFR, scene.car.wheelRL, scene.car.wheelRR };
        // Rotations are copied before one frame, and each wheel is paired with its own earlier
        // value by index; Quaternion is a struct, so NotEqual compares its four fields.
        var before = wheels.Select(w => w.rotation).ToArray();
        Run(FRAME);
        Assert.All(wheels.Select((w, i) => (w, i)), p => Assert.NotEqual(before[p.i], p.w.rotation));
    }

    [Fact]
    public void CrashIntoEnemyExplodesStopsTheCarAndEndsTheGame()
    {
        var scene = Started();
        // The explosion starts inactive so that activeSelf later shows the crash turned it on.
        scene.explosion.SetActive(false);
        Run(0.5f);
        // A bare object with the enemy tag and a box collider, dropped onto the car's position, is
        // what the crash reacts to here.
        var enemy = new GameObject("enemy") { tag = "enemy" };
        enemy.AddComponent<BoxCollider>();
        enemy.transform.position = scene.car.transform.position;
        Run(FRAME);
        // Position and camera z are read one frame after the overlap, once the crash has stopped
        // the car.
        Vector3 at = scene.car.transform.position;
        float cameraZ = scene.car.GetCameraTrack().position.z;
        Run(1f);
        Assert.Equal(at, scene.car.transform.position);
        // Within a second, the camera track must move more than 5 further along z while the car
        // stays put.
        Assert.True(scene.car.GetCameraTrack().position.z > cameraZ + 5f);
        Assert.True(scene.explosion.activeSelf);
        Assert.Equal(at, scene.explosion.transform.position);
        Assert.Equal(1, Played(scene, "crash"));
        // One second after the crash, the game-over title is showing.
        Assert.True(scene.dialogs.dialogFinishedMessage.activeSelf);
        // A second car reaching the wreck crashes nothing more.
        Run(1.5f);
        // Lifting the enemy away for one frame ends the overlap, so putting it back is a new touch
        // rather than the same one continuing.
        enemy.transform.position = new Vector3(0f, 10f, 0f);
        Run(FRAME);
        enemy.transform.position = at;
        Run(FRAME);
        // The crash count stays at 1, and 2.5 seconds after the crash the game-over menu is up.
        Assert.Equal(1, Played(scene, "crash"));
        Assert.True(scene.dialogs.dialogFinished.activeSelf);
    }

    [Fact]
    public void PoliceSirenLightsAndHeadlightsSwitchAndPauseKeepsTheSiren()
    {
        // The cast fails unless Started(police: true) builds a PlayerPoliceController as the car.
        var car = (PlayerPoliceController)Started(police: true).car;
        var red = car.transform.FindChild("light_red").GetComponent<Light>();
        var blue = car.transform.FindChild("light_blue").GetComponent<Light>();
        var siren = car.transform.FindChild("police_siren").GetComponent<AudioSource>();
        var headlights = car.transform.FindChild("headlights").gameObject;
        // ToggleSiren, called directly, turns on both light objects and the siren audio at once.
        car.ToggleSiren();
        Assert.True(red.gameObject.activeSelf && blue.gameObject.activeSelf && siren.isPlaying);
        // After 0.1 seconds, red and blue must each still be changing intensity from one frame to
        // the next.
        Run(0.1f);
        float r = red.intensity, b = blue.intensity;
        Run(FRAME);
        Assert.NotEqual(r, red.intensity);
        Assert.NotEqual(b, blue.intensity);
        // Pause silences a running siren, and Resume starts it again.
        car.Pause();
        Assert.False(siren.isPlaying);
        car.Resume();
        Assert.True(siren.isPlaying);
        car.ToggleSiren();
        Assert.False(red.gameObject.activeSelf || blue.gameObject.activeSelf || siren.isPlaying);
        // With the siren off, a pause and resume must leave it silent, so Resume restarts the
        // siren only when it was on.
        car.Pause();
        car.Resume();
        Assert.False(siren.isPlaying);
        // ToogleLights, under that name, flips the headlights object on each call.
        car.ToogleLights();
        Assert.True(headlights.activeSelf);
        car.ToogleLights();
        Assert.False(headlights.activeSelf);
    }

    [Fact]
    public void PoliceCarIsDestroyedOnceByATrafficCar()
    {
        var scene = Started(police: true);
        var car = (PlayerPoliceController)scene.car;
        car.ToggleSiren();
        // Explosions are counted as ParticleSystem objects found in the scene, with this as the
        // baseline before any touch.
        int explosions = Object.FindObjectsOfType<ParticleSystem>().Length;
        // An untagged box on the car must cause no explosion.
        var box = new GameObject("box").AddComponent<BoxCollider>();
        box.transform.position = car.transform.position;
        Run(FRAME);
        Assert.Equal(explosions, Object.FindObjectsOfType<ParticleSystem>().Length);
        foreach (string tag in new[] { "enemy", "criminal" })
        {
            // Each pass lifts the box away for a frame, retags it and brings it back, so the car
            // meets an enemy and then a criminal as separate touches; since the count is
            // explosions + 1 after both, only the first destroys the car.
            box.transform.position = new Vector3(0f, 10f, 0f);
            Run(FRAME);
            box.tag = tag;
            box.transform.position = car.transform.position;
            Run(FRAME);
            Assert.Equal(explosions + 1, Object.FindObjectsOfType<ParticleSystem>().Length);
        }
        // The crash clip plays once, the siren turned on above is silent, and the game-over title
        // shows.
        Assert.Equal(1, Played(scene, "crash"));
        Assert.False(car.transform.FindChild("police_siren").GetComponent<AudioSource>().isPlaying);
        Assert.True(scene.dialogs.dialogFinishedMessage.activeSelf);
    }

    [Fact]
    public void PoliceDestroyAndStopPlaysTheCriminalCrash()
    {
        var scene = Started(police: true);
        ((PlayerPoliceController)scene.car).DestroyAndStop();
        // DestroyAndStop alone, with no collision, plays crash_criminal once and brings up the
        // game-over title.
        Assert.Equal(1, Played(scene, "crash_criminal"));
        Assert.True(scene.dialogs.dialogFinishedMessage.activeSelf);
    }

    [Fact]
    public void EachDialogShowsAloneOverTheBackgroundAndClearHidesAll()
    {
        var d = Started().dialogs;
        // all[0] is the background and all[i + 1] is the dialog that shows[i] opens, so the two
        // arrays must stay in step.
        var all = new[] { d.dialogBg, d.dialogLoading, d.dialogStarting, d.dialogPaused, d.dialogFinishedMessage, d.dialogFinished };
        var shows = new System.Action[] { d.ShowLoadingDialog, d.ShowStartingDialog, d.ShowPausedMenu, d.ShowGameOverTitle, d.ShowGameOverMenu };
        for (int i = 0; i < shows.Length; i++)
        {
            shows[i]();
            // After each call, exactly the background and that dialog are active, so each show
            // also hides the one before.
            Assert.All(all, g => Assert.Equal(g == all[0] || g == all[i + 1], g.activeSelf));
        }
        // Clear hides all six, the background included.
        d.Clear();
        Assert.All(all, g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void PauseHoldsTheCarAndResumeLetsItGo()
    {
        var scene = Started();
        var engine = scene.car.GetComponent<AudioSource>();
        scene.game.gasPressed = true;
        Run(0.5f);
        // The pause comes after half a second of gas, so the car has both speed and travel to
        // hold.
        scene.car.Pause();
        Vector3 at = scene.car.transform.position;
        float speed = scene.car.currentSpeed;
        Run(0.5f);
        // Half a second of frames during the pause must leave position and speed unchanged and the
        // engine silent.
        Assert.Equal(at, scene.car.transform.position);
        Assert.Equal(speed, scene.car.currentSpeed);
        Assert.False(engine.isPlaying);
        // After Resume, with gas still held, the car moves on, gains speed and the engine plays.
        scene.car.Resume();
        Run(0.5f);
        Assert.True(scene.car.transform.position.z > at.z && scene.car.currentSpeed > speed && engine.isPlaying);
    }

    [Fact]
    public void EnginePitchFollowsTheGearBands()
    {
        var scene = Started();
        var engine = scene.car.GetComponent<AudioSource>();
        scene.game.gasPressed = true;
        // Each case sets the speed directly and runs one frame: 32 with gas gives pitch 2.
        scene.car.currentSpeed = 32f;
        Run(FRAME);
        Assert.Equal(2f, engine.pitch);
        scene.car.currentSpeed = 15f;
        Run(FRAME);
        // The integer argument rounds both values to that many decimals: 15 with gas must give
        // 1.50, and 7 while braking must give 1.7000.
        Assert.Equal(1.5, engine.pitch, 2);
        scene.game.gasPressed = false;
        scene.game.brakePressed = true;
        scene.car.currentSpeed = 7f;
        Run(FRAME);
        Assert.Equal(1.7, engine.pitch, 4);
    }

    [Fact]
    public void TiltSteersWhenTiltingIsSaved()
    {
        var scene = Started();
        // SceneTest saves prefs_steering as 0, which this test takes as tilt; a tilt of +1 on x
        // must move the car past x = 0.5 within 0.3 seconds.
        Input.acceleration = new Vector3(1f, 0f, 0f);
        Run(0.3f);
        Assert.True(scene.car.transform.position.x > 0.5f);
    }

    [Fact]
    public void TiltDoesNotSteerWhenArrowsAreSavedButButtonsDo()
    {
        // The arrows option is saved before Started, after the base constructor stored 0, so the
        // scene is built with it.
        PrefsHelper.SetInt("prefs_steering", (int)UISteeringOption.Option.ARROWS);
        var scene = Started();
        Input.acceleration = new Vector3(1f, 0f, 0f);
        Run(0.3f);
        // x must stay exactly 0 under full tilt, then pass 0.5 once the right button flag is set.
        Assert.Equal(0f, scene.car.transform.position.x);
        scene.game.rightCrtlDown = true;
        Run(0.3f);
        Assert.True(scene.car.transform.position.x > 0.5f);
    }
}
