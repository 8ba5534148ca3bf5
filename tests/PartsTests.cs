/*
 * Tests components that work without a battle by building GameObjects by hand, wiring their
 * fields, stepping Engine frames or seconds and asserting on the result, with logged errors read
 * from the captured error text. Static events are unsubscribed inside each test so that handlers
 * do not carry over into others.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The parts that stand on their own: the screen fade, the bars, save and load, the dropdown list,
/// the singleton and the dialogue data.
/// </summary>
public class PartsTests : SceneTest
{
    /// <summary>
    /// Public and static so that StringInList can find it by type and method name.
    /// </summary>
    public static string[] Names()
    {
        return new[] { "Wolf", "TV" };
    }

    [Fact]
    public void MaskFadesOutAtStartThenInRaisingItsEvents()
    {
        GameObject maskObject = new GameObject("Mask");
        Canvas canvas = maskObject.AddComponent<Canvas>();
        Alpha_Mask mask = maskObject.AddComponent<Alpha_Mask>();
        mask.image = maskObject.AddComponent<Image>();
        mask.maskColor = new Color(0, 0, 0, 1);
        mask.doFadeAtStart = true;
        string raised = "";
        Alpha_Mask.FadeEndDelegate fadedIn = () => raised += "in ", fadedOut = () => raised += "out ";
        Alpha_Mask.Event_FadeIn += fadedIn;
        Alpha_Mask.Event_FadeOut += fadedOut;

        // With doFadeAtStart, the first frame lifts the canvas to sorting order 100 and a
        // one-second fade-out begins, after which the order drops to -1.
        Engine.Frames(1);
        Assert.Equal(100, canvas.sortingOrder);
        Engine.Seconds(1);
        Assert.Equal(0, mask.image.color.a);
        Assert.Equal(-1, canvas.sortingOrder);
        mask.DoFade_In();
        Engine.Seconds(0.5f);
        // Halfway through the fade-in, alpha is 0.25, not 0.5, so the fade does not move linearly
        // with time.
        Assert.Equal(0.25f, mask.image.color.a, 2);
        Engine.Seconds(0.5f);
        Alpha_Mask.Event_FadeIn -= fadedIn;
        Alpha_Mask.Event_FadeOut -= fadedOut;

        Assert.Equal(1, mask.image.color.a);
        Assert.Equal(100, canvas.sortingOrder);
        // The start fade raised FadeOut and the manual one FadeIn, in that order.
        Assert.Equal("out in ", raised);
        mask.ChangeSortingOrder(5);
        Assert.Equal(5, canvas.sortingOrder);
    }

    /// <summary>
    /// Puts both bar types on one object, gives the numerical slot its own slider, and runs one
    /// frame so the image bar fills at start.
    /// </summary>
    private static SlidingImageSlot Bars(int maxNum, out SlidingNumericalSlot numericalSlot)
    {
        GameObject barObject = new GameObject("Bars");
        SlidingImageSlot imageSlot = barObject.AddComponent<SlidingImageSlot>();
        imageSlot.slider = barObject.AddComponent<Slider>();
        imageSlot.MaxNum = maxNum;
        numericalSlot = barObject.AddComponent<SlidingNumericalSlot>();
        numericalSlot.slider = new GameObject("Numbers").AddComponent<Slider>();
        numericalSlot.ShowText = barObject.AddComponent<TextMeshProUGUI>();
        Engine.Frames(1);
        return imageSlot;
    }

    [Fact]
    public void BarsFillAtStartAndShowTheFraction()
    {
        SlidingImageSlot imageSlot = Bars(5, out SlidingNumericalSlot numericalSlot);

        Assert.Equal(5, imageSlot.slider.value);
        imageSlot.CurNum = 2;
        imageSlot.Event_SetNum();
        Assert.Equal(2, imageSlot.slider.value);
        // Action_SetNum sets the slider to current over maximum, so 7 and 10 give 0.7, and it
        // writes the fraction unless a label is given.
        numericalSlot.Action_SetNum(7, 10);
        Assert.Equal(0.7f, numericalSlot.slider.value, 3);
        Assert.Equal("7/10", numericalSlot.ShowText.text);
        numericalSlot.Action_SetNum(3, 4, "Three quarters");
        Assert.Equal(0.75f, numericalSlot.slider.value, 3);
        Assert.Equal("Three quarters", numericalSlot.ShowText.text);
    }

    [Fact]
    public void BarsWithAZeroMaximumShowEmpty()
    {
        SlidingImageSlot imageSlot = Bars(0, out SlidingNumericalSlot numericalSlot);

        // With a maximum of 0, the image bar shows 0 whatever CurNum is.
        imageSlot.CurNum = 3;
        imageSlot.Event_SetNum();
        Assert.Equal(0, imageSlot.slider.value);
        foreach (string label in new[] { null, "Label" })
        {
            // The slider is reset to 1 each time so the 0 is shown to come from the call; both
            // overloads give "0/0", and the label is not shown.
            numericalSlot.slider.value = 1;
            if (label == null)
            {
                numericalSlot.Action_SetNum(1, 0);
            }
            else
            {
                numericalSlot.Action_SetNum(1, 0, label);
            }
            Assert.Equal(0, numericalSlot.slider.value);
            Assert.Equal("0/0", numericalSlot.ShowText.text);
        }
    }

    [Fact]
    public void SaveWritesIndentedJsonThatLoadReadsBack()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        try
        {
            SaveLoadManager.Save(new EnemyData { MaxHP = 7, ReadInfor = "A test enemy" }, path);
            EnemyData loaded = SaveLoadManager.Load<EnemyData>(path);

            // Save indents with two spaces and writes the float MaxHP as 7.0.
            Assert.Contains("\n  \"MaxHP\": 7.0", File.ReadAllText(path));
            Assert.Equal(7, loaded.MaxHP);
            Assert.Equal("A test enemy", loaded.ReadInfor);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void LoadGivesANewObjectForAMissingFileAndDefaultForABrokenOne()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // A missing file gives a new object with MaxHP 0, not null, while a truncated file gives
        // null and logs an error.
        Assert.Equal(0, SaveLoadManager.Load<EnemyData>(path).MaxHP);
        try
        {
            File.WriteAllText(path, "{ \"MaxHP\": ");
            Assert.Null(SaveLoadManager.Load<EnemyData>(path));
            Assert.Contains("SaveLoadManager.Load failed", errors.ToString());
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void StringInListTakesItsValuesOrAStaticMethodsAndLogsAMissingOne()
    {
        // The list comes either from the values given or from the static method named on the type,
        // and a missing method leaves List null and logs an error.
        Assert.Equal(new[] { "A", "B" }, new StringInList("A", "B").List);
        Assert.Equal(Names(), new StringInList(typeof(PartsTests), nameof(Names)).List);

        Assert.Null(new StringInList(typeof(PartsTests), "NoSuchList").List);
        Assert.Contains("NO SUCH METHOD NoSuchList FOR PartsTests", errors.ToString());
    }

    [Fact]
    public void SingletonKeepsTheFirstDestroysASecondAndClearsOnDestroy()
    {
        GameObject first = new GameObject("First");
        DialogueManager manager = first.AddComponent<DialogueManager>();
        GameObject second = new GameObject("Second");
        second.AddComponent<DialogueManager>();
        // After a frame the first DialogueManager stays Instance and the second's component is
        // destroyed with a "[Singleton]" error; destroying the first clears Instance after the
        // next frame.
        Engine.Frames(1);

        Assert.Same(manager, DialogueManager.Instance);
        Assert.Contains("[Singleton]", errors.ToString());
        Assert.Null(second.GetComponent<DialogueManager>());
        Object.Destroy(first);
        Engine.Frames(1);
        Assert.Null(DialogueManager.Instance);
    }

    [Fact]
    public void DialogueManagerHoldsTheActorsAndTheBubbleShowsItsText()
    {
        DialogueManager manager = new GameObject("Dialogue").AddComponent<DialogueManager>();
        Dialogue_Actor actor = new Dialogue_Actor { Name = "Wolf", Faction = new Dialogue_Faction { Name = "Forest" } };
        manager.ActorList.Add(actor);
        DialogueImageUI bubble = manager.gameObject.AddComponent<DialogueImageUI>();
        bubble.showtext = manager.gameObject.AddComponent<TextMeshProUGUI>();

        // No frame is advanced in this test, so Instance is already set by the time AddComponent
        // returns.
        bubble.SetText("Grrr...");

        Assert.Same(actor, DialogueManager.Instance.ActorList[0]);
        Assert.Equal("Grrr...", bubble.showtext.text);
    }
}
