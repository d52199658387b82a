// The editor's part, written as data: the four scenes with the objects the scripts find, their
// inspector values and each button's onClick.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Game
    {
        /// <summary>
        /// Main loads OpenScene first; all four names are keys for the builders registered in
        /// RegisterScenes.
        /// </summary>
        public const string OpenScene = "OpenScene", ConfigScene = "ConfigScene";

        /// <summary>Touch buttons that act on press and on release, by path.</summary>
        static readonly Dictionary<string, (UnityAction press, UnityAction release)> holdButtons = new Dictionary<string, (UnityAction, UnityAction)>();

        /// <summary>
        /// One Tip prefab is shared by the main scene's and the room's UI.
        /// </summary>
        static GameObject tipPrefab;
        static ManagerVars vars;

        /// <summary>
        /// The asset and prefabs are made here, before any scene; the builders run only when their
        /// scene loads, so they can rely on vars and tipPrefab.
        /// </summary>
        static void RegisterScenes()
        {
            tipPrefab = TextPrefab("Tip");
            vars = BuildAsset();
            // Registered under ManagerVarsContainer, the same name as the asset object.
            Host.RegisterResource("ManagerVarsContainer", vars);
            Host.NameLayer(GroundLayer, "Ground");
            Host.NameLayer(EnemyBodyLayer, "EnemyBody");
            Host.NameLayer(PlayerLayer, "Player");
            Host.NameLayer(BottomLayer, "Bottom");
            Host.RegisterScene(OpenScene, BuildOpen);
            Host.RegisterScene("MainScene", BuildMain);
            Host.RegisterScene("Room", BuildRoom);
            Host.RegisterScene(ConfigScene, BuildConfig);
        }

        static Text TextAt(string name, Transform parent, string text = "")
        {
            return Add<Text>(Node(name, parent), t => t.text = text);
        }

        /// <summary>
        /// The listener is bound to the component instance passed in, so each build binds to that
        /// scene's own UI script.
        /// </summary>
        static GameObject ButtonAt(string name, Transform parent, UnityAction click)
        {
            GameObject go = Node(name, parent);
            Add<Button>(go, b => b.onClick.AddListener(click));
            return go;
        }

        /// <summary>
        /// A clip may be written "state=clip": e.g. "appear=bosspanel_appear" plays
        /// bosspanel_appear for the state appear; without '=', IndexOf gives -1 and both the state
        /// and the clip take the whole string. Each clip is 0.5 s with no events.
        /// </summary>
        static Animator Panel(string name, Transform parent, params string[] clips)
        {
            Animator anim = Add<Animator>(Node(name, parent));
            foreach (string clip in clips)
            {
                int split = clip.IndexOf('=');
                anim.AddClip(split < 0 ? clip : clip.Substring(0, split), new AnimationClip(clip.Substring(split + 1), 0.5f));
            }
            return anim;
        }

        static void BuildOpen()
        {
            // The camera is placed at z -10, behind the scene at z 0.
            Node("Main Camera", null, 0, 0).transform.localPosition = new Vector3(0, 0, -10);
            GameObject canvas = Node("Canvas");
            OpenUI open = Add<OpenUI>(canvas);
            // During building OpenUI's Awake has not run yet; it runs once the whole scene exists.
            ButtonAt("GoButton", canvas.transform, open.Go);
            ButtonAt("DailyButton", canvas.transform, open.OpenDaily);
            Animator daily = Panel("DailyPenal", canvas.transform, "daily_appear", "daily_quit");
            ButtonAt("QuitButton", daily.transform, open.QuitDaily);
        }

        static void BuildMain()
        {
            Node("Main Camera").transform.localPosition = new Vector3(0, 0, -10);
            // Two GameManagers stand at x 12 and -12, both at y -2.4.
            Node("GameManager", null, 12, -2.4f).AddComponent<GameManager>();
            Node("GameManager (1)", null, -12, -2.4f).AddComponent<GameManager>();
            GameObject canvas = Node("Canvas");
            // tip is set as the component is added, before its Awake.
            MainUI main = Add<MainUI>(canvas, m => m.tip = tipPrefab);
            Transform gold = Node("GoldPanel", canvas.transform).transform;
            TextAt("goldText", gold);
            ButtonAt("GoldButton", canvas.transform, main.Gold);
            ButtonAt("FigureButton", canvas.transform, main.FigureButton);
            ButtonAt("MarketButton", canvas.transform, main.MarketButton);
            ButtonAt("StartButton", canvas.transform, main.UnilimitedButton);
            ButtonAt("SettingButton", canvas.transform, main.Setting);
            ButtonAt("OnlineButton", canvas.transform, main.OnlineBtn);
            ButtonAt("ChooseButton", canvas.transform, main.ChooseBtn);
            ButtonAt("ResetButton", canvas.transform, main.C);

            Animator figure = Panel("FigurePanel", canvas.transform, "figurepanel_appear", "figurepanel_quit");
            Add<FigureUI>(figure.gameObject);
            GameObject choose = Node("ChoosePlayer", figure.transform);
            ToggleGroup group = Add<ToggleGroup>(choose);
            // The four toggles share one group, and only xiaobu starts on.
            foreach (string hero in new[] { "xiaobu", "dali", "yida", "diaochan" })
            {
                Add<Toggle>(Node(hero + "Toggle", choose.transform), t => { t.group = group; t.isOn = hero == "xiaobu"; });
            }
            Add<Image>(Node("playerImage", Node("informationPanel", figure.transform).transform));
            ButtonAt("QuitButton", figure.transform, main.FigureQuitMainButton);

            // MarketPanel reuses the figure panel's clip names.
            Animator market = Panel("MarketPanel", canvas.transform, "figurepanel_appear", "figurepanel_quit");
            MarketUI marketUI = Add<MarketUI>(market.gameObject);
            Transform turntable = Node("turntablePanel", market.transform).transform;
            ButtonAt("turntableButton", turntable, marketUI.TurnTable);
            GameObject wheel = Node("turntable", turntable);
            Add<Image>(wheel, i => i.sprite = new Sprite("turntable"));
            // The wheel gets a body with no gravity or drag.
            Body(wheel, 0, 0);
            TextAt("Text", turntable);
            ButtonAt("Cargo1", market.transform, marketUI.Cargo1);
            ButtonAt("Cargo2", market.transform, marketUI.Cargo2);
            ButtonAt("Cargo3", market.transform, marketUI.Cargo3);
            ButtonAt("QuitButton", market.transform, main.MarketQuitMainButton);
        }

        static void BuildRoom()
        {
            GameObject camera = Node("Main Camera");
            camera.transform.localPosition = new Vector3(0, 0, -10);
            // The follow camera's position range is set here, with x from -8 to 8 and y from -1 to
            // 4.
            Add<CameraFallow>(camera, c => { c.smoothing = 0.1f; c.minPosition = new Vector2(-8, -1); c.maxPosition = new Vector2(8, 4); });
            Add<CameraShake>(camera);

            GameObject manager = Node("GameManager");
            Add<PlayerData>(manager);
            // maxKill is set to 3 here.
            Add<RoomManager>(manager, r => r.maxKill = 3);

            GameObject canvas = Node("Canvas");
            RoomUI ui = Add<RoomUI>(canvas, r => r.tip = tipPrefab);
            Transform panel = Node("playerPanel", canvas.transform).transform;
            foreach (string text in new[] { "killText", "LevelText", "nameText", "goldText" }) TextAt(text, panel);
            foreach (string bar in new[] { "red", "blue", "yellow" })
            {
                GameObject slider = Node(bar + "Slider", panel);
                Add<Slider>(slider);
                TextAt(bar + "Text", slider.transform);
            }
            Add<Image>(Node("playerIcon", panel));

            ButtonAt("upButton", canvas.transform, ui.UpButton);
            // The left and right buttons do nothing on click; they move the hero only through
            // "hold", which calls the press action and then StopButton.
            ButtonAt("leftButton", canvas.transform, () => { });
            ButtonAt("rightButton", canvas.transform, () => { });
            // Each room build overwrites these entries, so they call the newest RoomUI; the keys
            // match PathOf's form.
            holdButtons["Canvas/leftButton"] = (ui.LeftButton, ui.StopButton);
            holdButtons["Canvas/rightButton"] = (ui.RightButton, ui.StopButton);
            ButtonAt("AttackButton", canvas.transform, ui.AttackButton);
            Add<Image>(ButtonAt("SkillOneButton", canvas.transform, ui.SkillOneButton));
            Add<Image>(ButtonAt("SkillTwoButton", canvas.transform, ui.SkillTwoButton));
            Add<Image>(ButtonAt("SkillThreeButton", canvas.transform, ui.SkillThreeButton));
            ButtonAt("PauseButton", canvas.transform, ui.PauseGame);
            // SkillThreeBG holds an Image and a legacy Animation, whose Play only records that it
            // played.
            GameObject skillBG = Node("SkillThreeBG", canvas.transform);
            Add<Image>(skillBG);
            Add<Animation>(skillBG);

            Animator pause = Panel("PausePanel", canvas.transform, "pause_appear", "pause_quit");
            Add<Image>(Node("Image", pause.transform));
            foreach (string text in new[] { "nameText", "levelText", "healthText", "expText", "powerText", "goardText", "gameText" }) TextAt(text, pause.transform);
            ButtonAt("StartButton", pause.transform, ui.StartGame);
            ButtonAt("AgainButton", pause.transform, ui.AgainGame);
            ButtonAt("QuitButton", pause.transform, ui.QuitButton);

            // The boss panel's states are named appear and quit, while the clips keep their own
            // names.
            Animator boss = Panel("BossPanel", canvas.transform, "appear=bosspanel_appear", "quit=bosspanel_quit");
            Add<Image>(Node("bossIcon", boss.transform));
            TextAt("nameText", boss.transform);
            GameObject bossBar = Node("redSlider", boss.transform);
            Add<Slider>(bossBar);
            TextAt("redText", bossBar.transform);
        }

        /// <summary>
        /// The config scene has a root Text with no text and one Config object with ConfigTest.
        /// </summary>
        static void BuildConfig()
        {
            TextAt("Text", null);
            Node("Config").AddComponent<ConfigTest>();
        }
    }
}
