// The host's part, which Unity plays in the app: builds the homepage layout prefab and the scene
// object that starts the homepage, fills their inspector fields, runs frames and presses buttons.
using System;
using System.IO;
using CYDAVIK.Core.V1.Utils;
using CYDAVIK.StudentHomepage.V1;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// AddLayouts names each layout after the last segment of its path, for example
    /// StudentHomepageLayoutUIInternational.
    /// </summary>
    public static readonly string[] LayoutPaths = { "Views/Layouts/StudentHomepageLayoutUI", "Views/Layouts/StudentHomepageLayoutUIInternational" };

    /// <summary>
    /// Arguments: [US|INTERNATIONAL] [PRE_K|FIRST_GRADE|INTERNATIONAL] [teacher key].
    /// </summary>
    public static void Main(string[] args)
    {
        // Enum.Parse is case-sensitive, so "us" throws ArgumentException. Missing arguments fall
        // back to US, PRE_K and TEACHER_RANDOM.
        MarketLocation location = args.Length > 0 ? Enum.Parse<MarketLocation>(args[0]) : MarketLocation.US;
        StudentHomepage.School school = args.Length > 1 ? Enum.Parse<StudentHomepage.School>(args[1]) : StudentHomepage.School.PRE_K;
        string teacher = args.Length > 2 ? args[2] : "TEACHER_RANDOM";

        // The layouts must be registered before the control's Start runs, because
        // StudentHomepage.Create loads them from these paths.
        AddLayouts(Console.WriteLine);
        StartHomepage(location, school, teacher, true);
        // Nothing that the code below looks up exists until frames have run.
        Host.Run(0.1f);

        // Index [0] throws if no StudentHomepage was created.
        StudentHomepage homepage = UnityEngine.Object.FindObjectsOfType<StudentHomepage>()[0];
        StudentHomepageButtonView basics = View(StudentHomepageButtonType.BASICS);
        StudentHomepageButtonView classroom = View(StudentHomepageButtonType.CLASSROOM);
        // TicketLabel is the only TextMeshProUGUI that BuildButton adds, so [0] is the ticket
        // label.
        TextMeshProUGUI ticket = basics.GetComponentsInChildren<TextMeshProUGUI>()[0];
        Console.WriteLine("Layout: " + homepage.name);
        Console.WriteLine("School: " + homepage.m_schoolType);
        Console.WriteLine("Level selector shown: " + homepage.m_levelSelector.gameObject.activeSelf);
        // activeInHierarchy is false whenever the Ticket or any of its parents is inactive, so
        // "hidden" also covers a hidden button.
        Console.WriteLine("BASICS ticket: " + (ticket.gameObject.activeInHierarchy ? ticket.text : "hidden"));
        // BuildButton gives the Image no sprite, so any name printed here was set after the layout
        // was built.
        Console.WriteLine("CLASSROOM picture: " + (classroom.background.sprite != null ? classroom.background.sprite.name : "none"));

        // The two presses differ only in how long they are held; the events each one reports
        // depend on the view's timing.
        Press(basics, 0.1f);
        Press(classroom, 1f);
    }

    /// <summary>
    /// Adds the layout prefab under both paths that StudentHomepage.Create loads; report hears the
    /// buttons' click and hold events.
    /// </summary>
    public static void AddLayouts(Action<string> report)
    {
        // Each path gets its own freshly built GameObject, not a shared one.
        foreach (string path in LayoutPaths)
            Host.AddAsset(path, BuildLayout(Path.GetFileName(path), report));
    }

    /// <summary>
    /// Puts the homepage payload, and a scene object with StudentHomepageControl for the market and
    /// school, in the scene; the next frame starts the homepage.
    /// </summary>
    public static void StartHomepage(MarketLocation location, StudentHomepage.School school, string teacher, bool showUpgradeButton)
    {
        // This is a static property, so each call replaces the payload for every reader.
        StudentHomepageControl.homepagePayload = new StudentHomepageInfoPayload
        {
            m_teacher = teacher,
            m_levelSelectorInfo = new LevelSelectorInfo { m_showUpgradeButton = showUpgradeButton }
        };
        StudentHomepageControl control = new GameObject("StudentHomepageControl").AddComponent<StudentHomepageControl>();
        // The name strings must match StudentHomepageControl's private fields m_location and
        // m_school exactly.
        Host.Set(control, "m_location", location);
        Host.Set(control, "m_school", school);
    }

    public static StudentHomepageButtonView View(StudentHomepageButtonType type)
    {
        // GetComponentsInChildren skips inactive objects by default, so a view hidden for the
        // current market makes [0] throw.
        return StudentHomepageButtonViewController.Find(type).GetComponentsInChildren<StudentHomepageButtonView>()[0];
    }

    /// <summary>
    /// Presses the button, holds it for that long without moving, and releases it.
    /// </summary>
    public static void Press(StudentHomepageButtonView view, float seconds)
    {
        // The same event data goes to both down and up, so the release lands exactly where the
        // press began.
        PointerEventData eventData = new PointerEventData { position = Input.mousePosition };
        view.OnPointerDown(eventData);
        Host.Run(seconds);
        view.OnPointerUp(eventData);
    }

    static GameObject BuildLayout(string name, Action<string> report)
    {
        GameObject layout = new GameObject(name);
        // The layout is deactivated before any component is added, so none of them gets Awake
        // before its fields are filled.
        layout.SetActive(false);
        layout.AddComponent<StudentHomepage>().m_levelSelector = Child(layout, "LevelSelector").AddComponent<CNLevelSelectorButtonBehaviour>();
        // BASICS gets the ticket text "3", which Main prints; CLASSROOM gets an empty one.
        BuildButton(layout, StudentHomepageButtonType.BASICS, "3", report);
        BuildButton(layout, StudentHomepageButtonType.CLASSROOM, "", report);
        return layout;
    }

    static void BuildButton(GameObject layout, StudentHomepageButtonType type, string ticketText, Action<string> report)
    {
        GameObject button = Child(layout, type.ToString());
        StudentHomepageButtonViewController controller = button.AddComponent<StudentHomepageButtonViewController>();
        StudentHomepageButtonBehaviour behaviour = button.AddComponent<StudentHomepageButtonBehaviour>();
        GameObject viewObject = Child(button, "View");
        StudentHomepageButtonView view = viewObject.AddComponent<StudentHomepageButtonView>();
        Animation animation = viewObject.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { length = 0.14f }, "BaseButtonOnClickAnimation");
        animation.AddClip(new AnimationClip { length = 0.14f }, "BaseButtonOnReleaseAnimation");
        GameObject ticket = Child(viewObject, "Ticket");

        // The controller, behaviour and view reach each other only through the fields set here.
        Host.Set(controller, "m_view", view);
        Host.Set(controller, "m_behaviour", behaviour);
        Host.Set(controller, "m_buttonType", type);
        Host.Set(behaviour, "m_ticketText", ticketText);
        // The lambda captures type, so each button reports its own name, for example "BASICS
        // clicked".
        Host.Set(behaviour, "m_onClick", Event(() => report(type + " clicked")));
        Host.Set(behaviour, "m_onTapAndHold", Event(() => report(type + " held")));
        Host.Set(view, "m_buttonBehaviour", behaviour);
        Host.Set(view, "m_onClickAnimation", animation);
        Host.Set(view, "m_buttonBackgroundSprite", Child(viewObject, "Background").AddComponent<Image>());
        Host.Set(view, "m_ticket", ticket);
        Host.Set(view, "m_ticketLabel", Child(ticket, "TicketLabel").AddComponent<TextMeshProUGUI>());
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the new child's local transform as it is, instead of adjusting it to
        // hold its world position.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static UnityEvent Event(UnityAction call)
    {
        UnityEvent unityEvent = new UnityEvent();
        // Each event gets exactly one listener: the matching report call.
        unityEvent.AddListener(call);
        return unityEvent;
    }
}
