/*
 * Runs one asynchronous search in the simulation for scripts and keeps its latest result, which
 * getFound reads. Find(string[]) resets the target to its defaults, parses up to three ThingId
 * names and starts the search. On completion the result is stored, the target is reset and the
 * owner's callback fires. State and the FinderState constructor save and restore a pending or
 * finished search, and Find() can then restart one that was still pending.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Scripted
{
    internal class Finder
    {
        private readonly SimScriptReadable sim;
        private readonly Action onFindCompleted;

        /// <summary>
        /// Null means either no search has finished yet or a new one is running.
        /// </summary>
        private string foundThing = null;
        private ThingId thing = ThingId.None;
        private ThingId material = ThingId.Land;
        private ThingId subType = ThingId.None;

        internal string FoundThing { get => foundThing; }

        /// <summary>
        /// Defaults mean no search target, with Land as the material and no subtype.
        /// </summary>
        internal Finder(SimScriptReadable sim, Action onFindCompleted)
            : this(sim, onFindCompleted, ThingId.None, ThingId.Land, ThingId.None, null)
        {
            this.sim = sim;
            this.onFindCompleted = onFindCompleted;
        }

        internal Finder(SimScriptReadable sim, Action onFindCompleted, FinderState finderState)
            : this(sim,
                  onFindCompleted,
                  finderState.Thing,
                  finderState.Material,
                  finderState.SubType,
                  finderState.FoundThing)
        {
        }

        private Finder(SimScriptReadable sim,
            Action onFindCompleted,
            ThingId thing,
            ThingId material,
            ThingId subType,
            string foundThing)
        {
            this.sim = sim;
            this.onFindCompleted = onFindCompleted;
            this.thing = thing;
            this.material = material;
            this.subType = subType;
            this.foundThing = foundThing;
        }

        internal FinderState State()
        {
            return new FinderState
            {
                Thing = thing,
                Material = material,
                SubType = subType,
                FoundThing = foundThing
            };
        }

        /// <summary>
        /// Arguments are read in order as thing, material and subtype. A name that doesn't parse
        /// keeps its default, and extra arguments are ignored.
        /// </summary>
        internal void Find(string[] arguments)
        {
            thing = ThingId.None;
            material = ThingId.Land;
            subType = ThingId.None;

            if (arguments.Length >= 1)
            {
                if (Enum.TryParse(arguments[0], out ThingId thingToFind))
                {
                    thing = thingToFind;
                }
            }

            if (arguments.Length >= 2)
            {
                if (Enum.TryParse(arguments[1], out ThingId materialToFind))
                {
                    material = materialToFind;
                }
            }

            if (arguments.Length >= 3)
            {
                if (Enum.TryParse(arguments[2], out ThingId subTypeToFind))
                {
                    subType = subTypeToFind;
                }
            }

            Find();
        }

        internal void Find()
        {
            // With no target nothing starts and the previous result stays. For example, Find(new[]
            // { "Unknown" }) leaves thing as None and returns here.
            if (thing == ThingId.None)
            {
                return;
            }

            // Cleared before starting so getFound reads empty while the sim is still searching.
            foundThing = null;

            sim.StartFindFor(thing, material, subType, OnFindCompleted);
        }

        void OnFindCompleted(string foundThing)
        {
            this.foundThing = foundThing;
            // Resetting the target means a state saved after completion restores with thing None,
            // so calling Find() again does not repeat the search.
            thing = ThingId.None;
            material = ThingId.Land;
            subType = ThingId.None;
            onFindCompleted();
        }
    }
}
