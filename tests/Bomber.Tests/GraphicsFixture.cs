using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber.Tests
{
    /// <summary>
    /// One hidden MonoGame game for the whole test run, for tests that need a GraphicsDevice (run
    /// them under xvfb-run with ALSOFT_DRIVERS=null). Its GL context belongs to one thread, so all
    /// graphics work goes through Run, which executes on that thread and rethrows failures.
    /// </summary>
    public sealed class GraphicsFixture
    {
        private static readonly Lazy<GraphicsFixture> ms_instance = new Lazy<GraphicsFixture>(() => new GraphicsFixture());

        private readonly BlockingCollection<Action> m_queue = new BlockingCollection<Action>();
        private HiddenGame m_game;

        public static GraphicsFixture Instance
        {
            get { return ms_instance.Value; }
        }

        private GraphicsFixture()
        {
            if (Environment.GetEnvironmentVariable("ALSOFT_DRIVERS") == null)
            {
                Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");
            }
            Exception error = null;
            ManualResetEventSlim ready = new ManualResetEventSlim(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    m_game = new HiddenGame();
                    m_game.RunOneFrame();
                }
                catch (Exception e)
                {
                    error = e;
                }
                ready.Set();
                foreach (Action action in m_queue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.Name = "graphics";
            thread.Start();
            ready.Wait();
            if (error != null)
            {
                throw new InvalidOperationException("No GraphicsDevice (run under xvfb-run?)", error);
            }
        }

        public Game Game
        {
            get { return m_game; }
        }

        public GraphicsDevice Device
        {
            get { return m_game.GraphicsDevice; }
        }

        /// <summary>
        /// Runs the action on the graphics thread and waits for it.
        /// </summary>
        public void Run(Action a_action)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim(false);
            m_queue.Add(() =>
            {
                try
                {
                    a_action();
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            done.Wait();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// A texture whose pixel (x, y) is a_pixel(x, y); call it inside Run.
        /// </summary>
        public Texture2D Texture(int a_width, int a_height, Func<int, int, Color> a_pixel)
        {
            Texture2D texture = new Texture2D(Device, a_width, a_height);
            Color[] data = new Color[a_width * a_height];
            for (int y = 0; y < a_height; y++)
            {
                for (int x = 0; x < a_width; x++)
                {
                    data[y * a_width + x] = a_pixel(x, y);
                }
            }
            texture.SetData(data);
            return texture;
        }

        private class HiddenGame : Game
        {
            public HiddenGame()
            {
                GraphicsDeviceManager graphics = new GraphicsDeviceManager(this);
                graphics.PreferredBackBufferWidth = 320;
                graphics.PreferredBackBufferHeight = 180;
            }
        }
    }

    /// <summary>
    /// A content manager serving the assets a test gives it by name; an unknown name loads as null
    /// (default), with no graphics needed.
    /// </summary>
    public class TestContent : ContentManager
    {
        private readonly Dictionary<string, object> m_assets = new Dictionary<string, object>();

        public TestContent()
            : base(new GameServiceContainer())
        {
        }

        public TestContent Add(string a_name, object a_asset)
        {
            m_assets[a_name] = a_asset;
            return this;
        }

        public override T Load<T>(string assetName)
        {
            object asset;
            return m_assets.TryGetValue(assetName, out asset) ? (T)asset : default(T);
        }
    }
}
