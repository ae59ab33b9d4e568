/*
 * Builds the Boot and VerticalWorld scenes in code whenever the scene manager reports one of them
 * loaded, creating each object with its components and filling their serialized fields by
 * reflection. Start registers the two names in build order, hooks sceneLoaded and loads index 0.
 * Each load then runs the matching Build method. Objects come from Make inactive, get their fields
 * through Set, and wake only when Activate turns on them or an inactive ancestor, so every Set
 * must come before that activation. Prefabs sit under a holder that is never activated, and the
 * field and clip names used here must match those in PrefabManager and SFXManager.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the game's scenes as the engine would load them from the scene files: each object with
    /// its components, their serialized fields set before the object wakes.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene names as Start registers them in build order and as the sceneLoaded handler
        /// matches them against scene.name.
        /// </summary>
        public const string Boot = "Boot";
        public const string VerticalWorld = "VerticalWorld";

        /// <summary>
        /// Names the scenes in build order and loads the boot scene on the next frame.
        /// </summary>
        public static void Start()
        {
            // Boot goes first so that build index 0, loaded below, is the boot scene;
            // VerticalWorld becomes index 1.
            SceneManager.BuildScenes.AddRange(new[] { Boot, VerticalWorld });
            // Hooked before LoadScene so the first load is caught. Every later load of either
            // scene rebuilds it from scratch, and any other scene name builds nothing.
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == Boot)
                    BuildBoot();
                else if (scene.name == VerticalWorld)
                    BuildVerticalWorld();
            };
            SceneManager.LoadScene(0);
        }

        /// <summary>
        /// Build index 0: the persistent game manager and the loading scene manager.
        /// </summary>
        public static void BuildBoot()
        {
            // Each manager is activated as soon as it is made, since neither has fields to set
            // first.
            Activate(Make("PersistentGameManager", null, typeof(PersistentGameManager)));
            Activate(Make("LoadingSceneManager", null, typeof(LoadingSceneManager)));
        }

        /// <summary>
        /// Build index 1: the world and the managers the scripts reach from the boot.
        /// </summary>
        public static void BuildVerticalWorld()
        {
            // Made and activated first, because the camera block below writes through
            // VerticalWorldState.instance.
            Activate(Make("VerticalWorldState", null, typeof(VerticalWorldState)));

            // The UI root stays inactive until Activate(ui) below, so every component added to it
            // meanwhile waits to wake until its fields are set.
            GameObject ui = Make("UI", null, typeof(TitleScreen), typeof(OptionsRadial));
            // Activate here only sets the fade image's own flag; it stays asleep under the
            // inactive UI root. Its Image starts fully transparent.
            Activate(Make("FadeImage", ui.transform, typeof(RectTransform), typeof(Image), typeof(FadeImage))).GetComponent<Image>().color = Color.clear;
            KillEnemiesChecklist checklist = ui.AddComponent<KillEnemiesChecklist>();
            GameObject checklistRoot = Child(ui, "KillEnemiesChecklist");
            Set(checklist, "_checklistRoot", checklistRoot);
            // Five holders, Enemy0 to Enemy4, each with a tk2dSprite, are collected into the array
            // in index order.
            Set(checklist, "_enemySprites", Enumerable.Range(0, 5).Select(i => Child(checklistRoot, "Enemy" + i, typeof(tk2dSprite)).GetComponent<tk2dSprite>()).ToArray());
            // Ten heart icons, Heart0 to Heart9, sit directly under the UI root rather than under
            // a sub-holder.
            Set(ui.AddComponent<HeartHUD>(), "_heartIcons", Enumerable.Range(0, 10).Select(i => Child(ui, "Heart" + i)).ToArray());
            Set(ui.AddComponent<McGuffinUI>(), "_collectedMarks", Enumerable.Range(0, 5).Select(i => Child(ui, "McGuffin" + i)).ToArray());
            // The McGuffin marks start hidden. Find looks only at direct children, which is where
            // Child put them.
            foreach (int i in Enumerable.Range(0, 5))
                ui.transform.Find("McGuffin" + i).gameObject.SetActive(false);
            Set(ui.AddComponent<MissionAcceptedUI>(), "_panel", Child(ui, "MissionAcceptedPanel"));
            Set(ui.AddComponent<MissionCompleteUI>(), "_panel", Child(ui, "MissionCompletePanel"));
            // Both mission panels are hidden before the UI wakes.
            foreach (string panel in new[] { "MissionAcceptedPanel", "MissionCompletePanel" })
                ui.transform.Find(panel).gameObject.SetActive(false);
            // Every UI component wakes here, with all its fields already set.
            Activate(ui);
            // Built after the UI is active. The credits object is made inactive itself and is
            // activated only after its fields are set.
            BuildCredits(ui.transform);

            // Each AudioSource hangs on its own child, so music, ambience, each SFXVector and the
            // one-shots play from separate sources.
            GameObject audio = Make("Audio", null, typeof(MusicManager), typeof(AmbienceMixerManager), typeof(SFXManager));
            Set(audio.GetComponent<MusicManager>(), "_biomeLayer", Child(audio, "BiomeLayer").AddComponent<AudioSource>());
            Set(audio.GetComponent<MusicManager>(), "_roomMusic", Child(audio, "RoomMusic").AddComponent<AudioSource>());
            Set(audio.GetComponent<AmbienceMixerManager>(), "_ambience", Child(audio, "Ambience").AddComponent<AudioSource>());
            SFXManager sfx = audio.GetComponent<SFXManager>();
            // Set returns the SFXVector it filled, so the new vector goes straight into the public
            // field.
            sfx._introCorruptionVector = Set(new SFXVector(), "_source", Child(audio, "IntroCorruption").AddComponent<AudioSource>());
            sfx._seedFreakoutVector = Set(new SFXVector(), "_source", Child(audio, "SeedFreakout").AddComponent<AudioSource>());
            sfx._laserVector = Set(new SFXVector(), "_source", Child(audio, "Laser").AddComponent<AudioSource>());
            Set(sfx, "_oneShotSource", Child(audio, "OneShots").AddComponent<AudioSource>());
            // One empty clip per name in SoundEffects. SFXManager finds clips by name, so these
            // names must match the strings its Play methods pass.
            Set(sfx, "_clips", SoundEffects.Select(effect => new AudioClip { name = effect }).ToList());
            Activate(audio);

            // Added after Activate, on an active object, so MusicMetronome wakes at once, after
            // the three audio managers have woken.
            audio.AddComponent<MusicMetronome>();

            // One object carries all these managers, so they all wake on this single Activate.
            Activate(Make("GameManagers", null, typeof(UpgradeManager), typeof(PlayerState), typeof(HeartManager), typeof(MineralScoreManager),
                typeof(EnemyManager), typeof(TransitionRecorder), typeof(DebugHelper), typeof(LoadoutUI), typeof(OrbitalContainer), typeof(InvestmentSuitManager), typeof(RumbleManager), typeof(TimeManager)));
            GameObject depth = Make("StaticZManager", null, typeof(StaticZManager));
            Set(depth.GetComponent<StaticZManager>(), "_zTable", new System.Collections.Generic.List<ZObj>
            {
                new ZObj { _layer = ZLayer.Bar, _zValue = -50f },
                new ZObj { _layer = ZLayer.Walls, _zValue = 10f },
                new ZObj { _layer = ZLayer.Holes, _zValue = 20f },
                new ZObj { _layer = ZLayer.Backgrounds, _zValue = 100f }
            });
            Activate(depth);
            Activate(Make("ResolutionAdjuster", null, typeof(ResolutionAdjuster)));

            GameObject spawner = Make("WorldSpawner", null, typeof(WorldSpawner));
            WorldSpawner world = spawner.GetComponent<WorldSpawner>();
            world._bottomOfWorldTransform = Child(spawner, "BottomOfWorld").transform;
            world._forestSpawnData = new BiomeSpawnData { _topOfBiomeTransform = Child(spawner, "ForestTop").transform };
            // Top-of-biome markers are placed in world space: the forest top at height 6000 and
            // the summit boss top at 40000.
            world._forestSpawnData._topOfBiomeTransform.position = new Vector3(0f, 6000f, 0f);
            world._summitBossSpawnData = new BiomeSpawnData { _topOfBiomeTransform = Child(spawner, "SummitBossTop").transform };
            world._summitBossSpawnData._topOfBiomeTransform.position = new Vector3(0f, 40000f, 0f);
            Activate(spawner);

            GameObject camera = Make("GameCamera", null, typeof(Camera), typeof(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D), typeof(Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake), typeof(CameraManager));
            camera.transform.position = new Vector3(0f, 0f, -10f);
            // Both cinematics are added while the camera is still inactive, each with its own
            // target, and they wake with the camera.
            VerticalWorldState.instance._failKillEnemiesCinematic = Cinematic(camera);
            VerticalWorldState.instance._showKillEnemiesCompleteCinematic = Cinematic(camera);
            Activate(camera);

            GameObject bar = Make("Bar", null, typeof(FullWidthBarController));
            FullWidthBarController barController = bar.GetComponent<FullWidthBarController>();
            barController._leftTransform = Child(bar, "Left").transform;
            barController._rightTransform = Child(bar, "Right").transform;
            barController._mineralTallyContainerHUD = Child(bar, "MineralTallyHUD");
            Activate(bar);

            GameObject ball = Make("Ball", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Ball));
            ball.layer = LayerMask.NameToLayer("Ball");
            Ball seed = ball.GetComponent<Ball>();
            seed._rigidbody2D = ball.GetComponent<Rigidbody2D>();
            seed._flySprite = Child(ball, "FlySprite");
            // The fly sprite is hidden before the ball wakes.
            seed._flySprite.SetActive(false);
            seed._waterRippleParticles = Child(ball, "WaterRipples").AddComponent<ParticleSystem>();
            Activate(ball);
            // Reads EnemyManager.Instance, so this stays after the GameManagers object holding
            // EnemyManager has been activated. The ball is the only target in the list.
            Set(EnemyManager.Instance, "_enemyTargets", new System.Collections.Generic.List<GameObject> { ball });

            Activate(Make("EndGameFlying", null, typeof(EndGameFlying)));
            Activate(Make("DialogueManager", null, typeof(DialogueManager)));
            Activate(Make("Missions", null, typeof(MissionManager), typeof(MissionDescriptionManager)));
            GameObject missionGivers = Make("MissionMans", null, typeof(MissionMans));
            Set(missionGivers.GetComponent<MissionMans>(), "_completedState", Child(missionGivers, "CompletedState"));
            // CompletedState is the only child made, so index 0 hides it.
            missionGivers.transform.GetChild(0).gameObject.SetActive(false);
            Activate(missionGivers);
            GameObject baseCamp = Make("BaseCamp", null);
            // Activate marks only the hole room itself; it stays asleep under the inactive base
            // camp, which is why its locked door can still be set afterwards.
            GameObject holeRoom = Activate(Make("InsideMountainRoomHole", baseCamp.transform, typeof(InsideMountainRoomHole)));
            Set(holeRoom.GetComponent<InsideMountainRoomHole>(), "_lockedDoor", Child(holeRoom, "LockedDoor"));
            // The guide is also built under the still-inactive base camp.
            BuildCampGuide(baseCamp.transform);
            // Activating the base camp wakes the hole room and the guide together, and the spawner
            // keeps the camp object.
            world._baseCamp = Activate(baseCamp);
            // Built last, so PrefabManager wakes after the rest of the world.
            BuildPrefabs();
        }

        /// <summary>
        /// The effects the sound manager plays, each a blank placeholder clip.
        /// </summary>
        public static readonly string[] SoundEffects = { "Emoji", "EmojiBubble", "Discovery", "HeartPickup", "LaserStart", "BombExplode", "McGuffinPickup", "FallSequenceKlunk", "TSBlink1", "TSBlink2", "TSBlink3" };

        /// <summary>
        /// The prefabs, blank placeholders with the parts the scripts use. They sit under an inactive
        /// holder, so they never run themselves, while their copies start active.
        /// </summary>
        private static void BuildPrefabs()
        {
            // The holder is made inactive and never activated, so nothing under it ever wakes,
            // even though Prefab activates each object.
            GameObject holder = Make("Prefabs", null);
            // PrefabManager sits on its own object outside the holder and is activated only once
            // all its fields are filled.
            PrefabManager prefabs = Make("PrefabManager", null, typeof(PrefabManager)).GetComponent<PrefabManager>();

            // Text bubble: a UI object whose DialogueMapper gets its bubble image, text, input
            // prompt and emoji root.
            GameObject text = Prefab(holder, "TextDialogueBubble", typeof(RectTransform), typeof(DialogueMapper));
            DialogueMapper textBubble = text.GetComponent<DialogueMapper>();
            GameObject inputPrompt = Child(text, "InputPrompt", typeof(RectTransform));
            Set(textBubble, "_bubbleSprite", Child(text, "Bubble", typeof(RectTransform), typeof(Image)).GetComponent<Image>());
            Text dialogueText = Child(text, "Text", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            dialogueText.rectTransform.sizeDelta = new Vector2(380f, 60f);
            Set(textBubble, "_dialogueText", dialogueText);
            Set(textBubble, "_inputPromptContainer", inputPrompt);
            Set(textBubble, "_inputPromptParent", Child(inputPrompt, "InputPromptParent", typeof(RectTransform)).transform);
            Set(textBubble, "_emojiRoot", Child(text, "EmojiRoot", typeof(RectTransform)).transform);
            // Set returns the mapper, so both timing fields are set in one chained call.
            Set(Set(textBubble, "_scaleTime", 0.25f), "_typingSpeed", 0.05f);
            prefabs._textDialogueBubble = text;

            GameObject emoji = Prefab(holder, "EmojiDialogueBubble", typeof(EmojiMapper));
            EmojiMapper emojiBubble = emoji.GetComponent<EmojiMapper>();
            Set(emojiBubble, "_talkBubble", Child(emoji, "TalkBubble", typeof(tk2dSlicedSprite)).GetComponent<tk2dSlicedSprite>());
            Set(emojiBubble, "_emojiRoot", Child(emoji, "EmojiRoot").transform);
            Set(emojiBubble, "_inputPromptContainer", Child(emoji, "InputPrompt"));
            Set(emojiBubble, "_textMesh", Child(emoji, "Text", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>());
            GameObject hiddenText = Child(emoji, "HiddenText", typeof(TextMesh), typeof(MeshRenderer));
            hiddenText.transform.localScale = new Vector3(10f, 10f, 1f);
            Set(emojiBubble, "_hiddenText", hiddenText.GetComponent<TextMesh>());
            Set(Set(emojiBubble, "_scaleTime", 0.25f), "_typingSpeed", 0.05f);
            prefabs._emojiDialogueBubble = emoji;

            prefabs._animatingInputButton = Prefab(holder, "AnimatingInputButton", typeof(tk2dSprite));
            prefabs._animatingInputButtonCanvas = Prefab(holder, "AnimatingInputButtonCanvas", typeof(RectTransform), typeof(PlatformAgnosticAnimatingButtonCanvas));
            prefabs._emojiSprite = Prefab(holder, "EmojiSprite", typeof(tk2dSprite));
            prefabs._emojiSpriteCanvas = Prefab(holder, "EmojiSpriteCanvas", typeof(RectTransform), typeof(Image));
            // Each sprite collection is a component on its own child of the holder, and the
            // manager keeps the component rather than the object.
            prefabs._emojiCollection = Prefab(holder, "EmojiCollection", typeof(tk2dSpriteCollectionData)).GetComponent<tk2dSpriteCollectionData>();
            prefabs._worldObjectsCollection = Prefab(holder, "WorldObjectsCollection", typeof(tk2dSpriteCollectionData)).GetComponent<tk2dSpriteCollectionData>();
            prefabs._worldObjectsCollectionCamp = Prefab(holder, "WorldObjectsCollectionCamp", typeof(tk2dSpriteCollectionData)).GetComponent<tk2dSpriteCollectionData>();
            prefabs._heartPickupFX = Prefab(holder, "HeartPickupFX", typeof(ParticleSystem));
            GameObject upgradePickup = Prefab(holder, "UpgradePickup", typeof(BoxCollider2D), typeof(tk2dSprite), typeof(UpgradePickup));
            // Trigger colliders make the pickup and the gas field report overlaps instead of
            // blocking.
            upgradePickup.GetComponent<BoxCollider2D>().isTrigger = true;
            prefabs._upgradePickup = upgradePickup;
            prefabs._spentMineral = Prefab(holder, "SpentMineral");
            Child(prefabs._spentMineral, "Sprite", typeof(tk2dSprite));
            prefabs._cannonProjectileHitFX = Prefab(holder, "CannonProjectileHitFX", typeof(ParticleSystem));
            prefabs._bigParticleHitFX = Prefab(holder, "BigParticleHitFX", typeof(ParticleSystem));
            GameObject pollen = Prefab(holder, "PollenGasField", typeof(CircleCollider2D), typeof(PollenGasField));
            pollen.GetComponent<CircleCollider2D>().isTrigger = true;
            pollen.layer = LayerMask.NameToLayer("Weapon");
            prefabs._pollenGasField = pollen;
            prefabs._holeHeartBreakFX = Prefab(holder, "HoleHeartBreakFX", typeof(RectTransform), typeof(Image), typeof(PoisoHeartbreakOverlayFX));
            prefabs._holeSkullAndCrossbonesFX = Prefab(holder, "HoleSkullAndCrossbonesFX", typeof(RectTransform), typeof(Image), typeof(PoisoHeartbreakOverlayFX));
            // For each of the five biomes, Forest for example, the lists read forest_small_1,
            // forest_small_2, forest_medium_1 and forest_large_1, with no giant sprites.
            foreach (string biome in new[] { "Prairie", "Forest", "Jungle", "Desert", "Snow" })
            {
                GameObject wallSprite = Prefab(holder, "SideWallSprite" + biome, typeof(tk2dSprite), typeof(SideWallSprite));
                SideWallSprite sprite = wallSprite.GetComponent<SideWallSprite>();
                sprite._smallSpriteNames = new System.Collections.Generic.List<string> { biome.ToLowerInvariant() + "_small_1", biome.ToLowerInvariant() + "_small_2" };
                sprite._mediumSpriteNames = new System.Collections.Generic.List<string> { biome.ToLowerInvariant() + "_medium_1" };
                sprite._largeSpriteNames = new System.Collections.Generic.List<string> { biome.ToLowerInvariant() + "_large_1" };
                sprite._giantSpriteNames = new System.Collections.Generic.List<string>();
                // The prefab goes into the public field named _sideWallSprite plus the biome, such
                // as _sideWallSpriteSnow. GetField with no flags sees only public fields, and a
                // biome without such a field gives null and a NullReferenceException here.
                typeof(PrefabManager).GetField("_sideWallSprite" + biome).SetValue(prefabs, wallSprite);
            }
            // Volcano walls use VolcanoSideWallSprite and have no name lists, so they are set
            // outside the loop.
            prefabs._sideWallSpriteVolcano = Prefab(holder, "SideWallSpriteVolcano", typeof(VolcanoSideWallSprite));
            prefabs._lavaBubbleLargeFX = Prefab(holder, "LavaBubbleLargeFX", typeof(ParticleSystem));
            prefabs._lavaSteamFX = Prefab(holder, "LavaSteamFX", typeof(ParticleSystem));
            prefabs._killEnemiesZoneHelperArrow = Prefab(holder, "KillEnemiesZoneHelperArrow", typeof(KillEnemiesZoneHelperArrow));
            Activate(prefabs.gameObject);
        }

        /// <summary>
        /// The camp guide by its tent, with the backpack that holds its gift.
        /// </summary>
        private static void BuildCampGuide(Transform baseCamp)
        {
            // Made under the base camp, which is still inactive, so the guide's Activate below
            // does not wake it yet.
            GameObject guide = Make("Sherpa", baseCamp, typeof(Sherpa));
            Sherpa sherpa = guide.GetComponent<Sherpa>();
            Set(sherpa, "_bodySprite", Child(guide, "Body", typeof(tk2dSprite)).GetComponent<tk2dSprite>());
            Set(sherpa, "_sleepingParticles", Child(guide, "SleepingParticles", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
            Set(sherpa, "_tentZPositionModifier", Child(guide, "Tent", typeof(VerticalZPositionModifier)).GetComponent<VerticalZPositionModifier>());
            Set(sherpa, "_promptTransform", Child(guide, "Prompt").transform);
            Set(sherpa, "_startledConversationKey", "Sherpa_Startled");
            Set(sherpa, "_sorryConversationKey", "Sherpa_Sorry");
            GameObject backpack = Child(guide, "Backpack", typeof(tk2dSprite));
            Set(sherpa, "_sherpaBackpack", backpack.GetComponent<tk2dSprite>());
            // The backpack's transform doubles as the heart suit's spawn point.
            Set(sherpa, "_heartSuitSpawnTransform", backpack.transform);
            Set(sherpa, "_heartSuitPauseTransform", Child(guide, "HeartSuitPause").transform);
            // Set after parenting, position is in world space, so the guide stands at (200, 300,
            // 0) wherever the camp is.
            guide.transform.position = new Vector3(200f, 300f, 0f);
            Activate(guide);
        }

        /// <summary>
        /// A camera cinematic with one target, whose place the script sets.
        /// </summary>
        private static Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics Cinematic(GameObject camera)
        {
            // Each call adds a separate cinematic component. Its target object is created at the
            // scene root, not under the camera.
            var cinematic = camera.AddComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DCinematics>();
            cinematic.CinematicTargets.Add(new Com.LuisPedroFonseca.ProCamera2D.CinematicTarget { TargetTransform = new GameObject("CinematicTarget").transform });
            return cinematic;
        }

        /// <summary>
        /// Activated at once, but under the holder this only sets the object's own flag, so fields
        /// set after this call still land before anything wakes.
        /// </summary>
        private static GameObject Prefab(GameObject holder, string name, params Type[] components) => Activate(Make(name, holder.transform, components));

        /// <summary>
        /// The credits screen: the manager reads the credits data and the scroller lays it out under its roots.
        /// </summary>
        private static void BuildCredits(Transform ui)
        {
            GameObject credits = Make("Credits", ui, typeof(RectTransform), typeof(CreditsManager), typeof(CreditsScroller));
            // Resources.Load gives null when no text asset named Credits exists, and that null is
            // stored as it is.
            Set(credits.GetComponent<CreditsManager>(), "_creditsJSON", Resources.Load<TextAsset>("Credits"));
            CreditsScroller scroller = credits.GetComponent<CreditsScroller>();
            Set(scroller, "_font", new Font());
            Set(scroller, "_titleSpacing", 40f);
            Set(scroller, "_endgameSpacing", 120f);
            Set(scroller, "_rootContentRect", Child(credits, "Content", typeof(RectTransform)).transform);
            Set(scroller, "_teamContentRoot", Child(credits, "Team", typeof(RectTransform)).transform);
            Set(scroller, "_emojiOneAttribution", Child(credits, "EmojiOneAttribution", typeof(RectTransform), typeof(Text)).GetComponent<Text>());
            // The two developer roots also get a VerticalLayoutGroup. Each child is named after
            // the field it fills, such as _developerNameRoot.
            foreach (string root in new[] { "_developerNameRoot", "_developerRoleRoot" })
                Set(scroller, root, Child(credits, root, typeof(RectTransform), typeof(VerticalLayoutGroup)).transform);
            // The remaining roots are plain RectTransforms, again named after their fields.
            foreach (string root in new[] { "_specialThanksGroup", "_specialThanksRoot", "_verySpecialThanksRoot", "_audioAssistantsNameRoot", "_audioAssistantsRoleRoot",
                "_translationRoot", "_inPersonRoot", "_alphaRoot", "_personalRoot", "_attributionsRoot" })
                Set(scroller, root, Child(credits, root, typeof(RectTransform)).transform);
            Activate(credits);
        }

        /// <summary>
        /// A new inactive object, so its fields can be set before it wakes.
        /// </summary>
        public static GameObject Make(string name, Transform parent, params Type[] components)
        {
            // Only Transform types such as RectTransform go to the constructor, where they replace
            // the default Transform. The object is still active at that point, so no other
            // component is added yet.
            var go = new GameObject(name, components.Where(typeof(Transform).IsAssignableFrom).ToArray());
            // Deactivated before the other components are added, so their Awake waits until
            // Activate.
            go.SetActive(false);
            // With a null parent the object stays at the scene root.
            if (parent != null)
                go.transform.SetParent(parent);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                go.AddComponent(type);
            return go;
        }

        /// <summary>
        /// Returns the same object so making and activating can nest in one expression. An object
        /// under an inactive parent stays asleep after this call.
        /// </summary>
        public static GameObject Activate(GameObject go)
        {
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Unlike Make, the child is created active at the scene root with every given component
        /// and only then parented. Those components are therefore added while it is active, and it
        /// counts as inactive only once it sits under an inactive parent.
        /// </summary>
        private static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var child = new GameObject(name, components);
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// Sets a serialized field, private ones included.
        /// </summary>
        public static T Set<T>(T target, string field, object value)
        {
            // A value of the wrong type makes SetValue throw ArgumentException. A value-type
            // target is boxed for SetValue, so the returned copy keeps the old value; only
            // reference types carry the change.
            Field(target.GetType(), field).SetValue(target, value);
            return target;
        }

        /// <summary>
        /// Reads a field the same way Set writes one and returns it boxed as object.
        /// </summary>
        public static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

        private static FieldInfo Field(Type type, string name)
        {
            // Walks up the base types because GetField never returns private fields declared on a
            // base class. The most derived match wins.
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                    return field;
            }
            // A misspelled field name fails here, naming the type and the field, instead of being
            // skipped.
            throw new MissingFieldException(type.Name, name);
        }
    }
}
