/*
 * Grants login rewards when CheckLoginBonus runs. It counts shifted calendar days since the stored
 * last login and pays an absence bonus. On a new day it advances the consecutive and total day
 * counters, pays their bonuses and makes an ampule available. Each paid bonus adds items to the
 * countable data and queues a LoginBonusDialog with its message. The timestamp is stored and the
 * data saved only when something was received.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginBonusManager : MonoBehaviour {
  public static readonly ComponentFinderWithTag<LoginBonusManager> finder = new ComponentFinderWithTag<LoginBonusManager>("LoginBonusManager");

  private LoginBonusDialog _loginBonusDialog;

  public bool isDialogShowing {
    // Relies on Unity's object-to-bool conversion: true while the dialog reference points at a
    // live object.
    get { return _loginBonusDialog; }
  }

  private static LoginBonusSettings loginBonusSettings{
    get { return AppSettingsManager.cachedSettings.loginBonusSettings; }
  }

  private static DialogManager dialogManager{
    get { return DialogManager.finder.cached; }
  }

  private static ICountableItemsData countableItemsData {
    get { return DataFinder.Cached<ICountableItemsData>(); }
  }

  private ILoginBonusData loginBonusData{
    get { return DataFinder.Cached<ILoginBonusData>(); }
  }

  /// <summary>
  /// Check login bonus
  /// </summary>
  /// <returns>
  /// True if there is login bonus to be received
  /// </returns>
  public bool CheckLoginBonus() {
    var now = DateTime.UtcNow;
    int deltaDays;
    if ( loginBonusData.lastUpdatedAt != null ) {
      var delta = TimeSpan.FromHours(5);
      // Both times are shifted by five hours and cut to dates, so days roll over at 19:00 UTC: a
      // last login at 18:30 and now 20:00 UTC on the same day give deltaDays 1. A clock set back
      // can make it negative, which no branch below treats as a new day.
      deltaDays = Mathf.FloorToInt((float)(ToYearMonthDay(now + delta) - ToYearMonthDay(loginBonusData.lastUpdatedAt.Value + delta)).TotalDays);
      Debug.Log(string.Format("{0} days elapsed since last login (actually {1} hours).", deltaDays, (now - loginBonusData.lastUpdatedAt.Value).TotalHours.ToString("F2")), this);
    }else {
      deltaDays = 0;
      Debug.Log("This is first login!", this);
    }

    bool receivedBonus = false;

    // Absence bonus
    var absenceBonus = loginBonusSettings.GetAbsenceBonus(deltaDays);
    if ( absenceBonus.Count > 0 ) {
      ReceiveBonus(absenceBonus);
      receivedBonus = true;
      var msg = loginBonusSettings.FormatAbsenceBonus(deltaDays);
      // The message is built before queueing, so the dialog shows the values of this call.
      dialogManager.QueueDialog<LoginBonusDialog>(null, (dialog) => {
        dialog.message.text = msg;
      });
    }

    // The streak drops to 0 here and is raised to 1 below, so a gap starts a fresh streak.
    if ( deltaDays >= 2 ) {
      // Reset continuous login day
      loginBonusData.continuousLoginDays = 0;
    }

    // A first login or a login one or more shifted days later extends the streak, which a gap of two
    // or more days has started again; a second login on the same shifted day leaves it unchanged.
    if ( loginBonusData.lastUpdatedAt == null || deltaDays >= 1 ) {
      // Continuous login bonus
      loginBonusData.continuousLoginDays++;
      var continuousBonus = loginBonusSettings.GetConsecutiveBonus(loginBonusData.continuousLoginDays);
      if ( continuousBonus.Count > 0 ) {
        ReceiveBonus(continuousBonus);
        receivedBonus = true;
        var msg = loginBonusSettings.FormatConsecutiveBonus(loginBonusData.continuousLoginDays);
        dialogManager.QueueDialog<LoginBonusDialog>(null, (dialog) => {
          dialog.message.text = msg;
        });
      }
    }
    
    // Cumulative login bonus
    if ( loginBonusData.lastUpdatedAt == null || deltaDays >= 1 ) {
      loginBonusData.totalLoginDays++;
      // receive cumulative login bonus
      var cumulativeBonus = loginBonusSettings.GetCumulativeBonus(loginBonusData.totalLoginDays);
      if ( cumulativeBonus.Count > 0 ) {
        ReceiveBonus(cumulativeBonus);
        receivedBonus = true;
        var msg = loginBonusSettings.FormatCumulativeBonus(loginBonusData.totalLoginDays);
        dialogManager.QueueDialog<LoginBonusDialog>(null, (dialog) => {
          dialog.message.text = msg;
        });
      }
    }

    // Ampule
    if ( loginBonusData.lastUpdatedAt == null || deltaDays >= 1 ) {
      // Counts as a received bonus, so every new day stamps the time and saves even if no items
      // were paid.
      loginBonusData.availableAmpule = true;
      receivedBonus = true;
    }

    // A login that receives nothing keeps the old timestamp, so deltaDays stays measured from the
    // last rewarded login.
    if ( receivedBonus ){
      loginBonusData.lastUpdatedAt = now;
      SaveManager.finder.cached.Save();
      return true;
    }

    return false;
  }

  private static DateTime ToYearMonthDay(DateTime date) {
    return new DateTime(date.Year, date.Month, date.Day);
  }

  /// <summary>
  /// Keys are item ids looked up in the countable data; each value is the amount acquired.
  /// </summary>
  private void ReceiveBonus(Dictionary<string, int> bonus){
    foreach ( var entry in bonus ){
      var item = countableItemsData.GetItem(entry.Key);
      item.Acquire(entry.Value);
    }
  }
}
