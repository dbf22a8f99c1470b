// A fresh world for each test: the host reset, the game's statics back to their first values, a
// new Session; then the commands a user of the start would type.
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Play
    {
        public static Session Fresh(params string[] lines)
        {
            Console.SetError(TextWriter.Null);
            Host.Reset();
            Host.frameStep = 1f / 60f;
            LevelsManager.gameType = GAME_TYPE.RACE;
            LevelsManager.gameNb = 0;
            LevelsManager.levelNb = 21;
            BikeSkinManager.bikeSkin = BikeSkins.BIKE_SKIN.STANDARD;
            WheelSkinsManager.wheelSkin = WheelSkin.WHEEL_SKIN.STANDARD;
            PilotSkinsManager.pilotSkin = PilotSkins.PILOT_SKIN.STANDARD;
            VehicleChoose.v2D = "ShowBike";
            SoundManager.isSoundFxEnabled = true;
            AMan.is_cheatter = false;
            Set(typeof(AMan), "weightCounter", 0f);
            Set(typeof(AMan), "counter", 0);
            Set(typeof(AMan), "iter", 0);
            Set(typeof(AMan), "admobCounter", 0);
            Set(typeof(AMan), "IsInterstisialsAdReady", false);
            Set(typeof(GPaymnetManagerExample), "_isInited", false);
            Session session = new Session();
            session.Do(lines);
            return session;
        }

        static void Set(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        /// <summary>Runs the lines in turn and returns what they printed.</summary>
        public static string Do(this Session session, params string[] lines)
        {
            string output = string.Empty;
            foreach (string line in lines) output += session.Run(line) + "\n";
            return output;
        }

        /// <summary>What the player sees under that name, or null when it is not shown.</summary>
        public static string See(this Session session, string key)
        {
            string value;
            return session.State().TryGetValue(key, out value) ? value : null;
        }

        public static int Balance()
        {
            return CritV.ggmdb();
        }
    }
}
