/*
 * Holds a personality as five fixed-point factor values and derives from them a list of named
 * facets by nearest match to the correlation vectors in Facet.Correlations. Instances come from
 * adjective lists (averaged, or averaged then eased toward each adjective), from random sampling
 * with per-factor scale and offset constants, from randomized or negated copies, from percentage
 * strings, or from a saved raw state. Every constructor path ends in the five-value constructor,
 * which recomputes Facets, so the facets always match the factors. Equality, hashing and distance
 * look only at the five factors.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Personalities
{
	class Archetype
	{
		/// <summary>
		/// The scale and offset pairs are read by CreateRandom for sampling, and the scales also by
		/// RandomOffset to size per-factor variation.
		/// </summary>
		internal const float FactorSphereRadius = 0.6f;
		internal const int FactorCount = 5;
		internal const float ExtraversionScaleFactor = 0.52f;
		internal const float ExtraversionOffset = 0.0f - 0.08f;
		internal const float AgreeablenessScaleFactor = 0.45999998f;
		internal const float AgreeablenessOffset = 0.0f - 0.01f;
		internal const float ConscientiousnessScaleFactor = 0.405f;
		internal const float ConscientiousnessOffset = 0.0f + 0.095f;
		internal const float StabilityScaleFactor = 0.47000003f;
		internal const float StabilityOffset = 0.0f - 0.07f;
		internal const float OpennessScaleFactor = 0.435f;
		internal const float OpennessOffset = 0.0f - 0.005f;

		/// <summary>
		/// Factor order here, indices 0 to 4, is the order of every correlation array read from
		/// Facet.Correlations.
		/// </summary>
		internal readonly FixedPoint Extraversion;
		internal readonly FixedPoint Agreeableness;
		internal readonly FixedPoint Conscientiousness;
		internal readonly FixedPoint Stability;
		internal readonly FixedPoint Openness;

		/// <summary>
		/// Filled once by CalculateFacets during construction and holds three to five facets.
		/// </summary>
		internal readonly List<ThingId> Facets;

		internal static Archetype FromDescription(params ThingId[] adjectives)
		{
			return Archetype.FromDescription(adjectives.ToList());
		}

		internal static Archetype FromDescription(IEnumerable<ThingId> adjectives)
		{
			// Sums the correlation arrays element by element starting from five zeros; Zip keeps
			// the result at five entries. For example, two adjectives with extraversion
			// correlations 0.6 and 0.2 sum to 0.8 and average to 0.4 below.
			var factors = adjectives.Aggregate(new FixedPoint[Archetype.FactorCount], (FixedPoint[] accum, ThingId adjective) =>
			{
				var correlations = Facet.Correlations[adjective];

				return accum.Zip(correlations, (FixedPoint a, FixedPoint b) =>
				{
					return a + b;
				}).ToArray();
			});

			// Every adjective is summed and the sum is divided by the number of adjectives; an
			// empty list divides by one and stays all zero.
			var adjectiveCount = Math.Max(1, adjectives.Count());
			var averages = factors.Select(x => x / FixedPoint.FromInt(adjectiveCount)).ToArray();

			return new Archetype(averages[0], averages[1], averages[2], averages[3], averages[4]);
		}

		internal static Archetype EasedDescription(params ThingId[] adjectives)
		{
			// With no adjectives the result is the all-zero archetype, before First() is reached.
			if (adjectives.Length < 1)
			{
				return new Archetype();
			}
			
			var easedDescription = FromDescription(adjectives);

			var StartEaseRate = FixedPoint.FromFloat(0.018f);
			var EndEaseRate = FixedPoint.FromFloat(0.152f);
			// With these rates the step is about 0.0447, so the rates tried are about 0.018,
			// 0.063, 0.107 and so on.
			var EaseStep = (EndEaseRate - StartEaseRate) / FixedPoint.FromInt(3);

			var primaryFacet = adjectives.First();
			
			foreach (var adjective in adjectives)
			{
				// Every adjective is eased toward its own correlations; the loop variable is also
				// the facet whose appearance stops the easing.
				var primaryValues = Facet.Correlations[adjective];
				// The upper rate shrinks by 0.018 for each adjective, so later adjectives get
				// fewer easing steps: about 0.134 allows three steps for the first, 0.098 allows
				// two for the third, 0.062 allows one for the fifth, and from the eighth adjective
				// on no step runs.
				EndEaseRate -= StartEaseRate;

				easedDescription = EaseFacet(easedDescription, StartEaseRate, EndEaseRate, EaseStep, adjective, primaryValues);
			}

			return easedDescription;
		}

		/// <summary>
		/// Applies successive easing steps to result, each with a larger rate, and returns the last
		/// archetype built.
		/// </summary>
		static Archetype EaseFacet(Archetype result, FixedPoint StartEaseRate, FixedPoint EndEaseRate, FixedPoint EaseStep, ThingId primaryAdjective, FixedPoint[] primaryValues)
		{
			var rate = StartEaseRate;
			Log.Debug(result.ToString());
			// Stops as soon as the rebuilt archetype's own facets include the target adjective, or
			// when the rate passes the upper bound.
			while (rate <= EndEaseRate && !result.Facets.Contains(primaryAdjective))
			{
				// Each factor moves the fraction rate of the way toward the adjective's
				// correlation; rate 0.1 takes extraversion 0.2 toward 0.6 to 0.24.
				result = new Archetype(
					result.Extraversion + rate * (primaryValues[0] - result.Extraversion),
					result.Agreeableness + rate * (primaryValues[1] - result.Agreeableness),
					result.Conscientiousness + rate * (primaryValues[2] - result.Conscientiousness),
					result.Stability + rate * (primaryValues[3] - result.Stability),
					result.Openness + rate * (primaryValues[4] - result.Openness)
				);
				rate += EaseStep;
				Log.Debug(result.ToString());
			}
			return result;
		}

		internal static Archetype CreateRandom(System.Random random)
		{
			// Only the first component of each NextSphere sample is used, scaled by that factor's
			// scale and then shifted by its offset.
			float extraversionValue = (float)random.NextSphere(Archetype.ExtraversionScaleFactor)[0] + Archetype.ExtraversionOffset;
			float agreeablenessValue = (float)random.NextSphere(Archetype.AgreeablenessScaleFactor)[0] + Archetype.AgreeablenessOffset;
			float conscientiousnessValue = (float)random.NextSphere(Archetype.ConscientiousnessScaleFactor)[0] + Archetype.ConscientiousnessOffset;
			float stabilityValue = ((float)random.NextSphere(Archetype.StabilityScaleFactor)[0]) + Archetype.StabilityOffset;
			float opennessValue = ((float)random.NextSphere(Archetype.OpennessScaleFactor)[0]) + Archetype.OpennessOffset;
			return new Archetype(
				FixedPoint.FromFloat(extraversionValue),
				FixedPoint.FromFloat(agreeablenessValue),
				FixedPoint.FromFloat(conscientiousnessValue),
				FixedPoint.FromFloat(stabilityValue),
				FixedPoint.FromFloat(opennessValue)
			);
		}
		/// <summary>
		/// Each factor receives its own independent random offset, sized by the original factor's
		/// magnitude.
		/// </summary>
		internal static Archetype CreateRandom(Archetype original, System.Random random, double minVariance, double maxVariance)
		{
			return new Archetype(
				original.Extraversion + RandomOffset(random, minVariance, maxVariance, original.Extraversion.FloatValue, Archetype.ExtraversionScaleFactor),
				original.Agreeableness + RandomOffset(random, minVariance, maxVariance, original.Agreeableness.FloatValue, Archetype.AgreeablenessScaleFactor),
				original.Conscientiousness + RandomOffset(random, minVariance, maxVariance, original.Conscientiousness.FloatValue, Archetype.ConscientiousnessScaleFactor),
				original.Stability + RandomOffset(random, minVariance, maxVariance, original.Stability.FloatValue, Archetype.StabilityScaleFactor),
				original.Openness + RandomOffset(random, minVariance, maxVariance, original.Openness.FloatValue, Archetype.OpennessScaleFactor)
			);
		}

		internal static Archetype CreateInverse(Archetype original)
		{
			return new Archetype(
				-original.Extraversion,
				-original.Agreeableness,
				-original.Conscientiousness,
				-original.Stability,
				-original.Openness
			);
		}

		/// <summary>
		/// The offset is sized from the un-negated value, but because RandomOffset picks its sign
		/// at random, the spread is the same as if the negated value were used.
		/// </summary>
		internal static Archetype CreateInverse(Archetype original, System.Random random, double minVariance, double maxVariance)
		{
			return new Archetype(
				-original.Extraversion + RandomOffset(random, minVariance, maxVariance, original.Extraversion.FloatValue, Archetype.ExtraversionScaleFactor),
				-original.Agreeableness + RandomOffset(random, minVariance, maxVariance, original.Agreeableness.FloatValue, Archetype.AgreeablenessScaleFactor),
				-original.Conscientiousness + RandomOffset(random, minVariance, maxVariance, original.Conscientiousness.FloatValue, Archetype.ConscientiousnessScaleFactor),
				-original.Stability + RandomOffset(random, minVariance, maxVariance, original.Stability.FloatValue, Archetype.StabilityScaleFactor),
				-original.Openness + RandomOffset(random, minVariance, maxVariance, original.Openness.FloatValue, Archetype.OpennessScaleFactor)
			);
		}

		static FixedPoint RandomOffset(System.Random random, double minVariance, double maxVariance, float value, float scale)
		{
			// The magnitude is drawn between minVariance and maxVariance, then flipped to negative
			// on roughly half the calls.
			var variance = random.Next(minVariance, maxVariance);
			if(random.NextDouble() > 0.5)
			{
				variance = -variance;
			}
			// The offset is proportional to the factor itself, so a zero factor never moves; value
			// 0.4, scale 0.52 and variance 0.1 give ±0.0208.
			return FixedPoint.FromFloat((float)(variance * (value * scale)));
		}

		internal Archetype() : this(FixedPoint.Zero, FixedPoint.Zero, FixedPoint.Zero, FixedPoint.Zero, FixedPoint.Zero)
		{ }

		internal Archetype(Archetype other) : this(other.Extraversion, other.Agreeableness, other.Conscientiousness, other.Stability, other.Openness) { }

		/// <summary>
		/// Maps a percentage string onto the factor range, and any string that is not an integer
		/// counts as 50.
		/// </summary>
		static FixedPoint PercentageStringToDimension(string percentageString, float factor = 1.0f)
		{
			var result = 0;
			if(!int.TryParse(percentageString, out result))
			{
				result = 50;
			}
			// 75 gives (150 - 100) / 100 = 0.5, 50 gives 0 and 0 gives -1; nothing clamps, so 150
			// gives 2.
			return FixedPoint.FromFloat(((result * 2.0f) - 100.0f) / 100.0f * factor);
		}

		/// <summary>
		/// Neuroticism is passed with factor -1 to become stability, so 75 percent neuroticism
		/// becomes stability -0.5.
		/// </summary>
		internal Archetype(PersonalityDimensions dimensions) :
		this(
			PercentageStringToDimension(dimensions.Extraversion),
			PercentageStringToDimension(dimensions.Agreeableness),
			PercentageStringToDimension(dimensions.Conscientiousness),
			PercentageStringToDimension(dimensions.Neuroticism, -1.0f),
			PercentageStringToDimension(dimensions.Openness)
		)
		{ }

		/// <summary>
		/// Raw values are restored unchanged, so State() followed by this constructor reproduces
		/// the same factors and therefore the same facets.
		/// </summary>
		internal Archetype(ArchetypeState state) : this(
			FixedPoint.FromRaw(state.Extraversion),
			FixedPoint.FromRaw(state.Agreeableness),
			FixedPoint.FromRaw(state.Conscientiousness),
			FixedPoint.FromRaw(state.Stability),
			FixedPoint.FromRaw(state.Openness)
		)
		{ }

		internal Archetype(
			FixedPoint extraversion,
			FixedPoint agreeableness,
			FixedPoint conscientiousness,
			FixedPoint stability,
			FixedPoint openness
		)
		{
			Extraversion = extraversion;
			Agreeableness = agreeableness;
			Conscientiousness = conscientiousness;
			Stability = stability;
			Openness = openness;
			Facets = new List<ThingId>();
			// Must run after all five factors are assigned, because it reads them.
			CalculateFacets();
		}

		// Equality

		public override bool Equals(object obj)
		{
			// Facets are not compared, because they are derived entirely from the factors.
			if (!(obj is Archetype))
			{
				return false;
			}

			var other = (Archetype)obj;
			return other.Extraversion == Extraversion
				&& other.Agreeableness == Agreeableness
				&& other.Conscientiousness == Conscientiousness
				&& other.Stability == Stability
				&& other.Openness == Openness;
		}

		/// <summary>
		/// XOR of the factor hashes keeps equal archetypes hashing equally, as Equals requires.
		/// </summary>
		public override int GetHashCode()
		{
			return Extraversion.GetHashCode()
				^ Agreeableness.GetHashCode()
				^ Conscientiousness.GetHashCode()
				^ Stability.GetHashCode()
				^ Openness.GetHashCode();
		}

		public bool Equals(Archetype other)
		{
			return other.Extraversion == Extraversion
				&& other.Agreeableness == Agreeableness
				&& other.Conscientiousness == Conscientiousness
				&& other.Stability == Stability
				&& other.Openness == Openness;
		}

		internal bool Is(ThingId facet)
		{
			return Facets.Contains(facet);
		}

		/// <summary>
		/// Uses the same squared differences as CalculateFacets, but takes the square root.
		/// </summary>
		public static FixedPoint EuclidDistance(Archetype from, Archetype to)
		{
			return FixedPoint.Sqrt(
				((from.Extraversion - to.Extraversion) * (from.Extraversion - to.Extraversion)) +
				((from.Agreeableness - to.Agreeableness) * (from.Agreeableness - to.Agreeableness)) +
				((from.Conscientiousness - to.Conscientiousness) * (from.Conscientiousness - to.Conscientiousness)) +
				((from.Stability - to.Stability) * (from.Stability - to.Stability)) +
				((from.Openness - to.Openness) * (from.Openness - to.Openness))
			);
		}

		internal ArchetypeState State()
		{
			return new ArchetypeState()
			{
				Extraversion = Extraversion.RawValue,
				Agreeableness = Agreeableness.RawValue,
				Conscientiousness = Conscientiousness.RawValue,
				Stability = Stability.RawValue,
				Openness = Openness.RawValue
			};
		}

		/// <summary>
		/// Computes the squared distance from the factors to each correlation vector, then keeps
		/// the nearest ones that fall within the limit.
		/// </summary>
		void CalculateFacets()
		{
			// The limit applies to squared distances, so no square root is taken per facet.
			var MaxDistanceSqrd = FixedPoint.FromFloat(0.333328f);
			var all = new List<Tuple<ThingId, FixedPoint>>();
			foreach (var key in Facet.Correlations.Keys)
			{
				var correlations = Facet.Correlations[key];
				var dist =
					((Extraversion - correlations[0]) * (Extraversion - correlations[0])) +
					((Agreeableness - correlations[1]) * (Agreeableness - correlations[1])) +
					((Conscientiousness - correlations[2]) * (Conscientiousness - correlations[2])) +
					((Stability - correlations[3]) * (Stability - correlations[3])) +
					((Openness - correlations[4]) * (Openness - correlations[4]))
				;
				all.Add(new Tuple<ThingId, FixedPoint>(key, dist));
			}

			var allOrdered = all.OrderBy(t => t.Item2).ToList();

			// Because allOrdered is sorted, the kept facets are always a prefix of it, at most
			// FactorCount long.
			var facets = allOrdered.Where(fd => fd.Item2 <= MaxDistanceSqrd).Take(Archetype.FactorCount).ToList();

			Facets.AddRange(facets.Select(fd => fd.Item1));
			// Pads the list to exactly three using the next nearest entries, so there are always
			// at least three facets; this needs Facet.Correlations to hold at least three keys.
			if (Facets.Count == 2)
			{
				Facets.Add(allOrdered[2].Item1);
			}
			else if (Facets.Count == 1)
			{
				Facets.Add(allOrdered[1].Item1);
				Facets.Add(allOrdered[2].Item1);
			}
			else if (Facets.Count == 0)
			{
				Facets.Add(allOrdered[0].Item1);
				Facets.Add(allOrdered[1].Item1);
				Facets.Add(allOrdered[2].Item1);
			}
		}

		public override string ToString()
		{
			// Joins facet names with ", ", leaving no separator after the last entry.
			return Facets.Aggregate("", (string description, ThingId facet) =>
			{
				return description + facet.NameOf() + (facet == Facets.Last() ? "" : ", ");
			});
		}
	}
}
