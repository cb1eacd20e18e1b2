/*
 * String constants that name sprite frames, split into a small class for non-game artwork and a
 * large one for interface sprites. Each value is the same text as its field name, so callers can
 * refer to a frame by a compile-checked identifier instead of a literal. Nothing here checks that
 * a frame with that name exists in any loaded sheet.
 */
using TexturePackerLoader;

namespace TexturePackerMonoGameDefinitions {
    /// <summary>
    /// Logo frame names, kept apart from the main interface set.
    /// </summary>
    public class NonGameUI {
        public const string DwergSagaLogo = "DwergSagaLogo";
        public const string FMODLogo = "FMODLogo";
        public const string FentatoLogo400 = "FentatoLogo400";
    }
    /// <summary>
    /// Entries are in case-insensitive alphabetical order (IconNeeds comes before IconNeedSleep),
    /// so each new name has one obvious place. Because these are public const fields, their values
    /// are copied into referencing assemblies at compile time, so changing a value means rebuilding
    /// those callers.
    /// </summary>
    public class UITextureAtlas {
        public const string BackgroundInjury = "BackgroundInjury";
        public const string BackgroundTopBar = "BackgroundTopBar";
        public const string BarOutline = "BarOutline";
        public const string BlackBorder = "BlackBorder";
        public const string BorderLeftActive = "BorderLeftActive";
        public const string BorderLeftNormal = "BorderLeftNormal";
        public const string BorderRightActive = "BorderRightActive";
        public const string BorderRightNormal = "BorderRightNormal";
        public const string BusyIndicatorLarge = "BusyIndicatorLarge";
        /// <summary>
        /// Plain button states. The families pair Active, Normal and Selected variants, but not
        /// every family has all three; for example, the destructive button has only Active and
        /// Normal.
        /// </summary>
        public const string ButtonActive = "ButtonActive";
        public const string ButtonCheckBoxActive = "ButtonCheckBoxActive";
        public const string ButtonDestructiveActive = "ButtonDestructiveActive";
        public const string ButtonDestructiveNormal = "ButtonDestructiveNormal";
        /// <summary>
        /// Icon names for buttons. Some materials also appear later as plain Icon names, such as
        /// Loam, Oak and Pine, and those are distinct names.
        /// </summary>
        public const string ButtonIconAnyMaterial = "ButtonIconAnyMaterial";
        public const string ButtonIconArmourer = "ButtonIconArmourer";
        public const string ButtonIconBlueberry = "ButtonIconBlueberry";
        public const string ButtonIconBronzeArmourer = "ButtonIconBronzeArmourer";
        public const string ButtonIconBronzeToolshop = "ButtonIconBronzeToolshop";
        public const string ButtonIconBronzeWeaponsmith = "ButtonIconBronzeWeaponsmith";
        public const string ButtonIconButchers = "ButtonIconButchers";
        public const string ButtonIconDoor = "ButtonIconDoor";
        public const string ButtonIconFloor = "ButtonIconFloor";
        public const string ButtonIconGranite = "ButtonIconGranite";
        public const string ButtonIconGrassMaterial = "ButtonIconGrassMaterial";
        public const string ButtonIconLoam = "ButtonIconLoam";
        public const string ButtonIconOak = "ButtonIconOak";
        public const string ButtonIconOat = "ButtonIconOat";
        public const string ButtonIconPine = "ButtonIconPine";
        public const string ButtonIconPotato = "ButtonIconPotato";
        public const string ButtonIconSandstone = "ButtonIconSandstone";
        public const string ButtonIconStockpileArmourWeapons = "ButtonIconStockpileArmourWeapons";
        public const string ButtonIconStockpileClothLeather = "ButtonIconStockpileClothLeather";
        public const string ButtonIconStockpileFoodDrink = "ButtonIconStockpileFoodDrink";
        public const string ButtonIconStockpileMetals = "ButtonIconStockpileMetals";
        public const string ButtonIconStockpileSeedsRaw = "ButtonIconStockpileSeedsRaw";
        public const string ButtonIconStockpileStone = "ButtonIconStockpileStone";
        public const string ButtonIconStockpileWood = "ButtonIconStockpileWood";
        public const string ButtonIconTanners = "ButtonIconTanners";
        public const string ButtonIconToolshop = "ButtonIconToolshop";
        public const string ButtonIconWall = "ButtonIconWall";
        public const string ButtonIconWeaponsmith = "ButtonIconWeaponsmith";
        public const string ButtonIconWoodSmelter = "ButtonIconWoodSmelter";
        public const string ButtonLargeDecoration = "ButtonLargeDecoration";
        public const string ButtonNormal = "ButtonNormal";
        public const string ButtonPullDown = "ButtonPullDown";
        public const string ButtonSelected = "ButtonSelected";
        /// <summary>
        /// Tab buttons come in above and below forms, each with Active, Normal and Selected states.
        /// </summary>
        public const string ButtonTabAboveActive = "ButtonTabAboveActive";
        public const string ButtonTabAboveNormal = "ButtonTabAboveNormal";
        public const string ButtonTabAboveSelected = "ButtonTabAboveSelected";
        public const string ButtonTabBelowActive = "ButtonTabBelowActive";
        public const string ButtonTabBelowNormal = "ButtonTabBelowNormal";
        public const string ButtonTabBelowSelected = "ButtonTabBelowSelected";
        /// <summary>
        /// The toggle is the only button family here that also has a Highlighted state.
        /// </summary>
        public const string ButtonToggleActive = "ButtonToggleActive";
        public const string ButtonToggleHighlighted = "ButtonToggleHighlighted";
        public const string ButtonToggleNormal = "ButtonToggleNormal";
        public const string ButtonToggleSelected = "ButtonToggleSelected";
        public const string DropDownActive = "DropDownActive";
        public const string DropDownNormal = "DropDownNormal";
        public const string DropDownSelected = "DropDownSelected";
        /// <summary>
        /// The dual slider track has Left and Middle pieces, while the single slider track further
        /// down has Left and Right.
        /// </summary>
        public const string DualSliderTrackLeft = "DualSliderTrackLeft";
        public const string DualSliderTrackMiddle = "DualSliderTrackMiddle";
        public const string Horizon = "Horizon";
        /// <summary>
        /// From here the Icon names run alphabetically. Families that share a prefix, such as
        /// Facets, Game, ItemFlag, JobIndicator, Mood, Need, Responsibility, ScrollBar and Tool,
        /// sit together because of the sort.
        /// </summary>
        public const string IconAesthetics = "IconAesthetics";
        public const string IconAgility = "IconAgility";
        public const string IconAgreement = "IconAgreement";
        public const string IconAlertness = "IconAlertness";
        public const string IconAnimalHandling = "IconAnimalHandling";
        public const string IconAptitude = "IconAptitude";
        public const string IconArtistry = "IconArtistry";
        public const string IconBadJoke = "IconBadJoke";
        public const string IconBeer = "IconBeer";
        public const string IconBlanked = "IconBlanked";
        public const string IconBlueberries = "IconBlueberries";
        public const string IconBread = "IconBread";
        public const string IconBrewing = "IconBrewing";
        public const string IconBush = "IconBush";
        public const string IconButchering = "IconButchering";
        public const string IconCalendar = "IconCalendar";
        public const string IconCharacteristics = "IconCharacteristics";
        public const string IconCharisma = "IconCharisma";
        public const string IconCheck = "IconCheck";
        public const string IconComplaint = "IconComplaint";
        public const string IconCompliment = "IconCompliment";
        public const string IconConstitution = "IconConstitution";
        public const string IconCooking = "IconCooking";
        public const string IconCrafting = "IconCrafting";
        public const string IconCross = "IconCross";
        public const string IconDeath = "IconDeath";
        public const string IconDecreaseLarge = "IconDecreaseLarge";
        public const string IconDecreaseSmall = "IconDecreaseSmall";
        public const string IconDetermination = "IconDetermination";
        public const string IconDexterity = "IconDexterity";
        public const string IconDisagreement = "IconDisagreement";
        public const string IconDoor = "IconDoor";
        public const string IconDrop = "IconDrop";
        public const string IconDwerg = "IconDwerg";
        public const string IconEmpathy = "IconEmpathy";
        public const string IconEndurance = "IconEndurance";
        /// <summary>
        /// Facet icons come in opposing pairs, such as Extraverted with Introverted and Neurotic
        /// with Stability.
        /// </summary>
        public const string IconFacetsAgreeableness = "IconFacetsAgreeableness";
        public const string IconFacetsClosedness = "IconFacetsClosedness";
        public const string IconFacetsConscientiousness = "IconFacetsConscientiousness";
        public const string IconFacetsDisagreeableness = "IconFacetsDisagreeableness";
        public const string IconFacetsExtraverted = "IconFacetsExtraverted";
        public const string IconFacetsIntroverted = "IconFacetsIntroverted";
        public const string IconFacetsNeurotic = "IconFacetsNeurotic";
        public const string IconFacetsOpenness = "IconFacetsOpenness";
        public const string IconFacetsStability = "IconFacetsStability";
        public const string IconFacetsUnconscientiousness = "IconFacetsUnconscientiousness";
        public const string IconFollowAgent = "IconFollowAgent";
        /// <summary>
        /// Play, DoubleSpeed, QuadSpeed and OctSpeed sit beside Pause and Pointer here, in sorted
        /// rather than speed order.
        /// </summary>
        public const string IconGameDoubleSpeed = "IconGameDoubleSpeed";
        public const string IconGameOctSpeed = "IconGameOctSpeed";
        public const string IconGamePause = "IconGamePause";
        public const string IconGamePlay = "IconGamePlay";
        public const string IconGamePointer = "IconGamePointer";
        public const string IconGameQuadSpeed = "IconGameQuadSpeed";
        public const string IconGrass = "IconGrass";
        public const string IconHealth = "IconHealth";
        public const string IconHearing = "IconHearing";
        public const string IconHidePassword = "IconHidePassword";
        public const string IconHintDown = "IconHintDown";
        public const string IconHintUp = "IconHintUp";
        public const string IconIncreaseLarge = "IconIncreaseLarge";
        public const string IconIncreaseSmall = "IconIncreaseSmall";
        public const string IconInjury = "IconInjury";
        public const string IconInsightCandle = "IconInsightCandle";
        public const string IconInsightEmpty = "IconInsightEmpty";
        public const string IconInsightLitCandle = "IconInsightLitCandle";
        public const string IconInsult = "IconInsult";
        public const string IconIntelligence = "IconIntelligence";
        public const string IconInventory = "IconInventory";
        public const string IconItemFlagArmour = "IconItemFlagArmour";
        public const string IconItemFlagBuildingTool = "IconItemFlagBuildingTool";
        public const string IconItemFlagButcheringTool = "IconItemFlagButcheringTool";
        public const string IconItemFlagChoppingTool = "IconItemFlagChoppingTool";
        public const string IconItemFlagDrink = "IconItemFlagDrink";
        public const string IconItemFlagFood = "IconItemFlagFood";
        public const string IconItemFlagHarvestTool = "IconItemFlagHarvestTool";
        public const string IconItemFlagMiningTool = "IconItemFlagMiningTool";
        public const string IconItemFlagShield = "IconItemFlagShield";
        public const string IconItemFlagSowingTool = "IconItemFlagSowingTool";
        public const string IconItemFlagStokingTool = "IconItemFlagStokingTool";
        public const string IconItemFlagWeapon = "IconItemFlagWeapon";
        public const string IconJealous = "IconJealous";
        /// <summary>
        /// Job indicator names. Some, such as Build and Social, have more specific variants
        /// directly after them.
        /// </summary>
        public const string IconJobIndicatorBuild = "IconJobIndicatorBuild";
        public const string IconJobIndicatorBuildDoor = "IconJobIndicatorBuildDoor";
        public const string IconJobIndicatorBuildFloor = "IconJobIndicatorBuildFloor";
        public const string IconJobIndicatorBuildWall = "IconJobIndicatorBuildWall";
        public const string IconJobIndicatorButcher = "IconJobIndicatorButcher";
        public const string IconJobIndicatorCraft = "IconJobIndicatorCraft";
        public const string IconJobIndicatorDrink = "IconJobIndicatorDrink";
        public const string IconJobIndicatorEat = "IconJobIndicatorEat";
        public const string IconJobIndicatorFarm = "IconJobIndicatorFarm";
        public const string IconJobIndicatorFlee = "IconJobIndicatorFlee";
        public const string IconJobIndicatorHarvest = "IconJobIndicatorHarvest";
        public const string IconJobIndicatorMelee = "IconJobIndicatorMelee";
        public const string IconJobIndicatorMine = "IconJobIndicatorMine";
        public const string IconJobIndicatorMove = "IconJobIndicatorMove";
        public const string IconJobIndicatorSleep = "IconJobIndicatorSleep";
        public const string IconJobIndicatorSocial = "IconJobIndicatorSocial";
        public const string IconJobIndicatorSocialInsult = "IconJobIndicatorSocialInsult";
        public const string IconJobIndicatorSocialLove = "IconJobIndicatorSocialLove";
        public const string IconJobIndicatorSowSeeds = "IconJobIndicatorSowSeeds";
        public const string IconJobIndicatorStairs = "IconJobIndicatorStairs";
        public const string IconJobIndicatorStockpile = "IconJobIndicatorStockpile";
        public const string IconJobIndicatorStoke = "IconJobIndicatorStoke";
        public const string IconJoke = "IconJoke";
        public const string IconKnowledge = "IconKnowledge";
        public const string IconLava = "IconLava";
        public const string IconLegend = "IconLegend";
        public const string IconLevelsControlIndicatorActive = "IconLevelsControlIndicatorActive";
        public const string IconLevelsControlIndicatorNormal = "IconLevelsControlIndicatorNormal";
        public const string IconLoam = "IconLoam";
        public const string IconLock = "IconLock";
        public const string IconLogic = "IconLogic";
        public const string IconMechanics = "IconMechanics";
        public const string IconMedicine = "IconMedicine";
        public const string IconMeleeCombat = "IconMeleeCombat";
        public const string IconMenu = "IconMenu";
        public const string IconMinus = "IconMinus";
        public const string IconMocked = "IconMocked";
        /// <summary>
        /// Eleven mood icons, listed alphabetically from Awful to Terrible rather than in any
        /// ranked order.
        /// </summary>
        public const string IconMoodAwful = "IconMoodAwful";
        public const string IconMoodBad = "IconMoodBad";
        public const string IconMoodContent = "IconMoodContent";
        public const string IconMoodDiscontented = "IconMoodDiscontented";
        public const string IconMoodEcstatic = "IconMoodEcstatic";
        public const string IconMoodFine = "IconMoodFine";
        public const string IconMoodGood = "IconMoodGood";
        public const string IconMoodGreat = "IconMoodGreat";
        public const string IconMoodNormal = "IconMoodNormal";
        public const string IconMoodPoor = "IconMoodPoor";
        public const string IconMoodTerrible = "IconMoodTerrible";
        public const string IconMoveCameraDown = "IconMoveCameraDown";
        public const string IconMoveCameraUp = "IconMoveCameraUp";
        public const string IconMoveSelection = "IconMoveSelection";
        public const string IconMusicianship = "IconMusicianship";
        public const string IconNeedBladder = "IconNeedBladder";
        public const string IconNeedHunger = "IconNeedHunger";
        public const string IconNeedHygeine = "IconNeedHygeine";
        public const string IconNeedJoy = "IconNeedJoy";
        public const string IconNeeds = "IconNeeds";
        public const string IconNeedSleep = "IconNeedSleep";
        public const string IconNeedSocial = "IconNeedSocial";
        public const string IconNeedThirst = "IconNeedThirst";
        public const string IconNext = "IconNext";
        public const string IconNow = "IconNow";
        public const string IconOak = "IconOak";
        public const string IconOpenSubToolbar = "IconOpenSubToolbar";
        public const string IconOpenSubToolbarUp = "IconOpenSubToolbarUp";
        public const string IconPerception = "IconPerception";
        public const string IconPersonality = "IconPersonality";
        public const string IconPickUp = "IconPickUp";
        public const string IconPine = "IconPine";
        public const string IconPlus = "IconPlus";
        public const string IconPointer = "IconPointer";
        public const string IconPreferences = "IconPreferences";
        public const string IconPrevious = "IconPrevious";
        public const string IconRamp = "IconRamp";
        public const string IconRangedCombat = "IconRangedCombat";
        public const string IconReflexes = "IconReflexes";
        public const string IconRelationships = "IconRelationships";
        public const string IconResponsibilities = "IconResponsibilities";
        public const string IconResponsibilityBuilding = "IconResponsibilityBuilding";
        public const string IconResponsibilityButchering = "IconResponsibilityButchering";
        public const string IconResponsibilityFarming = "IconResponsibilityFarming";
        public const string IconResponsibilityForestry = "IconResponsibilityForestry";
        public const string IconResponsibilityHarvesting = "IconResponsibilityHarvesting";
        public const string IconResponsibilityHauling = "IconResponsibilityHauling";
        public const string IconResponsibilityMining = "IconResponsibilityMining";
        public const string IconResponsibilityStoking = "IconResponsibilityStoking";
        public const string IconRubble = "IconRubble";
        public const string IconScience = "IconScience";
        /// <summary>
        /// Each scroll bar direction has a plain, an Active and a Selected frame.
        /// </summary>
        public const string IconScrollBarDown = "IconScrollBarDown";
        public const string IconScrollBarDownActive = "IconScrollBarDownActive";
        public const string IconScrollBarDownSelected = "IconScrollBarDownSelected";
        public const string IconScrollBarLeft = "IconScrollBarLeft";
        public const string IconScrollBarLeftActive = "IconScrollBarLeftActive";
        public const string IconScrollBarLeftSelected = "IconScrollBarLeftSelected";
        public const string IconScrollBarRight = "IconScrollBarRight";
        public const string IconScrollBarRightActive = "IconScrollBarRightActive";
        public const string IconScrollBarRightSelected = "IconScrollBarRightSelected";
        public const string IconScrollBarUp = "IconScrollBarUp";
        public const string IconScrollBarUpActive = "IconScrollBarUpActive";
        public const string IconScrollBarUpSelected = "IconScrollBarUpSelected";
        public const string IconShears = "IconShears";
        public const string IconShowPassword = "IconShowPassword";
        public const string IconSight = "IconSight";
        public const string IconSkills = "IconSkills";
        public const string IconSmell = "IconSmell";
        public const string IconSpeed = "IconSpeed";
        public const string IconStairs = "IconStairs";
        public const string IconStone = "IconStone";
        public const string IconStory = "IconStory";
        public const string IconStoryInProgress = "IconStoryInProgress";
        public const string IconStoryIsWaiting = "IconStoryIsWaiting";
        public const string IconStrength = "IconStrength";
        public const string IconSymmetry = "IconSymmetry";
        public const string IconSympathy = "IconSympathy";
        public const string IconTask = "IconTask";
        public const string IconTaste = "IconTaste";
        public const string IconThanks = "IconThanks";
        public const string IconThingKnowledge = "IconThingKnowledge";
        public const string IconTick = "IconTick";
        public const string IconTimber = "IconTimber";
        /// <summary>
        /// Tool icons. IconTools sorts before IconToolSow because the ordering ignores case.
        /// </summary>
        public const string IconToolBuild = "IconToolBuild";
        public const string IconToolFarm = "IconToolFarm";
        public const string IconToolHarvest = "IconToolHarvest";
        public const string IconToolLock = "IconToolLock";
        public const string IconToolMelee = "IconToolMelee";
        public const string IconToolMine = "IconToolMine";
        public const string IconToolMoveTo = "IconToolMoveTo";
        public const string IconToolRemoveJobs = "IconToolRemoveJobs";
        public const string IconTools = "IconTools";
        public const string IconToolSow = "IconToolSow";
        public const string IconToolStairs = "IconToolStairs";
        public const string IconToolStockpile = "IconToolStockpile";
        public const string IconToolUnlock = "IconToolUnlock";
        public const string IconToolView = "IconToolView";
        public const string IconToolWorkshop = "IconToolWorkshop";
        public const string IconTouch = "IconTouch";
        public const string IconUnderstanding = "IconUnderstanding";
        public const string IconUnlock = "IconUnlock";
        public const string IconViewAxisElevation = "IconViewAxisElevation";
        public const string IconViewAxisPlan = "IconViewAxisPlan";
        public const string IconViewLevelsDepth = "IconViewLevelsDepth";
        public const string IconViewLevelsSingle = "IconViewLevelsSingle";
        public const string IconVisualisation = "IconVisualisation";
        public const string IconWall = "IconWall";
        public const string IconWater = "IconWater";
        public const string IconWisdom = "IconWisdom";
        public const string IconZoomIn = "IconZoomIn";
        public const string IconZoomOut = "IconZoomOut";
        public const string ItemFrame = "ItemFrame";
        /// <summary>
        /// Key names. After the Key prefix, every one except KeyFunction matches a member of the
        /// framework's Keys enumeration, such as D0 to D9, Add and OemTilde.
        /// </summary>
        public const string KeyA = "KeyA";
        public const string KeyAdd = "KeyAdd";
        public const string KeyB = "KeyB";
        public const string KeyC = "KeyC";
        public const string KeyCapsLock = "KeyCapsLock";
        public const string KeyD = "KeyD";
        public const string KeyD0 = "KeyD0";
        public const string KeyD1 = "KeyD1";
        public const string KeyD2 = "KeyD2";
        public const string KeyD3 = "KeyD3";
        public const string KeyD4 = "KeyD4";
        public const string KeyD5 = "KeyD5";
        public const string KeyD6 = "KeyD6";
        public const string KeyD7 = "KeyD7";
        public const string KeyD8 = "KeyD8";
        public const string KeyD9 = "KeyD9";
        public const string KeyDelete = "KeyDelete";
        public const string KeyDown = "KeyDown";
        public const string KeyE = "KeyE";
        public const string KeyEnd = "KeyEnd";
        public const string KeyEnter = "KeyEnter";
        public const string KeyEscape = "KeyEscape";
        public const string KeyF = "KeyF";
        public const string KeyFunction = "KeyFunction";
        public const string KeyG = "KeyG";
        public const string KeyH = "KeyH";
        public const string KeyHome = "KeyHome";
        public const string KeyI = "KeyI";
        public const string KeyInsert = "KeyInsert";
        public const string KeyJ = "KeyJ";
        public const string KeyK = "KeyK";
        public const string KeyL = "KeyL";
        public const string KeyLeft = "KeyLeft";
        public const string KeyLeftAlt = "KeyLeftAlt";
        public const string KeyLeftControl = "KeyLeftControl";
        public const string KeyLeftShift = "KeyLeftShift";
        public const string KeyLeftWindows = "KeyLeftWindows";
        public const string KeyM = "KeyM";
        public const string KeyMultiply = "KeyMultiply";
        public const string KeyN = "KeyN";
        public const string KeyO = "KeyO";
        public const string KeyOemBackslash = "KeyOemBackslash";
        public const string KeyOemCloseBrackets = "KeyOemCloseBrackets";
        public const string KeyOemComma = "KeyOemComma";
        public const string KeyOemMinus = "KeyOemMinus";
        public const string KeyOemOpenBrackets = "KeyOemOpenBrackets";
        public const string KeyOemPeriod = "KeyOemPeriod";
        public const string KeyOemPlus = "KeyOemPlus";
        public const string KeyOemQuestion = "KeyOemQuestion";
        public const string KeyOemQuotes = "KeyOemQuotes";
        public const string KeyOemSemicolon = "KeyOemSemicolon";
        public const string KeyOemTilde = "KeyOemTilde";
        public const string KeyP = "KeyP";
        public const string KeyPageDown = "KeyPageDown";
        public const string KeyPageUp = "KeyPageUp";
        public const string KeyQ = "KeyQ";
        public const string KeyR = "KeyR";
        public const string KeyRight = "KeyRight";
        public const string KeyS = "KeyS";
        public const string KeySpace = "KeySpace";
        public const string KeyT = "KeyT";
        public const string KeyTab = "KeyTab";
        public const string KeyU = "KeyU";
        public const string KeyUp = "KeyUp";
        public const string KeyV = "KeyV";
        public const string KeyW = "KeyW";
        public const string KeyX = "KeyX";
        public const string KeyY = "KeyY";
        public const string KeyZ = "KeyZ";
        public const string LegendBackground = "LegendBackground";
        public const string MissingIcon = "MissingIcon";
        public const string ModalBackground = "ModalBackground";
        public const string ModalBackgroundDestructive = "ModalBackgroundDestructive";
        public const string Moon = "Moon";
        public const string PanelBackgroundCeltic = "PanelBackgroundCeltic";
        public const string ScrollBarBackground = "ScrollBarBackground";
        public const string SelectionOutline = "SelectionOutline";
        /// <summary>
        /// The top and bottom shadows are separate frames, while the left and right shadows each
        /// include their corners.
        /// </summary>
        public const string ShadowBottom = "ShadowBottom";
        public const string ShadowLeftAndCorners = "ShadowLeftAndCorners";
        public const string ShadowRightAndCorners = "ShadowRightAndCorners";
        public const string ShadowTop = "ShadowTop";
        public const string ShowUIIndicator = "ShowUIIndicator";
        public const string SliderTrackLeft = "SliderTrackLeft";
        public const string SliderTrackRight = "SliderTrackRight";
        public const string Sun = "Sun";
        public const string TabsUpTopBackground = "TabsUpTopBackground";
        public const string TemplateInjuryIndicators = "TemplateInjuryIndicators";
        public const string TextFieldBackground = "TextFieldBackground";
        public const string TextFieldIBar = "TextFieldIBar";
        public const string ThoughtBubble = "ThoughtBubble";
        public const string ToolButtonActive = "ToolButtonActive";
        public const string ToolButtonNormal = "ToolButtonNormal";
        public const string ToolButtonSelected = "ToolButtonSelected";
        public const string WFC8x8N2BlackSquares = "WFC8x8N2BlackSquares";
        public const string WFCBlackSquare = "WFCBlackSquare";
        public const string WFCBlackSquareRedDot = "WFCBlackSquareRedDot";
        public const string WFCRinglet = "WFCRinglet";
    }
}
