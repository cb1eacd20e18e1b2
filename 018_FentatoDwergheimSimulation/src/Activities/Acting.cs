/*
 * The contract activities use to read and act on an actor: its identity, FixedPoint stats, items,
 * tribe and health, and the operations that change them, such as sleeping, eating and drinking,
 * taking and giving items, moving along routes, taking damage, fighting in melee, forming bonds
 * and recording story events. Activities receive it together with an ActivityInteractable world,
 * which many members take as an argument. The only member with a body is AreHostile.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Combat;
using Fentato.Dwergheim.Simulation.Entities;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Bonds;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tribalism;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
  internal interface Acting
  {
    ThingId Id { get; }
    string UniqueId { get; }
    Location Location { get; }
    FixedPoint Speed { get; }
    FixedPoint Strength { get; }
    FixedPoint Agility { get; }
    FixedPoint SleepNeed { get; }
    string AttackSound { get; }
    IReadOnlyList<Item> Items { get; }
    bool IsAlive { get; }
    bool IsSleeping { get; }
    string TribeId { get; }
    Tribal Tribe { get; }
    string Name { get; }
    Gender Gender { get; }
    FixedPoint CarryCapacity { get; }
    FixedPoint MaxHealth { get; }
    FixedPoint Health { get; }

    void Sleep(FixedPoint amount);
    void Wake();
    bool IsHostileTo(Acting actor);

    FixedPoint EffectiveSkill(ThingId skillId);
    void AffectForFinishingJob(ThingId skill, List<ThingId> details, ItemFlags toolItemUsedFlags, bool didSucceed);
    void ImproveCharacteristic(ThingId characteristic, FixedPoint gain, ThingId reason);

    void DrinkWater(FixedPoint amount);
    void Drink(Item item, FixedPoint amount);
    void Eat(Item item, FixedPoint amount);

    void SignalUnderMeleeAttack(Acting attacker, ActivityInteractable world);

    void Give(Item item);
    void Remove(Item item);

    void Entertain(FixedPoint deltaSeconds, ActivityInteractable world);

    void Idle(FixedPoint deltaSeconds, ActivityInteractable world);

    void AddMoveOneSpaceTransaction(ReadOnlyCollection<Location> route, int current, int stepCount, ActivityInteractable world, System.Action<int> setRouteProgress, System.Action<Acting, bool, ActivityInteractable> finishedTraverseRoute, System.Action<Activity> setDiversion, int maxOccupancy);

    /// <summary>
    /// Two overloads give either a single damage reason or a list of reasons.
    /// </summary>
    bool TakeDamage(FixedPoint amount, ThingId reason, string description, ActivityInteractable world);
    bool TakeDamage(FixedPoint amount, List<ThingId> reasons, string description, ActivityInteractable world);
    FixedPoint Injure(SkeletonPart bodyPart, FixedPoint damage);

    void AddAsBonder(Bond bond);
    void AddAsBonded(Bond bond);

    void AffectForSuccessfulMeleeAttack(Acting target, FixedPoint damageAmount, bool didKill);

    void ContinueMelee(Acting target);

    void AddStoryEvent(List<ThingId> thingsInvolved, string description, FixedPoint significance);

    string MeleeAttackDescription();

    ThingId Weapon();

    Item WeaponItem();

    Item ParryItem();

    SkeletonPart ChooseTargetMeleeBodyPart(Acting target, IReadOnlyList<ThingId> attackHistory, int randomForTick);

    List<Armour> ArmourOn(SkeletonPart bodyPart);

    SkeletonPart RandomBodyPart(int randomForTick);

    IReadOnlyList<SkeletonPart> SkeletonParts();

    bool ShouldEquipNewItem(Item itemToEquip);

    /// <summary>
    /// AskActorsToMoveAway updates the returned activity until it completes, and fails itself if
    /// that activity fails.
    /// </summary>
    Activity DirectedToMoveAway(Models.Location adjacentTo, ActivityInteractable world);

    /// <summary>
    /// AskActorsToMoveAway calls this on a sleeping actor before directing it to move.
    /// </summary>
    void CancelNeedSatisfactionJobs(ActivityInteractable world);

    public static bool AreHostile(Acting a, Acting b)
    {
      // Either side's hostility is enough, so the result does not depend on argument order.
      return a.IsHostileTo(b) || b.IsHostileTo(a);
    }
  }
}
