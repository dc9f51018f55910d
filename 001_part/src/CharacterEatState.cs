/*
 * Plays the eat animation and converts wool into experience. On entry it locks basket touches and
 * schedules, after 2.0, a switch to Walk toward a random point followed by EndEating. On exit it
 * cancels that schedule, returns to Idle and unlocks. EndEating consumes wool in amounts set by
 * the two count properties and adds the matching experience. It may show the level-up dialog, then
 * saves, refreshes the home view and fades or updates the basket.
 */
using System.Collections;
using UnityEngine;

public class CharacterEatState : MonoBehaviour, IState {
  private EventScheduler _scheduler;

  private static Character character {
    get { return Character.finder.cached; }
  }

  private static AppSettings settings {
    get { return AppSettingsManager.cachedSettings; }
  }

  private static Basket basket {
    get { return Basket.finder.cached; }
  }

  private ICageItemsData cageItemsData {
    get { return DataFinder.Cached<ICageItemsData>(); }
  }

  /// <summary>
  /// Bites grow with the stock: 5 wool gives 1, 30 gives 10, 120 gives 30, anything above 450 gives
  /// 100, and none gives 0.
  /// </summary>
  private int idealWoolCountPerPlay {
    get {
      var cachedWool = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
      if ( cachedWool.count <= 0 ) {
        return 0;
      }
      if ( cachedWool.count <= 10 ){
        return 1;
      }
      if ( cachedWool.count <= 50 ){
        return 10;
      }
      if ( cachedWool.count <= 100 ){
        return 20;
      }
      if ( cachedWool.count <= 150 ){
        return 30;
      }
      if ( cachedWool.count <= 200 ){
        return 40;
      }
      if ( cachedWool.count <= 250 ){
        return 50;
      }
      if ( cachedWool.count <= 300 ){
        return 60;
      }
      if ( cachedWool.count <= 350 ){
        return 70;
      }
      if ( cachedWool.count <= 400 ){
        return 80;
      }
      if ( cachedWool.count <= 450 ) {
        return 90;
      }
      return 100;
    }
  }

  /// <summary>
  /// Caps the bite near nextLevelExp: the ideal count is used while its experience stays below it,
  /// otherwise the smallest count that reaches it.
  /// </summary>
  private int actualWoolCountPerPlay {
    get {
      int woolCount = idealWoolCountPerPlay;
      var level = DataFinder.Cached<ILevelData>().level;
      var nextLevelExp = settings.levelSettings.GetExpForLevel(level + 1);
      var basketMetadata = (BasketMetadata) NyankoCageItems.Baskets(settings)[NyankoCageItems.Basket(cageItemsData).current];
      var calculatedExp = basketMetadata.expPerWool * woolCount;
      if ( calculatedExp < nextLevelExp ){
        return woolCount;
      }
      // Ceiling division: with expPerWool 10 and nextLevelExp 255, 25 gives only 250, so 26 is
      // returned; with 250, 25 is returned.
      var result = nextLevelExp / basketMetadata.expPerWool;
      if ( result * basketMetadata.expPerWool >= nextLevelExp ) {
        return result;
      }
      return result + 1;
    }
  }

  public void OnEnter(Hashtable parameters) {
    Basket.finder.cached.touchLocker.Lock(this);
    character.animator.PlayAnimation("Eat", 1.0f);
    // The whole callback is one scheduled event, so OnExit cancelling all events stops it if the
    // state is left before it fires.
    _scheduler.ScheduleEvent(() => {
      character.ai.stateManager.ChangeState("Walk", new Hashtable() {
        { "targetPosition", MovableArea.finder.cached.GetRandomPoint() },
      });
      EndEating();
    }, 2.0f);
  }

  public void OnExit() {
    _scheduler.CancelAllEvents();
    character.animator.PlayAnimation("Idle", 1.0f);
    Basket.finder.cached.touchLocker.Unlock(this);
  }

  private void EndEating() {
    var homeScreen = ScreenManager.finder.cached.GetState("Home");

    var cachedWool = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
    // Experience is based on what Consume returns, not on the amount requested.
    var consumed = cachedWool.Consume(actualWoolCountPerPlay);
    if ( consumed > 0 ) {
      var basketMetadata = (BasketMetadata) NyankoCageItems.Baskets(settings)[NyankoCageItems.Basket(cageItemsData).current];
      var acquired = basketMetadata.expPerWool * consumed;
      bool evolutionRequired;
      character.levelManager.AddExp(acquired, out evolutionRequired);
      if ( evolutionRequired ){
        LevelUpHelper levelUpHelper = homeScreen.screen.GetComponent<LevelUpHelper>();
        levelUpHelper.ShowLevelUpDialogAndTryEvolve();
      }
      SaveManager.finder.cached.Save();
      var homeView = homeScreen.screen.GetComponent<HomeView>();
      homeView.RefreshDisplayLevel(true, true, false, evolutionRequired);
    }

    // Checked even when nothing was consumed, so an empty stock always fades the basket out.
    if ( cachedWool.count <= 0 ){
      Basket.finder.cached.FadeOut();
    }else {
      Basket.finder.cached.UpdateAppleSprite(cachedWool.count);
    }
  }

  private void Awake() {
    _scheduler = gameObject.AddComponent<EventScheduler>();
  }
}
