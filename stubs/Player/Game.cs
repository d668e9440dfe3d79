// Stands in for the Unity player: lays out the run folders, starts the game server stand-in on
// this machine, binds the publisher SDK's Java side stand-in, creates the objects the boot scene
// held (with the settings the scene set, the server address pointing at this machine) and, when
// BattleScene loads, the objects that scene held; then ticks the engine 30 frames a second.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Tiny;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public sealed partial class Game : IDisposable
    {
        public const float FrameTime = 1f / 30f;

        private readonly GameServer.Server server;
        private readonly Stopwatch frameClock = new Stopwatch();

        /// <param name="runFolder">folder for the persistent data of this run</param>
        /// <param name="loginType">the boot scene's AppController login type: InnerDebug (a typed account) or LOGIN (the SDK)</param>
        public Game(string runFolder, LoginType loginType = LoginType.InnerDebug)
        {
            string assets = Path.Combine(FindRoot(), "002_Tiny", "Assets");
            Engine.AssetsFolder = assets;
            Application.dataPath = assets;
            Application.persistentDataPath = Path.Combine(runFolder, "PersistentData");
            Application.streamingAssetsPath = Path.Combine(assets, "StreamingAssets");
            Directory.CreateDirectory(Application.persistentDataPath);
            Directory.CreateDirectory(Application.streamingAssetsPath);

            server = new GameServer.Server(Path.Combine(assets, "Config"), Path.Combine(runFolder, "ServerData"));
            server.Start();
            PublisherSdk.JavaSide.Register();

            SceneManager.sceneLoaded += OnSceneLoaded;
            CreateBootScene(server.Address, loginType);
        }

        /// <summary>Runs one frame and waits out the rest of its 1/30 s.</summary>
        public void Tick()
        {
            frameClock.Restart();
            Engine.Tick(FrameTime);
            int rest = (int)(FrameTime * 1000 - frameClock.ElapsedMilliseconds);
            if (rest > 0)
            {
                Thread.Sleep(rest);
            }
        }

        public void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Tick();
            }
        }

        public void Dispose()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            Engine.Reset();
            server.Dispose();
        }

        // The boot scene: its managers, inactive until their inspector settings are in place.
        private static void CreateBootScene(string serverAddress, LoginType loginType)
        {
            GameObject boot = new GameObject("AppController");
            boot.SetActive(false);
            AppController app = boot.AddComponent<AppController>();
            app.serverAddressURL = serverAddress;
            app.OpenConfigServerAddress = false;
            app.OpenAddressables = false;
            app.loginType = loginType;
            app.goldenFinger = false;
            AddManager<GameManager>(boot);
            AddManager<UIManager>(boot);
            AddManager<SDKManager>(boot);
            AddManager<AdManager>(boot);
            AddManager<MessageManager>(boot);
            AddManager<BuildManager>(boot);
            AddManager<BuildModel>(boot);
            AddManager<HudManager>(boot);
            AddManager<MainCityManager>(boot);
            boot.SetActive(true);
        }

        private static T AddManager<T>(GameObject boot) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.transform.SetParent(boot.transform, false);
            return go.AddComponent<T>();
        }

        // BattleScene: the tagged 2D camera, the main camera, the effect camera and the AI manager with its roots
        // (one house slot per building position) and its path finder.
        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name != "BattleScene")
            {
                return;
            }
            GameObject cameraObject = new GameObject("2DCamera");
            cameraObject.tag = "2DCamera";
            Camera camera = cameraObject.AddComponent<Camera>();
            camera.orthographic = true;
            cameraObject.AddComponent<TouchMoveCamera2D>().eyeCamera = camera;
            // The scene's main camera, which MainCityView reads as Camera.main.
            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>().orthographic = true;
            // The effect camera that Effect_Vitality finds by its tag, with its (inactive) vitality effect.
            GameObject fxCamera = new GameObject("FXCamera");
            fxCamera.tag = "FXCamera";
            fxCamera.AddComponent<Camera>().orthographic = true;
            GameObject vitalityFx = new GameObject("Xiao_fx_2");
            vitalityFx.SetActive(false);
            vitalityFx.transform.SetParent(fxCamera.transform, false);

            GameObject ai = new GameObject("AIManager");
            ai.SetActive(false);
            new GameObject("Tenant").transform.SetParent(ai.transform, false);
            GameObject house = new GameObject("House");
            house.transform.SetParent(ai.transform, false);
            // Each slot in its own place, in a row across the 2D camera's view, far enough apart (4 units) that a
            // building's 2 x 1.5 trigger box covers none of its neighbours'.
            List<BuildingBaseConfig> buildings = ConfigManager.Instance.GetDataList<BuildingBaseConfig>();
            for (int i = 0; i < buildings.Count; i++)
            {
                GameObject slot = new GameObject(buildings[i].PositionId);
                slot.transform.SetParent(house.transform, false);
                slot.transform.localPosition = new Vector3((i - (buildings.Count - 1) / 2f) * 4f, 0, 0);
            }
            QPathFinder.PathFinder pathFinder = ai.AddComponent<QPathFinder.PathFinder>();
            // Path graph: the scene's node positions are art; placeholders in a line, each joined
            // to the next, as many as the highest node id the config tables name.
            int nodeCount = HighestNodeId();
            for (int id = 1; id <= nodeCount; id++)
            {
                pathFinder.graphData.nodes.Add(new QPathFinder.Node(new Vector3(id, 0, 0)));
                if (id > 1)
                {
                    pathFinder.graphData.paths.Add(new QPathFinder.Path(id - 1, id));
                }
            }
            ai.AddComponent<AIManager>().pathFinder = pathFinder;
            ai.SetActive(true);
        }

        private static int HighestNodeId()
        {
            CityAIConfig ai = ConfigManager.Instance.Get<CityAIConfig>(1000);
            return ai.BornPoint.Concat(ai.LeavePoint).Concat(ai.WaitPoint)
                .Concat(ConfigManager.Instance.GetDataList<BuildingBaseConfig>().Select(b => b.GatePoint))
                .Concat(ConfigManager.Instance.GetDataList<ActivityConfig>().SelectMany(a => a.NPCPath.Split('_').Select(int.Parse)))
                .Max();
        }

        // The checkout: above the Player's output, the working folder or the Player's sources.
        private static string FindRoot()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceFolder() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "Tiny.sln")))
                    {
                        return dir.FullName;
                    }
                }
            }
            throw new DirectoryNotFoundException("Tiny.sln not found above " + AppContext.BaseDirectory);
        }

        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }
    }
}
