// The host's part: the scenes the Unity editor would hold, built in code with blank placeholder
// art (textures, clips and sounds that have only a name and a length).
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds every scene in code and keeps the objects that Session reaches by name. Each
    /// registered scene builder first clears the previous scene's parts, triggers and spawn
    /// counter.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The position in this array is the level number that LevelsManager, Configure and
        /// Session.Play use.
        /// </summary>
        public static readonly string[] Levels = { "Esterel", "Whistler", "Mega", "RedRocks" };
        /// <summary>
        /// The order matters: BuildLevel wires index 0 to accelerate, 1 to brake and so on, through
        /// 7 for nothing.
        /// </summary>
        public static readonly string[] Buttons = { "accelerate", "brake", "back", "front", "bb", "nohand", "superman", "nothing" };

        /// <summary>Objects of the loaded scene that the commands reach by name.</summary>
        public static readonly Dictionary<string, Component> Parts = new Dictionary<string, Component>();
        /// <summary>The start and finish lines, the letters and the tree, by object name.</summary>
        public static readonly List<GameObject> Triggers = new List<GameObject>();

        public static void Register()
        {
            foreach (string level in Levels)
            {
                // The index is copied into a local on each pass, so each lambda keeps its own
                // level number.
                int index = System.Array.IndexOf(Levels, level);
                // Each builder clears before building, so nothing from the previous scene stays
                // reachable by name.
                Host.RegisterScene(level, () => { Clear(); BuildLevel(index); });
            }
            Host.RegisterScene("Menu", () => { Clear(); BuildMenu(); });
            Host.RegisterScene("Vehicles", () => { Clear(); BuildVehicles(); });
        }

        static void Clear()
        {
            Parts.Clear();
            Triggers.Clear();
            // Resets the spawn counter, so each scene's first spawn point lands at x 100 again.
            points = 0;
        }

        public static T Part<T>(string name) where T : Component
        {
            Component part;
            // Returns null both for an unknown name and for a part of another type.
            return Parts.TryGetValue(name, out part) ? part as T : null;
        }

        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            T component = go.AddComponent<T>();
            // Registers the component by its object name. A later part with the same name replaces
            // the earlier one in Parts.
            Parts[name] = component;
            return component;
        }

        static T Hidden<T>(string name) where T : dfControl
        {
            T control = Add<T>(name);
            // The control is hidden as soon as it is built, and it stays registered by name.
            control.Hide();
            return control;
        }

        // ---- levels ----

        static void BuildLevel(int level)
        {
            // The game controller object carries every challenge mode, the input and the energy
            // manager as components of one object.
            GameObject gcObject = new GameObject("GameController");
            GameController gc = gcObject.AddComponent<GameController>();
            InputController input = gcObject.AddComponent<InputController>();
            EnergyManager energy = gcObject.AddComponent<EnergyManager>();
            CollectBike collect = gcObject.AddComponent<CollectBike>();
            Freestyle freestyle = gcObject.AddComponent<Freestyle>();
            TricksList tricksList = gcObject.AddComponent<TricksList>();
            Races races = gcObject.AddComponent<Races>();
            gcObject.AddComponent<TricksManager>();
            gcObject.AddComponent<AMan>();
            Parts["gc"] = gc;
            // The challenge configs are made before the HUD is built.
            Configure(gcObject, level, gc);

            // HUD
            energy.energySlider = Add<dfSlider>("energy");
            freestyle.pointsLabel = Add<dfLabel>("points");
            TricksDisplayPanel trickPanel = Add<TricksDisplayPanel>("tricks");
            trickPanel.freestyle = freestyle;
            trickPanel.tricksLabel = Add<dfLabel>("tricksLabel", trickPanel.transform);
            freestyle.trickUIPanel = trickPanel;
            tricksList.trickListUI = Add<dfLabel>("trickList");
            collect.collectUI = Add<BIKECollectUI>("letters");
            // Four letter sprites, all hidden at start. Each is named from the letter enum by its
            // index.
            collect.collectUI.letters = new dfSprite[4];
            for (int i = 0; i < 4; i++)
            {
                collect.collectUI.letters[i] = Add<dfSprite>("letter" + (BIKECollectUI.BIKE_LETTER)i, collect.collectUI.transform);
                collect.collectUI.letters[i].Hide();
            }
            races.accelerateBtn = Add<dfButton>("accelerateButton");
            races.timerSp = Add<dfSprite>("timerSprite");
            races.timerLabel = Add<dfLabel>("timer");
            EndOfChallengePanel end = Add<EndOfChallengePanel>("endPanel");
            // The end panel's dfPanel is hidden and the whole object is inactive. Session's Level
            // function needs both to be on before it reports the panel.
            end.gameObject.AddComponent<dfPanel>().Hide();
            end.goldMedal = Add<dfSprite>("gold", end.transform);
            end.silverMedal = Add<dfSprite>("silver", end.transform);
            end.bronzeMedal = Add<dfSprite>("bronze", end.transform);
            end.amountLabel = Add<dfLabel>("amount", end.transform);
            end.gameObject.SetActive(false);
            gc.endOfChallengePanel = end;
            MultiTouchButton[] touchButtons = new MultiTouchButton[Buttons.Length];
            for (int i = 0; i < Buttons.Length; i++)
            {
                touchButtons[i] = Add<MultiTouchButton>(Buttons[i] + "Button");
                // Buttons are 140 pixels square and 150 apart along x, so their areas never
                // overlap. Button 2 starts at x 310.
                touchButtons[i].screenArea = new Rect(10 + i * 150, 10, 140, 140);
            }
            input.accelerateBtn = touchButtons[0];
            input.brakeBtn = touchButtons[1];
            input.leanBackBtn = touchButtons[2];
            input.leanFrontBtn = touchButtons[3];
            input.bbBtn = touchButtons[4];
            input.nohandBtn = touchButtons[5];
            input.supermanBtn = touchButtons[6];
            input.nothingBtn = touchButtons[7];
            input.gc = gc;

            gc.angarCamera = Add<AngarCamera>("camera");
            gc.angarCamera.gameObject.AddComponent<Camera>();
            Tree tree = Add<Tree>("tree");
            tree.foliageAudioClip = new AudioClip("foliage", 1.0f);
            Triggers.Add(tree.gameObject);
            Add<BikeFollowObject>("follower");
            Add<Collider>("ground");
            // The tag is what tells this ground apart from the plain "ground".
            Add<Collider>("noRespawnGround").gameObject.tag = "NoRespawn";

            // Two skins of each kind, numbered 0 and 1. Each gets a blank texture whose name
            // carries that number.
            gc.bikeSkins = new BikeSkins[2];
            gc.wheelSkins = new WheelSkin[2];
            gc.pilotSKins = new PilotSkins[2];
            for (int i = 0; i < 2; i++)
            {
                gc.bikeSkins[i] = new BikeSkins { bikeSkin = (BikeSkins.BIKE_SKIN)i, bikeFrameTexture = new Texture("frame" + i), bikeBackTexture = new Texture("back" + i) };
                gc.wheelSkins[i] = new WheelSkin { wheelSkin = (WheelSkin.WHEEL_SKIN)i, wheelTexture = new Texture("wheel" + i) };
                gc.pilotSKins[i] = new PilotSkins { pilotSkin = (PilotSkins.PILOT_SKIN)i, pilotTexture = new Texture("pilot" + i) };
            }
            // The ragdoll is built first because the bike's fall handler holds it as its ragdoll
            // prefab.
            gc.bikeAndPilotPrefab = BuildBikeAndPilot(BuildRagdoll());
        }

        /// <summary>
        /// One config per challenge that LevelsManager counts for the level, races and pump-and-tracks
        /// in one array, with plain medal numbers.
        /// </summary>
        static void Configure(GameObject gcObject, int level, GameController gc)
        {
            // Also used by BuildMenu with a null game controller, so the triggers made there have
            // no game controller.
            Races races = gcObject.GetComponent<Races>();
            int raceCount = LevelsManager.raceGamesCount[level];
            int pumpCount = LevelsManager.pumpandtrackGamesCount[level];
            races.raceConfigs = new RaceConfig[raceCount + pumpCount];
            for (int i = 0, race = 0, pump = 0; i < races.raceConfigs.Length; i++)
            {
                // Races and pump tracks alternate, with pumps on odd slots while any remain. Once
                // races run out, every remaining slot is a pump. With 2 races and 1 pump: slot 0
                // is race 0, slot 1 is pump 0, slot 2 is race 1.
                bool isPump = (i % 2 == 1 && pump < pumpCount) || race == raceCount;
                int nb = isPump ? pump++ : race++;
                // Medal times grow by 10 per challenge of the same kind. For nb 1: gold 50, silver
                // 65, bronze 80.
                int gold = 40 + 10 * nb;
                // Every config gets its own spawn point and its own "start" and "finish" triggers,
                // so one scene holds several triggers sharing each of those names.
                races.raceConfigs[i] = new RaceConfig
                {
                    spawnPoint = Point(), startLine = Line("start", gc, ChallengeTrigger.TRIGGER_TYPE.START_LINE),
                    finishLine = Line("finish", gc, ChallengeTrigger.TRIGGER_TYPE.FINISH_LINE), isPumpAndTrack = isPump,
                    goldMedal = new RaceMedal { time = gold, cash = 300 }, silverMedal = new RaceMedal { time = gold + 15, cash = 200 },
                    bronzeMedal = new RaceMedal { time = gold + 30, cash = 100 }, avalancheParts = new Transform[0],
                    toDisableParts = new Transform[0], isFullAds = nb % 2 == 0, challengeTitle = (isPump ? "Pump track " : "Race ") + (nb + 1)
                };
            }
            Freestyle freestyle = gcObject.GetComponent<Freestyle>();
            // Freestyle medals are the same for every challenge: 1000, 2000 and 3000 points.
            freestyle.freestyleConfigs = new FreestyleConfig[LevelsManager.freestylePointsGamesCount[level]];
            for (int i = 0; i < freestyle.freestyleConfigs.Length; i++)
            {
                freestyle.freestyleConfigs[i] = new FreestyleConfig
                {
                    spawnPoint = Point(), startLine = Line("start", gc, ChallengeTrigger.TRIGGER_TYPE.START_LINE),
                    finishLine = Line("finish", gc, ChallengeTrigger.TRIGGER_TYPE.FINISH_LINE),
                    bronzeMedal = new FreestyleMedal { points = 1000, cash = 100 }, silverMedal = new FreestyleMedal { points = 2000, cash = 200 },
                    goldMedal = new FreestyleMedal { points = 3000, cash = 300 }, toDisableParts = new Transform[0],
                    isFullAds = i % 2 == 0, challengeTitle = "Freestyle " + (i + 1)
                };
            }
            // Trick-list challenges cycle through these four lists, so challenge 4 reuses the
            // first.
            TRICK[][] lists = { new[] { TRICK.NOHAND, TRICK.SUPERMAN }, new[] { TRICK.NOTHING, TRICK.FLIP }, new[] { TRICK.BIGBROTHER, TRICK.MANUAL }, new[] { TRICK.NOHAND, TRICK.NOTHING, TRICK.FLIP } };
            TricksList tricksList = gcObject.GetComponent<TricksList>();
            tricksList.tricksConfigs = new TricksConfig[LevelsManager.freestyleTLGamesCount[level]];
            for (int i = 0; i < tricksList.tricksConfigs.Length; i++)
            {
                tricksList.tricksConfigs[i] = new TricksConfig
                {
                    spawnPoint = Point(), startLine = Line("start", gc, ChallengeTrigger.TRIGGER_TYPE.START_LINE),
                    finishLine = Line("finish", gc, ChallengeTrigger.TRIGGER_TYPE.FINISH_LINE), tricks = lists[i % lists.Length],
                    cash = 500, toDisableParts = new Transform[0], isFullAds = i % 2 == 0, challengeTitle = "Trick list " + (i + 1)
                };
            }
            CollectBike collect = gcObject.GetComponent<CollectBike>();
            collect.collectBikeConfigs = new CollectBikeConfig[LevelsManager.collectGamesCount[level]];
            for (int i = 0; i < collect.collectBikeConfigs.Length; i++)
            {
                collect.collectBikeConfigs[i] = new CollectBikeConfig
                {
                    spawnPoint = Point(), finishLine = Line("finish", gc, ChallengeTrigger.TRIGGER_TYPE.FINISH_LINE),
                    BLetter = Line("B", gc, ChallengeTrigger.TRIGGER_TYPE.LETTER).transform, ILetter = Line("I", gc, ChallengeTrigger.TRIGGER_TYPE.LETTER).transform,
                    KLetter = Line("K", gc, ChallengeTrigger.TRIGGER_TYPE.LETTER).transform, ELetter = Line("E", gc, ChallengeTrigger.TRIGGER_TYPE.LETTER).transform,
                    goldMedal = new CollectMedal { cash = 400 }, silverMedal = new CollectMedal { cash = 250 }, bronzeMedal = new CollectMedal { cash = 100 },
                    toDisableParts = new Transform[0], isFullAds = i % 2 == 0, challengeTitle = "Collect B-I-K-E " + (i + 1)
                };
            }
        }

        /// <summary>
        /// Counts the spawn points made since the last Clear. Point uses it to give each one its
        /// own x.
        /// </summary>
        static int points;

        static Transform Point()
        {
            points++;
            Transform point = new GameObject("spawn").transform;
            // Spawn points line up along x, 100 apart in order of creation: the first at 100, the
            // second at 200.
            point.position = new Vector3(points * 100, 0, 0);
            return point;
        }

        static Collider Line(string name, GameController gc, ChallengeTrigger.TRIGGER_TYPE type)
        {
            GameObject line = new GameObject(name);
            ChallengeTrigger trigger = line.AddComponent<ChallengeTrigger>();
            trigger.type = type;
            trigger.gc = gc;
            Collider collider = line.AddComponent<Collider>();
            // A trigger collider, listed in Triggers so Session's "enter" can find it by name.
            collider.isTrigger = true;
            Triggers.Add(line);
            return collider;
        }

        static AnimationClip Clip(pilotAnimation.PilotAnimationState state)
        {
            // States at or after NOHAND in the enum's order hold their last pose. Earlier states
            // loop.
            bool held = state >= pilotAnimation.PilotAnimationState.NOHAND;
            return new AnimationClip(state.ToString(), 1.0f, held ? WrapMode.ClampForever : WrapMode.Loop);
        }

        static Transform BuildRagdoll()
        {
            GameObject ragdoll = new GameObject("Ragdoll");
            // Tagged "Player", the same tag the pilot object gets.
            ragdoll.tag = "Player";
            ragdoll.AddComponent<Rigidbody>();
            Host.MakePrefab(ragdoll);
            return ragdoll.transform;
        }

        /// <summary>
        /// The bike-and-pilot prefab: body, handlebar, centre of mass, forks, two suspensions with a
        /// wheel each, and the pilot.
        /// </summary>
        static Transform BuildBikeAndPilot(Transform ragdoll)
        {
            GameObject bike = new GameObject("BikeAndPilot");
            bike.tag = "Bike";
            bike.AddComponent<Rigidbody>();
            bike.AddComponent<Collider>();
            BikeControl control = bike.AddComponent<BikeControl>();
            control.force = 200;
            V2DInputController bikeInput = bike.AddComponent<V2DInputController>();
            fallHandler fall = bike.AddComponent<fallHandler>();
            bike.AddComponent<RespawnPosition>();
            Animation animation = bike.AddComponent<Animation>();
            foreach (pilotAnimation.PilotAnimationState state in System.Enum.GetValues(typeof(pilotAnimation.PilotAnimationState)))
            {
                // Each clip is stored under its state's name, the same name Session uses when it
                // asks which states play.
                animation.AddClip(Clip(state), state.ToString());
            }
            bike.AddComponent<pilotAnimation>();
            BikeSounds sounds = bike.AddComponent<BikeSounds>();
            sounds.pedalingClip = new AudioClip("pedaling", 1.0f);
            sounds.brakingClip = new AudioClip("braking", 1.0f);
            sounds.releasingClip = new AudioClip("releasing", 1.0f);
            sounds.suspensionClip = new AudioClip("suspension", 0.5f);
            BikeSkinManager bikeSkin = bike.AddComponent<BikeSkinManager>();
            WheelSkinsManager wheelSkin = bike.AddComponent<WheelSkinsManager>();
            PilotSkinsManager pilotSkin = bike.AddComponent<PilotSkinsManager>();

            Transform t = bike.transform;
            new GameObject("handlebar").transform.parent = t;
            // Child registers each part by name, so "COM", "fork", "pilot", the suspensions and
            // the wheels are all reachable through Scenes.Part.
            control.COM = Child("COM", t, new Vector3(0, 0.4f, 0));
            bikeSkin.frameRenderer = Child("frame", t, Vector3.zero).gameObject.AddComponent<MeshRenderer>();
            bikeSkin.triangleRenderer = Child("triangle", t, Vector3.zero).gameObject.AddComponent<MeshRenderer>();
            // The fork's local position is what the "fork" state key and HardLanding report.
            control.Fork = Child("fork", t, new Vector3(0.5f, 0.3f, 0));
            control.backFork = Child("backFork", t, new Vector3(-0.3f, 0.2f, 0));
            wheelSkin.wheelRenderers = new MeshRenderer[2];
            Wheel front = BuildWheel(t, SuspensionType.FORWARD, WheelType.FORWARD, "ForwardWheel", new Vector3(0.55f, 0, 0), sounds);
            Wheel back = BuildWheel(t, SuspensionType.BACK, WheelType.BACK, "BackWheel", new Vector3(-0.55f, 0, 0), sounds);
            // Index 0 is the front wheel. Session's "skins" key reads index 0.
            wheelSkin.wheelRenderers[0] = front.GetComponent<MeshRenderer>();
            wheelSkin.wheelRenderers[1] = back.GetComponent<MeshRenderer>();
            bikeInput.frontWheel = front;
            bikeInput.backWheel = back;
            // The pilot sits 1 unit above the bike's origin, tagged "Player", with its own
            // collider. The fall handler holds it as its pilot.
            Transform pilot = Child("pilot", t, new Vector3(0, 1.0f, 0));
            pilot.gameObject.tag = "Player";
            pilot.gameObject.AddComponent<Collider>();
            pilotSkin.pilotRenderer = pilot.gameObject.AddComponent<SkinnedMeshRenderer>();
            fall.pilot = pilot.gameObject;
            fall.ragdollPrefab = ragdoll;
            Host.MakePrefab(bike);
            return t;
        }

        static Transform Child(string name, Transform parent, Vector3 localPosition)
        {
            Transform child = new GameObject(name).transform;
            child.parent = parent;
            child.localPosition = localPosition;
            // Registers the transform by name, replacing any earlier part with that name. In the
            // Vehicles scene the second "backSuspension", the Moto's, is the one kept.
            Parts[name] = child;
            return child;
        }

        static Wheel BuildWheel(Transform bike, SuspensionType side, WheelType type, string name, Vector3 at, BikeSounds sounds)
        {
            // The suspension sits at the wheel's offset, and the wheel is its child at zero
            // offset. Moving the suspension therefore carries the wheel.
            Transform suspensionTransform = Child(side == SuspensionType.FORWARD ? "forwardSuspension" : "backSuspension", bike, at);
            Suspension suspension = suspensionTransform.gameObject.AddComponent<Suspension>();
            suspension.type = side;
            suspension.suspensionJoint = suspensionTransform.gameObject.AddComponent<ConfigurableJoint>();
            // This limit of 0.2 is the travel HardLanding pushes each suspension to.
            suspension.suspensionJoint.linearLimit = new SoftJointLimit { limit = 0.2f };
            Transform wheelTransform = Child(name, suspensionTransform, Vector3.zero);
            wheelTransform.gameObject.tag = "Bike";
            wheelTransform.gameObject.AddComponent<Rigidbody>();
            wheelTransform.gameObject.AddComponent<MeshRenderer>();
            Wheel wheel = wheelTransform.gameObject.AddComponent<Wheel>();
            wheel.type = type;
            wheel.suspension = suspension;
            wheel.bs = sounds;
            return wheel;
        }

        // ---- menu ----

        static void BuildMenu()
        {
            dfPanel bonusPanel = Hidden<dfPanel>("bonusPanel");
            // The balance label starts hidden, and MenuStart shows it when the menu starts. The
            // same label's component holds the bonus panel and the panels it disables.
            gd balance = Hidden<dfLabel>("balance").gameObject.AddComponent<gd>();
            balance.gdBegBon = bonusPanel;
            balance.panelToDisable = Add<dfPanel>("levelsPanel");
            balance.panelToDisable2 = Add<dfPanel>("challengesPanel");
            gdsimple shopBalance = Hidden<dfLabel>("shopBalance").gameObject.AddComponent<gdsimple>();
            GPaymnetManagerExample shop = Add<GPaymnetManagerExample>("shop");
            // The shop keeps the two balance displays, one of each kind.
            shop.gds = new[] { balance };
            shop.gdss = new[] { shopBalance };
            shop.buyOkPopup = Add<InAppBuyOkPopup>("popup");
            shop.buyOkPopup.gameObject.AddComponent<dfPanel>().Hide();
            shop.buyOkPopup.itemLabel = Add<dfLabel>("popupLabel", shop.buyOkPopup.transform);
            shop.gameObject.AddComponent<MenuStart>();

            ChallengeConfigsToUIWrapper wrapper = Add<ChallengeConfigsToUIWrapper>("challenges");
            // One holder per level, in the order of Levels. Each carries that level's configs,
            // built as in a level but flagged for the main menu, so the wrapper can read challenge
            // titles and objectives.
            wrapper.gcs = new Transform[Levels.Length];
            for (int level = 0; level < Levels.Length; level++)
            {
                GameObject holder = new GameObject("holder" + level);
                holder.AddComponent<CollectBike>().isMainMenu = true;
                holder.AddComponent<Freestyle>().isMainMenu = true;
                holder.AddComponent<TricksList>().isMainMenu = true;
                holder.AddComponent<Races>().isMainMenu = true;
                Configure(holder, level, null);
                wrapper.gcs[level] = holder.transform;
            }
            Add<AndroidNativeExampleBase>("androidNative");
        }

        // ---- vehicles ----

        static void BuildVehicles()
        {
            VehicleChoose chooser = Add<VehicleChoose>("chooser");
            // Child with a null parent builds a root object, still registered by name.
            chooser.Coupe = Child("Coupe", null, Vector3.zero).gameObject;
            chooser.PickUp = Child("PickUp", null, Vector3.zero).gameObject;
            chooser.BigFoot = Child("BigFoot", null, Vector3.zero).gameObject;
            chooser.Moto = Child("Moto", null, Vector3.zero).gameObject;
            chooser.Bike = Child("Bike", null, Vector3.zero).gameObject;
            chooser.spawnPoint = new GameObject("spawnPoint");
            chooser.spawnPoint.transform.position = new Vector3(0, 2, 0);

            BikeFork fork = chooser.Bike.AddComponent<BikeFork>();
            // The bike's fork parts use the same offsets as the level bike's fork and suspension.
            fork.suspension = Child("forwardSuspension", chooser.Bike.transform, new Vector3(0.55f, 0, 0)).gameObject;
            fork.fork = Child("bikeFork", chooser.Bike.transform, new Vector3(0.5f, 0.3f, 0)).gameObject;
            BikeBackFork backFork = chooser.Bike.AddComponent<BikeBackFork>();
            backFork.suspension = Child("backSuspension", chooser.Bike.transform, new Vector3(-0.55f, 0, 0)).gameObject;
            backFork.fork = Child("bikeBackFork", chooser.Bike.transform, new Vector3(-0.3f, 0.2f, 0)).gameObject;
            BikeBackForkMod mod = chooser.Moto.AddComponent<BikeBackForkMod>();
            // The Moto's back suspension reuses the name "backSuspension" and replaces the Bike's
            // entry in Parts.
            mod.suspension = Child("backSuspension", chooser.Moto.transform, new Vector3(-0.6f, -0.1f, 0)).gameObject;
            mod.backFork = Child("motoBackFork", chooser.Moto.transform, new Vector3(-0.3f, 0.2f, 0));
        }
    }

    /// <summary>
    /// What the menu does when it opens: starts the shop once and shows the balance labels.
    /// </summary>
    public class MenuStart : MonoBehaviour
    {
        void Start()
        {
            // The shop is started only if it is not already, so entering the menu again does not
            // start it a second time.
            if (!GPaymnetManagerExample.isInited) GPaymnetManagerExample.init();
            // Shows the two balance labels that BuildMenu built hidden.
            Scenes.Part<dfLabel>("balance").Show();
            Scenes.Part<dfLabel>("shopBalance").Show();
        }
    }
}
