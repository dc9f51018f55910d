/*
 * Character asset data: an id from which localization keys are built, an evolution level used for
 * ordering, and named animation groups from which a random animation is picked. The virtual
 * predicates return false here and can be overridden per character type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterMetadata : ScriptableObject, IComparable<CharacterMetadata> {
  public string id;
  public int number;
  public int evolutionLevel = 1;
  public CharacterAnimationGroup[] animationGroups;

  public string fullDisplayNameLocalizationKey {
    // For id 01 this yields Hamster_01_FULL_NAME; the other two keys follow the same pattern.
    get { return string.Format("Hamster_{0}_FULL_NAME", id); }
  }
  public string shortDisplayNameLocalizationKey {
    get { return string.Format("Hamster_{0}_SHORT_NAME", id); }
  }
  public string descriptionLocalizationKey {
    get { return string.Format("Hamster_{0}_DESCRIPTION", id); }
  }

  public virtual int CompareTo(CharacterMetadata other) {
    // Orders characters by evolution level alone; other must not be null.
    return evolutionLevel.CompareTo(other.evolutionLevel);
  }

  public virtual CharacterAnimationGroup GetAnimationGroup(string type) {
    return animationGroups.FirstOrDefault((g) => g.name == type);
  }

  public virtual AnimationOnAtlas GetRandomAnimation(string type) {
    // The first group with a matching name wins; null is returned with a logged error when no
    // group matches or the group holds no animations.
    var group = GetAnimationGroup(type);
    if ( group == null ) {
      Debug.LogError(string.Format("Animation group of type `{0}' not found!", type), this);
      return null;
    }

    if ( group.animations.Length <= 0 ) {
      Debug.LogError(string.Format("Animation group of type `{0}' has not animation!", type), this);
      return null;
    }

    return ChooseOne(group.animations);
  }

  public virtual bool IsLoopAnimation(string type) {
    return false;
  }

  public virtual bool CanEvolve(EvolutionRequirements requirements) {
    return false;
  }

  public virtual bool isDoubleAnimation(string type) {
    return false;
  }

  private static T ChooseOne<T>(IList<T> list) {
    // Random.Range with int arguments excludes the upper bound, so any index from 0 to Count - 1
    // can be picked.
    return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : default(T);
  }
}

[Serializable]
public class CharacterAnimationGroup {
  public string name;
  public AnimationOnAtlas[] animations;
}
