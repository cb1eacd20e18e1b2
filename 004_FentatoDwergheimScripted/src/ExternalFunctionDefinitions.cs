/*
 * Exposes simulation and UI state for one peer to an Ink story as callable external functions.
 * Bind captures the peer id, story, finder, sim reader and UI in closures, so each callback reads
 * current state at the moment the story calls it, not when it was bound. Name, pronoun and verb
 * helpers query the sim per peer and return an empty string when nothing fits. Enum-like state
 * goes back as an InkList tied to a named list definition in the script, with items added by name.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;
using Ink.Runtime;
using System;

namespace Fentato.Dwergheim.Scripted
{
    internal static class ExternalFunctionDefinitions
    {
        internal static void Bind(string peerId, Story story, Finder finder, SimScriptReadable sim, UIScriptable ui)
        {
            story.BindExternalFunction("getName", (string identifier) =>
            {
                var name = sim.GetName(peerId, identifier);
                if (!string.IsNullOrEmpty(name))
                {
                    // Keeps only the text before the first space, so "First Last" gives "First"; a
                    // name with no space is returned whole.
                    return name.Split(' ')[0];
                }
                return "";
            });

            story.BindExternalFunction("getFullName", (string identifier) =>
            {
                return sim.GetName(peerId, identifier);
            });

            story.BindExternalFunction("getKey", (string keyCommand) =>
            {
                // Command names that don't parse give "?" instead of an exception, so a script
                // typo shows up visibly in the text.
                if (!Enum.TryParse<KeyboardCommand>(keyCommand, out var keyboardCommand))
                {
                    return "?";
                }

                return ui.GetKey(keyboardCommand);
            });

            story.BindExternalFunction("obliquePersonalPronoun", (string identifier) =>
            {
                var agentViewModel = sim.GetAgentViewModel(peerId, identifier);
                // Ids below ThingId.MinAgentThingId count as non-agents, so things that are not
                // agents get no pronoun, only an empty string.
                if (agentViewModel != null && agentViewModel.Id >= ThingId.MinAgentThingId)
                {
                    return Genders.ObliquePersonalPronoun(agentViewModel.Gender);
                }

                return "";
            });

            story.BindExternalFunction("nominitivePersonalPronoun", (string identifier) =>
            {
                var agentViewModel = sim.GetAgentViewModel(peerId, identifier);
                if (agentViewModel != null && agentViewModel.Id >= ThingId.MinAgentThingId)
                {
                    return Genders.NominitivePersonalPronoun(agentViewModel.Gender);
                }
                return "";
            });

            story.BindExternalFunction("possessivePronoun", (string identifier) =>
            {
                var agentViewModel = sim.GetAgentViewModel(peerId, identifier);
                if (agentViewModel != null && agentViewModel.Id >= ThingId.MinAgentThingId)
                {
                    return Genders.PossessivePronoun(agentViewModel.Gender);
                }
                return "";
            });

            // verbRoot comes first and the identifier second, so the Ink call must pass its
            // arguments in that order.
            story.BindExternalFunction("regularVerbForm", (string verbRoot, string identifier) =>
            {
                var agentViewModel = sim.GetAgentViewModel(peerId, identifier);
                if (agentViewModel != null && agentViewModel.Id >= ThingId.MinAgentThingId)
                {
                    return Genders.RegularVerbForm(agentViewModel.Gender, verbRoot);
                }
                return "";
            });

            story.BindExternalFunction("getUserFlags", () =>
            {
                // The list starts empty. Its origin is the script's UserFlags definition, and
                // flags.all holds every item that definition declares.
                var flags = new InkList("UserFlags", story);
                foreach (var flag in ui.UserPersistentScriptFlags)
                {
                    // Skips persistent flags the script doesn't declare, because adding an item by
                    // name needs that item to exist in the list's origin.
                    if (flags.all.ContainsItemNamed(flag))
                    {
                        flags.AddItem(flag);
                    }
                }
                return flags;
            });

            story.BindExternalFunction("getSelectedTool", () =>
            {
                var flags = new InkList("Jobs", story);
                // Selected-tool ids are matched to the Jobs list by their string form, so tool
                // names and Jobs item names must agree.
                flags.AddItem(ui.GetSelectedToolId().ToString());
                return flags;
            });

            story.BindExternalFunction("getTribeFlags", () =>
            {
                var flags = new InkList("TribeFlags", story);
                foreach (var flag in sim.GetTribeFlags(peerId))
                {
                    if (flags.all.ContainsItemNamed(flag))
                    {
                        flags.AddItem(flag);
                    }
                }
                return flags;
            });

            story.BindExternalFunction("nearestTo", (string identifier) =>
            {
                return sim.NearestToScriptId(identifier);
            });

            story.BindExternalFunction("firstWithAttribute", (string attribute, string comparitor, int percent) =>
            {
                // Turns a whole percentage into a fraction in fixed point, for example 75 becomes
                // 75/100 = 0.75, which is compared with agent attribute values.
                var portion = (FixedPoint.FromInt(percent) / FixedPoint.FromInt(100));

                // Equality is the default, so "==" and any unrecognised comparator string both
                // test for an exact match.
                Func<FixedPoint, bool> comparison = (x) =>
                {
                    return x == portion;
                };

                switch (comparitor)
                {
                    case ">":
                        comparison = (x) =>
                        {
                            return x > portion;
                        };
                        break;
                    case "<":
                        comparison = (x) =>
                        {
                            return x < portion;
                        };
                        break;
                    case ">=":
                        comparison = (x) =>
                        {
                            return x >= portion;
                        };
                        break;
                    case "<=":
                        comparison = (x) =>
                        {
                            return x <= portion;
                        };
                        break;
                    case "!=":
                        comparison = (x) =>
                        {
                            return x != portion;
                        };
                        break;
                }

                // An attribute name that doesn't parse falls back to Hunger rather than failing
                // the call.
                ThingId thingId = ThingId.Hunger;
                if(Enum.TryParse<ThingId>(attribute, out ThingId validatedThingId))
                {
                    thingId = validatedThingId;
                }

                return sim.FirstAgentWithAttribute(peerId, thingId, comparison);
            });

            story.BindExternalFunction("jobFailedFor", (string reason, string subType) =>
            {
                // Both names must parse; if either fails, the script gets an empty string and the
                // sim is not asked.
                if (!Enum.TryParse<ThingId>(reason, out var thingIdReason)
                    || !Enum.TryParse<ThingId>(subType, out var thingIdSubType))
                {
                    return "";
                }

                return sim.JobFailedFor(thingIdReason, thingIdSubType);
            });

            story.BindExternalFunction("getTimeOfDay", () =>
            {
                var flags = new InkList("TimeOfDay", story);
                var timeOfDay = sim.DateTime.GetTimeOfDay();
                flags.AddItem(timeOfDay.ToString());
                return flags;
            });

            story.BindExternalFunction("getToolBuilding", () =>
            {
                var infrastructure = new InkList("Buildings", story);

                var buildingId = ui.GetToolBuilding();
                // Removes spaces so a display name becomes a valid Ink identifier, for example
                // "Stone Wall" becomes "StoneWall". A name the Buildings list lacks leaves the
                // list empty.
                var building = Words.NameOf(buildingId).Replace(" ", "");
                if (infrastructure.all.ContainsItemNamed(building))
                {
                    infrastructure.AddItem(building);
                }

                return infrastructure;
            });

            story.BindExternalFunction("getViewAxis", () =>
            {
                var flags = new InkList("ViewAxis", story);
                flags.AddItem(ui.ViewAxis.ToString());
                return flags;
            });

            story.BindExternalFunction("getViewLevel", () =>
            {
                var flags = new InkList("ViewLevel", story);
                flags.AddItem(ui.ViewLevel.ToString());
                return flags;
            });

            story.BindExternalFunction("getFound", () =>
            {
                // Returns an empty string while no result exists, either before any search has
                // finished or while a new one is pending.
                return finder.FoundThing ?? "";
            });
        }
    }
}
