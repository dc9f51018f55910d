using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AdControllerServer;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, through the scene as the start builds it.
/// </summary>
public class GameplayTests : GameTest
{
    [Fact]
    public void BootLoadsTheShippedDataOntoHomeWithTheCatAI()
    {
        Boot();
        var settings = AppSettingsManager.cachedSettings;
        Assert.Equal(new[] { "Black", "Normal", "White" }, settings.characters.Keys.OrderBy(k => k));
        Assert.Equal(new[] { "R0", "R1", "R2" }, NyankoCageItems.Baskets(settings).Keys.OrderBy(k => k));
        Assert.Equal("wool", settings.fieldItems["Sheep"].productId);
        Assert.True(settings.fieldProducts.ContainsKey("wool"));
        Assert.Equal("Home", screen);
        Assert.IsType<CatAI>(Character.finder.cached.ai);
        Assert.Equal("Normal", CharacterManager.finder.cached.current.id);
        Assert.Equal("R0", data.Basket().current);
    }

    [Fact]
    public void LanguageFollowsTheSystemLanguageUnlessForced()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("ja-JP");
            Boot();
            Assert.Contains("language: Japanese", Host.Show());
            var go = new GameObject("Localization");
            go.SetActive(false);
            go.AddComponent<AppLocalization>().forcedLanguage = "Korean";
            go.SetActive(true);
            Assert.Equal("Korean", Localization.language);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void FieldMusicPlaysAndMusicOffLastsAcrossARestart()
    {
        Boot();
        GoTo("Field");
        Assert.Equal(new[] { "Field" }, Host.Find("BGMManager").GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying).Select(a => a.name));
        Assert.Contains("bgm: Field", Host.Show());
        BGMManager.finder.cached.SetBGMEnabled(false);
        Assert.Contains("bgm: none", Host.Show());
        Assert.Equal(0f, AudioListener.volume);
        Boot();
        Assert.Equal(0f, AudioListener.volume);
        Assert.DoesNotContain(Host.Find("BGMManager").GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
    }

    [Fact]
    public void LoginBonusGivesTheAmpuleOncePerShiftedDayAndCountsTheStreak()
    {
        Boot();
        var manager = LoginBonusManager.finder.cached;
        Assert.True(manager.CheckLoginBonus());
        Assert.True(data.availableAmpule);
        Assert.Equal(1, data.continuousLoginDays);
        Assert.Equal(1, data.totalLoginDays);

        data.availableAmpule = false;
        Assert.False(manager.CheckLoginBonus());
        Assert.False(data.availableAmpule);

        data.lastUpdatedAt = DateTime.UtcNow.AddDays(-1);
        Assert.True(manager.CheckLoginBonus());
        Assert.Equal(2, data.continuousLoginDays);
        Assert.Equal(2, data.totalLoginDays);

        data.lastUpdatedAt = DateTime.UtcNow.AddDays(-2);
        Assert.True(manager.CheckLoginBonus());
        Assert.Equal(1, data.continuousLoginDays);
        Assert.Equal(3, data.totalLoginDays);
    }

    [Fact]
    public void BootPopupsComeInTurnAndEveryFifthHomeShowsAnInterstitial()
    {
        FinishTutorial();
        var interstitial = Host.Find("Interstitial").GetComponent<StateManager>();
        Assert.True(data.availableAmpule);
        Assert.Null(dialog);

        Boot();
        Assert.Equal("ConfirmationDialog", dialog.name);
        dialog.Close();

        Boot();
        interstitial = Host.Find("Interstitial").GetComponent<StateManager>();
        Assert.Equal("Boot", interstitial.currentStateName);
        FrameLoop.Frame();
        Assert.Equal("None", interstitial.currentStateName);

        // The four boots arrived Home four times.
        GoTo("Field");
        ScreenManager.finder.cached.GoTo("Home");
        Assert.Equal("ComeBackToHome", interstitial.currentStateName);
    }

    [Fact]
    public void AdSwitchesComeFromTheServerAndShowOrHideTheIcons()
    {
        FinishTutorial();
        using (var server = new Server(0, new Dictionary<string, string> { { "adIcons", "1" }, { "lineStore", "0" } }))
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.port);
            Boot();
            FrameLoop.Frame();
            Assert.Equal(AdControllerRequest.Result.True, AdControllerChecker.finder.cached.adIcons);
            Assert.Equal(AdControllerRequest.Result.False, AdControllerChecker.finder.cached.lineStore);
            GoTo("Field");
            GoTo("Home");
            var icon = Host.Find("AdIcons").GetComponent<UISprite>();
            Assert.Equal("ConfirmationDialog", dialog.name);
            Assert.False(icon.enabled);
            dialog.Close();
            FrameLoop.Frame();
            Assert.True(icon.enabled);
        }
        using (var server = new Server(0, new Dictionary<string, string>()))
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.port);
            Boot();
            FrameLoop.Frame();
            GoTo("Field");
            GoTo("Home");
            Assert.DoesNotContain(FrameLoop.AllObjects(), g => g.name == "AdIcons" && g.activeInHierarchy);
        }
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
        Boot();
        FrameLoop.Frame();
        Assert.Equal(AdControllerRequest.Result.Error, AdControllerChecker.finder.cached.adIcons);
        FrameLoop.Frame();
        Assert.Null(Any("Ad Controller Request"));
    }

    [Fact]
    public void FieldWithFewHarvestableSheepShowsTheAdDialogAfterHalfASecond()
    {
        FinishTutorial();
        FrameLoop.Frame();
        GoTo("Field");
        FrameLoop.Run(11f);
        GoTo("Home");
        GoTo("Field");
        FrameLoop.Run(0.3f);
        Assert.Null(dialog);
        FrameLoop.Run(0.3f);
        Assert.Equal("AdDialog", dialog.name);
    }

    [Fact]
    public void TapPointsBecomeMoneyWithAMessageAndASave()
    {
        FinishTutorial();
        data.Money().Consume(data.Money().count);
        TapjoyPlugin.tapPoints = 250;
        FrameLoop.Pause(false);
        FrameLoop.Frame();
        Assert.Equal(250, data.Money().count);
        Assert.Equal("You have received 250 PP!", Host.Find("MessageDialog").GetComponent<MessageDialog>().text);
        Boot();
        Assert.Equal(250, data.Money().count);
    }

    [Fact]
    public void PauseSchedulesTheSixNotificationsAndResumeClearsThem()
    {
        Boot();
        FrameLoop.Pause(true);
        Assert.Equal(new[] { 1200, 21600, 64800, 604800, 1209600, 2592000 }, LightGameNotificationScheduler.pending.Select(n => n.delaySeconds));
        Assert.Equal("NOTIFICATION_20_MINUTES", LightGameNotificationScheduler.pending[0].message);
        FrameLoop.Pause(false);
        Assert.Empty(LightGameNotificationScheduler.pending);
    }

    [Fact]
    public void PreviewButtonEnablesImmersiveMode()
    {
        Boot();
        Assert.True(FrameLoop.ClickButton("Enable Immersive Mode"));
        Assert.True(Singletone<ImmersiveMode>.instance.isEnabled);
    }

    [Fact]
    public void CatSquashesOnPressIsTouchedOnReleaseAndWalksWhereTheAreaIsTapped()
    {
        Boot();
        var cat = Character.finder.cached;
        Press("Character", true);
        Assert.Equal("Squash", cat.ai.stateManager.currentStateName);
        Press("Character", false);
        Assert.Equal("Touched", cat.ai.stateManager.currentStateName);
        Assert.Throws<ArgumentException>(() => Host.Tap("MovableArea", new Vector3(3f, 0f)));
        Assert.Equal("Touched", cat.ai.stateManager.currentStateName);
        Host.Tap("MovableArea", new Vector3(0.5f, 0.2f));
        Assert.Equal("Walk", cat.ai.stateManager.currentStateName);
        FrameLoop.Run(5f);
        Assert.Equal(new Vector3(0.5f, 0.2f), cat.transform.position);
        Assert.Equal("Idle", cat.ai.stateManager.currentStateName);
    }

    [Fact]
    public void IdleCatSwingsUntilTheAreaIsTappedAndGetsEntangledInTheBasketsYarn()
    {
        FinishTutorial();
        var cat = Character.finder.cached;
        var states = cat.ai.stateManager;
        var visited = new List<string>();
        states.stateChanged += (sender, e) => visited.Add(e.to);
        Assert.Equal("Normal_Idle1_1", cat.animator.spriteAnimator.Sprite.spriteName);

        RunUntil(() => states.currentStateName == "GoSwing", 60f);
        Assert.True(Any("Walk Sound").activeSelf);
        Host.Tap("MovableArea", new Vector3(0.5f, 0f));
        FrameLoop.Frame();
        Assert.Equal("Walk", states.currentStateName);
        Assert.False(Any("Walk Sound").activeSelf);
        RunUntil(() => states.currentStateName == "Swing", 60f);
        Assert.Equal(new[] { "GoSwing", "Swing" }, visited.Skip(visited.Count - 2));
        Assert.Equal(1, cat.GetComponent<CharacterFloorLocation>().current);
        FrameLoop.Run(0.2f);
        Assert.Null(Any("Swing Sound"));
        FrameLoop.Run(0.15f);
        Assert.NotNull(Any("Swing Sound"));
        Assert.StartsWith("Normal_Swing_", cat.animator.spriteAnimator.Sprite.spriteName);
        FrameLoop.Run(10f);
        Assert.Equal("Swing", states.currentStateName);

        Host.Tap("MovableArea", new Vector3(0.5f, 0f));
        RunUntil(() => states.currentStateName != "Jump");
        Assert.Equal("Idle", states.currentStateName);
        Assert.Equal(0, cat.GetComponent<CharacterFloorLocation>().current);

        RunUntil(() => states.currentStateName == "Entangled", 60f);
        Assert.Equal("R0", Host.Find("Yarn").GetComponent<UISprite>().spriteName);
        FrameLoop.Run(2.1f);
        Assert.Equal("Idle", states.currentStateName);
        Assert.Throws<ArgumentException>(() => Host.Find("Yarn"));
    }

    [Fact]
    public void CatEatsFromTheBasketLevelsUpAndEvolves()
    {
        FinishTutorial();
        data.Wool().Acquire(45);
        SaveManager.finder.cached.Save();
        Boot();
        var cat = Character.finder.cached;
        Host.Tap("Basket");
        Assert.Equal("GoBasket", cat.ai.stateManager.currentStateName);
        RunUntil(() => cat.ai.stateManager.currentStateName != "GoBasket");
        Assert.Equal(Basket.finder.cached.transform.position, cat.transform.position);
        Assert.Equal("Eat", cat.ai.stateManager.currentStateName);
        FrameLoop.Run(2.1f);
        Assert.Equal(35, data.Wool().count);
        Assert.Equal(2, data.level);
        Assert.Equal(0, data.exp);
        Assert.Equal("MessageDialog", dialog.name);
        Assert.Equal("Black", data.current);
        Assert.Equal("apple_4", Basket.finder.cached.appleSprite.spriteName);
        Assert.Equal("Lv. 2", Label("LevelLabel"));

        data.Wool().Consume(34);
        FrameLoop.Run(8f);
        Host.Tap("Basket");
        FrameLoop.Run(8f);
        Assert.Equal(0, data.Wool().count);
        Assert.Equal(10, data.exp);
        Assert.False(Basket.finder.cached.ballCollider.enabled);
        Assert.True(Basket.finder.cached.appleSprite.color.a < 1f);
    }

    [Fact]
    public void BasketSlowMoveMovesItALittleToTheSide()
    {
        Boot();
        var basket = Basket.finder.cached;
        var start = basket.transform.position;
        basket.SlowMove(-5);
        FrameLoop.Run(2.5f);
        Assert.Equal(start + new Vector3(-0.3f, 0f), basket.transform.position);
    }

    [Fact]
    public void CollectionPagesLocksTilesOpensDetailsAndResetsOnHome()
    {
        Boot();
        GoTo("CharacterCollection");
        Assert.False(Any("PreviousButton").activeSelf);
        Assert.True(Host.Find("NextButton").activeSelf);
        Assert.Equal(new[] { "Hamster_Normal_SHORT_NAME", "COLLECTION_LOCKED_NAME" }, Labels("Name"));

        Tap("NextButton");
        Assert.Equal(new[] { "COLLECTION_LOCKED_NAME" }, Labels("Name"));
        Assert.True(Host.Find("PreviousButton").activeSelf);
        Assert.False(Any("NextButton").activeSelf);
        Tap("PreviousButton");
        Assert.Equal(new[] { "Hamster_Normal_SHORT_NAME", "COLLECTION_LOCKED_NAME" }, Labels("Name"));

        Host.Tap("CollectionItem");
        Assert.Equal("CharacterDetail", screen);
        Assert.Equal("Hamster_Normal_FULL_NAME", Label("Name"));
        Assert.Equal("Lv. 1", Label("Evolution Requirements View"));
        Tap("CharacterDetailBackButton");
        Assert.Equal("CharacterCollection", screen);
        Assert.Equal(new[] { "Hamster_Normal_SHORT_NAME", "COLLECTION_LOCKED_NAME" }, Labels("Name"));

        Tap("NextButton");
        Tap("CharacterCollectionBackButton");
        Assert.Equal("Home", screen);
        GoTo("CharacterCollection");
        Assert.Equal(new[] { "Hamster_Normal_SHORT_NAME", "COLLECTION_LOCKED_NAME" }, Labels("Name"));
    }

    static string[] Labels(string name)
    {
        return FrameLoop.AllObjects().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<UILabel>().text).ToArray();
    }

    [Fact]
    public void ChangeCharacterMakesItCurrentUnlockedSavedAndShown()
    {
        Boot();
        CharacterManager.finder.cached.ChangeCharacter("White");
        FrameLoop.Frame();
        Assert.Equal("White", Character.finder.cached.animator.character.id);
        Assert.Equal("White_Idle1_1", Character.finder.cached.animator.spriteAnimator.Sprite.spriteName);
        Boot();
        Assert.Equal("White", data.current);
        Assert.True(data.IsCharacterUnlocked("White"));
    }

    [Fact]
    public void ShopBuysAndPlacesR1AndShowsTheLockedLevel()
    {
        FinishTutorial();
        data.Money().Acquire(50);
        GoTo("CageItems");
        var cells = Host.Find("CageItemsView").GetComponent<CageItemsView>().items.ToArray();
        Assert.Equal(new[] { "", "100 PP", "Lv. 5" }, cells.Select(c => c.tagLabel.text));
        Assert.Equal(new[] { true, false, false }, cells.Select(c => c.checkedSprite.enabled));
        Assert.True(cells[2].lockedSprite.enabled);

        Host.Tap("CageItemCell", new Vector3(1f, 0f));
        Host.Call("ConfirmationDialog", "OK");
        Assert.Equal(50, data.Money().count);
        Assert.Equal("R1", data.Basket().current);
        Assert.Equal(new[] { "SHOP_ITEM_PLACABLE", "", "Lv. 5" }, cells.Select(c => c.tagLabel.text));
        Boot();
        Assert.Equal("R1", data.Basket().current);
        Assert.Contains("R0", data.Basket().owned);
    }

    [Fact]
    public void FeverRunsOnTheFreeAmpuleThenOnFlowerFood()
    {
        FinishTutorial();
        FrameLoop.Frame();
        GoTo("Field");
        var fever = FeverManager.finder.cached;
        Host.Call("BoostItemButton", "OnFlowerFoodPressed");
        Assert.Equal("FIELD_CONFIRMATION_USE_FREE_AMPULE", dialog.GetComponent<ConfirmationDialog>().text);
        Host.Call("ConfirmationDialog", "OK");
        FrameLoop.Frame();
        Assert.Equal(100f, Field.finder.cached.GetComponent<FieldItemGenerator>().timeScale);
        Assert.Equal("Locked", Host.Find("FieldBackButton").GetComponent<StateManager>().currentStateName);
        Assert.True(Host.Find("Fever").GetComponent<AudioSource>().isPlaying);
        FrameLoop.Run(15.5f);
        Assert.False(fever.isRunning);
        Assert.Equal("Unlocked", Host.Find("FieldBackButton").GetComponent<StateManager>().currentStateName);
        Assert.Equal(1f, Field.finder.cached.GetComponent<FieldItemGenerator>().timeScale);
        Assert.False(data.availableAmpule);

        data.Booster().Acquire(1);
        Host.Call("BoostItemButton", "OnFlowerFoodPressed");
        Assert.Equal("FIELD_CONFIRMATION_USE_FLOWER_FOOD", dialog.GetComponent<ConfirmationDialog>().text);
        Host.Call("ConfirmationDialog", "OK");
        FrameLoop.Run(15.5f);
        Assert.False(fever.isRunning);
        Boot();
        Assert.Equal(0, data.Booster().count);
        Assert.False(data.availableAmpule);
    }

    [Fact]
    public void SheepAreHarvestedIntoWoolAndKeepTheirHolders()
    {
        FinishTutorial();
        GoTo("Field");
        FrameLoop.Run(21f);
        var items = Field.finder.cached.items.ToArray();
        Assert.Equal(2, items.Length);
        var holders = Holders();
        items[0].timeScale = 100f;
        FrameLoop.Run(0.5f);
        Host.Tap(items[0].name, items[0].transform.position);
        Assert.Equal(3, data.Wool().count);
        Host.Tap(items[0].name, items[0].transform.position);
        Assert.Equal(3, data.Wool().count);

        GoTo("Home");
        GoTo("Field");
        Assert.Equal(holders, Holders());
        FrameLoop.Pause(true);
        Boot();
        GoTo("Field");
        Assert.Equal(holders, Holders());
    }

    static string[] Holders()
    {
        return Field.finder.cached.itemHolders.Where(h => !h.isEmpty).Select(h => h.name).ToArray();
    }

    [Fact]
    public void TutorialRunsFromItsFirstPhaseToTheEnd()
    {
        Boot();
        var tutorial = Host.Find("TutorialManager").GetComponent<StateManager>();
        Assert.Equal("GoToField", tutorial.currentStateName);
        Assert.Equal(100, data.Money().count);
        Assert.Equal("TUTORIAL_GO_TO_FIELD", Label("TutorialDialog"));
        Assert.True(TutorialArrow.finder.cached.sprite.enabled);
        Assert.Contains("ShopButton Lock [lock]", Host.Show());
        Assert.Throws<ArgumentException>(() => Host.Tap("ShopButton"));
        Assert.Equal("Home", screen);

        Tap("FieldButton");
        Assert.Equal("HarvestWool", tutorial.currentStateName);
        Assert.Equal("Locked", Host.Find("FieldBackButton").GetComponent<StateManager>().currentStateName);
        data.Wool().Acquire(15);
        FrameLoop.Frame();
        Assert.Equal("Fever", tutorial.currentStateName);
        Assert.Equal(1, data.Booster().count);

        Host.Tap("BoostItemButton");
        Host.Call("ConfirmationDialog", "OK");
        FrameLoop.Run(16f);
        Assert.Equal("GoBackToHome", tutorial.currentStateName);
        Assert.Equal(30, data.progress);

        Boot();
        tutorial = Host.Find("TutorialManager").GetComponent<StateManager>();
        Assert.Equal("GoBackToHome", tutorial.currentStateName);
        Assert.Equal("Field", screen);
        FrameLoop.Frame();
        Assert.Throws<ArgumentException>(() => Host.Tap("FieldBackButton"));
        Assert.Equal("Field", screen);
        data.Wool().Acquire(15);
        FrameLoop.Frame();
        Tap("FieldBackButton");
        Assert.Equal("PlaceCageItem", tutorial.currentStateName);
        Assert.Equal(40, data.progress);

        Tap("ShopButton");
        Tap("CageItemsButton");
        Host.Tap("CageItemCell", new Vector3(1f, 0f));
        Host.Call("ConfirmationDialog", "OK");
        Tap("CageItemsBackButton");
        Tap("ShopBackButton");
        Assert.Equal("Home", screen);
        Assert.Equal("PlaceCageItem", tutorial.currentStateName);
        Host.Call("TutorialDialog", "Close");
        FrameLoop.Frame();
        Assert.Equal("None", tutorial.currentStateName);
        Assert.Equal(100, data.progress);
    }
}
