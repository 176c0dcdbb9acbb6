// The start: does the engine's part. It loads the main scene as Unity would from its scene file,
// then runs typed commands, one a line, until the input ends (see the README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Pririmex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // The scene's objects with their inspector values.
    public static void Load(string scene = "main")
    {
        Screen.width = 640;
        Screen.height = 1136;
        SceneManager.LoadScene(scene);

        Add<Camera>("UICamera").orthographicSize = Screen.height / 2f;
        Add<Camera>("FillBG_Camera").gameObject.AddComponent<FillBG_Camera>();
        Add<FillBG>();

        SoundManager sound = Add<SoundManager>();
        sound.seClips = Enum.GetNames(typeof(SoundData.SE)).Select(n => new AudioClip { name = n }).ToArray();
        sound.bgmClips = Enum.GetNames(typeof(SoundData.BGM)).Select(n => new AudioClip { name = n }).ToArray();
        Add<GameManager>();
        Add<coinManager>();
        Add<SaveManager>();
        Add<LocalizeManager>();
        Add<PlaceManager>();
        Add<OdekakeManager>();
        OdekakeResultManager result = Add<OdekakeResultManager>();
        result.storyWindow = Add<Text>("StoryWindow", result.transform);
        result.storyWindow.gameObject.SetActive(false);
        Add<reviewManager>();
        SnsManager sns = Add<SnsManager>();
        sns.refCameraWindow = Add<Canvas>("CameraWindow");
        sns.refCameraWindow.gameObject.SetActive(false);
        sns.screenShot = Add<ScreenShot>("SnsPlugin");
        sns.postSNS = sns.screenShot.gameObject.AddComponent<PostSNS>();
        Add<MrN>(); // DontDestroyOnLoad: on a reload the new copy removes itself
        Text label = Add<Text>("nextPlaceTest");
        label.gameObject.AddComponent<nextPlaceTest>().nextPlace = label;
        New("Goal").transform.position = new Vector3(250, 500, 0);

        GameObject holder = New("Prefabs");
        holder.SetActive(false);
        HelpManager help = Add<HelpManager>("help", holder.transform);
        for (int i = 0; i < 5; i++)
        {
            New("page" + (i + 1), help.transform).transform.localPosition = new Vector3(640 * i, 0, 0);
        }
        help.lasePage = help.transform.Find("page5").gameObject;
        prefabs["help"] = help.gameObject;
        foreach (string kind in new[] { "coin", "kuji" })
        {
            CoinMove coin = Add<CoinMove>(kind, holder.transform);
            coin.image = coin.gameObject.AddComponent<Image>();
            coin.goalObjectName = "Goal";
            coin.finish = new UnityEvent();
            coin.finish.AddListener(kind == "coin" ? (UnityAction)coin.AddCoin : coin.AddKuji);
            prefabs[kind] = coin.gameObject;
        }

        GameObject canvas = New("Canvas-option");
        canvas.AddComponent<Canvas>();
        canvas.SetActive(false);
        OptionViewObserver option = Add<OptionViewObserver>("DocumentRoot", canvas.transform);
        option.help = prefabs["help"];
        var buttons = new List<string> { "BUTTON_close", "BUTTON_rule", "BUTTON_privacy", "BUTTON_restore", "SECTION_help/BUTTON_look" };
        foreach (string section in new[] { "bgm", "se", "push" })
        {
            buttons.Add("SECTION_" + section + "/SECTION_on/BUTTON_on");
            buttons.Add("SECTION_" + section + "/SECTION_off/BUTTON_off");
        }
        foreach (string path in buttons)
        {
            Transform t = option.transform;
            foreach (string part in path.Split('/'))
            {
                t = t.Find(part) ?? New(part, t).transform;
            }
            t.gameObject.AddComponent<Button>();
        }
    }

    static GameObject New(string name, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        return o;
    }

    static T Add<T>(string name = null, Transform parent = null) where T : Component, new()
    {
        return New(name ?? typeof(T).Name, parent).AddComponent<T>();
    }

    // An object by path from a root, active or not.
    static GameObject Lookup(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject root = SceneManager.GetActiveScene().GetRootGameObjects().First(o => o.name == parts[0]);
        return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Frames(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0; i--)
        {
            Engine.Frame(1 / 60f);
        }
    }

    public static void Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
        {
            return;
        }
        switch (a[0])
        {
            case "wait":
                Frames(F(a[1]));
                return;
            case "press":
                Input.mouseButton = true;
                goto case "move";
            case "move":
                Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0);
                break;
            case "release":
                Input.mouseButton = false;
                break;
            case "key":
                Input.keyUp = Enum.Parse<KeyCode>(a[1]);
                break;
            case "click":
                GameObject.Find(a[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "active":
                Lookup(a[1]).SetActive(a[2] == "on");
                break;
            case "spawn":
                GameObject obj = UnityEngine.Object.Instantiate(prefabs[a[1]]);
                if (a.Length > 3)
                {
                    obj.transform.position = new Vector3(F(a[2]), F(a[3]), 0);
                }
                if (obj.GetComponent<CoinMove>() != null)
                {
                    UniqueObject<coinManager>.instance.coins.Add(obj);
                }
                break;
            case "send":
                Lookup(a[1]).SendMessage(a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null);
                break;
            case "set":
                Component c = Lookup(a[1]).GetComponent(a[2]);
                FieldInfo f = c.GetType().GetField(a[3]);
                f.SetValue(c, Convert.ChangeType(string.Join(" ", a.Skip(4)), f.FieldType, CultureInfo.InvariantCulture));
                return;
            case "dump":
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    Dump(root.transform, "");
                }
                return;
            default:
                Console.WriteLine("unknown command: " + a[0]);
                return;
        }
        Frames(0);
    }

    // Active objects with position and scale, texts, and the public fields of the managers.
    static void Dump(Transform t, string path)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        path += t.gameObject.name;
        Console.WriteLine(path + " position " + t.position + " scale " + t.localScale);
        Text text = t.GetComponent<Text>();
        if (text != null)
        {
            Console.WriteLine("  text: " + text.text);
        }
        Component manager = t.gameObject.GetComponent(t.gameObject.name);
        if (manager != null && manager.GetType().BaseType.IsGenericType)
        {
            foreach (FieldInfo f in manager.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                object v = f.GetValue(manager);
                Console.WriteLine("  " + f.Name + ": " + (v is ICollection list ? "[" + string.Join(", ", list.Cast<object>()) + "]" : v));
            }
        }
        foreach (Transform child in t)
        {
            Dump(child, path + "/");
        }
    }
}
