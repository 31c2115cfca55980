/*
 * Runs the student homepage inside the Host/Program harness and checks what a student sees and
 * triggers. Each test starts a homepage for a market, school and teacher, then checks the chosen
 * layout, which buttons show, the classroom pictures, how presses and swipes are told apart,
 * carousel paging and its analytics, where views place their rects, tutorial timing, resource
 * loading and analytics logging. Open replaces the whole scene on every call, so objects from an
 * earlier Open are gone. Layout prefabs come from Behaviours, and fields set on them before Open
 * show up in the homepage that Open builds next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYDAVIK.Analytics.V1;
using CYDAVIK.Core.V1.Utils;
using CYDAVIK.StudentHomepage.V1;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using School = CYDAVIK.StudentHomepage.V1.StudentHomepage.School;

public class HomepageTests
{
    /// <summary>
    /// Collects the text of every layout event, such as "BASICS clicked", in the order it fires;
    /// tests clear it between steps and compare the whole list.
    /// </summary>
    private readonly List<string> m_events = new List<string>();

    /// <summary>
    /// xUnit makes a new instance for each test, so this setup runs before every test.
    /// </summary>
    public HomepageTests()
    {
        Host.NewScene();
        // Clears saved preferences so that no test starts with values stored by an earlier one.
        PlayerPrefs.DeleteAll();
        // Passes the list's Add method as the sink for layout events, which fills m_events.
        Program.AddLayouts(m_events.Add);
    }

    /// <summary>
    /// Builds a fresh scene, starts the homepage and runs it for 0.1 s so startup can finish before
    /// any checks. Single throws unless exactly one StudentHomepage exists. The teacher defaults to
    /// TEACHER_1 and the upgrade button is shown unless the caller says otherwise.
    /// </summary>
    private static StudentHomepage Open(MarketLocation location, School school, string teacher = "TEACHER_1", bool showUpgradeButton = true)
    {
        Host.NewScene();
        Program.StartHomepage(location, school, teacher, showUpgradeButton);
        Host.Run(0.1f);
        return UnityEngine.Object.FindObjectsOfType<StudentHomepage>().Single();
    }

    /// <summary>
    /// Loads the layout prefab and returns its button behaviours in hierarchy order. The tests rely
    /// on index 0 driving the BASICS button and index 1 the CLASSROOM button.
    /// </summary>
    private static StudentHomepageButtonBehaviour[] Behaviours(string layoutPath)
    {
        return ((GameObject)Resources.Load(layoutPath)).GetComponentsInChildren<StudentHomepageButtonBehaviour>();
    }

    /// <summary>
    /// Gives the name of the classroom background sprite for a US homepage, or null when no sprite
    /// is set.
    /// </summary>
    private static string ClassroomPicture(School school, string teacher)
    {
        Open(MarketLocation.US, school, teacher);
        Sprite sprite = Program.View(StudentHomepageButtonType.CLASSROOM).background.sprite;
        return sprite == null ? null : sprite.name;
    }

    [Fact]
    public void OpensTheLayoutOfItsMarketWithItsSchoolAndLevelSelector()
    {
        StudentHomepage homepage = Open(MarketLocation.US, School.PRE_K);
        Assert.Equal("StudentHomepageLayoutUI(Clone)", homepage.name);
        Assert.Equal(School.PRE_K, homepage.m_schoolType);
        Assert.True(homepage.m_levelSelector.gameObject.activeSelf);
        // The grade part of the sprite name follows the school: PRE_K gives "_k_" and FIRST_GRADE
        // gives "_1_", both with the default TEACHER_1.
        Assert.Equal("classroom_k_teacher_1", Program.View(StudentHomepageButtonType.CLASSROOM).background.sprite.name);

        homepage = Open(MarketLocation.INTERNATIONAL, School.FIRST_GRADE, showUpgradeButton: false);
        Assert.Equal("StudentHomepageLayoutUIInternational(Clone)", homepage.name);
        Assert.Equal(School.FIRST_GRADE, homepage.m_schoolType);
        Assert.False(homepage.m_levelSelector.gameObject.activeSelf);
        Assert.Equal("classroom_1_teacher_1", Program.View(StudentHomepageButtonType.CLASSROOM).background.sprite.name);
    }

    [Fact]
    public void ButtonsShowTheirTicketAndHideInTheMarketsTheirBehaviourLists()
    {
        // Hides the second button in the INTERNATIONAL market in every layout prefab, before any
        // homepage is opened.
        foreach (string path in Program.LayoutPaths)
            Host.Set(Behaviours(path)[1], "m_hiddenInMarkets", new List<MarketLocation> { MarketLocation.INTERNATIONAL });

        Open(MarketLocation.US, School.PRE_K);
        TextMeshProUGUI basicsTicket = Program.View(StudentHomepageButtonType.BASICS).GetComponentsInChildren<TextMeshProUGUI>()[0];
        TextMeshProUGUI classroomTicket = Program.View(StudentHomepageButtonType.CLASSROOM).GetComponentsInChildren<TextMeshProUGUI>()[0];
        Assert.True(basicsTicket.gameObject.activeInHierarchy);
        Assert.Equal("3", basicsTicket.text);
        // The CLASSROOM button stays visible while the parent of its first text is inactive, so a
        // button can hide that label without hiding itself.
        Assert.False(classroomTicket.transform.parent.gameObject.activeSelf);
        Assert.True(Program.View(StudentHomepageButtonType.CLASSROOM).gameObject.activeSelf);

        // In INTERNATIONAL only the button whose list names that market is hidden; BASICS stays
        // on.
        Open(MarketLocation.INTERNATIONAL, School.PRE_K);
        Assert.False(Program.View(StudentHomepageButtonType.CLASSROOM).gameObject.activeSelf);
        Assert.True(Program.View(StudentHomepageButtonType.BASICS).gameObject.activeSelf);
    }

    [Fact]
    public void ClassroomPictureFollowsTheSchoolAndTheTeacher()
    {
        Assert.Equal("classroom_k_teacher_2", ClassroomPicture(School.PRE_K, "TEACHER_2"));
        Assert.Equal("classroom_1_teacher_2", ClassroomPicture(School.FIRST_GRADE, "TEACHER_RANDOM"));
        // An international teacher, an unknown teacher and the INTERNATIONAL school each leave the
        // background with no sprite.
        Assert.Null(ClassroomPicture(School.PRE_K, "TEACHER_INTERNATIONAL"));
        Assert.Null(ClassroomPicture(School.PRE_K, "TEACHER_UNKNOWN"));
        Assert.Null(ClassroomPicture(School.INTERNATIONAL, "TEACHER_3"));

        PlayerPrefs.DeleteAll();
        string random = ClassroomPicture(School.FIRST_GRADE, "TEACHER_RANDOM");
        Assert.Contains(random, Constants.Homepage.FirstGradeClassroomCharactersSpriteNames);
        // After the preferences are cleared, the random first-grade pick is only checked to be one
        // of the first-grade names, and the PRE_K pick then matches it with "_1_" replaced by
        // "_k_".
        Assert.Equal(random.Replace("_1_", "_k_"), ClassroomPicture(School.PRE_K, "TEACHER_RANDOM"));

        // Without a payload, UpdateSprites picks a random picture of the grade.
        StudentHomepageControl.homepagePayload = null;
        StudentHomepageButtonViewController classroom = StudentHomepageButtonViewController.Find(StudentHomepageButtonType.CLASSROOM);
        classroom.UpdateSprites(School.FIRST_GRADE);
        Assert.Contains(Program.View(StudentHomepageButtonType.CLASSROOM).background.sprite.name, Constants.Homepage.FirstGradeClassroomCharactersSpriteNames);
        Assert.Equal("CLASSROOM", classroom.name);
        Assert.Equal("BASICS", StudentHomepageButtonViewController.Find(StudentHomepageButtonType.BASICS).name);
        // Once the scene is replaced, Find returns null, so it keeps no controller from an earlier
        // scene.
        Host.NewScene();
        Assert.Null(StudentHomepageButtonViewController.Find(StudentHomepageButtonType.BASICS));
    }

    [Fact]
    public void ReleaseClicksHoldingHoldsAndASwipeDoesNeither()
    {
        Open(MarketLocation.US, School.PRE_K);
        StudentHomepageButtonView basics = Program.View(StudentHomepageButtonType.BASICS);
        // A 0.1 s press counts as a click and a 0.6 s press as a hold, so the hold threshold lies
        // between those two times.
        Program.Press(basics, 0.1f);
        Assert.Equal(new[] { "BASICS clicked" }, m_events);

        m_events.Clear();
        Program.Press(basics, 0.6f);
        Assert.Equal(new[] { "BASICS held" }, m_events);

        m_events.Clear();
        basics.OnPointerDown(new PointerEventData());
        // Moving the pointer 51 units left during the press turns it into a swipe, so the release
        // raises neither a click nor a hold.
        Input.mousePosition = new Vector3(-51, 0, 0);
        Host.Run(0.1f);
        basics.OnPointerUp(new PointerEventData());
        // Puts the shared mouse position back to zero so later tests start from there.
        Input.mousePosition = Vector3.zero;
        Assert.Empty(m_events);
    }

    [Fact]
    public void TapAnimatedButtonsTiltAndComeBack()
    {
        StudentHomepageButtonView basics = Open(MarketLocation.US, School.PRE_K).GetComponentsInChildren<StudentHomepageButtonView>()[0];
        basics.OnPointerDown(new PointerEventData());
        Host.Run(0.2f);
        float tilt = basics.transform.localRotation.eulerAngles.z;
        Assert.NotEqual(0f, tilt);
        // After 0.2 s of pressing, the button is tilted by some angle no larger than 5 degrees.
        Assert.InRange(Math.Abs(tilt), 0f, 5f);
        basics.OnPointerUp(new PointerEventData());
        Host.Run(0.2f);
        // After release and 0.2 s more, the rotation is back to exactly zero.
        Assert.Equal(0f, basics.transform.localRotation.eulerAngles.z);

        // Turns off the tap animation on the first button of the first layout prefab; the next
        // opened BASICS button stays upright while pressed.
        Host.Set(Behaviours(Program.LayoutPaths[0])[0], "m_isTapAnimated", false);
        basics = Open(MarketLocation.US, School.PRE_K).GetComponentsInChildren<StudentHomepageButtonView>()[0];
        basics.OnPointerDown(new PointerEventData());
        Host.Run(0.2f);
        Assert.Equal(0f, basics.transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void CarouselButtonPagesAndTakesItsPressesThroughTheScrollSnapRect()
    {
        GameObject button = Scene.Make("Carousel", active: false);
        StudentHomepageButtonViewController controller = button.AddComponent<StudentHomepageButtonViewController>();
        StudentHomepageButtonBehaviour behaviour = button.AddComponent<StudentHomepageButtonBehaviour>();
        StudentHomepageScrollableButtonView view = button.AddComponent<StudentHomepageScrollableButtonView>();
        ScrollSnapRect snap = Scene.Make("Snap", button).AddComponent<ScrollSnapRect>();
        GameObject content = Scene.Make("Content", snap.gameObject);
        for (int i = 0; i < 3; i++)
            Scene.Make("Page" + i, content, 100, 100);
        GameObject dots = Scene.Make("Dots", button);
        UnityEngine.Events.UnityEvent clicked = new UnityEngine.Events.UnityEvent();
        clicked.AddListener(() => m_events.Add("clicked"));
        Host.Set(controller, "m_view", view);
        Host.Set(controller, "m_behaviour", behaviour);
        Host.Set(behaviour, "m_carouselDotNumber", 11);
        Host.Set(behaviour, "m_onClick", clicked);
        Host.Set(view, "m_buttonBehaviour", behaviour);
        Host.Set(view, "m_scrollSnapRect", snap);
        Host.Set(view, "m_carouselDotsPlaceholder", dots.transform);
        Host.Set(view, "m_carouselDot", Scene.Make("Dot", null, 10, 10));
        Host.Set(view, "m_arrowsAnalytics", new AnalyticsObject { eventType = AnalyticsEventTypeEnum.CLICK, analyticsId = "arrows" });
        Host.Set(view, "m_swipeAnalytics", new AnalyticsObject { eventType = AnalyticsEventTypeEnum.SWIPE, analyticsId = "swipe" });
        Host.Set(snap, "m_content", content.transform);
        button.SetActive(true);

        Assert.Contains("Error: You can't set more than 10 carousel dots", Scene.Log(() => view.SetCarouselDots(behaviour)));
        Assert.Equal(0, dots.transform.childCount);
        Host.Set(behaviour, "m_carouselDotNumber", 3);
        controller.Init(School.PRE_K, MarketLocation.US);
        Host.Step(Host.FRAME_TIME);
        view.SetCarouselDots(behaviour);
        // Three dots are centred on the placeholder and spaced 15 apart: x = -15, 0 and 15.
        Assert.Equal(new[] { -15f, 0f, 15f }, Enumerable.Range(0, dots.transform.childCount).Select(i => dots.transform.GetChild(i).localPosition.x));

        view.OnPointerDown(new PointerEventData());
        view.OnPointerUp(new PointerEventData());
        // Pressing the view itself raises nothing; a click reaches m_onClick only through the
        // ScrollSnapRect's pointer events.
        Assert.Empty(m_events);
        snap.OnPointerDown(new PointerEventData());
        snap.OnPointerUp(new PointerEventData());
        Assert.Equal(new[] { "clicked" }, m_events);

        snap.OnBeginDrag(new PointerEventData());
        Assert.True(view.scrollRectDragging);
        // A 60-unit drag to the left with three 100-wide pages moves the carousel to page 1 and
        // logs the swipe analytics.
        snap.OnDrag(new PointerEventData { delta = new Vector2(-60, 0) });
        Assert.Contains("Track SWIPE swipe", Scene.Log(() => snap.OnEndDrag(new PointerEventData())));
        Assert.Equal(1, view.carouselCurrentPage);
        // Dragging stays true after the drag ends, until the snap finishes within the next second.
        Assert.True(view.scrollRectDragging);
        Host.Run(1f);
        Assert.False(view.scrollRectDragging);
        // Page 1 times the 100-unit page width gives the content x of -100.
        Assert.Equal(-100f, content.transform.localPosition.x);

        Assert.Contains("Track CLICK arrows", Scene.Log(snap.NextScreen));
        // On the last page (index 2 of 3), NextScreen logs nothing and the page stays at 2.
        Assert.Equal("", Scene.Log(snap.NextScreen));
        Assert.Equal(2, view.carouselCurrentPage);
        snap.PreviousScreen();
        Assert.Equal(1, view.carouselCurrentPage);
    }

    [Fact]
    public void ViewsPlaceRectsUnderTheirPlaceholdersAndLimiters()
    {
        GameObject button = Scene.Make("Button", active: false);
        StudentHomepageButtonView view = button.AddComponent<StudentHomepageButtonView>();
        GameObject placeholder = Scene.Make("Placeholder", button);
        GameObject backgroundLimiter = Scene.Make("BackgroundLimiter", button);
        GameObject characterLimiter = Scene.Make("CharacterLimiter", button, 50, 80);
        characterLimiter.transform.localPosition = new Vector3(10, 10, 0);
        ((RectTransform)characterLimiter.transform).pivot = new Vector2(0, 0);
        Host.Set(view, "m_backgroundPlaceholder", placeholder.transform);
        Host.Set(view, "m_backgroundLimiter", backgroundLimiter.transform);
        Host.Set(view, "m_characterLimiter", characterLimiter.transform);
        RectTransform rect = (RectTransform)Scene.Make("Rect").transform;

        // SetButtonPosition puts the rect under the background placeholder.
        view.SetButtonPosition(rect);
        Assert.Same(placeholder.transform, rect.parent);

        rect.localPosition = new Vector3(5, 5, 0);
        rect.localScale = new Vector3(2, 2, 2);
        view.SetParentToBackgroundLimiter(rect);
        Assert.Same(backgroundLimiter.transform, rect.parent);
        Assert.Equal(new Vector3(5, 5, 0), rect.localPosition);
        // Moving under the background limiter keeps the local position (5, 5) but sets the scale
        // back to one.
        Assert.Equal(Vector3.one, rect.localScale);

        rect.SetParent(null);
        rect.localPosition = new Vector3(30, 30, 0);
        view.SetParentToCharacterLimiter(rect);
        // With no parent, the rect at (30, 30) lands at (20, 20) under a limiter at (10, 10), so
        // its position in the scene is kept.
        Assert.Equal(new Vector3(20, 20, 0), rect.localPosition);
        view.SetParentToCharacterLimiter(rect, true);
        // With the second argument true, the rect is snapped to the limiter: zero position and the
        // limiter's 50 × 80 size and (0, 0) pivot.
        Assert.Equal(Vector3.zero, rect.localPosition);
        Assert.Equal(new Vector2(50, 80), rect.sizeDelta);
        Assert.Equal(new Vector2(0, 0), rect.pivot);

        StudentHomepageScrollableButtonView scrollable = button.AddComponent<StudentHomepageScrollableButtonView>();
        GameObject panel = Scene.Make("Panel", null, 300, 200);
        Host.Set(scrollable, "m_scrollablePanel", panel.transform);
        // The scrollable view uses its scrollable panel in place of the background limiter: the
        // rect goes under the panel at zero position and takes its 300 × 200 size.
        scrollable.SetParentToBackgroundLimiter(rect);
        Assert.Same(panel.transform, rect.parent);
        Assert.Equal(Vector3.zero, rect.localPosition);
        Assert.Equal(new Vector2(300, 200), rect.sizeDelta);
    }

    [Fact]
    public void TutorialShowsTheHandAfterASecondAndHidesWhenItsAnimationEnds()
    {
        GameObject tutorialObject = Scene.Make("Tutorial", active: false);
        StudentHomepageTutorial tutorial = tutorialObject.AddComponent<StudentHomepageTutorial>();
        GameObject cursor = Scene.Make("Cursor", tutorialObject);
        Animation animation = cursor.AddComponent<Animation>();
        animation.clip = new AnimationClip { length = 0.5f };
        Host.Set(tutorial, "m_cursor", cursor);
        Host.Set(tutorial, "m_cursorAnimation", animation);
        tutorialObject.SetActive(true);
        // On activation the tutorial registers itself as the instance and then hides its own
        // object until Play.
        Assert.False(tutorialObject.activeSelf);
        Assert.Same(tutorial, StudentHomepageTutorial.instance);

        int ended = 0;
        tutorial.OnAnimationEnd = () => ended++;
        tutorial.Play();
        // At 0.9 s the tutorial object is showing but the cursor is still hidden; by 1.1 s the
        // cursor shows.
        Host.Run(0.9f);
        Assert.True(tutorialObject.activeSelf);
        Assert.False(cursor.activeSelf);
        Host.Run(0.2f);
        Assert.True(cursor.activeSelf);
        Assert.Equal(0, ended);
        Host.Run(0.5f);
        // After the 0.5 s clip, by 1.6 s in all, OnAnimationEnd fires once and the tutorial hides
        // again.
        Assert.Equal(1, ended);
        Assert.False(tutorialObject.activeSelf);
    }

    [Fact]
    public void ResourceLoaderLoadsFromResourcesWhateverTheMode()
    {
        // Even in ASSET_BUNDLE mode the load finds the sprite under Resources, and a missing path
        // gives null.
        ResourceLoader.loadingMode = ResourceLoader.LoadingMode.ASSET_BUNDLE;
        Assert.Equal("classroom_k_teacher_1", ResourceLoader.Load("classroom_k_images_student_homepage/classroom_k_teacher_1").name);
        Assert.Null(ResourceLoader.Load("classroom_k_images_student_homepage/missing"));
    }

    [Fact]
    public void AnalyticsObjectTrackLogsItsEvent()
    {
        AnalyticsObject analytics = new AnalyticsObject { eventType = AnalyticsEventTypeEnum.CLICK, analyticsId = "homepage_basics" };
        // Track writes one line to the console, which Scene.Log captures.
        Assert.Equal("Track CLICK homepage_basics" + Environment.NewLine, Scene.Log(analytics.Track));
    }
}
