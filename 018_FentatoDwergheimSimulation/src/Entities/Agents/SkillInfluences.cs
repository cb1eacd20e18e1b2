/*
 * Holds two fixed tables that map each skill id to weighted characteristic influences, one for
 * learning a skill and one for using it, and derives agent-facing numbers from them.
 * LearningInfluence and UseInfluence turn a caller-supplied characteristic lookup into a weighted
 * average. Improve feeds a skill gain back into the agent's characteristics through the Using
 * weights. AdjustMoodForSkillCharacteristics splits one mood change across those same
 * characteristics in proportion to their weights. Both tables are built once, when the class is
 * first touched, and nothing here writes to them afterwards, so the methods need no particular
 * call order.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    /// <summary>
    /// Every lookup goes through the dictionary indexer, so a skill id missing from a table throws
    /// KeyNotFoundException rather than yielding a neutral value. Both tables hold the same
    /// seventeen skills. A new skill therefore has to be added to Learning for LearningInfluence to
    /// work, and to Using for the other four methods to work.
    /// </summary>
    internal static class SkillInfluences
    {
        /// <summary>
        /// Weights that shape how a skill is learned, read only by LearningInfluence. Each entry
        /// pairs a characteristic id with a portion of .3, .6 or .9. LearningInfluence divides by
        /// the sum of a list's portions, so only the ratios inside one list matter: scaling a whole
        /// list leaves the result unchanged apart from fixed-point rounding. Every list is
        /// non-empty, which keeps that sum above zero.
        /// </summary>
        private static readonly Dictionary<ThingId, List<Influence>> Learning =
            new Dictionary<ThingId, List<Influence>>
            {
                {
                    ThingId.CarvingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .6f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.FightingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .9f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                        new Influence(ThingId.CourageCharacteristic, .6f),
                    }
                },
                {
                    ThingId.FormingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .3f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.GammingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.MemoryRecallCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                    }
                },
                {
                    ThingId.InventingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.PatienceCharacteristic, .9f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.ToughnessCharacteristic, .9f),
                        new Influence(ThingId.StaminaCharacteristic, .9f),
                        new Influence(ThingId.AgilityCharacteristic, .9f),
                        new Influence(ThingId.CuriosityCharacteristic, .6f),
                        new Influence(ThingId.CourageCharacteristic, .9f),
                    }
                },
                {
                    ThingId.MusicSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                        new Influence(ThingId.ToughnessCharacteristic, .9f),
                        new Influence(ThingId.StaminaCharacteristic, .9f),
                        new Influence(ThingId.AgilityCharacteristic, .9f),
                        new Influence(ThingId.EmpathyCharacteristic, .3f),
                    }
                },
                {
                    ThingId.WarfareSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                        new Influence(ThingId.CourageCharacteristic, .3f),
                    }
                },
                {
                    ThingId.ArcherySkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.WillpowerCharacteristic, .9f),
                        new Influence(ThingId.CuriosityCharacteristic, .6f),
                    }
                },
                {
                    ThingId.LoreSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .9f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .3f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .6f),
                    }
                },
                {
                    ThingId.MasonrySkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .9f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .3f),
                        new Influence(ThingId.ToughnessCharacteristic, .6f),
                        new Influence(ThingId.StaminaCharacteristic, .6f),
                        new Influence(ThingId.AgilityCharacteristic, .6f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                        new Influence(ThingId.CourageCharacteristic, .9f),
                    }
                },
                {
                    ThingId.MiningSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MemoryRecallCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .9f),
                        new Influence(ThingId.AggressionCharacteristic, .9f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .9f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .6f),
                    }
                },
                {
                    ThingId.KnittingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .9f),
                        new Influence(ThingId.AggressionCharacteristic, .9f),
                        new Influence(ThingId.PatienceCharacteristic, .9f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.SewingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .6f),
                        new Influence(ThingId.ImaginationCharacteristic, .9f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.ToughnessCharacteristic, .9f),
                        new Influence(ThingId.StaminaCharacteristic, .9f),
                        new Influence(ThingId.AgilityCharacteristic, .9f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.SingingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MemoryRecallCharacteristic, .9f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .9f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                    }
                },
                {
                    ThingId.StitchingSkill, new List<Influence>
                    {
                        new Influence(ThingId.ImaginationCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                        new Influence(ThingId.TenacityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.TeachingSkill, new List<Influence>
                    {
                        new Influence(ThingId.MemoryRecallCharacteristic, .6f),
                        new Influence(ThingId.ImaginationCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.CourageCharacteristic, .3f),
                    }
                },
                {
                    ThingId.ThieverySkill, new List<Influence>
                    {
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .9f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                        new Influence(ThingId.PatienceCharacteristic, .3f),
                        new Influence(ThingId.TenacityCharacteristic, .6f),
                        new Influence(ThingId.StaminaCharacteristic, .3f),
                        new Influence(ThingId.AgilityCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
            };
        
        /// <summary>
        /// Weights for performing a skill, shared by UseInfluence, Improve,
        /// AdjustMoodForSkillCharacteristics and UseInfluencesFor, so one edit here changes
        /// performance, characteristic growth and mood together. Improve multiplies the gain by
        /// each portion without normalising, so the absolute portions matter there, unlike in the
        /// two methods that divide by the list's sum. The MusicSkill list names IntelligenceSkill
        /// among its characteristics. That id is passed to the lookup like any other, and Improve
        /// skips it because it is in ImmutableCharacteristics.
        /// </summary>
        private static readonly Dictionary<ThingId, List<Influence>> Using =
            new Dictionary<ThingId, List<Influence>>
            {
                {
                    ThingId.CarvingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .9f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.CreativityCharacteristic, .9f),
                        new Influence(ThingId.AmbitionCharacteristic, .3f),
                        new Influence(ThingId.PerceptionCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .6f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.FightingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .6f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.PerceptionCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                        new Influence(ThingId.CourageCharacteristic, .6f),
                    }
                },
                {
                    ThingId.FormingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .9f),
                        new Influence(ThingId.CreativityCharacteristic, .6f),
                        new Influence(ThingId.AmbitionCharacteristic, .3f),
                        new Influence(ThingId.PerceptionCharacteristic, .6f),
                        new Influence(ThingId.EnduranceCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.GammingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .6f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.CreativityCharacteristic, .6f),
                        new Influence(ThingId.PerceptionCharacteristic, .6f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.MemoryRecallCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                    }
                },
                {
                    ThingId.InventingSkill, new List<Influence>
                    {
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .9f),
                        new Influence(ThingId.ToughnessCharacteristic, .9f),
                        new Influence(ThingId.StaminaCharacteristic, .9f),
                        new Influence(ThingId.AgilityCharacteristic, .9f),
                        new Influence(ThingId.CuriosityCharacteristic, .6f),
                        new Influence(ThingId.CourageCharacteristic, .9f),
                    }
                },
                {
                    ThingId.MusicSkill, new List<Influence>
                    {
                        new Influence(ThingId.IntelligenceSkill, .9f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .3f),
                        new Influence(ThingId.ToughnessCharacteristic, .9f),
                        new Influence(ThingId.StaminaCharacteristic, .9f),
                        new Influence(ThingId.AgilityCharacteristic, .9f),
                        new Influence(ThingId.EmpathyCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                    }
                },
                {
                    ThingId.WarfareSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .3f),
                        new Influence(ThingId.DexterityCharacteristic, .9f),
                        new Influence(ThingId.PerceptionCharacteristic, .3f),
                        new Influence(ThingId.EnduranceCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                        new Influence(ThingId.AggressionCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .9f),
                        new Influence(ThingId.AgilityCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                        new Influence(ThingId.CourageCharacteristic, .6f),
                    }
                },
                {
                    ThingId.ArcherySkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .9f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.CreativityCharacteristic, .6f),
                        new Influence(ThingId.AmbitionCharacteristic, .3f),
                        new Influence(ThingId.PerceptionCharacteristic, .9f),
                        new Influence(ThingId.EnduranceCharacteristic, .9f),
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .3f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.WillpowerCharacteristic, .6f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.LoreSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .3f),
                        new Influence(ThingId.DexterityCharacteristic, .6f),
                        new Influence(ThingId.CreativityCharacteristic, .3f),
                        new Influence(ThingId.PerceptionCharacteristic, .6f),
                        new Influence(ThingId.EnduranceCharacteristic, .6f),
                        new Influence(ThingId.ConcentrationCharacteristic, .9f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.AggressionCharacteristic, .3f),
                        new Influence(ThingId.PatienceCharacteristic, .3f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.MasonrySkill, new List<Influence>
                    {
                        new Influence(ThingId.DexterityCharacteristic, .6f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .6f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ToughnessCharacteristic, .9f),
                        new Influence(ThingId.StaminaCharacteristic, .6f),
                        new Influence(ThingId.AgilityCharacteristic, .6f),
                        new Influence(ThingId.CourageCharacteristic, .9f),
                    }
                },
                {
                    ThingId.MiningSkill, new List<Influence>
                    {
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MemoryRecallCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .9f),
                        new Influence(ThingId.AggressionCharacteristic, .9f),
                        new Influence(ThingId.PatienceCharacteristic, .9f),
                        new Influence(ThingId.TenacityCharacteristic, .9f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .6f),
                    }
                },
                {
                    ThingId.KnittingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .3f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.PerceptionCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .9f),
                        new Influence(ThingId.AggressionCharacteristic, .9f),
                        new Influence(ThingId.PatienceCharacteristic, .6f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.SewingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .6f),
                        new Influence(ThingId.AmbitionCharacteristic, .3f),
                        new Influence(ThingId.EnduranceCharacteristic, .6f),
                        new Influence(ThingId.CreativityCharacteristic, .6f),
                        new Influence(ThingId.CharismaCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                        new Influence(ThingId.ToughnessCharacteristic, .9f),
                        new Influence(ThingId.StaminaCharacteristic, .9f),
                        new Influence(ThingId.AgilityCharacteristic, .9f),
                        new Influence(ThingId.InventivenessCharacteristic, .3f),
                        new Influence(ThingId.WillpowerCharacteristic, .3f),
                        new Influence(ThingId.CuriosityCharacteristic, .3f),
                    }
                },
                {
                    ThingId.SingingSkill, new List<Influence>
                    {
                        new Influence(ThingId.PerceptionCharacteristic, .3f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MemoryRecallCharacteristic, .9f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .9f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                        new Influence(ThingId.CourageCharacteristic, .6f),
                    }
                },
                {
                    ThingId.StitchingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .6f),
                        new Influence(ThingId.PerceptionCharacteristic, .3f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.ConcentrationCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .3f),
                    }
                },
                {
                    ThingId.TeachingSkill, new List<Influence>
                    {
                        new Influence(ThingId.CunningCharacteristic, .3f),
                        new Influence(ThingId.PerceptionCharacteristic, .3f),
                        new Influence(ThingId.DexterityCharacteristic, .3f),
                        new Influence(ThingId.MemoryRecallCharacteristic, .6f),
                        new Influence(ThingId.ImaginationCharacteristic, .6f),
                        new Influence(ThingId.MotivationCharacteristic, .6f),
                        new Influence(ThingId.TenacityCharacteristic, .3f),
                        new Influence(ThingId.CourageCharacteristic, .6f),
                    }
                },
                {
                    ThingId.ThieverySkill, new List<Influence>
                    {
                        new Influence(ThingId.PerceptionCharacteristic, .3f),
                        new Influence(ThingId.DexterityCharacteristic, .9f),
                        new Influence(ThingId.ConcentrationCharacteristic, .6f),
                        new Influence(ThingId.ThinkingSpeedCharacteristic, .3f),
                        new Influence(ThingId.MusclePowerCharacteristic, .3f),
                        new Influence(ThingId.ImaginationCharacteristic, .3f),
                        new Influence(ThingId.MotivationCharacteristic, .9f),
                        new Influence(ThingId.AggressionCharacteristic, .6f),
                        new Influence(ThingId.PatienceCharacteristic, .3f),
                        new Influence(ThingId.TenacityCharacteristic, .3f),
                        new Influence(ThingId.StaminaCharacteristic, .3f),
                        new Influence(ThingId.AgilityCharacteristic, .6f),
                        new Influence(ThingId.CuriosityCharacteristic, .6f),
                    }
                },
            };

        /// <summary>
        /// Characteristic ids that Improve never raises. They still count in both weighted averages
        /// and still receive a mood share in AdjustMoodForSkillCharacteristics. Contains is a
        /// linear scan, which stays cheap at six entries. Adding an id here stops skill use from
        /// growing that characteristic, but does not change how much it weighs in any result.
        /// </summary>
        private static readonly List<ThingId> ImmutableCharacteristics = new List<ThingId>
        {
            ThingId.IntelligenceSkill, ThingId.ConcentrationCharacteristic, ThingId.ThinkingSpeedCharacteristic,
            ThingId.MusclePowerCharacteristic, ThingId.ImaginationCharacteristic, ThingId.MemoryRecallCharacteristic,
        };

        /// <summary>
        /// Returns the weighted mean of the characteristics listed for skillId in Learning: the sum
        /// of value times portion, divided by the sum of portions. Because every weight is
        /// positive, the result lies between the smallest and largest value the lookup returns, up
        /// to fixed-point rounding, so it stays in whatever range the characteristics use. Example
        /// for StitchingSkill (Imagination .6, Motivation .3, Tenacity .3) with lookup values 0.5,
        /// 1.0 and 0.2: sum = 0.30 + 0.30 + 0.06 = 0.66, total = 1.2, and the result is 0.55.
        /// </summary>
        internal static FixedPoint LearningInfluence(ThingId skillId,
            Func<ThingId, FixedPoint> effectiveCharacteristic)
        {
            // The indexer is used rather than TryGetValue, so an unlisted skill throws here before
            // the lookup delegate is ever called.
            var skillInfluenceList = Learning[skillId];
            // Running sum of portions, used as the divisor. Summing it means the portions in a
            // list need not add up to one.
            var total = FixedPoint.Zero;
            // Running sum of each characteristic value scaled by its portion.
            var sum = FixedPoint.Zero;
            // A single pass fills both sums. The delegate is called once per entry, in list order,
            // and its values are not cached.
            foreach (var skillInfluence in skillInfluenceList)
            {
                // Summed per call rather than stored, so table edits take effect with no other
                // change. For StitchingSkill in Learning this reaches 1.2.
                total = total + skillInfluence.portion;
                // The same portion both scales the value and enters the total. Doubling one
                // portion therefore doubles that characteristic's share relative to the others,
                // rather than simply adding to the result.
                sum = sum + effectiveCharacteristic(skillInfluence.characteristic) * skillInfluence.portion;
            }

            // Every Learning list is non-empty, so total is positive and the division is well
            // defined. The quotient is computed in FixedPoint, so its last digits follow
            // FixedPoint's own rounding.
            return sum / total;
        }

        /// <summary>
        /// Computes the same weighted mean as LearningInfluence, but over Using, whose lists are
        /// mostly longer and add characteristics such as Cunning, Dexterity and Perception. Example
        /// for StitchingSkill (Cunning .6, Perception .3, Dexterity .3, Concentration .3,
        /// Imagination .6, Motivation .3, total 2.4) with every lookup returning 0.5: the weighted
        /// sum is 1.2 and the result is 0.5, since a mean of equal values returns that value.
        /// </summary>
        internal static FixedPoint UseInfluence(ThingId skillId, Func<ThingId, FixedPoint> effectiveCharacteristic)
        {
            // Throws KeyNotFoundException for a skill missing from Using, before the delegate
            // runs.
            var skillInfluenceList = Using[skillId];
            // Divisor for the mean, summed alongside the weighted values in the same pass.
            var total = FixedPoint.Zero;
            // Accumulates value times portion for each entry.
            var sum = FixedPoint.Zero;
            // The delegate is invoked once per entry, in list order.
            foreach (var skillInfluence in skillInfluenceList)
            {
                // For ArcherySkill, whose twelve Using entries run from .3 to .9, this total
                // reaches 6.3.
                total = total + skillInfluence.portion;
                // A value counted at a .3 portion weighs one third as much as the same value at
                // .9.
                sum = sum + effectiveCharacteristic(skillInfluence.characteristic) * skillInfluence.portion;
            }

            // Every Using list is non-empty, so total is positive here as well.
            return sum / total;
        }

        /// <summary>
        /// Raises the performer's characteristics after skillId is used. Each Using entry that is
        /// not immutable gets its slice of gain, gain times portion, passed to
        /// Agent.ImproveCharacteristic together with the skill id. The slices are not normalised:
        /// they add up to gain times the sum of the counted portions, so a skill with a longer list
        /// spreads more total growth. Example for StitchingSkill with gain 1: Concentration and
        /// Imagination are skipped, Cunning gets 0.6, and Perception, Dexterity and Motivation get
        /// 0.3 each, 1.5 in all.
        /// </summary>
        internal static void Improve(Agent performer, ThingId skillId, FixedPoint gain)
        {
            // Reads the Using table, not Learning, so growth follows the characteristics weighed
            // when the skill is performed.
            var skillInfluenceList = Using[skillId];
            // Each entry is visited once, in list order, so the agent receives one call per
            // counted characteristic.
            foreach (var skillInfluence in skillInfluenceList)
            {
                // Skipping at this point, rather than removing ids from the table, keeps immutable
                // characteristics in the averages and mood shares while stopping their growth.
                if (ImmutableCharacteristics.Contains(skillInfluence.characteristic)) continue;
                // The amount is scaled by the raw portion, not by portion over total. A zero gain
                // still produces one call per counted entry, each with a zero amount.
                performer.ImproveCharacteristic(skillInfluence.characteristic,
                    gain * skillInfluence.portion,
                    skillId);
            }
        }

        /// <summary>
        /// Splits moodChange across every characteristic in the Using list for skillId, in
        /// proportion to its portion, and passes each share to Agent.AdjustMoodForPreference.
        /// Unlike Improve, this includes immutable characteristics, and the shares are normalised
        /// so they add up to moodChange apart from rounding. Example for StitchingSkill (total 2.4)
        /// with moodChange 1.2: Cunning and Imagination get 0.6 / 2.4 * 1.2 = 0.3 each, and the
        /// four .3 entries get 0.15 each, 1.2 in all.
        /// </summary>
        internal static void AdjustMoodForSkillCharacteristics(ThingId skillId, Agent agent, FixedPoint moodChange)
        {
            // The lookup happens before any mood call, so an unknown skill throws and leaves the
            // agent untouched.
            var skillInfluenceList = Using[skillId];
            // The first pass only sums the portions. Every share needs the full total before the
            // first one is handed out, which is why the list is walked twice.
            var total = FixedPoint.Zero;
            foreach (var skillInfluence in skillInfluenceList)
            {
                // For MiningSkill's twelve Using entries this reaches 6.6.
                total += skillInfluence.portion;
            }

            // The second pass makes one AdjustMoodForPreference call per entry, in list order. A
            // zero moodChange still produces those calls, each with a zero share.
            foreach (var skillInfluence in skillInfluenceList)
            {
                // Divides before multiplying: portion / total is a fraction of one (0.25 for
                // Cunning in StitchingSkill), which is then scaled by moodChange. The sign of
                // moodChange carries into every share, so a negative change gives a negative share
                // to each listed characteristic.
                agent.AdjustMoodForPreference(skillInfluence.characteristic, skillInfluence.portion / total * moodChange);
            }
        }

        /// <summary>
        /// Returns the very list stored in Using, not a copy. A caller that adds, removes or edits
        /// entries therefore changes the weights that UseInfluence, Improve and
        /// AdjustMoodForSkillCharacteristics use on every later call. An unknown skill throws
        /// KeyNotFoundException, as in the other methods.
        /// </summary>
        internal static List<Influence> UseInfluencesFor(ThingId skill)
        {
            return Using[skill];
        }
    }
}
