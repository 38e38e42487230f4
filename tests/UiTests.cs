/*
 * These xUnit tests drive UI components and helpers inside a simulated scene that SceneRunner
 * advances frame by frame. Each component is added to an inactive GameObject, so its fields can be
 * wired before Wake activates it and its startup code runs with those references in place. Several
 * tests share persisted state through PrefsHelper and PlayerPrefs (money, the rating flag, the
 * steering choice, the language). Tests therefore read current values before acting instead of
 * assuming defaults.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Opt = UISteeringOption.Option;

public class UiTests : SceneTest
{
    /// <summary>
    /// Unity does not call Awake on a component whose GameObject is inactive, so the caller can
    /// assign fields first.
    /// </summary>
    static T Inactive<T>() where T : Component
    {
        var o = new GameObject("o");
        o.SetActive(false);
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Activating the object and stepping one FRAME lets Awake and Start run. The same component is
    /// returned so calls can be chained.
    /// </summary>
    static T Wake<T>(T c) where T : Component
    {
        c.gameObject.SetActive(true);
        SceneRunner.Step(FRAME);
        return c;
    }

    /// <summary>
    /// Makes an already active component, used only as a reference target for another component's
    /// fields.
    /// </summary>
    static T New<T>() where T : Component
    {
        return new GameObject("c").AddComponent<T>();
    }

    [Fact]
    public void DialogShowsAndCloses()
    {
        var d = Inactive<UIDialog>();
        d.message = New<Text>();
        d.btnClose = New<Button>();
        d.background = new GameObject("bg");
        bool closed = false;
        d.onCloseClicked = () => closed = true;
        Wake(d);
        Assert.False(d.background.activeSelf);
        d.Show("Hi");
        Assert.Equal("Hi", d.message.text);
        Assert.True(d.background.activeSelf);
        d.btnClose.onClick.Invoke();
        Assert.False(d.background.activeSelf);
        Assert.True(closed);
        // With the callback cleared, the close button must still hide the background without
        // calling anything.
        d.onCloseClicked = null;
        d.Show();
        d.btnClose.onClick.Invoke();
        Assert.False(d.background.activeSelf);
    }

    [Fact]
    public void LoadingDialogCloseable()
    {
        // IsCloseable is set before Wake, so the dialog reads it during startup.
        UILoadingDialog Build(bool closeable)
        {
            var l = Inactive<UILoadingDialog>();
            l.text = New<Text>();
            l.background = new GameObject("bg");
            l.btnClose = New<Button>();
            l.IsCloseable = closeable;
            return Wake(l);
        }
        Assert.True(Build(true).btnClose.gameObject.activeSelf);
        var d = Build(false);
        Assert.False(d.btnClose.gameObject.activeSelf);
        d.SetText("Wait");
        Assert.Equal("Wait", d.text.text);
        // Calling SetCloseable after startup must also switch the button's visibility.
        d.SetCloseable(true);
        Assert.True(d.btnClose.gameObject.activeSelf);
        d.btnClose.onClick.Invoke();
        Assert.False(d.background.activeSelf);
        d.Show();
        Assert.True(d.background.activeSelf);
    }

    [Fact]
    public void MessageFadesOutAndStops()
    {
        var m = Inactive<UIMessage>();
        // The Text is a child object, not on the message itself, so UIMessage has to find it among
        // its children.
        var text = new GameObject("Text").AddComponent<Text>();
        text.transform.parent = m.transform;
        // This expects a CanvasGroup to exist on the message once it has started.
        var group = Wake(m).GetComponent<CanvasGroup>();
        m.Show("Bonus");
        SceneRunner.Step(FRAME);
        Assert.Equal("Bonus", text.text);
        Assert.Equal(1f, group.alpha);
        // Ten seconds of running is expected to fade alpha fully to 0.
        Run(10f);
        Assert.Equal(0f, group.alpha);
        // Setting alpha to 0.5 and running again checks that the fade has ended and no longer
        // drives alpha.
        group.alpha = 0.5f;
        Run(1f);
        Assert.Equal(0.5f, group.alpha);
    }

    static UIRatingDialog Prompt()
    {
        // The flag is set first so the rating dialog is in its prompting state when it wakes.
        PrefsHelper.SetBool("prefs_rating_required", true);
        return Wake(Inactive<UIRatingDialog>());
    }

    [Fact]
    public void RatePaysOpensStoreAndCloses()
    {
        var r = Prompt();
        int money = PrefsHelper.GetMoney();
        // Console output is captured to detect the store-opening message, and the original writer
        // is restored right after the call.
        var log = new StringWriter();
        var old = Console.Out;
        Console.SetOut(log);
        r.OnRateClicked();
        Console.SetOut(old);
        Assert.Equal(money + 500, PrefsHelper.GetMoney());
        Assert.Contains("store page", log.ToString());
        Assert.False(r.gameObject.activeSelf);
        // Passing 1 as the default means a result of 0 proves the flag was actually written, not
        // just missing.
        Assert.Equal(0, PrefsHelper.GetInt("prefs_rating_required", 1));
    }

    [Fact]
    public void CloseStopsPromptWithoutCoins()
    {
        var r = Prompt();
        int money = PrefsHelper.GetMoney();
        r.OnCloseClicked();
        Assert.Equal(money, PrefsHelper.GetMoney());
        Assert.False(r.gameObject.activeSelf);
        Assert.Equal(0, PrefsHelper.GetInt("prefs_rating_required", 1));
    }

    [Fact]
    public void SteeringSavesAndShowsSaved()
    {
        UISteeringOption Build()
        {
            var s = Inactive<UISteeringOption>();
            s.toggles = new[] { Opt.STEERING_WHEEL, Opt.TILTING, Opt.ARROWS }.Select(o => new UISteeringOption.OptionToggle { toggle = New<Toggle>(), option = o }).ToArray();
            // Every toggle except TILTING is seeded on. The expected state after Wake is the exact
            // inverse, which shows Wake overwrote the toggles with the loaded option.
            Array.ForEach(s.toggles, t => t.toggle.isOn = t.option != Opt.TILTING);
            return Wake(s);
        }
        var a = Build();
        Assert.Equal(new[] { false, true, false }, a.toggles.Select(t => t.toggle.isOn));
        a.toggles[1].toggle.isOn = false;
        a.toggles[2].toggle.isOn = true;
        a.Save();
        Assert.Equal(Opt.ARROWS, UISteeringOption.Load());
        // A freshly built option must come up showing the saved ARROWS choice.
        Assert.Equal(new[] { false, false, true }, Build().toggles.Select(t => t.toggle.isOn));
    }

    [Fact]
    public void ResultsShowTotalsAndRateCoins()
    {
        var p = Inactive<ResultPrinter>();
        p.enemiesCrashed = New<Text>();
        p.coins = New<Text>();
        // The count is stored before Wake so the printer shows it on startup.
        PrefsHelper.SetInt(GameController.PREFS_DESTROYED_ENEMIES, 7);
        Wake(p);
        Assert.Equal("7", p.enemiesCrashed.text);
        int money = PrefsHelper.GetMoney();
        Assert.Equal(money.ToString(), p.coins.text);
        Prompt().OnRateClicked();
        // The coin text is expected to catch up with the 500 reward within one frame.
        SceneRunner.Step(FRAME);
        Assert.Equal((money + 500).ToString(), p.coins.text);
    }

    /// <summary>
    /// Vector length is computed by hand from the components.
    /// </summary>
    static float Len(Vector3 v)
    {
        return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
    }

    [Fact]
    public void PreviewCameraCirclesTarget()
    {
        var cam = Inactive<VehiclePreviewCameraController>();
        cam.target = new GameObject("car").transform;
        // The start point is sqrt(0+4+100) ≈ 10.198 from the target, so the range below checks
        // that the orbit radius is kept.
        cam.transform.position = new Vector3(0f, 2f, -10f);
        Wake(cam);
        Run(2f);
        Vector3 to = Vector3.zero - cam.transform.position, f = cam.transform.rotation * new Vector3(0f, 0f, 1f);
        Assert.InRange(Len(to), 10.1f, 10.3f);
        // The forward vector is unit length, so dividing the dot product by the distance gives a
        // cosine. A value near 1 means the camera faces the target.
        Assert.InRange((f.x * to.x + f.y * to.y + f.z * to.z) / Len(to), 0.99f, 1.01f);
        // Adding the start position to `to` gives start minus current position, so a length over 5
        // shows the camera has actually moved.
        Assert.True(Len(to + new Vector3(0f, 2f, -10f)) > 5f);
    }

    [Fact]
    public void WeaponSoundLoopsUntilStopped()
    {
        var w = New<AudioSource>().gameObject.AddComponent<WeaponSoundManager>();
        var clip = new AudioClip();
        w.LoopFireSound(clip);
        Run(1f);
        Assert.True(w.GetComponent<AudioSource>().loop);
        Assert.Same(clip, w.GetComponent<AudioSource>().clip);
        Assert.True(w.IsLooping());
        w.StopFireSound();
        Assert.False(w.IsLooping());
    }

    [Fact]
    public void ShaderSwitches()
    {
        var s = Inactive<ShaderSwitcher>();
        s.targetMaterial = new Material();
        s.targetShaderName = "Unlit";
        Wake(s);
        Assert.Equal("Unlit", s.targetMaterial.shader.name);
    }

    [Fact]
    public void DealGivesEachOnceThenThrows()
    {
        var m = new MathHelper();
        var order = Enumerable.Range(0, 10).ToList();
        bool shuffled = false;
        // For each of five rounds, reset(10) must deal 0–9 exactly once. At least one round must
        // come out in a different order than ascending.
        for (int k = 0; k < 5; k++)
        {
            m.reset(10);
            var drawn = order.Select(_ => m.getNextRandom()).ToList();
            Assert.Equal(order, drawn.OrderBy(n => n));
            shuffled |= !drawn.SequenceEqual(order);
        }
        Assert.True(shuffled);
        // An eleventh draw, made without a new reset, must throw.
        Assert.ThrowsAny<Exception>(() => m.getNextRandom());
    }

    [Fact]
    public void RotatorWrapsAndSelects()
    {
        var r = Inactive<UnlockableItemsRotator>();
        r.gameObject.AddComponent<VehicleSelection>();
        r.gameObject.AddComponent<WeaponSelection>();
        r.items = Enumerable.Range(0, 3).Select(_ => New<UnlockableItem>()).ToArray();
        Wake(r);
        // The indexes are cleared after Wake so every value asserted below comes from Rotate.
        VehicleSelection.INDEX = WeaponSelection.INDEX = -1;
        // Starting at 0: +1 gives 1, −1 gives 0, −1 wraps to 2, +1 wraps to 0. Only the item at
        // the current index stays active.
        foreach (var (step, index) in new[] { (1, 1), (-1, 0), (-1, 2), (1, 0) })
        {
            r.Rotate(step);
            Assert.Equal((index, index), (VehicleSelection.INDEX, WeaponSelection.INDEX));
            Assert.Equal(new[] { index }, Enumerable.Range(0, 3).Where(i => r.items[i].gameObject.activeSelf));
        }
    }

    [Fact]
    public void LanguageClickTranslatesAndSaves()
    {
        UILocalizator.CreateInstance("ENG");
        PlayerPrefs.SetString("setting_lang", "ENG");
        var scene = new GameScene(false);
        SceneRunner.Step(FRAME);
        Assert.Equal("Tap to start", GameScene.Label(scene.dialogs.dialogStarting));
        scene.localizator.OnSwitchLangClicked("GER");
        string after = GameScene.Label(scene.dialogs.dialogStarting), saved = PlayerPrefs.GetString("setting_lang", "");
        // English is restored before the asserts run, so the shared language setting is left as
        // ENG.
        scene.localizator.OnSwitchLangClicked("ENG");
        Assert.Equal("Lass uns spielen!", after);
        Assert.Equal("GER", saved);
    }

    [Fact]
    public void EveryLanguageSetsEveryText()
    {
        var missing = new[] { "BRA", "RUS", "GER", "IND", "CRO", "ESP", "ENG" }.SelectMany(c =>
        {
            UILocalizator.CreateInstance(c);
            var d = UILocalizator.DICTIONARY;
            // An entry is reported as "code.entry" when the dictionary's type name does not match
            // the code, or when its text is null or empty.
            return Enum.GetValues<Dictionary.UIText>().Where(u => d.GetType().Name != c || string.IsNullOrEmpty(d.GetString(u))).Select(u => c + "." + u);
        }).ToList();
        Assert.Empty(missing);
    }
}
