using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts on an empty scene with its own, empty player data.</summary>
    public abstract class SceneTest : IDisposable
    {
        protected SceneTest()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
            Engine.Clear();
        }

        public virtual void Dispose()
        {
            Engine.Clear();
        }

        /// <summary>Starts the game as the player would: the scene is built and its boot runs.</summary>
        protected static void StartGame(float seconds = 1f)
        {
            Host.SceneBuilder.Build();
            Engine.Run(seconds, Host.Session.Frame);
        }

        /// <summary>Runs frames until the condition holds (the server stand-in answers over real HTTP), at most for the given real seconds.</summary>
        protected static bool RunUntil(Func<bool> condition, float seconds = 5f)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition() && DateTime.UtcNow < end)
            {
                Engine.Step(Host.Session.Frame);
                System.Threading.Thread.Sleep(2);
            }
            return condition();
        }

        protected static void Set(object target, string field, object value)
        {
            FieldInfo f = null;
            for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
            {
                f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            f.SetValue(target, value);
        }
    }

    /// <summary>A test that plays through the host's own session, with the server stand-in where asked; the player data it needs is set before game.Start().</summary>
    public abstract class GameTest : SceneTest
    {
        protected readonly StringWriter output = new StringWriter();
        protected readonly Host.Session game;
        private readonly bool server;

        protected GameTest(bool server = true, bool playedTutorial = true)
        {
            this.server = server;
            if (server)
            {
                GameServer.Start();
            }
            if (playedTutorial)
            {
                PrefData.PlayedTutorial = true;
            }
            game = new Host.Session(output);
        }

        public override void Dispose()
        {
            game.Stop();
            base.Dispose();
            if (server)
            {
                GameServer.Stop();
            }
        }

        protected void Run(params string[] commands) => Array.ForEach(commands, c => game.Execute(c));
    }
}
