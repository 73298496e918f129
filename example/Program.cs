// The start: plays Unity's part. It builds the three scenes that the scripts load by index and
// turns typed commands into clicks, keys and frames (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Launch builds the menu scene before any input; then each line read goes through Run until
    /// ReadLine returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Launch();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    public static void Launch() { PlayerLoop.Launch(Build); }

    /// <summary>Runs one frame with the command as its input, unless the command is unknown.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : null;
        Action input = null;
        switch (words[0])
        {
            case "Escape":
                input = () => Input.down.Add(KeyCode.Escape);
                break;
            case "drive":
                input = Drive;
                break;
            case "drop":
                input = Drop;
                break;
            case "wait":
                // This loop runs one frame fewer than asked and the Frame call at the end makes up
                // the last, so "wait" and "wait 1" run one frame and "wait 20" runs twenty, all
                // with no input.
                for (int i = 1; i < (arg == null ? 1 : int.Parse(arg)); i++) PlayerLoop.Frame();
                break;
            case "show":
                input = Show;
                break;
            default:
                // Any other first word is taken as a method to click; when no behaviour of the
                // loaded scene declares it, a message is printed and no frame runs.
                input = Click(words[0], arg);
                if (input == null)
                {
                    Console.WriteLine("unknown command: " + words[0]);
                    return;
                }
                break;
        }
        // The input runs inside the frame after FixedUpdate and before Update, so a key added by
        // Escape is seen by that frame's Update and cleared after it.
        PlayerLoop.Frame(input);
    }

    /// <summary>
    /// Unlike the frame's own list, this takes behaviours of inactive objects too, so a click can
    /// reach them; Drive filters for active objects itself.
    /// </summary>
    static MonoBehaviour[] Behaviours() => PlayerLoop.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

    /// <summary>The car reaches the active mission's goal.</summary>
    static void Drive()
    {
        // In the mission scene every mission object carries a MissionCompletion, so the goal is
        // the first whose object is active; with none active nothing is sent.
        MissionCompletion goal = Behaviours().OfType<MissionCompletion>().FirstOrDefault(m => m.gameObject.activeSelf);
        if (goal != null) PlayerLoop.Send(goal, "OnTriggerEnter", RCCCarCamera.carScript.GetComponent<Collider>());
    }

    /// <summary>A box falls off the car, out of BoxChecker's reach.</summary>
    static void Drop()
    {
        // Boxes are built one unit above the car's starting point at the origin, inside this
        // three-unit sphere; the first one found is moved to (0, -10, 0).
        Collider box = Physics.OverlapSphere(RCCCarCamera.carScript.transform.position, 3f).FirstOrDefault(c => c.tag == "box");
        if (box != null) box.transform.position = Vector3.up * -10f;
    }

    /// <summary>A click: a public method of a behaviour in the loaded scene, with the argument as its parameter takes it.</summary>
    static Action Click(string method, string arg)
    {
        // Behaviours are searched in the order their objects were made, and the first that
        // declares the method wins.
        foreach (MonoBehaviour b in Behaviours())
        {
            // DeclaredOnly leaves out inherited members, so methods from MonoBehaviour or
            // Component such as Invoke cannot be clicked.
            MethodInfo info = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            // The same argument is converted for every parameter, so "SelectMission 2" passes the
            // int 2; without an argument each parameter gets its declared default value.
            // Conversion happens only when the frame runs the input.
            if (info != null)
                return () => PlayerLoop.Send(b, method, info.GetParameters().Select(p => arg != null ? Convert.ChangeType(arg, p.ParameterType) : p.DefaultValue).ToArray());
        }
        return null;
    }

    /// <summary>
    /// Show runs as the frame's input, so it prints state after that frame's FixedUpdate but before
    /// its Update.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("level " + Application.loadedLevel);
        Console.WriteLine("active: " + string.Join(", ", PlayerLoop.objects.Where(o => o.activeSelf).Select(o => o.name)));
        foreach (Text t in PlayerLoop.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null))
            Console.WriteLine(t.gameObject.name + ": " + t.text);
        // Comparing the null-conditional result with true lists only objects that have a Button
        // and whose Button is interactable.
        Console.WriteLine("unlocked: " + string.Join(", ", PlayerLoop.objects.Where(o => o.GetComponent<Button>()?.interactable == true).Select(o => o.name)));
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
        Console.WriteLine("volume " + AudioListener.volume + ", timeScale " + Time.timeScale);
    }

    /// <summary>
    /// The GameObject constructor adds the object to PlayerLoop.objects, so making it is enough to
    /// put it in the loaded scene.
    /// </summary>
    static GameObject Make(string name, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// PlayerLoop.Load calls this after clearing the previous scene; any index other than 0, 1 or 2
    /// builds an empty scene.
    /// </summary>
    static void Build(int level)
    {
        Console.WriteLine("-- level " + level + " --");
        if (level == 0) Menu();
        if (level == 1) Shop();
        if (level == 2) Mission();
    }

    static void Menu()
    {
        // UiFunctions gets its icons, panels and loading image here; objects made inactive start
        // hidden until a script shows them.
        UiFunctions ui = Make("UiFunctions").AddComponent<UiFunctions>();
        ui.soundOnImage = Make("soundOnImage");
        ui.soundOffImage = Make("soundOffImage", false);
        ui.Buttons = Make("Buttons");
        ui.Steering = Make("Steering", false);
        ui.Touch = Make("Touch", false);
        ui.LoadImage = Make("LoadImage", false);
        ui.QuitPanel = Make("QuitPanel", false);
        MissionSelection menu = Make("MissionSelection").AddComponent<MissionSelection>();
        menu.LoadImage = ui.LoadImage;
        menu.missionBtns = Enumerable.Range(0, 10).Select(i => Make("Mission" + i).AddComponent<Button>()).ToArray();
        // All ten mission buttons start locked, so only the scripts' start-up can make any of them
        // interactable.
        foreach (Button b in menu.missionBtns) b.interactable = false;
    }

    static void Shop()
    {
        VehicleSelection shop = Make("VehicleSelection").AddComponent<VehicleSelection>();
        // Five vehicles, of which only Vehicle0 starts active.
        shop.Vehicles = Enumerable.Range(0, 5).Select(i => Make("Vehicle" + i, i == 0)).ToArray();
        shop.PlayButton = Make("PlayButton");
        shop.BuyButton = Make("BuyButton", false);
        shop.NextButton = Make("NextButton");
        shop.PreviousButton = Make("PreviousButton");
        shop.pricePanel = Make("pricePanel", false);
        shop.NotEnoughCoins = Make("NotEnoughCoins", false);
        shop.FreeCoinsBtn = Make("FreeCoinsBtn", false);
        shop.PriceVeh = Make("PriceVeh").AddComponent<Text>();
        shop.TotalCoinsText = Make("TotalCoinsText").AddComponent<Text>();
        shop.LoadImage = Make("LoadImage", false);
        Make("UiFunctions").AddComponent<UiFunctions>();
    }

    static void Mission()
    {
        GameObject car = Make("Car");
        car.tag = "Player";
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>();
        // The static carScript is how Drive and Drop find the car, and it is set again on each
        // build of this scene.
        RCCCarCamera.carScript = car.AddComponent<CarController>();
        for (int i = 0; i < 5; i++)
        {
            GameObject box = Make("Box" + i);
            box.tag = "box";
            box.AddComponent<Collider>();
            box.transform.position = Vector3.up;
        }
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.MissionFailed = Make("MissionFailed", false);
        manager.LoadImage = Make("LoadImage", false);
        // All ten missions start inactive, to be switched on by the game's scripts.
        manager.Missions = Enumerable.Range(0, 10).Select(i => Make("Mission" + i, false)).ToArray();
        foreach (GameObject mission in manager.Missions)
        {
            mission.AddComponent<MissionCompletion>().MissionDone = Make(mission.name + "Done", false);
            // Every mission's BoxChecker is given the same car transform.
            mission.AddComponent<BoxChecker>().location = car.transform;
        }
        // This UiFunctions shares the GameManager's loading image.
        Make("UiFunctions").AddComponent<UiFunctions>().LoadImage = manager.LoadImage;
    }
}
