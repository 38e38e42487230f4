using UnityEngine;
using Xunit;

// The scene and the saved settings are static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with tilt steering saved and one-way traffic.
/// </summary>
public abstract class SceneTest
{
    protected const float FRAME = 1f / 60f;

    protected SceneTest()
    {
        SceneRunner.Clear();
        PlayerPrefs.SetInt("prefs_steering", 0);
        TrafficGenerator.IsTwoWay = false;
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / FRAME); i++)
        {
            SceneRunner.Step(FRAME);
        }
    }

    /// <summary>
    /// The example's game scene after its first frame and the tap-to-start button; without
    /// traffic unless asked.
    /// </summary>
    protected static GameScene Started(bool police = false, bool traffic = false)
    {
        var scene = new GameScene(police);
        scene.traffic.gameObject.SetActive(traffic);
        SceneRunner.Step(FRAME);
        scene.dialogs.Clear();
        scene.car.Resume();
        return scene;
    }
}
