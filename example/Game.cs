// The start: does the host's part and no more. Builds the game's scene in code, loads it with the
// stand-in, runs frames, reads the player's commands from standard input and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game as a text program. Build creates every object in code and Load hands it to
/// SceneManager. The static helpers find objects by name, fake clicks and drags, and print the
/// Canvas as indented text after each command.
/// </summary>
public static class Game
{
    /// <summary>
    /// Prints the screen once after loading, then loops: each input line goes through Execute, any
    /// reply is printed, and the screen is printed again. The loop stops at end of input or once
    /// Application.quitting has fired.
    /// </summary>
    public static void Main()
    {
        bool quit = false;
        // Application.Quit raises quitting, but the loop checks the flag only before reading the
        // next line, so the screen after the quitting command is still printed.
        Application.quitting += () => quit = true;
        Load();
        Console.Write(Screen());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string said = Execute(line);
            // Successful click, drag and wait commands reply with "", so only the screen follows
            // them.
            if (said != "") Console.WriteLine(said);
            Console.Write(Screen());
        }
    }

    // Loads the scene and runs its first frame.
    public static void Load()
    {
        // Build is passed as the scene to load. One frame is then run, so the first screen, like
        // every later one, is printed after a frame.
        SceneManager.LoadScene(Build);
        SceneManager.RunFrame();
    }

    // One command: click NAME [N], drag PIECE SLOT, wait SECONDS or show NAME; one frame runs after it.
    public static string Execute(string line)
    {
        // Splits on whitespace but keeps a quoted run whole and drops its quotes: click "Double
        // Cash" 2 gives click, Double Cash and 2, and a pair of empty quotes gives an empty word.
        List<string> words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        // A blank line returns at once, without running a frame.
        if (words.Count == 0) return "";
        string said = "";
        try
        {
            switch (words[0])
            {
                // N counts the matching clickable buttons from 1. A missing name word throws
                // ArgumentOutOfRangeException and a non-numeric N throws FormatException; the
                // catch below turns both into the ERROR reply.
                case "click": said = Click(words[1], words.Count > 2 ? int.Parse(words[2]) : 1); break;
                case "drag": Drag(Find(words[1]), Find(words[2])); break;
                case "wait":
                    // Frames are 0.02 s, so wait 1 runs 50 frames and wait 0.03 runs
                    // Math.Round(1.5) = 2. Wait 0.01 rounds 0.5 to even, giving 0, so it runs none
                    // here.
                    for (int i = 0; i < Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); i++) SceneManager.RunFrame();
                    break;
                case "show": said = Show(Find(words[1])); break;
                default: said = "Commands: click NAME [N], drag PIECE SLOT, wait SECONDS, show NAME"; break;
            }
        }
        catch (Exception e)
        {
            // Any exception from the command, such as an unknown name from Find, becomes the reply
            // instead of ending the program.
            said = "ERROR: " + e.Message;
        }
        // Runs after every non-blank line, errors included, so wait 1 advances 51 frames in all.
        SceneManager.RunFrame();
        return said;
    }

    /// <summary>
    /// Searches every object, active or not, in All's order. When names repeat, as for the Bus 1
    /// object and the shop's Bus 1 button, the first found wins.
    /// </summary>
    public static GameObject Find(string name) => All().FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("No object " + name);

    /// <summary>
    /// Pre-order walk: the transform itself, then each child's subtree in child index order.
    /// </summary>
    static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));

    /// <summary>
    /// Only root objects are expanded, so each object appears once, with children reached through
    /// Tree. Inactive objects and the Prefabs tree are listed too.
    /// </summary>
    static IEnumerable<GameObject> All() => SceneManager.Objects.Where(o => o.transform.parent == null).SelectMany(o => Tree(o.transform)).Select(t => t.gameObject);

    /// <summary>
    /// Click and the [button] mark in Screen both use this test.
    /// </summary>
    static bool Clickable(Button button)
    {
        if (!button.gameObject.activeInHierarchy || !button.interactable) return false;
        for (Transform t = button.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.blocksRaycasts) return false;
        return true;
    }

    static string Click(string name, int n)
    {
        // Keeps only clickable Buttons with exactly that name and takes the Nth. Objects without a
        // Button, such as the Bus 1 root, drop out. An N of 0 or less skips nothing and takes the
        // first.
        Button button = All().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).Where(b => b != null && Clickable(b)).Skip(n - 1).FirstOrDefault();
        // A reply rather than an exception, so the frame still runs and the text prints without
        // ERROR.
        if (button == null) return name + " can't be clicked";
        // Runs the listeners directly; no pointer events are sent to the button.
        button.onClick.Invoke();
        return "";
    }

    // As the EventSystem would: begin, drag to the slot, enter, drop, end, exit.
    static void Drag(GameObject piece, GameObject slot)
    {
        // One data object is passed to every handler. pointerDrag holds the piece so the slot's
        // handlers can reach it, and position is the slot's world position.
        var data = new PointerEventData { pointerDrag = piece, dragging = true, position = slot.transform.position };
        Send<IBeginDragHandler>(piece, h => h.OnBeginDrag(data));
        Send<IDragHandler>(piece, h => h.OnDrag(data));
        Send<IPointerEnterHandler>(slot, h => h.OnPointerEnter(data));
        // The slot's drop handlers run before the piece's end-drag handlers, so the latter see
        // whatever the drop changed.
        Send<IDropHandler>(slot, h => h.OnDrop(data));
        Send<IEndDragHandler>(piece, h => h.OnEndDrag(data));
        Send<IPointerExitHandler>(slot, h => h.OnPointerExit(data));
    }

    /// <summary>
    /// Only components on the target itself are tried. Each must be a Behaviour that is active and
    /// enabled, so a disabled handler gets no call.
    /// </summary>
    static void Send<T>(GameObject target, Action<T> call)
    {
        foreach (T handler in target.GetComponents<T>())
            if (handler is Behaviour b && b.isActiveAndEnabled) call(handler);
    }

    static string Show(GameObject o)
    {
        var text = new StringBuilder($"{o.name}: active {o.activeSelf}, in hierarchy {o.activeInHierarchy}, position {o.transform.position}\n");
        foreach (Component c in o.GetComponents<Component>().Skip(1))
        {
            text.Append("  " + c.GetType().Name + ":");
            // Lists public instance fields and the properties without index parameters; methods
            // and static members are skipped. A getter that throws ends Show, and Execute reports
            // it as ERROR.
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                // Members declared on Object or Component themselves are left out, so each line
                // shows only what the component's own type and its other bases add.
                if (m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(Component)) continue;
                if (m is FieldInfo f) text.Append($" {f.Name}={Describe(f.GetValue(c))}");
                else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) text.Append($" {p.Name}={Describe(p.GetValue(c))}");
            }
            text.Append('\n');
        }
        // TrimEnd drops the last newline, since Main's WriteLine adds one.
        return text.ToString().TrimEnd();
    }

    /// <summary>
    /// Unity objects go through their bool test, so one that tests false shows as null. Strings are
    /// matched before IEnumerable so they don't print as lists of chars. Lists recurse: an int[] of
    /// 1 and 2 gives [1, 2].
    /// </summary>
    static string Describe(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]",
        _ => value.ToString()
    };

    // What is shown under the Canvas, indented by depth.
    public static string Screen()
    {
        var screen = new StringBuilder("----\n");
        // Throws when no object is named Canvas, and Main does not catch this, unlike errors
        // inside Execute.
        Transform canvas = Find("Canvas").transform;
        // Only the Canvas's children are printed, not the Canvas line itself, so world objects
        // never appear.
        for (int i = 0; i < canvas.childCount; i++) Print(canvas.GetChild(i), 0, screen);
        return screen.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder screen)
    {
        GameObject o = t.gameObject;
        // Inactive objects, and objects whose CanvasGroup alpha is exactly 0, are skipped with
        // their whole subtree; an alpha of 0.5 still prints.
        if (!o.activeInHierarchy || (o.GetComponent<CanvasGroup>() is CanvasGroup group && group.alpha == 0)) return;
        // Two spaces per level: Shop Panel is at depth 0, so its Heading child prints indented by
        // two spaces.
        screen.Append(new string(' ', depth * 2) + o.name);
        if (o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text) screen.Append(": " + text.text);
        // Two decimals in invariant culture, so a value of 3 prints as 3.00.
        if (o.GetComponent<Slider>() is Slider slider) screen.Append(": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        // An Image without a sprite adds nothing; with one, the sprite's name appears in angle
        // brackets, e.g. Preview <Bus>.
        if (o.GetComponent<Image>() is Image image && image.sprite) screen.Append(" <" + image.sprite.name + ">");
        if (o.GetComponent<Button>() is Button button && Clickable(button)) screen.Append(" [button]");
        screen.Append('\n');
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, screen);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent);
        // Resets the local position after parenting, so every made object starts at its parent's
        // position; At then sets a world position instead.
        o.transform.localPosition = Vector3.zero;
        // Activity is set before the caller adds components, so an object made inactive receives
        // its components while already inactive.
        o.SetActive(active);
        return o;
    }

    static Transform At(string name, Vector3 position, Transform parent = null)
    {
        Transform t = Make(name, parent).transform;
        // A world position, not a local one: Head Focus sits at (0, 1.7, 1) in the world, wherever
        // Player is.
        t.position = position;
        return t;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    static TextMeshProUGUI Text(string name, Transform parent, bool active = true) => Add<TextMeshProUGUI>(name, parent, active);

    // Missing art: a blank placeholder with a name.
    static Sprite Art(string name) => new Sprite { name = name };

    static void Wire(UnityEvent e, params UnityAction[] calls)
    {
        // Listeners are added in argument order, and the scene depends on it: Next hides the
        // complete panel before NextActivity runs.
        foreach (UnityAction call in calls) e.AddPersistentListener(call);
    }

    static UnityEvent On(params UnityAction[] calls)
    {
        // A fresh event on each call, so each dialogue sentence gets its own listener list.
        var e = new UnityEvent();
        Wire(e, calls);
        return e;
    }

    static Button Btn(string name, Transform parent, params UnityAction[] calls)
    {
        Button button = Add<Button>(name, parent);
        Wire(button.onClick, calls);
        return button;
    }

    static Button Trigger(string name, Transform parent, CustomizableThings things, bool purchased)
    {
        Button button = Btn(name, parent);
        var trigger = button.gameObject.AddComponent<CustomizationTrigger>();
        trigger.Things = things;
        trigger.Purchased = purchased;
        // SetTrigger comes after any calls Btn wired and before any the caller adds, such as the
        // click sound on the Shop button.
        Wire(button.onClick, trigger.SetTrigger);
        return button;
    }

    static ScrollRect Scroll(string name, Transform parent)
    {
        var scroll = Add<ScrollRect>(name, parent);
        // Each scroll gets its own child named Content; because the name repeats, Find("Content")
        // reaches only the first.
        scroll.content = (RectTransform)Make("Content", scroll.transform).transform;
        return scroll;
    }

    static CustomizableItem Item(string name, Transform container, CustomizableThings type, int cost, bool isDefault = false)
    {
        var item = Add<CustomizableItem>(name, container);
        item.ItemType = type;
        item.Cost = cost;
        item.Default = isDefault;
        item.ItemImage = Art(name);
        return item;
    }

    static GameObject Bus(string name)
    {
        GameObject bus = Make(name, null, false);
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<RCC_CarControllerV3>().enabled = false;
        return bus;
    }

    static GameObject[] Pair(string name) => new[] { Make(name + " 1", null, false), Make(name + " 2", null, false) };

    // The scene, as a Unity scene file would hold it.
    public static void Build()
    {
        // All managers share one object. TimeManager, TimelineManager and UIManager each keep the
        // first instance that wakes as Instance, and only one of each is added here.
        GameObject managers = Make("Managers");
        var gm = managers.AddComponent<GameManager>();
        var cam = managers.AddComponent<CameraManager>();
        var ui = managers.AddComponent<UIManager>();
        var save = managers.AddComponent<SaveManager>();
        var dialogue = managers.AddComponent<DialogueManager>();
        var activities = managers.AddComponent<ActivityManager>();
        var timelines = managers.AddComponent<TimelineManager>();
        var time = managers.AddComponent<TimeManager>();
        var shop = managers.AddComponent<CustomizationManager>();
        var tasks = managers.AddComponent<AnimationTaskManager>();
        var audio = managers.AddComponent<AudioManager>();
        audio.aud_Source = managers.AddComponent<AudioSource>();
        audio.win = new AudioClip { name = "Win" };
        audio.buttonclick = new AudioClip { name = "Click" };

        // World.
        GameObject player = Make("Player");
        gm.Player = player.AddComponent<Animator>();
        var body = Add<SkinnedMeshRenderer>("Body Mesh", player.transform);
        Transform heads = Make("Heads", player.transform).transform;
        // Cap and Slim are the free defaults for Head and Body, each with cost 0.
        Item("Cap", heads, CustomizableThings.Head, 0, true);
        Item("Hat", heads, CustomizableThings.Head, 50);
        Item("Helmet", heads, CustomizableThings.Head, 500);
        Transform bodies = Make("Bodies", player.transform).transform;
        // Both body items share the one SkinnedMeshRenderer; Strong differs from Slim by cost and
        // Weight 80.
        Item("Slim", bodies, CustomizableThings.Body, 0, true).MainBody = body;
        CustomizableItem strong = Item("Strong", bodies, CustomizableThings.Body, 150);
        strong.MainBody = body;
        strong.Weight = 80;
        // The focus points hang under Player but take world positions; the Bodyparts entries below
        // use them.
        Transform headFocus = At("Head Focus", new Vector3(0, 1.7f, 1), player.transform);
        Transform bodyFocus = At("Body Focus", new Vector3(0, 1, 2), player.transform);
        Animator mom = Add<Animator>("Mom", null);
        mom.transform.position = new Vector3(2, 0, 0);
        Transform momFocus = At("Mom Focus", new Vector3(2, 1.6f, 1));
        Animator brush = Add<Animator>("Brush", null);
        brush.transform.position = new Vector3(0, 1.5f, 0.3f);
        Transform brushFocus = At("Brush Focus", new Vector3(0, 1.6f, 0.8f));

        // Also kept as a local, because Drive's setup hands buses[0] to the bus route.
        GameObject[] buses = { Bus("Bus 1"), Bus("Bus 2") };
        gm.BusesForPlayer = buses;
        gm.BusesForTImeLines = Pair("Timeline Bus");
        gm.passengesList = Pair("Passengers");
        gm.Drivers = Pair("Driver");
        Transform busStart = At("Bus Start", new Vector3(0, 0, 20));
        Transform busStop = At("Bus Stop", new Vector3(0, 0, 220));
        GameObject route = Make("Bus Route");
        var busManager = route.AddComponent<BusManager>();
        // The route's passengers are the first Passengers object, which Drive's completion also
        // unparents.
        busManager.passengers = gm.passengesList[0];
        Wire(route.AddComponent<EventTriggers>().OnStartEvent, gm.checkTriggers);
        // The five bus triggers start inactive; the five message triggers start active.
        gm.TriggersForBus = Enumerable.Range(1, 5).Select(i => Make("Bus Trigger " + i, null, false)).ToArray();
        gm.TriggersForMsg = Enumerable.Range(1, 5).Select(i => Make("Msg Trigger " + i)).ToArray();
        // Ordered as TimeSettings, so SetTime(TimeSettings.Day) turns Day Light on and Morning
        // Light off.
        time.Lights = new[] { Make("Morning Light"), Make("Day Light") };
        GameObject arrivalTimeline = Make("Arrival Timeline", null, false);
        // The only timeline. TimelineManager.Init turns it off, and the Arrived event turns it on.
        timelines.Timelines = new[] { arrivalTimeline };

        GameObject rig = Make("Main Camera");
        cam.MainCamera = rig.AddComponent<OrbitCamera>();
        cam.WallProtector = rig.AddComponent<CameraWallProtector>();
        rig.AddComponent<RCC_ProtectCameraFromWallClip>();
        cam.GamePlayCamera = Add<Camera>("Gameplay Camera", rig.transform);
        cam.GamePlayCamera.transform.localPosition = new Vector3(0, 1.5f, 0);
        cam.CarCamera = Add<RCC_Camera>("Car Camera", null);
        cam.FollowOffset = new Vector3(0, 0.2f, 0);
        cam.LookAtOffset = new Vector3(0, 0, 0);

        // Canvas.
        GameObject canvas = Make("Canvas");
        var checker = canvas.AddComponent<InternetChecker>();
        Transform c = canvas.transform;
        Transform controls = Make("Controls", c).transform;
        // A CanvasGroup with blocksRaycasts off makes every button under Controls unclickable and
        // unmarked; with alpha 0, the whole group disappears from the screen.
        ui.Controls = controls.gameObject.AddComponent<CanvasGroup>();
        ui.TimerTxt = Text("Timer", controls);
        save.Cashtxt = new[] { Text("Cash", controls) };
        // Shop and Wardrobe differ only in Purchased and in the click sound that Shop adds after
        // SetTrigger.
        Wire(Trigger("Shop", controls, CustomizableThings.Head, false).onClick, audio.buttonClick);
        Trigger("Wardrobe", controls, CustomizableThings.Head, true);
        Btn("Skip", controls, gm.skip);
        // PauseAdds runs first and time scale 0 is set next; a later Wire adds showing the pause
        // panel after both.
        Button pause = Btn("Pause", controls, gm.PauseAdds, () => gm.SetTimeScale(0));

        GameObject box = Make("Dialogue Box", c);
        dialogue.DialogueBoxAnimator = box.AddComponent<Animator>();
        dialogue.nameText = Text("Name", box.transform);
        dialogue.dialogueText = Text("Sentence", box.transform);
        Btn("Continue", box.transform, () => dialogue.DisplayNextSentence(true));
        Btn("Skip Dialogue", box.transform, dialogue.SkipDialogue);

        tasks.TaskSlider = Add<Slider>("Task Slider", c, false);
        // Hidden at start with maxValue 6; once shown, its value prints with two decimals.
        tasks.TaskSlider.maxValue = 6;
        Button tap = Btn("Tap", c);
        tap.gameObject.AddComponent<Image>();
        tap.gameObject.SetActive(false);
        Button action = Btn("Action", c);
        action.gameObject.AddComponent<Image>();
        action.gameObject.SetActive(false);
        // Indexed by ButtonSpriteType: Tap 0, Hand 1, Drive 2, so Hand selects the sprite named
        // Hand.
        ui.ActionButtonSprite = new[] { Art("Tap"), Art("Hand"), Art("Drive") };
        var invoker = action.gameObject.AddComponent<ButtonInvoker>();
        invoker.Button = action;
        TextMeshProUGUI countdown = Text("Countdown", c, false);

        GameObject puzzlePanel = Make("Puzzle Panel", c, false);
        var puzzle = puzzlePanel.AddComponent<PuzzleManager>();
        puzzle.TotalPuzzlePieces = 2;
        puzzle.ViewImage = Add<Image>("Preview", puzzlePanel.transform);
        puzzle.PreviewSprite = new[] { Art("Bus"), Art("School") };
        Transform board = Make("Board", puzzlePanel.transform).transform;
        Droper[] slots = new Droper[2];
        for (int i = 0; i < 2; i++)
        {
            // Slots sit at x 100 and 200 on the Board, each with a Glow image child.
            Transform slot = At("Slot " + (i + 1), new Vector3(100 * (i + 1), 0, 0), board);
            Add<Image>("Glow", slot);
            slots[i] = slot.gameObject.AddComponent<Droper>();
        }
        GameObject puzzles = Make("Puzzles", puzzlePanel.transform);
        puzzle.PuzzleContainer = puzzles;
        foreach (string kind in new[] { "Bus", "School" })
        {
            Transform set = Make(kind + " Puzzle", puzzles.transform).transform;
            for (int i = 0; i < 2; i++)
            {
                // Pieces sit 200 below their slot, and in both sets piece i drops on slot i, e.g.
                // drag "School Piece 2" "Slot 2".
                GameObject piece = At($"{kind} Piece {i + 1}", new Vector3(100 * (i + 1), -200, 0), set).gameObject;
                piece.AddComponent<Image>().sprite = Art($"{kind} {i + 1}");
                // Each piece has its own CanvasGroup, so Screen hides any piece whose alpha is 0.
                piece.AddComponent<CanvasGroup>();
                piece.AddComponent<Dragger>().DropeZone = slots[i];
            }
        }

        GameObject shopPanel = Make("Shop Panel", c, false);
        Transform s = shopPanel.transform;
        shop.CustomizePanel = shopPanel;
        shop.HeadingText = Text("Heading", s);
        Button headTab = Trigger("Head Tab", s, CustomizableThings.Head, false);
        Button bodyTab = Trigger("Body Tab", s, CustomizableThings.Body, false);
        // Head tab first and Body tab second, matching CustomizableThings.
        shop.DefaultTriggers = new[] { headTab.GetComponent<CustomizationTrigger>(), bodyTab.GetComponent<CustomizationTrigger>() };
        ScrollRect headScroll = Scroll("Head Scroll", s);
        ScrollRect bodyScroll = Scroll("Body Scroll", s);
        shop.ShopActionButton = Btn("ShopAction", s);
        shop.ShopActionButton.gameObject.AddComponent<Image>();
        Text("Label", shop.ShopActionButton.transform);
        ui.Pricetxt = Text("Price", s);
        shop.Buff = Add<ParticleSystem>("Buff", s);
        // These buttons share names with the Bus 1 and Bus 2 objects; Click still reaches them
        // because the buses have no Button.
        Btn("Bus 1", s, () => gm.setPlayerPrefs(1));
        Btn("Bus 2", s, () => gm.setPlayerPrefs(2));
        Btn("Close Shop", s, shop.StopCustomization);
        // Head first and Body second, in CustomizableThings order.
        shop.Bodyparts = new[]
        {
            new Customizable { CustomizableName = "Head", FocusPoint = headFocus, ItemsContainers = heads, ScrollContianers = headScroll },
            new Customizable { CustomizableName = "Body", FocusPoint = bodyFocus, ItemsContainers = bodies, ScrollContianers = bodyScroll }
        };

        GameObject messagePanel = Make("Message Panel", c, false);
        ui.MessagePanel = messagePanel;
        ui.MessageTxt = Text("Message", messagePanel.transform);
        // OK has no persistent calls; UIManager.Msg replaces its listeners each time a message is
        // shown.
        ui.OkButton = Btn("OK", messagePanel.transform);
        ui.CancelButton = Btn("Cancel", messagePanel.transform, () => messagePanel.SetActive(false));

        GameObject completePanel = Make("Complete Panel", c, false);
        ui.ActivityCompletePanel = completePanel;
        // The win sound runs from the panel's OnEnableEvent, each time the panel becomes active.
        Wire(completePanel.AddComponent<EventTriggers>().OnEnableEvent, audio.activityWin);
        ui.ActivityCompleteCashTxt = Text("Reward", completePanel.transform);
        Btn("Next", completePanel.transform, () => completePanel.SetActive(false), activities.NextActivity);
        // UIManager.ActivityComplete stores the paid cash in DoubleXCash when it shows this panel,
        // before this button can be pressed.
        Btn("Double Cash", completePanel.transform, gm.RewardedAds, gm.DoubleCash);

        GameObject pausePanel = Make("Pause Panel", c, false);
        Wire(pause.onClick, () => pausePanel.SetActive(true));
        Btn("Resume", pausePanel.transform, () => gm.SetTimeScale(1), () => pausePanel.SetActive(false));
        // The last Wire also adds drive.ActivityFailed, which runs after time resumes and the
        // panel hides.
        Button restart = Btn("Restart", pausePanel.transform, () => gm.SetTimeScale(1), () => pausePanel.SetActive(false));

        GameObject noInternet = Make("No Internet", c, false);
        checker.panel = noInternet;
        Btn("Quit", noInternet.transform, checker.quit);

        // Prefabs: assets, not loaded.
        Transform prefabs = Make("Prefabs", null, false).transform;
        // Prefabs sit under an inactive root, so Click never accepts them and Screen never prints
        // them.
        shop.SpacePrefab = Make("Space", prefabs);
        shop.ButtonPrefab = Btn("Item", prefabs);
        shop.ButtonPrefab.gameObject.AddComponent<Image>();
        Make("Lock", shop.ButtonPrefab.transform);

        // Activities, in order.
        GameObject list = Make("Activities");
        // Activities are the children in order: Morning first, then Drive.
        activities.Activities = list;

        Activity morning = Add<Activity>("Morning", list.transform);
        morning.timesetting = TimeSettings.Morning;
        morning.Time = "7:00 AM";
        morning.Cash = 100;
        morning.OnInitDelayTimer = 1;
        // Morning's chain: OnInit triggers Mom's dialogue; the second sentence's event starts
        // Brushing; its completion assigns Go To Puzzle to the Action button; that click registers
        // Puzzle Done and starts the puzzle; Puzzle Done hides the panel and completes Morning.
        var momTalk = Add<DialogueTrigger>("Mom Talk", morning.transform);
        var brushing = Add<AnimationTask>("Brushing", morning.transform);
        var goToPuzzle = Add<ButtonEventsAssign>("Go To Puzzle", morning.transform);
        var puzzleDone = Add<ConditionalTriggerEvents>("Puzzle Done", morning.transform);
        Dialogue talk = momTalk.dialogue;
        talk.name = "Mom";
        talk.Focus = momFocus;
        talk.Actor = mom;
        talk.sentences = new[] { "Good morning!", "Brush your teeth." };
        // Sentences, animations and events pair by index: "Good morning!" goes with Talk and
        // setPrefForTrigger1(1), and "Brush your teeth." goes with Point and StartTask.
        talk.ActionAnimation = new[] { Actions.Talk, Actions.Point };
        talk.TriggerEvents = new[] { On(() => activities.setPrefForTrigger1(1)), On(brushing.StartTask) };
        Wire(morning.OnInit, momTalk.TriggerDialogue);
        brushing.TapButton = tap;
        brushing.Sprite = ButtonSpriteType.Tap;
        brushing.Actor = brush;
        brushing.ActorPosition = brushFocus;
        brushing.TapProgress = 3;
        Wire(brushing.OnTaskComplete, goToPuzzle.AssignEvents);
        goToPuzzle.Button = action;
        goToPuzzle.Sprite = ButtonSpriteType.Hand;
        // The conditional event is registered before StartPuzzle runs.
        Wire(goToPuzzle.OnButtonClick, () => puzzle.AddConditionalEvent(puzzleDone), puzzle.StartPuzzle);
        Wire(puzzleDone.OnTriggerEvent, () => puzzlePanel.SetActive(false), () => morning.ActivityComplete(1));
        // NexActivityUnlock runs twice: the parameterless overload first, then with 1.
        Wire(morning.OnComplete, activities.NexActivityUnlock, () => activities.NexActivityUnlock(1));

        Activity drive = Add<Activity>("Drive", list.transform);
        drive.timesetting = TimeSettings.Day;
        drive.Time = "8:00 AM";
        drive.Cash = 200;
        var stopBus = Add<ButtonEventsAssign>("Stop Bus", drive.transform);
        var arrived = Add<ConditionalTriggerEvents>("Arrived", drive.transform);
        var arrival = Add<DelayTriggerEvent>("Arrival", drive.transform);
        // In order: bus status on, RCC target, bus moved to Bus Start, kinematic off, passengers
        // and driver, first bus under the route, drive camera, Stop Bus assigned to the Action
        // button, then arrival's TriggerEvent with 5.
        Wire(drive.OnInit, () => gm.statusofCurrentBus(true), gm.setRCCTarget, () => gm.setBusPosition(busStart),
            () => gm.setKinametic(false), gm.onPasengersAndDriver, () => busManager.setChild(buses[0].transform),
            () => cam.Drive(true), stopBus.AssignEvents, () => arrival.TriggerEvent(5));
        stopBus.Button = action;
        stopBus.Sprite = ButtonSpriteType.Drive;
        stopBus.ConditionalEvents = arrived;
        // The bus is moved to Bus Stop and made kinematic before the camera leaves drive mode;
        // Drive completes last.
        Wire(stopBus.OnButtonClick, () => gm.setBusPosWithoutCam(busStop), () => gm.setKinametic(true), () => cam.Drive(false),
            () => gm.statusofCurrentBus(false), () => gm.setPositionWithoutRCC(busStop), drive.ActivityComplete);
        Wire(arrived.OnTriggerEvent, () => arrivalTimeline.SetActive(true));
        arrival.TimerText = countdown;
        arrival.FocusPoint = busStop;
        arrival.foucsAuto = true;
        // Arrival's events end in the invoker on the Action button, the same button Stop Bus was
        // assigned to.
        Wire(arrival.Events, invoker.OnClickInvokeButtton);
        // After Drive: timeline bus off, first passengers unparented, player placed at Bus Stop,
        // trigger pref 2, then both unlock calls.
        Wire(drive.OnComplete, () => gm.setT_BusPos(false), () => gm.UnParent(gm.passengesList[0].transform),
            () => gm.SetPlayerRotationAndPosition(busStop), () => activities.setPrefForTrigger2(2),
            activities.NexActivityUnlock, () => activities.NexActivityUnlock(0));
        Wire(drive.OnFailed, activities.NextActivity);
        // Restart fails Drive, whose OnFailed moves on with NextActivity.
        Wire(restart.onClick, drive.ActivityFailed);
    }
}
