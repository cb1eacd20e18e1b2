/*
 * Builds randomised dwarf agents: a name, gender, sprite tile, skills, characteristics,
 * preferences, knowledge, needs, personality, responsibilities and starting tools. The constructor
 * turns the sprite table into a shuffled pool with one entry per tile. Each call to Generate draws
 * the next pool entry as the main responsibility and takes that responsibility's next unused tile.
 * The main responsibility biases the skill rolls. Skills then bias characteristics, and both
 * decide which two responsibilities are assigned. GenerateFromScript skips the pool: the caller
 * supplies tile, responsibilities and ids to force into top positions. All rolls share one Random,
 * so the order of calls decides every outcome.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Agents.Personalities;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Tribalism
{
	/// <summary>
	/// Generates random agents.
	/// </summary>
	internal class AgentGenerator : AgentGenerating
	{
		/// <summary>
		/// First-name pool used whenever the chosen gender is not Gender.Boy; boyNames below is
		/// used for Gender.Boy.
		/// </summary>
		private readonly List<string> girlNames;
		private readonly List<string> boyNames;
		/// <summary>
		/// Surnames appended after a space to any first name, so a name reads "First Family".
		/// </summary>
		private readonly List<string> familyNames;
		/// <summary>
		/// Tiles per responsibility. The number of tiles also sets how often that responsibility is
		/// drawn as a main responsibility, and tileIndices walks through each list.
		/// </summary>
		private readonly Dictionary<ResponsibilityFlags, List<Tile>> sprites;
		/// <summary>
		/// Position of the next draw in shuffledResponsibilities; ReshuffleResponsibilities sets it
		/// back to 0.
		/// </summary>
		private int shuffleIndex;
		/// <summary>
		/// Item factories per responsibility. A null list means no items, and every caller checks
		/// for it. Looking up a responsibility that is not a key throws KeyNotFoundException,
		/// except in EquipmentForResponsibility.
		/// </summary>
		private readonly Dictionary<ResponsibilityFlags, List<Func<Item>>> jobItems;
		/// <summary>
		/// Personality factory used by Generate when the caller passes none.
		/// </summary>
		private readonly Func<Random, Personality> personalityMaking;
		/// <summary>
		/// The single source of randomness for names, rolls, shuffles and personalities.
		/// </summary>
		private readonly Random random;

		/// <summary>
		/// Each tool factory builds a new Item on every call, so agents never share one instance;
		/// the factories are stored as Func&lt;Item&gt; in jobItems and itemsById.
		/// </summary>
		private static Item axe ()
		{
			return Equipment.Make(ThingId.Axe, ThingId.Iron);
		}

		private static Item pick ()
		{
			return Equipment.Make(ThingId.Pick, ThingId.Iron);
		}

		private static Item hammer ()
		{
			return Equipment.Make(ThingId.Hammer, ThingId.Wood);
		}

		private static Item knife ()
		{
			return Equipment.Make(ThingId.Dagger1, ThingId.Iron);
		}

		private static Item shears ()
		{
			return Equipment.Make(ThingId.Shears, ThingId.Steel);
		}

		private static Item spade ()
		{
			return Equipment.Make(ThingId.Shovel1, ThingId.Wood);
		}

		private static Item shovel ()
		{
			return Equipment.Make(ThingId.Shovel2, ThingId.Wood);
		}

		private static Item cleaver ()
		{
			return Equipment.Make(ThingId.Sword2, ThingId.Iron);
		}

		/// <summary>
		/// Uses Personality.CreateRandom as the default personality factory.
		/// </summary>
		internal AgentGenerator (Random random)
			: this (Personality.CreateRandom, random)
		{
		}
		
		/// <summary>
		/// Supplies the default name lists, sprite table and job items. The sprite table holds 14
		/// tiles (None 1, Leading 2, Arming 2, Woodcutting 2, Mining 3, Vivifying 1, Prospecting 1,
		/// Tailoring 2), so one pass of the pool yields 14 main responsibilities, 3 of them Mining.
		/// Stoker has job items but no tiles, so it is never drawn as a main responsibility.
		/// </summary>
		internal AgentGenerator (Func<Random, Personality> personalityMaking,  Random random)
			: this (new List<string>
			{
				"Niamh", "Mairih", "Alva", "Ase", "Aslaug", "Asta",
				"Astrid", "Audhild", "Bergljot", "Bodil", "Borghild",
				"Brenna", "Dagmar", "Dagny", "Eerika", "Eira",
				"Embla", "Erica", "Eydis", "Freja", "Gerd", "Gull",
				"Gunborg", "Gunhild", "Gunilla", "Gunvor", "Gyda",
				"Hege", "Helga", "Helka", "Hella", "Helle", "Hertha",
				"Hillevi", "Inge", "Ingeborg", "Inger", "Ingrid",
				"Inkeri", "Iona", "Jorunn", "Kari", "Magnhild", "Nanna",
				"Oili", "Olga", "Oydis", "Ragna", "Ragnhild", "Runa",
				"Saga", "Sassa", "Sigfrid", "Signe", "Signy", "Sigrid",
				"Sigrun", "Siri", "Siv", "Solveig", "Solvej", "Solvi",
				"Sylvi", "Thora", "Thyra", "Tone", "Torborg", "Tordis",
				"Torhild", "Toril", "Torny", "Tove", "Turid", "Tyra",
				"Ylva", "Nara", "Reanna", "Rhiannon", "Aaliyah", "Abarrane",
				"Abby", "Abela", "Abha", "Abi", "Abigail", "Abilene",
				"Abra", "Ada", "Adabelle", "Adah", "Adamaris", "Adda",
				"Addy", "Adel", "Adela", "Adelheid", "Adelita", "Adina",
				"Aditi", "Adora", "Adria", "Afia", "Afua", "Agata",
				"Agda", "Agnes", "Agnetha", "Agota", "Bahar", "Banu",
				"Bara", "Barabal", "Basak", "Basia", "Beathag", "Beatrice", 
				"Caitlin", "Calandra", "Calanthe", "Cara", "Dagny", "Damaris",
				"Danita", "Darja", "Ealasaid", "Eartha", "Edda", "Edita", 
				"Edlyn", "Eevi", "Farah", "Feray", "Feriha", "Gail", 
				"Hana", "Ife", "Jantje", "Kaia", "Leah", "Mhairih", 
				"Sine", "Seonaid",
			},
			new List<string>
			{
				"Davod", "Brin", "Danald", "Dergh", "Ghart", "Archae", "Gurard",
				"Ake", "Arvid", "Asger", "Asmund", "Audun", "Balder",
				"Bard", "Birger", "Bjarke", "Bjarni", "Bjarte", "Bjorne",
				"Brandt", "Brynjar", "Calder", "Canute", "Colby", "Corey",
				"Cuyler", "Dag", "Dagfinn", "Destin", "Eerikki", "Egil",
				"Einar", "Eindride", "Eirik", "Elof", "Eluf", "Endre",
				"Eric", "Erland", "Even", "Fell", "Felman", "Fiske",
				"Folke", "Frey", "Fritjof", "Frode", "Garth", "Geir",
				"Gosta", "Gudbrand", "Gudmund", "Gulbrand", "Gunnar", "Gunne",
				"Gustav", "Hagen", "Hakon", "Haldor", "Halstein", "Halvar",
				"Haskell", "Havardre", "Herleif", "Herleifr", "Hjalmar", "Holger",
				"Igor", "Ingemar", "Ingfred", "Inghard", "Ingolf", "Ingvar",
				"Iver", "Jari", "Jarl", "Jarle", "Jary", "Jerrik",
				"Kare", "Kelby", "Keld", "Kettil", "Kirby", "Kirk",
				"Kjeld", "Knud", "Knute", "Kory", "Kustaa", "Latham",
				"Leif", "Loki", "Odin", "Olaf", "Olavi", "Olavo",
				"Olin", "Olle", "Olsen", "Oluf", "Osmond", "Ove",
				"Rangvald", "Rangvaldr", "Raoul", "Raul", "Ronald", "Roscoe",
				"Sigurd", "Soini", "Steen", "Stein", "Steiner", "Sten",
				"Stian", "Stig", "Stigr", "Sture", "Sveinn", "Sven",
				"Svend", "Tait", "Tarben", "Thor", "Thorpe", "Thorsen",
				"Thorsten", "Thorvaldr", "Thurman", "Thurmond", "Thurston", "Torben", 
				"Torbjorn", "Tore", "Torsten", "Torvald", "Troels", "Trygve",
				"Tue", "Tyr", "Uffe", "Ulf", "Vali", "Vern",
				"Vidar", "Viggo",
			},
			new List<string>
			{
				"Schyst", "McRohn", "Armhilder", "Smyth", "Erbright", "Theodran",
				"Thribber", "Thome", "Malk", "Asgeir", "Asgaut", "Asketill",
				"Osbern", "Asulf",	"Brudmaar", "Brynjolf", "Arnulf", "Hvalman",
				"Godfrid", "Gunnulf",	"Vilulf", "Harulf", "Hastein", "Havard",
				"Herulf", "Holgata", "Ingolf", "Njall",	"Unfrid", "Osmund",
				"Osulf", "Ketill", "Ragnulf", "Thorvald", "Thorstein", "Thorketill",
				"Thorgard", "Thorgaut", "Thorgisl", "Varangr", "Varange", "Ivar",
				"Angot", "Anquetil", "Auber", "Aumont", "Aze", "Brument",
				"Burnouf", "Ernouf", "Estur", "Frigard", "Gaument", "Godefroy",
				"Gonnor", "Gounouf", "Guillhouf", "Harang", "Harou", "Hastain",
				"Havard", "Herou", "Houlegate", "Yngouf", "Onfroy", "Rabec",
				"Renouf", "Torde", "Tostain", "Turgard", "Turgot", "Turgis",
				"Varangot", "Yver",
			},
			new Dictionary<ResponsibilityFlags, List<Tile>>
			{
				{ ResponsibilityFlags.None, new List<Tile> { Tile.DHood } },
				{ ResponsibilityFlags.Leading, new List<Tile> { Tile.PHood, Tile.FHood } },
				{ ResponsibilityFlags.Arming, new List<Tile> { Tile.SmithsHat, Tile.WorkHat } },
				{ ResponsibilityFlags.Woodcutting, new List<Tile> { Tile.Helmet1, Tile.DHat } },
				{ ResponsibilityFlags.Mining, new List<Tile> { Tile.Miner1, Tile.Miner2, Tile.DWorkhat } },
				{ ResponsibilityFlags.Vivifying, new List<Tile> { Tile.Farmer } },
				{ ResponsibilityFlags.Prospecting,  new List<Tile> { Tile.Ranger } },
				{ ResponsibilityFlags.Tailoring, new List<Tile> { Tile.Shepherd1, Tile.Shepherd2 } }
			},
			new Dictionary<ResponsibilityFlags, List<Func<Item>>>
			{
				{ ResponsibilityFlags.None, null },
				{ ResponsibilityFlags.Leading, new List<Func<Item>> {hammer} },
				{ ResponsibilityFlags.Arming, new List<Func<Item>> {knife, spade} },
				{ ResponsibilityFlags.Woodcutting, new List<Func<Item>> { axe} },
				{ ResponsibilityFlags.Mining, new List<Func<Item>> {pick} },
				{ ResponsibilityFlags.Vivifying, new List<Func<Item>>() },
				{ ResponsibilityFlags.Prospecting, new List<Func<Item>> {shovel} },
				{ ResponsibilityFlags.Tailoring, new List<Func<Item>> {cleaver} },
				{ ResponsibilityFlags.Stoker, new List<Func<Item>>() }
			},
			personalityMaking,
			random)
		{
		}

		/// <summary>
		/// Shuffled pool of main responsibilities, holding each responsibility as many times as it
		/// has tiles.
		/// </summary>
		private readonly List<ResponsibilityFlags> shuffledResponsibilities = new List<ResponsibilityFlags>();
		/// <summary>
		/// Next tile position per responsibility. Each responsibility appears in one pass exactly
		/// as often as it has tiles, so the index stays inside its sprite list until the pool is
		/// reshuffled and the indices return to 0.
		/// </summary>
		private Dictionary<ResponsibilityFlags, int> tileIndices = new Dictionary<ResponsibilityFlags, int>();

		/// <summary>
		/// Stores the given lists and tables by reference, so later changes to them by the caller
		/// affect this generator. Every list in sprites must be non-null, because its Count is read
		/// here.
		/// </summary>
		internal AgentGenerator (List<string> girlNames, List<string> boyNames, List<string> familyNames, Dictionary<ResponsibilityFlags, List<Tile>> sprites, Dictionary<ResponsibilityFlags, List<Func<Item>>> jobItems, Func<Random, Personality> personalityMaking, Random random)
		{
			this.girlNames = girlNames;
			this.boyNames = boyNames;
			this.familyNames = familyNames;
			this.sprites = sprites;
			this.jobItems = jobItems;
			this.personalityMaking = personalityMaking;
			this.random = random;
			// Starts a counter at 0 for every enum value, so tileIndices has a key for any
			// responsibility drawn from sprites.
			foreach (ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)))
			{
				tileIndices[responsibility] = 0;
			}
			// One entry per available sprite, so each responsibility is chosen as often as it has tiles
			foreach (KeyValuePair<ResponsibilityFlags, List<Tile>> entry in sprites)
			{
				ResponsibilityFlags responsibility = entry.Key;
				List<Tile> tiles = entry.Value;
				for (int i = 0; i < tiles.Count; i++)
				{
					shuffledResponsibilities.Add(responsibility);
				}
			}
			// Shuffles once up front so the first pass is already random; later passes are
			// shuffled in ReshuffleResponsibilities.
			Shuffler.Shuffle(shuffledResponsibilities, random);
		}

		/// <summary>
		/// Prepares the Generator for next execution.
		/// </summary>
		internal void Reset ()
		{
			// Starts a fresh pass with a new order and all tile counters at 0, so tiles used
			// before Reset can be handed out again.
			ReshuffleResponsibilities ();
		}

		/// <summary>
		/// Generates a new random agent.
		/// </summary>
		public Agent Generate (ThingId agentId, string tribeId, PersonalityDimensions chiefPersonality)
		{
			// Passes a new empty name list, so this overload never checks the name against other
			// agents; the personality is built around the chief's dimensions.
			return Generate(agentId, tribeId, new List<string>(),
				(Random random) => new Personality(chiefPersonality, random));
		}
		
		/// <summary>
		/// Generates a new random agent.
		/// </summary>
		public Agent Generate (ThingId agentId, string tribeId, List<string> existingNames)
		{
			// Falls through to the main overload with the constructor's personality factory.
			return Generate(agentId, tribeId, existingNames, personalityMaking);
		}

		/// <summary>
		/// Builds an agent from caller-chosen data. The responsibilities argument may combine
		/// several flags. The skill and characteristic id lists are forced, in list order, to the
		/// highest values, and inventory ids must be keys of itemsById.
		/// </summary>
		public Agent GenerateFromScript (ThingId agentId, string tribeId, List<string> existingNames, Tile tile, ResponsibilityFlags responsibilities, List<ThingId> characteristics, List<ThingId> skills, List<ThingId> personalityFacets, List<ThingId> inventory)
		{
			Gender gender = Genders.ChooseRandom(random);
			string name = GenerateUniqueName(gender, existingNames);
			
			//BUILD PREFERENCES
			Dictionary<ThingId, Preference> preferences = GeneratePreferences();
						
			//BUILD SKILL MAP
			Dictionary<ThingId, Skill> skillMap = GenerateSkills(responsibilities);
			// Prioritising happens after the random roll, so the first id in skills ends up with
			// the highest rolled value of all skills.
			Dictionary<ThingId, Skill> prioSkillMap = this.PrioritiseSkills(skillMap, skills);
			
			//BUILD CHARACTERISTICS
			IEnumerable<ThingId> topSkills = prioSkillMap.Values.Where(skill => skill.Value > Skill.Average).Select(skill => skill.Id);
			// Top skills come from the prioritised map, so forced skills can raise the
			// characteristics they strongly influence.
			Dictionary<ThingId, Characteristic> charMap = GenerateCharacteristics(topSkills);
			Dictionary<ThingId, Characteristic> prioCharMap = this.PrioritiseCharacteristics(charMap, characteristics);

			//BUILD KNOWLEDGE MAP
			Dictionary<ThingId, Knowledge> knowledgeMap = GenerateKnowledge(preferences, responsibilities, prioSkillMap);
			
			// BUILD NEEDS
			Dictionary<ThingId, FixedPoint> needsMap = GenerateNeeds();
			
			// OK, good to go
			if (tile == Tile.Undefined)
			{
				// An Undefined tile means the script left the sprite open, so a random dwarf tile
				// is used.
				tile = TileExtensions.RandomDwerg();
			}
			// The personality comes from the scripted facet ids instead of the personality
			// factory.
			Agent agent = new Agent(agentId, tribeId, name, gender, Location.Zero, tile, prioCharMap, prioSkillMap, preferences, knowledgeMap,
				new Personality(Archetype.FromDescription(personalityFacets.AsEnumerable()), random),
				needsMap);

			agent.Assign(responsibilities);

			foreach(ThingId itemId in inventory)
			{
				// Only the eight ids in itemsById are accepted here; any other id throws
				// KeyNotFoundException.
				agent.Give(itemsById[itemId].Invoke());
			}
			// Add equipment for each responsibility

			foreach (ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)))
			{
				// A flag passes when all of its bits are in responsibilities, so each assigned job
				// adds its tools.
				if ((responsibilities & responsibility) == responsibility && jobItems[responsibility] != null)
				{
					foreach (Func<Item> factory in jobItems[responsibility])
					{
						Item item = factory();

						// Skips a tool whose Id the agent already holds, so scripted inventory and
						// jobs with overlapping tools give no duplicates.
						if (!agent.Items.Select(i => i.Id).Contains(item.Id))
						{
							agent.Give(item);
						}
					}
				}
			}

			return agent;
		}
		
		/// <summary>
		/// Main generation path. The drawn main responsibility picks the sprite and biases the
		/// skill roll. The responsibilities actually assigned are the two best-scoring ones, which
		/// may or may not include the main one.
		/// </summary>
		public Agent Generate (ThingId agentId, string tribeId, List<string> existingNames, Func<Random, Personality> personalityGenerating)
		{
			Gender gender = Genders.ChooseRandom(random);
			string name = GenerateUniqueName(gender, existingNames);
			
			// CHOOSE MAIN RESPONSIBILITY AND SPRITE
			ResponsibilityFlags main = ChooseMainResponsibility();
			// Reads the index and then advances it, so the next agent with the same main
			// responsibility gets the following tile. With the default table, the third Mining
			// draw in a pass gets DWorkhat.
			int index = this.tileIndices[main];
			tileIndices[main]++;
			Tile tile = this.sprites[main][index];
			
			//BUILD PREFERENCES
			Dictionary<ThingId, Preference> preferences = GeneratePreferences();
						
			//BUILD SKILL MAP
			Dictionary<ThingId, Skill> skills = GenerateSkills(main);
			// Only skills above Skill.Average count as top skills for the characteristic bias.
			IEnumerable<ThingId> topSkills = skills.Values.Where(skill => skill.Value > Skill.Average).Select(skill => skill.Id);

			//BUILD CHARACTERISTICS
			Dictionary<ThingId, Characteristic> characteristics = GenerateCharacteristics(topSkills);
			
			// CHOOSE SOME MORE RESPONSIBILITIES
			List<ResponsibilityFlags> assignable = new List<ResponsibilityFlags>(Enum.GetValues(typeof(ResponsibilityFlags)).Cast<ResponsibilityFlags>());
			// Skip(1) drops the first enum value, and responsibilities with no mapped skill are
			// left out. Each remaining one is scored as (characteristic influence on its skill +
			// skill value) / 2. For example, an influence of 0.6 and a skill of 0.8 score 0.7. The
			// two highest scores are kept, and OrderByDescending keeps enum order on ties.
			List<ResponsibilityFlags> responsibilities = assignable
				.Skip(1)
				.Where(r => ResponsibilityToSkillMap.Values[r] != ThingId.Undefined)
				.Select(r => new {
				Responsibility = r,
				Skill = skills[ResponsibilityToSkillMap.Values[r]]
			})
				.ToList()
				.OrderByDescending(rs => (SkillInfluences.UseInfluence(rs.Skill.Id, charId => characteristics[charId].Value) + skills[rs.Skill.Id].Value)/FixedPoint.FromInt(2))
				.Select(rs => rs.Responsibility)
				.Take(2)
				.ToList();

			// And a knowledge map
			Dictionary<ThingId, Knowledge> knowledgeMap = GenerateKnowledge(preferences, responsibilities.Aggregate(ResponsibilityFlags.None, (prev, current) => prev | current), skills);

			// BUILD NEEDS
			Dictionary<ThingId, FixedPoint> needsMap = GenerateNeeds();
			
			// OK, good to go
			Agent result = new Agent(agentId, tribeId, name, gender, Location.Zero, tile, characteristics, skills, preferences, knowledgeMap,
				personalityGenerating.Invoke(random),
				needsMap);
			// Assigns each chosen responsibility and gives all of its tools. Unlike the scripted
			// path, there is no duplicate check, so two jobs with the same tool would give two
			// copies.
			foreach (var responsibility in responsibilities)
			{
				result.Assign(responsibility);
				if (jobItems[responsibility] != null)
				{
					foreach (Func<Item> factory in jobItems[responsibility])
					{
						result.Give(factory());
					}
				}
			} 
			return result;
		}

		/// <summary>
		/// Returns newly built tools for one responsibility key. A null factory list gives an empty
		/// list, and a responsibility that is not a key gives null. A combined flag value finds a
		/// list only if it is itself a key.
		/// </summary>
		internal List<Item> EquipmentForResponsibility(ResponsibilityFlags responsibility)
		{
			if (jobItems.TryGetValue (responsibility, out var factories))
			{
				return factories == null ? new List<Item> () : factories.Select (factory => factory ()).ToList ();
			}
			return null;
		}

		/// <summary>
		/// Draws the next main responsibility and reshuffles once the pool is used up. With 14
		/// entries, the 15th call starts a new pass.
		/// </summary>
		private ResponsibilityFlags ChooseMainResponsibility ()
		{
			if (shuffleIndex >= shuffledResponsibilities.Count)
			{
				ReshuffleResponsibilities ();
			}
			ResponsibilityFlags result = shuffledResponsibilities[shuffleIndex];
			shuffleIndex++;
			return result;
		}
		
		/// <summary>
		/// Resets shuffleIndex and every tile counter together with the shuffle, so each tile is
		/// handed out once per pass.
		/// </summary>
		private void ReshuffleResponsibilities ()
		{
			// Give everyone a different tile
			Shuffler.Shuffle(shuffledResponsibilities, random);
			shuffleIndex = 0;
			foreach(ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)))
			{
				tileIndices[responsibility] = 0;
			}
						
		}
		
		/// <summary>
		/// Rolls each need from Needs.Food through Needs.Thinking between Need.Wanted and
		/// Need.Satisfied. The resting need is then rolled separately.
		/// </summary>
		private Dictionary<ThingId, FixedPoint> GenerateNeeds (TimeOfDay timeOfDay = TimeOfDay.Morning)
		{
			Dictionary<ThingId, FixedPoint> result = new Dictionary<ThingId, FixedPoint>();
			FixedPoint lower = Need.Wanted;
			FixedPoint upper = Need.Satisfied;
			
			// Actual needs are all on a scale of 0%-100%, with 0% being no need at all and 100% being demand for immediate satisfaction
			for (ThingId needId = Needs.Food; needId <= Needs.Thinking; needId++)
			{
				FixedPoint value = FixedPoint.FromFloat((float)random.Next(lower.FloatValue, upper.FloatValue));
				result.Add(needId, value);
			}
			
			// The resting need differs by time of day, with the need being 50% higher in the morning, 100% higher by nighttime
			// The actual need will range between baseline and double the baseline
			float progressToNight = (int)timeOfDay / 6f;
			float rest = Need.Baseline + (float)random.Next(0, Need.Baseline * .5f) + (Need.Baseline * progressToNight);
			rest = rest.Clamp(Need.Baseline, 1f);
			
			// Resting value is needs based on completing the tasks for the day in 12 hours, meaning it must be valued
			// as a twelfth of its daily value
			result[Needs.Resting] = FixedPoint.FromFloat(rest * 15f*12f);
			return result;
		}

		/// <summary>
		/// Rerolls first name and surname until the pair is not in existingNames. The loop only
		/// ends if at least one pairing is still free.
		/// </summary>
		private string GenerateUniqueName (Gender gender, List<string> existingNames)
		{
			string name = "";
			List<string> names = gender == Gender.Boy ? this.boyNames : this.girlNames;
			do
			{
				int firstIndex = random.Next(names.Count);
				int secondIndex = random.Next(this.familyNames.Count);
				name = names[firstIndex] + " " + this.familyNames[secondIndex];
				
			} while (existingNames.Contains(name));
			
			return name;
		}
		
		/// <summary>
		/// Rolls one value for every id in Characteristic.Characteristics, each biased by the given
		/// top skills.
		/// </summary>
		private Dictionary<ThingId, Characteristic> GenerateCharacteristics (IEnumerable<ThingId> topSkills)
		{
			return Characteristic.Characteristics
				.Select(characteristicId => GenerateCharacteristic(characteristicId, topSkills))
				.ToDictionary(characteristic => characteristic.Id);
		}
		
		/// <summary>
		/// Moves the highest characteristic values onto the listed ids; each value is rebuilt as a
		/// new Characteristic.
		/// </summary>
		private Dictionary<ThingId, Characteristic> PrioritiseCharacteristics (Dictionary<ThingId, Characteristic> characteristics, List<ThingId> priorities)
		{
			return Prioritise(characteristics, priorities, (characteristic) => characteristic.Value, (id, value) => new Characteristic(id, value));
		}
		
		private Dictionary<ThingId, Skill> GenerateSkills (ResponsibilityFlags responsibilities)
		{
			return Skill.Skills
				.Select(skill => GenerateSkill(skill, responsibilities))
				.ToDictionary(skill => skill.Id);
		}
		
		/// <summary>
		/// Moves the highest skill values onto the listed ids; each value is rebuilt as a new
		/// Skill.
		/// </summary>
		private Dictionary<ThingId, Skill> PrioritiseSkills (Dictionary<ThingId, Skill> skills, List<ThingId> priorities)
		{
			return Prioritise(skills, priorities, (skill) => skill.Value, (id, value) => new Skill(id, value));
		}
		
		/// <summary>
		/// Rolls up to two preferences in each of six id ranges. The Fruit-to-Fruit range holds one
		/// id, so at most one fruit preference can appear.
		/// </summary>
		private Dictionary<ThingId, Preference> GeneratePreferences ()
		{
			List<Preference> preferences = new List<Preference>();
			GeneratePreferences(2, Personas.Professor, Personas.RoyalMage, preferences);
			GeneratePreferences(2, ThingId.Entertainment, ThingId.Tale, preferences);
			GeneratePreferences(2, Itemtypes.Quarters, Itemtypes.Item, preferences);
			GeneratePreferences(2, Drinks.Water, Drinks.Mead, preferences);
			GeneratePreferences(2, ThingId.Fruit, ThingId.Fruit, preferences);
			GeneratePreferences(2, ThingId.Axe, ThingId.Shears, preferences);
			return preferences.ToDictionary(pref => pref.Id);
		}
	
		/// <summary>
		/// Liked and disliked things are added first with Add, which works because result starts
		/// empty and preference ids are unique dictionary keys. Responsibility and skill knowledge
		/// then go through AddKnowledge, which adds onto entries already present. A preference
		/// exactly at Indifferent gives no knowledge.
		/// </summary>
		private Dictionary<ThingId, Knowledge> GenerateKnowledge (Dictionary<ThingId, Preference> preferences, ResponsibilityFlags responsibilities, Dictionary<ThingId, Skill> skills)
		{
			Dictionary<ThingId, Knowledge> result = new Dictionary<ThingId, Knowledge>();
			AddKnowledgeOfLikedThings(preferences, result);
			AddKnowledgeOfDislikedThings(preferences, result);
			AddKnowledgeOfResponsibilities(responsibilities, result);
			AddKnowledgeOfSkills(skills, result);
			return result;
		}

		/// <summary>
		/// The count is 0 to max, and each choice is drawn from first to last inclusive. A repeated
		/// choice is skipped rather than rerolled, so two draws of the same id give one preference.
		/// </summary>
		private void GeneratePreferences (int max, ThingId first, ThingId last, List<Preference> preferences)
		{
			int count = random.Next(max+1);
			HashSet<ThingId> used = new HashSet<ThingId>();
			for (int counter = 0; counter < count; counter++)
			{
				ThingId choice = (ThingId)random.Next((int)first, (int)last+1);
				if (used.Contains(choice)) continue;
				used.Add(choice);
				
				FixedPoint pref = RollForIt(Preference.Hate, Preference.Love);
				Preference item = new Preference(choice, pref);
				preferences.Add(item);
			}			
		}
		
		/// <summary>
		/// For each priority in order, finds the highest value among ids not yet prioritised and
		/// swaps it with the priority's value. For example, with A=0.3, B=0.9, C=0.5 and priorities
		/// [A, C], A swaps with B to give A=0.9 and B=0.3. C is then already the highest of B and
		/// C, so nothing moves. The dictionary is changed in place and returned, and a priority id
		/// that is not a key throws.
		/// </summary>
		private Dictionary<ThingId, T> Prioritise <T>(Dictionary<ThingId, T> abilities, List<ThingId> priorities, Func<T, FixedPoint> funcGetValue, Func<ThingId, FixedPoint, T> funcCreateAbility)
		{
			List<ThingId> prioritised = new List<ThingId>();
			foreach(ThingId priority in priorities)
			{
				var item = new KeyValuePair<ThingId, T>(priority, abilities[priority]);
				var max = abilities.Aggregate(item, (acc, kv) => {
					if (prioritised.Contains(kv.Key)) return acc;
					// The strict greater-than keeps the priority on ties, so equal values cause no
					// swap.
					return funcGetValue(kv.Value) > funcGetValue(acc.Value) ? kv : acc;
				});
				if (max.Key != priority)
				{
					var lower = funcCreateAbility(priority, funcGetValue(max.Value));
					var higher = funcCreateAbility(max.Key, funcGetValue(item.Value));
					abilities.Remove(priority);
					abilities.Remove(max.Key);
					abilities.Add(priority, lower);
					abilities.Add(max.Key, higher);
				}
				prioritised.Add(priority);
			}
			return abilities;
		}
		
		/// <summary>
		/// The base roll spans Frail to Excellent. Each top skill that puts at least 0.6 of its
		/// influence on this characteristic adds a reroll from Weak to Outstanding, and the higher
		/// value is kept, so the bias can only raise the result.
		/// </summary>
		private Characteristic GenerateCharacteristic (ThingId characteristicId, IEnumerable<ThingId> topSkills)
		{
			FixedPoint value = RollForIt(Characteristic.Frail, Characteristic.Excellent);
			foreach(ThingId skill in topSkills)
			{
				foreach(Influence influence in SkillInfluences.UseInfluencesFor(skill))
				{
					if (influence.characteristic == characteristicId &&
					    influence.portion >= FixedPoint.FromFloat(.6f))
					{
						// Skill has significant influence on this characteristic
						value = FixedPoint.Max(value, RollForIt(Characteristic.Weak, Characteristic.Outstanding));
					}
				}
			}
			Characteristic result = new Characteristic(characteristicId, value);
			return result;
		}
		
		/// <summary>
		/// The base roll spans Basic to Master. For each set responsibility whose mapped skill is
		/// this one, a reroll from Practical to Grandmaster is taken and the higher value is kept.
		/// </summary>
		private Skill GenerateSkill (ThingId skillId, ResponsibilityFlags responsibilities)
		{
			// Everyone is decent at most stuff
			FixedPoint value = RollForIt(Skill.Basic, Skill.Master);
			foreach (ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)))
			{
				if (responsibility == ResponsibilityFlags.None) continue; 
				
				if ((responsibilities & responsibility) == responsibility && ResponsibilityToSkillMap.Values[responsibility] == skillId)
				{
					// but they're better at their assigned responsibilities
					value = FixedPoint.Max(value, RollForIt(Skill.Practical, Skill.Grandmaster));
				}
			}
			Skill result = new Skill(skillId, value);
			return result;
		}
		
		/// <summary>
		/// Sums four uniform draws, each up to a quarter of the range, so values cluster around the
		/// midpoint. For example, with min 0 and max 1, draws of 0.2, 0.9, 0.5 and 0.4 give 0.5.
		/// Because NextDouble stays below 1, the result stays below max.
		/// </summary>
		private FixedPoint RollForIt (FixedPoint min, FixedPoint max)
		{
			// Generate a random value in a way that means it's not just a linear distribution
			
			var range = (max.FloatValue - min.FloatValue) / 4;
			
			// Assign a random value between min and max
			float value = min.FloatValue;
			for(int i=0; i<4; i++)
			{
				value += (float)random.NextDouble() * range;
			}
			return FixedPoint.FromFloat(value);
		}
		
		/// <summary>
		/// Maps attitude linearly from Indifferent–Love onto Poor–Average; an attitude halfway to
		/// Love gives knowledge halfway from Poor to Average.
		/// </summary>
		private static void AddKnowledgeOfLikedThings (Dictionary<ThingId, Preference> preferences, Dictionary<ThingId, Knowledge> result)
		{
			IEnumerable<Preference> likedThings = preferences.Values.Where(p => p.Attitude > Preference.Indifferent);
			foreach (Preference preference in likedThings)
			{
				// This will scale linearly between Knowledge.Poor (knowledge of disliked things not included) and Knowledge.Average
				float relative = (preference.Attitude.FloatValue - Preference.Indifferent.FloatValue) / (Preference.Love.FloatValue - Preference.Indifferent.FloatValue);
				float range = Knowledge.Average.FloatValue - Knowledge.Poor.FloatValue;
				FixedPoint knowledgeOfPreference = Knowledge.Poor + FixedPoint.FromFloat(relative * range);
				Knowledge knowledge = new Knowledge(preference.Id, knowledgeOfPreference);
				result.Add(preference.Id, knowledge);
			}
		}

		/// <summary>
		/// Maps attitude linearly from Hate–Indifferent onto MinPositive–Poor, so a hated thing
		/// gets MinPositive.
		/// </summary>
		private static void AddKnowledgeOfDislikedThings (Dictionary<ThingId, Preference> preferences, Dictionary<ThingId, Knowledge> result)
		{
			IEnumerable<Preference> likedThings = preferences.Values.Where(p => p.Attitude < Preference.Indifferent);
			foreach (Preference preference in likedThings)
			{
				// This will scale linearly between FixedPoint.MinPositive and Knowledge.Poor
				float relative = (preference.Attitude.FloatValue - Preference.Hate.FloatValue) / (Preference.Indifferent.FloatValue - Preference.Hate.FloatValue);
				float range = Knowledge.Poor.FloatValue - FixedPoint.MinPositive.FloatValue;
				FixedPoint knowledgeOfPreference = FixedPoint.MinPositive + FixedPoint.FromFloat(relative * range);
				Knowledge knowledge = new Knowledge(preference.Id, knowledgeOfPreference);
				result.Add(preference.Id, knowledge);
			}
		}
		
		/// <summary>
		/// Adds Rudimentary knowledge of the mapped skill for each set responsibility, skipping the
		/// first enum value as Generate does.
		/// </summary>
		private static void AddKnowledgeOfResponsibilities (ResponsibilityFlags responsibilities, Dictionary<ThingId, Knowledge> result)
		{
			foreach(ResponsibilityFlags responsibility in Enum.GetValues(typeof(ResponsibilityFlags)).Cast<ResponsibilityFlags>().Skip(1))
			{
				if ((responsibilities & responsibility) == responsibility)
				{
					// How to be good at it
					ThingId relatedSkillId = ResponsibilityToSkillMap.Values[responsibility];
					if (relatedSkillId != ThingId.Undefined)
					{
						AddKnowledge(relatedSkillId, Knowledge.Rudimentary, result);
					}
				}
			}		 		
		}

		/// <summary>
		/// Adds onto an existing entry instead of replacing it, so a skill known through a
		/// responsibility gains more from a high skill value. Undefined ids are ignored.
		/// </summary>
		private static void AddKnowledge (ThingId id, FixedPoint value, Dictionary<ThingId, Knowledge> result)
		{
			if (id == ThingId.Undefined) return;
			
			if (result.TryGetValue(id, out Knowledge existing))
			{
				value += existing.Value;
			}
			result[id] = new Knowledge(id, value);
		}

		/// <summary>
		/// Only skills above Skill.Average count. A skill value above Skill.Master gives relative
		/// above 1 and knowledge above Knowledge.Rudimentary.
		/// </summary>
		private static void AddKnowledgeOfSkills (Dictionary<ThingId, Skill> skills, Dictionary<ThingId, Knowledge> result)
		{
			foreach (Skill skill in skills.Values)
			{
				if (skill.Value > Skill.Average)
				{
					// This will scale linearly between FixedPoint.MinPositive and Knowledge.Rudimentary
					float relative = (skill.Value.FloatValue - Skill.Average.FloatValue) / (Skill.Master.FloatValue - Skill.Average.FloatValue);
					float range = Knowledge.Rudimentary.FloatValue - FixedPoint.MinPositive.FloatValue;
					FixedPoint knowledgeOfSkill = FixedPoint.MinPositive + FixedPoint.FromFloat(relative * range);

					AddKnowledge(skill.Id, knowledgeOfSkill, result);
				}
			}
		}

		/// <summary>
		/// Maps scripted inventory ids to tool factories; it is static, so every generator shares
		/// this table.
		/// </summary>
		private static Dictionary<ThingId, Func<Item>> itemsById = new Dictionary<ThingId, Func<Item>>
		{
			{ ThingId.Axe, axe },
			{ ThingId.Pick, pick },
			{ ThingId.Hammer, hammer },
			{ ThingId.Shears, shears },
			{ ThingId.Dagger1, knife },
			{ ThingId.Shovel1, spade },
			{ ThingId.Shovel2, shovel },
			{ ThingId.Sword2, cleaver },
		};
	}
}
