/*
 * Compares this peer's per-tick simulation checksums with a checksum the host reports for one
 * tick, to detect a desynchronised simulation. Local checksums and their component breakdowns sit
 * in two dictionaries keyed by game tick. As new ticks arrive, each dictionary is trimmed to a
 * sliding window of the latest gameTickLatency+1 ticks. A host checksum is kept until it is
 * cleared or replaced. AreChecksumsValid judges it against the window, and ReceiveLocalChecksum
 * drops it once its tick falls out of the window.
 */
using System.Linq;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Server
{
    class ChecksumVerifier
    {
        readonly ulong gameTickLatency;
        readonly Dictionary<ulong, ulong> localChecksums;
        readonly Dictionary<ulong, ulong[]> localChecksumsComponents;
        ChecksumCommand hostChecksum;

        internal ChecksumVerifier(ulong gameTickLatency)
        {
            this.gameTickLatency = gameTickLatency;
            // Capacity gameTickLatency+1 matches the window, which runs from
            // localGameTick-gameTickLatency up to localGameTick inclusive.
            localChecksums = new Dictionary<ulong, ulong>((int)gameTickLatency+1);
            localChecksumsComponents = new Dictionary<ulong, ulong[]>((int)gameTickLatency+1);
        }

        internal void ReceiveLocalChecksum(ulong checksum, ulong localGameTick)
        {
            if (localGameTick >= gameTickLatency)
            {
                // The guard above stops this unsigned subtraction from wrapping. Example: latency
                // 4 and tick 10 give 6, so ticks 6 through 10 remain after pruning.
                ulong oldestAllowableTick = localGameTick - gameTickLatency;
                // The keys are copied with ToList before removing, because a Dictionary cannot be
                // changed while its keys are being enumerated.
                var oldChecksums = localChecksums.Keys.Where(tick => tick < oldestAllowableTick).ToList();
                foreach (var tick in oldChecksums)
                {
                    localChecksums.Remove(tick);
                }
            }
            localChecksums[localGameTick] = checksum;

            if (hostChecksum != null)
            {
                // Min cannot fail here because the current tick was just stored. A host tick older
                // than the oldest kept tick can no longer be checked, so it is discarded.
                ulong oldestLocallyKnownTick = localChecksums.Keys.Min();
                if (hostChecksum.TickToCheckOn < oldestLocallyKnownTick)
                {
                    ClearHostChecksum();
                }
            }
        }

        internal void ReceiveLocalChecksumComponents(ulong[] checksumComponents, ulong localGameTick)
        {
            if (localGameTick >= gameTickLatency)
            {
                ulong oldestAllowableTick = localGameTick - gameTickLatency;
                // This is the same pruning as for full checksums, so both dictionaries cover the
                // same window when they are fed the same ticks.
                var oldChecksums = localChecksumsComponents.Keys.Where(tick => tick < oldestAllowableTick).ToList();
                foreach (var tick in oldChecksums)
                {
                    localChecksumsComponents.Remove(tick);
                }
            }
            localChecksumsComponents[localGameTick] = checksumComponents;
        }

        internal void ReceiveHostChecksum(ChecksumCommand checksum)
        {
            hostChecksum = checksum;
        }

        /// <summary>
        /// This method never clears hostChecksum, so a matching or still-pending host checksum is
        /// judged again on later calls until it is cleared or replaced.
        /// </summary>
        internal bool AreChecksumsValid()
        {
            // With no host checksum or no local data there is nothing to compare, so the check
            // passes.
            if (hostChecksum == null) return true;
            if (localChecksums.Count == 0) return true;

            ulong newestLocallyKnownTick = localChecksums.Keys.Max();
            // Fails when the newest local tick is more than gameTickLatency ticks behind the
            // host's tick. Example: with latency 4 and host tick 20, newest 15 fails, while newest
            // 17 moves on to the next check.
            if (hostChecksum.TickToCheckOn >= gameTickLatency
                && newestLocallyKnownTick < hostChecksum.TickToCheckOn - gameTickLatency)
            {
                Log.Debug("Checksum for wrong tick, expected: " + hostChecksum.TickToCheckOn + ", actual: " + newestLocallyKnownTick);
                return false;
            }
            // The host's tick has not been reached locally yet, so judgement is deferred and the
            // check passes for now.
            if (newestLocallyKnownTick < hostChecksum.TickToCheckOn) return true;

            // A tick that was reached but is absent, for example already pruned or never reported,
            // counts as a failure.
            if (!localChecksums.ContainsKey(hostChecksum.TickToCheckOn))
            {
                Log.Debug("Checksum for wrong tick, expected: " + hostChecksum.TickToCheckOn + ", actual: " + newestLocallyKnownTick);
                return false;
            }

            if (localChecksums[hostChecksum.TickToCheckOn] != hostChecksum.Checksum)
            {
                Log.Debug("Checksum failed, expected: " + hostChecksum.Checksum + ", actual: " + localChecksums[hostChecksum.TickToCheckOn]);
                Log.Debug("Tick: " + hostChecksum.TickToCheckOn);
                Log.Debug("Checksum:         " + localChecksums[hostChecksum.TickToCheckOn] );
                Log.Debug("Components:" );
                // This needs ReceiveLocalChecksumComponents to have stored an array of at least 11
                // entries for this tick; otherwise the lookup or the indexing below throws.
                var components = localChecksumsComponents[hostChecksum.TickToCheckOn];
                Log.Debug("Land:             " + components[0]);
                Log.Debug("Flora:            " + components[1]);
                Log.Debug("Fauna:            " + components[2]);
                Log.Debug("Transport:        " + components[3]);
                Log.Debug("Items             " + components[4]);
                Log.Debug("Buildings:        " + components[5]);
                Log.Debug("Agents:           " + components[6]);
                Log.Debug("Jobs:             " + components[7]);
                Log.Debug("Time:             " + components[8]);
                Log.Debug("Water:            " + components[9]);
                Log.Debug("Unsigned TickRand:" + components[10]);
                return false;
            }

            return true;
        }

        internal void ClearHostChecksum()
        {
            hostChecksum = null;
        }
    }
}
