// The host's part at run time: frames with touches held, the physics' reports, and the menu's
// buttons, typed one command a line; after each command it tells what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SA.Android.Ad;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Holds one run of the tool. `last` keeps the state printed after the previous command, so
    /// each command prints only what it changed. Scene builders are registered with the host once
    /// per process, not once per session.
    /// </summary>
    public class Session
    {
        public const string Help =
            "commands: load SCENE | frames N [accelerate brake back front bb nohand superman nothing] |\n" +
            "  ground both|back|front|none [norespawn] | hardlanding | enter start|finish|B|I|K|E|tree |\n" +
            "  speed VX VY | turn DEGREES [FRAMES] | pause | resume | camera next|previous | objectives |\n" +
            "  tab N | level N | challenges | progress | unlock N | buy SKU | play N | click TEXT | state | help\n" +
            "scenes: Esterel Whistler Mega RedRocks Menu Vehicles";

        /// <summary>
        /// Static, so a second Session in the same process does not register the scenes a second
        /// time.
        /// </summary>
        static bool registered;
        /// <summary>
        /// Maps each state key to the text it had after the previous command; replaced by a fresh
        /// dictionary after every Run.
        /// </summary>
        Dictionary<string, string> last = new Dictionary<string, string>();

        public Session()
        {
            if (!registered) Scenes.Register();
            registered = true;
        }

        /// <summary>Runs one command line and returns what it prints.</summary>
        public string Run(string line)
        {
            StringBuilder output = new StringBuilder();
            // Splits on spaces and drops empty entries, so "frames   3" gives two words and a
            // blank line gives none.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line returns nothing at all, and it also skips the state comparison, so
            // `last` stays as it was.
            if (words.Length == 0) return string.Empty;
            try
            {
                // The verb is lowercased but the arguments keep their case. Scene, button and
                // trigger names must therefore match exactly, for example "load Menu", not "load
                // menu".
                string answer = Execute(words[0].ToLowerInvariant(), words.Skip(1).ToArray());
                if (!string.IsNullOrEmpty(answer)) output.AppendLine(answer);
            }
            catch (FormatException) { output.AppendLine("a number was expected: " + line); }
            catch (IndexOutOfRangeException) { output.AppendLine("missing or wrong value: " + line); }
            // The state is read even when the command failed, so a partial effect still shows.
            Dictionary<string, string> now = State();
            foreach (KeyValuePair<string, string> item in now)
            {
                string before;
                // A key is printed when it is new or its text changed. A key that vanished, such
                // as the "letters" key when the panel is hidden, is not printed. For example,
                // after "load Menu" the line "scene: Menu" appears, and later commands in the same
                // scene do not repeat it.
                if (!last.TryGetValue(item.Key, out before) || before != item.Value) output.AppendLine(item.Key + ": " + item.Value);
            }
            last = now;
            // Trims only '\n'. Any '\r' that AppendLine leaves at the end stays.
            return output.ToString().TrimEnd('\n');
        }

        string Execute(string command, string[] args)
        {
            // Looked up before the switch. Only the level commands in the second switch need a
            // game controller and rider; the first switch works in any scene.
            GameController gc = Scenes.Part<GameController>("gc");
            V2DInputController rider = gc != null ? gc.getBikeIC() : null;
            switch (command)
            {
                case "help": return Help;
                // Empties `last`, so Run's comparison treats every key as new and prints the whole
                // state.
                case "state": last.Clear(); return string.Empty;
                case "load":
                    // Refused before Application.LoadLevel, so an unknown name leaves the current
                    // scene and its Parts untouched.
                    if (!Host.HasScene(args[0])) return "no scene " + args[0];
                    Application.LoadLevel(args[0]);
                    // One frame after loading lets the new scene's objects run before the state is
                    // read.
                    Host.Frame();
                    return string.Empty;
                case "frames": return Frames(int.Parse(args[0]), args.Skip(1).ToArray());
                case "click":
                    string text = string.Join(" ", args);
                    // Matches the full joined text against the buttons drawn in the last GUI pass,
                    // so labels that contain spaces work.
                    if (!GUI.lastButtons.Contains(text)) return "no button " + text;
                    Host.Click(text);
                    // Two frames after the click give the button's effect time to show before the
                    // state is read.
                    Host.Frames(2);
                    return string.Empty;
                case "tab": LevelsManager.setGameType(int.Parse(args[0])); return "game type " + LevelsManager.gameType;
                case "level": LevelsManager.setLevelNumber(int.Parse(args[0])); return "level " + LevelsManager.getLevelName(LevelsManager.getLevelNb()).Replace("\n", " ");
                case "challenges": return Challenges();
                case "progress": return Progress();
                case "unlock": return Unlock(int.Parse(args[0]));
                case "buy":
                    GPaymnetManagerExample.purchase(args[0]);
                    // Four frames follow the purchase call before the state is read.
                    Host.Frames(4);
                    return string.Empty;
                case "play": return Play(int.Parse(args[0]));
            }
            // Every name here is handled by the second switch. "objectives" has no case of its own
            // and reaches the default branch.
            string[] levelCommands = { "ground", "hardlanding", "enter", "speed", "turn", "pause", "resume", "camera", "objectives" };
            if (!levelCommands.Contains(command)) return "unknown command " + command + " (help lists them)";
            // Tells the two cases apart: no game controller means the scene is not a level; a
            // controller without a rider gets "no rider".
            if (rider == null) return gc == null ? "not in a level: " + command : "no rider";
            switch (command)
            {
                case "ground": return Ground(rider, args);
                case "hardlanding": return HardLanding(rider);
                case "enter":
                    // Several triggers can share a name, because each challenge config builds its
                    // own "start" and "finish". The first active one in the Triggers list is
                    // chosen.
                    GameObject target = Scenes.Triggers.FirstOrDefault(t => t.name == args[0] && t.activeInHierarchy);
                    if (target == null) return "nothing active named " + args[0];
                    // Fakes the physics report by calling the trigger's handler directly with the
                    // rider's collider.
                    target.SendMessage("OnTriggerEnter", rider.GetComponent<Collider>());
                    return string.Empty;
                case "speed":
                    // Sets the velocity only. Frames is what moves the rider by it, so "speed 2 0"
                    // followed by "frames 10" moves the rider 20 times Time.deltaTime along x.
                    rider.rigidbody.velocity = new Vector3(Number(args[0]), Number(args[1]), 0);
                    return string.Empty;
                // The frame count is optional and defaults to 1, so "turn 90" turns the whole 90
                // degrees in one frame.
                case "turn": return Turn(rider, Number(args[0]), args.Length > 1 ? int.Parse(args[1]) : 1);
                case "pause":
                    // Pausing takes one frame to show. Resuming clears the input's pause flag and
                    // also calls unsetPauseMode, without stepping a frame.
                    gc.GetComponent<InputController>().setPauseControl(true);
                    Host.Frame();
                    return string.Empty;
                case "resume":
                    gc.GetComponent<InputController>().setPauseControl(false);
                    gc.unsetPauseMode();
                    return string.Empty;
                case "camera":
                    if (args[0] == "next") gc.angarCamera.setNextMode();
                    else if (args[0] == "previous") gc.angarCamera.setPreviousMode();
                    else return "camera next or camera previous";
                    return string.Empty;
                default: return string.Join("\n", gc.GetObjectives());
            }
        }

        static float Number(string text)
        {
            // Uses the invariant culture so "1.5" parses the same on any machine locale.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>Runs frames holding the named touch buttons; the rider moves by its speed.</summary>
        string Frames(int count, string[] buttons)
        {
            // Builds one stationary touch per named button. The finger id is the touch's position
            // in the list.
            List<Touch> touches = new List<Touch>();
            foreach (string name in buttons)
            {
                // Buttons are found as "<name>Button", matching the names Scenes gives the touch
                // buttons. The first unknown name returns before any frame runs or any touch is
                // set.
                MultiTouchButton button = Scenes.Part<MultiTouchButton>(name + "Button");
                if (button == null) return "no button " + name;
                Rect area = button.screenArea;
                // Presses at the centre of the button's area. For example, accelerate at Rect(10,
                // 10, 140, 140) gives (80, 80), and brake at x 160 gives (230, 80).
                touches.Add(new Touch(touches.Count, new Vector2(area.x + area.width / 2, area.y + area.height / 2), TouchPhase.Stationary));
            }
            // The touches stay held for every frame of the loop and are released once it ends.
            Input.touches = touches.ToArray();
            for (int i = 0; i < count; i++)
            {
                // Looked up again on each frame because a frame can change the scene, and with it
                // the game controller and rider.
                GameController gc = Scenes.Part<GameController>("gc");
                V2DInputController rider = gc != null ? gc.getBikeIC() : null;
                if (rider != null) rider.transform.position += rider.rigidbody.velocity * Time.deltaTime;
                Host.Frame();
            }
            // Releases all touches, so buttons are not still held during later commands.
            Input.touches = new Touch[0];
            return string.Empty;
        }

        string Ground(V2DInputController rider, string[] args)
        {
            string wheels = args[0];
            // Checked before any contact is sent, so a bad word changes nothing.
            if (wheels != "both" && wheels != "back" && wheels != "front" && wheels != "none") return "ground both, back, front or none";
            // "norespawn" selects the collider that Scenes tags "NoRespawn" instead of the plain
            // ground.
            Collider ground = Scenes.Part<Collider>(args.Contains("norespawn") ? "noRespawnGround" : "ground");
            // "none" sends neither wheel an enter. Each wheel that was colliding gets an exit
            // instead.
            Contact(rider.backWheel, ground, wheels == "both" || wheels == "back");
            Contact(rider.frontWheel, ground, wheels == "both" || wheels == "front");
            Host.Frame();
            return string.Empty;
        }

        static void Contact(Wheel2D wheel, Collider ground, bool touches)
        {
            // A touching wheel always gets an enter, even if it was already colliding. An exit is
            // sent only to a wheel that was colliding, so an airborne wheel gets no spurious exit.
            if (touches) wheel.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
            else if (wheel.isColliding) wheel.gameObject.SendMessage("OnCollisionExit", new Collision(ground));
        }

        /// <summary>
        /// Both wheels land and both suspensions go to full travel for a moment; tells where the fork
        /// stood then (the state is read after the suspensions are back at rest).
        /// </summary>
        string HardLanding(V2DInputController rider)
        {
            // Both wheels report contact with the plain ground before the suspensions are moved.
            Collider ground = Scenes.Part<Collider>("ground");
            Contact(rider.backWheel, ground, true);
            Contact(rider.frontWheel, ground, true);
            Transform[] suspensions = { rider.backWheel.suspension.transform, rider.frontWheel.suspension.transform };
            Vector3[] rest = { suspensions[0].localPosition, suspensions[1].localPosition };
            // Each suspension is raised by its joint's linear limit. With the 0.2 set in
            // Scenes.BuildWheel, a suspension at (-0.55, 0, 0) goes to (-0.55, 0.2, 0).
            suspensions[0].localPosition = rest[0] + new Vector3(0, rider.backWheel.suspension.suspensionJoint.linearLimit.limit, 0);
            suspensions[1].localPosition = rest[1] + new Vector3(0, rider.frontWheel.suspension.suspensionJoint.linearLimit.limit, 0);
            // Two frames at full travel let the fork follow the suspensions before its position is
            // read.
            Host.Frames(2);
            string fork = "fork at full travel: " + rider.GetComponent<BikeControl>().Fork.localPosition;
            // The rest positions saved before the change are restored, and one more frame runs, so
            // the state printed afterwards reflects the suspensions back at rest.
            suspensions[0].localPosition = rest[0];
            suspensions[1].localPosition = rest[1];
            Host.Frame();
            return fork;
        }

        string Turn(V2DInputController rider, float degrees, int frames)
        {
            // Frames below 1 are refused first, so the division never sees zero. Each frame's step
            // must be under 180 degrees: "turn 360 4" turns 90 a frame and is accepted, while
            // "turn 360 2" gives 180 and is refused.
            if (frames < 1 || Math.Abs(degrees / frames) >= 180) return "turn less than 180 degrees a frame";
            for (int i = 0; i < frames; i++)
            {
                // Rotates about the z axis, the axis the state reports as "turned".
                rider.transform.Rotate(new Vector3(0, 0, 1), degrees / frames);
                Host.Frame();
            }
            return string.Empty;
        }

        // ---- the menu's buttons ----

        static string Challenges()
        {
            // The challenges wrapper exists only in the Menu scene, so its absence means the menu
            // is not loaded.
            ChallengeConfigsToUIWrapper wrapper = Scenes.Part<ChallengeConfigsToUIWrapper>("challenges");
            if (wrapper == null) return "not in the menu";
            int level = LevelsManager.getLevelNb();
            StringBuilder list = new StringBuilder();
            // No count is stored. The loop runs while LevelsManager reports the next challenge of
            // the current level and game type, so a level with none prints an empty list.
            for (int i = 0; LevelsManager.isExisting(level, LevelsManager.gameType, i); i++)
            {
                list.AppendLine(i + " " + wrapper.getChallengeTitle(i) + " medal " + LevelsManager.getMedal(level, LevelsManager.gameType, i));
                // Empty objective strings are skipped, so a challenge may list fewer objectives
                // than the wrapper returns.
                foreach (string objective in wrapper.GetObjectives(i)) if (objective != string.Empty) list.AppendLine("    " + objective);
            }
            return list.ToString().TrimEnd('\n');
        }

        static string Progress()
        {
            StringBuilder list = new StringBuilder();
            for (int i = 0; i < LevelsManager.LEVELS_COUNT; i++)
            {
                // "0.#" prints at most one decimal, so 33.33 becomes "33.3" and 100 becomes "100".
                // A locked level also shows its price.
                list.AppendLine(i + " " + LevelsManager.getLevelName(i).Replace("\n", " ") + ": " + LevelsManager.getLevelCompletion(i).ToString("0.#", CultureInfo.InvariantCulture) + "% "
                    + (LevelsManager.isLevUnlocked(i) ? "unlocked" : "locked, " + LevelsManager.getLevelPrice(i) + "$"));
            }
            // The StringBuilder is turned into its text by the concatenation, and the total line
            // follows after the last level line.
            return list + "total: " + LevelsManager.getTotalCompletion().ToString("0.#", CultureInfo.InvariantCulture) + "%";
        }

        static string Unlock(int level)
        {
            // The price is charged only for a level that is still locked.
            if (LevelsManager.isLevUnlocked(level)) return "already unlocked";
            // tryToUnlockLevel decides whether the coins cover the price. The level itself is
            // unlocked on the next line, only after that returns true.
            if (!LevelsManager.tryToUnlockLevel(LevelsManager.getLevelPrice(level))) return "not enough coins";
            LevelsManager.unlockLev(level);
            dfLabel balance = Scenes.Part<dfLabel>("balance");
            // The balance label exists only in the Menu scene. There it is asked to redraw so it
            // shows the coins left.
            if (balance != null) balance.GetComponent<gd>().RefreshD();
            return "unlocked " + LevelsManager.getLevelName(level).Replace("\n", " ");
        }

        static string Play(int gameNb)
        {
            int level = LevelsManager.getLevelNb();
            // The challenge is checked before the lock, so a missing challenge reports "no
            // challenge" even on a locked level.
            if (!LevelsManager.isExisting(level, LevelsManager.gameType, gameNb)) return "no challenge " + gameNb;
            if (!LevelsManager.isLevUnlocked(level)) return "level locked";
            // gameNb is set before the scene loads so the level starts the chosen challenge. The
            // level index picks the scene name from Scenes.Levels, so both lists must stay in the
            // same order.
            LevelsManager.gameNb = gameNb;
            Application.LoadLevel(Scenes.Levels[level]);
            Host.Frame();
            return string.Empty;
        }

        // ---- what the player sees ----

        public Dictionary<string, string> State()
        {
            // Builds the full state each time. Run compares it key by key with the previous one.
            Dictionary<string, string> s = new Dictionary<string, string>();
            s["scene"] = Application.loadedLevelName;
            // The first four keys are filled in every scene. The rest depend on which scene parts
            // exist.
            s["balance"] = CritV.ggmdb().ToString();
            s["ads shown"] = SA_Singleton<AndroidAdMobController>.instance.shownCount.ToString();
            s["ads removed"] = AMan.isADisabled().ToString();
            GameController gc = Scenes.Part<GameController>("gc");
            if (gc != null) Level(s, gc);
            // Only the menu registers a part named "challenges", so this detects the Menu scene.
            if (Scenes.Part<Component>("challenges") != null) Menu(s);
            VehicleChoose chooser = Scenes.Part<VehicleChoose>("chooser");
            if (chooser != null)
            {
                // Lists only the active vehicles, each with its position.
                s["vehicles"] = string.Join(" ", new[] { chooser.Coupe, chooser.PickUp, chooser.BigFoot, chooser.Moto, chooser.Bike }.Where(v => v.activeSelf).Select(v => v.name + " at " + v.transform.position));
                s["bike fork"] = Scenes.Part<Transform>("bikeFork").localPosition.ToString();
                s["bike back fork"] = Scenes.Part<Transform>("bikeBackFork").localEulerAngles.ToString();
                s["moto back fork"] = Scenes.Part<Transform>("motoBackFork").localEulerAngles.ToString();
                s["buttons"] = string.Join(", ", GUI.lastButtons);
            }
            return s;
        }

        /// <summary>
        /// Fills the keys shown while in a level. The rider keys are skipped when the game
        /// controller has no rider.
        /// </summary>
        static void Level(Dictionary<string, string> s, GameController gc)
        {
            Races races = gc.GetComponent<Races>();
            s["challenge"] = LevelsManager.gameType + " " + LevelsManager.gameNb;
            s["time scale"] = Time.timeScale.ToString(CultureInfo.InvariantCulture);
            s["timer"] = races.timerSp.IsVisible ? races.timerLabel.Text : "hidden";
            s["accelerate button"] = races.accelerateBtn.IsVisible ? "shown" : "hidden";
            // The slider value is shown rounded to a whole number.
            s["energy"] = Scenes.Part<dfSlider>("energy").Value.ToString("0");
            Shown(s, "points", Scenes.Part<dfLabel>("points"));
            Shown(s, "tricks", Scenes.Part<dfLabel>("tricksLabel"));
            Shown(s, "trick list", Scenes.Part<dfLabel>("trickList"));
            BIKECollectUI letters = Scenes.Part<BIKECollectUI>("letters");
            // One entry per letter sprite: the enum's name for that index when shown, an
            // underscore when hidden. The key is set only while the letters panel is active.
            if (letters.gameObject.activeSelf) s["letters"] = string.Join("", letters.letters.Select((l, i) => l.IsVisible ? ((BIKECollectUI.BIKE_LETTER)i).ToString() : "_"));
            EndOfChallengePanel end = gc.endOfChallengePanel;
            if (end.gameObject.activeSelf && end.GetComponent<dfPanel>().IsVisible)
            {
                // Reports the first visible medal, checked in the order gold, silver, bronze, and
                // "none" when none is visible.
                string medal = end.goldMedal.IsVisible ? "gold" : end.silverMedal.IsVisible ? "silver" : end.bronzeMedal.IsVisible ? "bronze" : "none";
                s["end panel"] = "medal " + medal + ", " + end.amountLabel.Text;
            }
            s["camera"] = ((AngarCamera.CAMERA_MODE)gc.angarCamera.getMode()).ToString();
            s["camera at"] = gc.angarCamera.transform.position.ToString();
            // The tree is reported as rustling while its audio source plays.
            s["tree"] = Scenes.Part<Tree>("tree").GetComponent<AudioSource>().isPlaying ? "rustling" : "still";
            s["follower at"] = Scenes.Part<BikeFollowObject>("follower").transform.position.ToString();
            V2DInputController rider = gc.getBikeIC();
            if (rider == null) return;
            s["rider"] = (gc.getIsPilotKO() ? "fallen" : "riding") + " at " + rider.transform.position + ", turned " + rider.transform.eulerAngles.z.ToString("0");
            Animation animation = rider.GetComponent<Animation>();
            // Lists the names of the pilot animation states whose clips are playing, in the enum's
            // order.
            s["pilot"] = string.Join(" ", Enum.GetNames(typeof(pilotAnimation.PilotAnimationState)).Where(animation.IsPlaying));
            // Gives "back front", "back ", "front" or an empty string.
            s["wheels on ground"] = (rider.backWheel.isColliding ? "back " : "") + (rider.frontWheel.isColliding ? "front" : "");
            s["sound"] = string.Join(" ", rider.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying && a.clip != null).Select(a => a.clip.name));
            // The z torque is negated before it is printed; "0.##" keeps at most two decimals.
            s["drive torque"] = (0f - rider.backWheel.rigidbody.torque.z).ToString("0.##", CultureInfo.InvariantCulture);
            s["lean torque"] = (0f - rider.rigidbody.torque.z).ToString("0.##", CultureInfo.InvariantCulture);
            s["wheels locked"] = rider.backWheel.rigidbody.freezeRotation.ToString();
            // Skins come from the frame, from wheel renderer 0 (the front wheel, as Scenes fills
            // the array) and from the pilot.
            s["skins"] = Texture(rider.GetComponent<BikeSkinManager>().frameRenderer) + " " + Texture(rider.GetComponent<WheelSkinsManager>().wheelRenderers[0]) + " " + Texture(rider.GetComponent<PilotSkinsManager>().pilotRenderer);
            s["fork"] = rider.GetComponent<BikeControl>().Fork.localPosition.ToString();
        }

        static string Texture(Renderer renderer)
        {
            // A material without a main texture reads "none".
            return renderer.material.mainTexture == null ? "none" : renderer.material.mainTexture.name;
        }

        static void Shown(Dictionary<string, string> s, string key, dfLabel label)
        {
            // The key is set only while the label is active in the hierarchy. Line breaks in the
            // text become ", ", so the value stays on one line.
            if (label.gameObject.activeInHierarchy) s[key] = label.Text.Replace("\n", ", ");
        }

        static void Menu(Dictionary<string, string> s)
        {
            // The balance labels appear in the state only once MenuStart has shown them.
            Shown(s, "balance label", Scenes.Part<dfLabel>("balance"));
            Shown(s, "shop balance label", Scenes.Part<dfLabel>("shopBalance"));
            s["bonus panel"] = Scenes.Part<dfPanel>("bonusPanel").IsVisible ? "shown" : "hidden";
            s["levels panel"] = Scenes.Part<dfPanel>("levelsPanel").IsEnabled ? "enabled" : "disabled";
            dfLabel popup = Scenes.Part<dfLabel>("popupLabel");
            // The popup's visibility is read from the panel on its parent, not from the label
            // itself.
            s["popup"] = popup.transform.parent.GetComponent<dfPanel>().IsVisible ? popup.Text : "hidden";
        }
    }
}
