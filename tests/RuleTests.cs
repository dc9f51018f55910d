/*
 * These are gameplay rule tests: each one boots the game through the shared test base, drives
 * frames with FrameLoop, and checks the observable state or the dialog that results. Pressing a
 * button or changing state is followed by running frames, so that timed behaviour can finish
 * before the assertions. Recorder's static log is shared by every Recorder instance, so a test
 * must assign a fresh list before any state is entered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the gameplay rests on.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Minimal IState that records each enter and exit by GameObject name, so a test can check the
    /// exact order of calls.
    /// </summary>
    class Recorder : MonoBehaviour, IState
    {
        /// <summary>
        /// This is null until a test assigns it, so OnEnter or OnExit would throw on an unassigned
        /// log.
        /// </summary>
        public static List<string> log;

        public void OnEnter(Hashtable parameters)
        {
            log.Add("enter " + name);
        }

        public void OnExit()
        {
            log.Add("exit " + name);
        }
    }

    [Fact]
    public void SchedulerSkipsEventsCancelledByACallbackThatRunsBeforeThem()
    {
        Boot();
        var scheduler = new GameObject("Scheduler").AddComponent<EventScheduler>();
        var ran = new List<string>();
        EventScheduler.Event second = null;
        // The first callback cancels the second one, which is queued after it in the same frame,
        // so the second must be skipped even though it is already due.
        scheduler.ScheduleEvent(() => {
            ran.Add("first");
            scheduler.CancelEvent(second);
        });
        second = scheduler.ScheduleEvent(() => ran.Add("second"));
        scheduler.ScheduleEvent(() => ran.Add("later"), 1f);
        FrameLoop.Frame();
        // The cancel-all fires at 0.5s, before "later" is due at 1s, so "later" never runs.
        scheduler.ScheduleEvent(() => scheduler.CancelAllEvents(), 0.5f);
        FrameLoop.Run(2f);
        Assert.Equal(new[] { "first" }, ran);
    }

    [Fact]
    public void StateManagerExitsTheOldStateSwapsEntersTheNewThenReports()
    {
        Boot();
        var go = new GameObject("States");
        // Kept inactive so that the child states and initialState are in place before StateManager
        // starts.
        go.SetActive(false);
        foreach (var name in new[] { "A", "B" })
        {
            var state = new GameObject(name);
            state.transform.parent = go.transform;
            state.AddComponent<Recorder>();
        }
        var states = go.AddComponent<StateManager>();
        states.initialState = "A";
        var log = Recorder.log = new List<string>();
        // activeSelf of B is read at the moment of the report, which shows whether the swap
        // happened before stateChanged fired.
        states.stateChanged += (sender, e) => log.Add(string.Format("{0}>{1} {2}", e.from, e.to, Any("B").activeSelf));
        go.SetActive(true);
        FrameLoop.Frame();
        states.ChangeState("B");
        // The initial entry into A reports an empty "from", and B is already active when A>B is
        // reported.
        Assert.Equal(new[] { "enter A", ">A False", "exit A", "enter B", "A>B True" }, log);
        Assert.False(Any("A").activeSelf);
        Assert.Equal("B", states.current.name);
    }

    [Fact]
    public void LoginDayRollsOverAt1900Utc()
    {
        Boot();
        var manager = LoginBonusManager.finder.cached;
        // Shifting by five hours, truncating to the date and shifting back gives the latest 19:00
        // UTC; for example, 20:00 UTC gives today's 19:00, and 10:00 UTC gives yesterday's.
        var rollover = (DateTime.UtcNow + TimeSpan.FromHours(5)).Date - TimeSpan.FromHours(5);
        // One minute before the rollover counts as the previous day, so the bonus applies and the
        // day count goes from 1 to 2.
        data.lastUpdatedAt = rollover.AddMinutes(-1);
        data.continuousLoginDays = 1;
        Assert.True(manager.CheckLoginBonus());
        Assert.Equal(2, data.continuousLoginDays);
        data.lastUpdatedAt = rollover.AddSeconds(1);
        data.availableAmpule = false;
        Assert.False(manager.CheckLoginBonus());
        Assert.Equal(2, data.continuousLoginDays);
    }

    [Fact]
    public void AMealEatsMoreWithMoreWoolButNoMoreThanTheNextLevelNeeds()
    {
        Boot();
        var states = Character.finder.cached.ai.stateManager;
        data.Wool().Acquire(5);
        states.ChangeState("Eat");
        FrameLoop.Run(2.1f);
        // Five wool become four after the meal, and experience reaches 10.
        Assert.Equal(4, data.Wool().count);
        Assert.Equal(10, data.exp);
        data.Basket().current = "R1";
        data.Wool().Acquire(447);
        states.ChangeState("Eat");
        FrameLoop.Run(2.1f);
        // From 451 wool only seven are eaten, which is just enough to reach level 2.
        Assert.Equal(444, data.Wool().count);
        Assert.Equal(2, data.level);
    }

    [Fact]
    public void BoostButtonWithoutFlowerFoodDoesNothingInTheTutorialAndSuggestsSharingAfter()
    {
        Boot();
        GoTo("Field");
        Host.Call("BoostItemButton", "OnFlowerFoodPressed");
        // During the tutorial, the press opens the tutorial dialog instead.
        Assert.Equal("TutorialDialog", dialog.name);

        FinishTutorial();
        data.availableAmpule = false;
        GoTo("Field");
        Host.Call("BoostItemButton", "OnFlowerFoodPressed");
        Assert.Equal("NO_FLOWER_FOOD_DIALOG_TITLE", dialog.GetComponent<SNSDialog>().title);
    }

    [Fact]
    public void NothingIsWrittenWhileTheSaveLockerIsHeld()
    {
        Boot();
        var owner = new object();
        SaveManager.finder.cached.storage.locker.Lock(owner);
        data.Money().Acquire(7);
        SaveManager.finder.cached.Save();
        Boot();
        // The reboot reloads the saved data, and the 100 shows that the save made under the lock
        // wrote nothing.
        Assert.Equal(100, data.Money().count);

        SaveManager.finder.cached.storage.locker.Lock(owner);
        // Unlocking with the same owner that took the lock releases it, so the next save persists
        // 107.
        SaveManager.finder.cached.storage.locker.Unlock(owner);
        data.Money().Acquire(7);
        SaveManager.finder.cached.Save();
        Boot();
        Assert.Equal(107, data.Money().count);
    }

    [Fact]
    public void AFullFieldTakesNoMoreItems()
    {
        FinishTutorial();
        GoTo("Field");
        var field = Field.finder.cached;
        var settings = AppSettingsManager.cachedSettings;
        for (int i = 0; i < 9; i++)
        {
            Assert.True(field.PlaceItemAtRandomLocation(settings.fieldSettings.CreateStatus(settings.fieldItems["Sheep"], DateTime.UtcNow)));
        }
        // The tenth placement fails once nine items fill the field, and the count stays at nine
        // after eleven seconds.
        Assert.False(field.PlaceItemAtRandomLocation(settings.fieldSettings.CreateStatus(settings.fieldItems["Sheep"], DateTime.UtcNow)));
        FrameLoop.Run(11f);
        Assert.Equal(9, field.items.Count());
    }

    [Fact]
    public void ACageItemIsNotBoughtWithoutTheMoney()
    {
        FinishTutorial();
        data.Money().Consume(60);
        GoTo("CageItems");
        Host.Tap("CageItemCell", new Vector3(1f, 0f));
        Host.Call("ConfirmationDialog", "OK");
        // 100 minus 60 leaves 40, and the failed purchase leaves both the money and the basket
        // unchanged.
        Assert.Equal(40, data.Money().count);
        Assert.Equal("R0", data.Basket().current);
        Assert.DoesNotContain("R1", data.Basket().owned);
    }
}
