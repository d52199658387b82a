// The start: sets up the asset, prefabs and scenes, loads the opening scene and runs the game from
// typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static partial class Game
    {
        /// <summary>Frames run after each command.</summary>
        public const int FramesPerCommand = 3;
        /// <summary>
        /// Set by the first Setup call, so the asset, prefabs and scene builders are made only
        /// once; culture and save folder are still set on every call.
        /// </summary>
        static bool ready;

        /// <summary>Builds the asset, prefabs and scenes once, and points saves at the folder.</summary>
        public static void Setup(string saveFolder)
        {
            // Interpolated numbers in Show, such as a slider value or a position, then print with
            // a dot whatever the machine's locale, and DefaultThreadCurrentCulture carries this to
            // threads started later.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Directory.CreateDirectory(saveFolder);
            Host.SetSaveFolder(saveFolder);
            // A later Setup call, for example with another folder, only points saves elsewhere and
            // does not register scenes a second time.
            if (ready) return;
            ready = true;
            RegisterScenes();
        }

        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            // The first argument, if any, is the save folder; otherwise saves go to a "saves"
            // folder under the working directory.
            Setup(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "saves"));
            // The opening scene is loaded through Do so that it gets the one loading frame plus
            // FramesPerCommand more, in which its behaviours wake and start.
            Do("load " + OpenScene);
            string line;
            // Input ends at end of stream or at a line that reads "quit" once trimmed.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Do(line);
            }
        }

        /// <summary>Runs one typed command, then a few frames.</summary>
        public static void Do(string line)
        {
            // Runs of spaces give no empty words, so "click   Canvas/GoButton" still works, but
            // only words[1] is used as the path, so a path with spaces cannot be named.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                    Click(arg);
                    break;
                case "hold":
                    // holdButtons keeps its entries across scene loads, so the Find check makes
                    // sure the button exists in the scene now open.
                    if (!holdButtons.TryGetValue(arg, out var hold) || GameObject.Find(arg) == null)
                    {
                        Console.WriteLine("no touch button " + arg);
                        return;
                    }
                    hold.press();
                    // Press and release bracket the frames of the given seconds, e.g. 0.5 gives
                    // ceil(30 - 0.0001) = 30 frames; the small subtraction keeps float error from
                    // adding a frame.
                    RunSeconds(words[2]);
                    hold.release();
                    break;
                case "key":
                    if (!Enum.TryParse(arg, true, out KeyCode key))
                    {
                        Console.WriteLine("no key " + arg);
                        return;
                    }
                    // The key is only queued; the first frame run below makes it down for that one
                    // frame.
                    Host.PressKey(key);
                    break;
                case "wait":
                    RunSeconds(arg);
                    // wait and show skip the FramesPerCommand frames at the end; wait has already
                    // run its own.
                    return;
                case "load":
                    SceneManager.LoadScene(arg);
                    // LoadScene only queues the scene, and it is replaced at the end of this
                    // frame, before the usual frames run.
                    Host.RunFrames(1);
                    break;
                case "show":
                    Show();
                    return;
                default:
                    Console.WriteLine("commands: click PATH, hold PATH SECONDS, key KEY, wait SECONDS, load SCENE, show, quit");
                    return;
            }
            Host.RunFrames(FramesPerCommand);
        }

        /// <summary>Runs the frames of that many seconds, 60 a second.</summary>
        static void RunSeconds(string seconds) => Host.RunFrames((int)Math.Ceiling(float.Parse(seconds, CultureInfo.InvariantCulture) * 60 - 1e-4));

        /// <summary>
        /// A Button wins over a Toggle on the same object; a Toggle is only ever switched on, so
        /// clicking one already on changes nothing.
        /// </summary>
        static void Click(string path)
        {
            GameObject go = GameObject.Find(path);
            Button button = go?.GetComponent<Button>();
            Toggle toggle = go?.GetComponent<Toggle>();
            if (button != null) button.onClick.Invoke();
            else if (toggle != null) toggle.isOn = true;
            else Console.WriteLine("no button " + path);
        }

        /// <summary>
        /// Builds the path from the root down, e.g. "Canvas/leftButton", the same form used as
        /// holdButtons keys.
        /// </summary>
        static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;

        /// <summary>Every active text with its path, bars, images and animator states.</summary>
        public static void Show()
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (Text t in Object.FindObjectsOfType<Text>()) Console.WriteLine($"{PathOf(t.transform)}: {t.text}");
            foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>()) Console.WriteLine($"{PathOf(t.transform)}: {t.text}");
            foreach (Slider s in Object.FindObjectsOfType<Slider>()) Console.WriteLine($"{PathOf(s.transform)} = {s.value:0.##}");
            foreach (Image i in Object.FindObjectsOfType<Image>()) Console.WriteLine($"{PathOf(i.transform)} [{i.sprite?.name}]");
            foreach (Animator a in Object.FindObjectsOfType<Animator>())
            {
                // With no clip playing, FirstOrDefault gives a default info whose clip is null,
                // printed as "idle".
                AnimatorClipInfo info = a.GetCurrentAnimatorClipInfo(0).FirstOrDefault();
                Console.WriteLine($"{PathOf(a.transform)} <{info.clip?.name ?? "idle"}>");
            }
            // Only objects with a Rigidbody2D or SpriteRenderer get a position line; rotation is
            // the z angle in whole degrees.
            foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.GetComponent<Rigidbody2D>() != null || t.GetComponent<SpriteRenderer>() != null))
            {
                Console.WriteLine($"{PathOf(t)} at {t.position} turned {t.rotation.eulerAngles.z:0}");
            }
        }
    }
}
