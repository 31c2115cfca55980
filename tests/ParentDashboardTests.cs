/*
 * Tests parts of the parent dashboard: a two-column SmallRowCellPicker built from PickerScrollRect
 * columns of Text items, a learn-more drawer that opens and closes through link clicks and
 * animator states, and layout helpers that size themselves from the heights of rects. Every test
 * starts in a fresh scene. The Picker helper builds its object inactive, fills the picker's fields
 * through Host.Set and only then activates it, so the picker wakes with its columns, items and
 * animator already in place.
 */
using System.Linq;
using Picker;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ParentDashboardTests
{
    public ParentDashboardTests()
    {
        Host.NewScene();
    }

    /// <summary>
    /// Each item is 100 × 30 with Text equal to its name. InitItems runs only once the children
    /// exist; ItemCount later counts those three items plus one added item.
    /// </summary>
    private static PickerScrollRect Column(string name, GameObject picker, params string[] items)
    {
        PickerScrollRect column = Scene.Make(name, picker).AddComponent<PickerScrollRect>();
        foreach (string item in items)
            Scene.Make(item, column.gameObject, 100, 30).AddComponent<Text>().text = item;
        column.InitItems();
        return column;
    }

    /// <summary>
    /// Column one holds "1", "2" and "3" and column two holds "A" and "B"; the animator comes back
    /// through out for the open and close checks.
    /// </summary>
    private static SmallRowCellPicker Picker(out Animator animator)
    {
        GameObject gameObject = Scene.Make("Picker", active: false);
        SmallRowCellPicker picker = gameObject.AddComponent<SmallRowCellPicker>();
        animator = gameObject.AddComponent<Animator>();
        Host.Set(picker, "m_pickerColumnOneScrollRect", Column("ColumnOne", gameObject, "1", "2", "3"));
        Host.Set(picker, "m_pickerColumnTwoScrollRect", Column("ColumnTwo", gameObject, "A", "B"));
        Host.Set(picker, "m_pickerAnimator", animator);
        gameObject.SetActive(true);
        return picker;
    }

    [Fact]
    public void PickerTellsOfChangesOnlyOnceBothColumnsAreSet()
    {
        Animator animator;
        SmallRowCellPicker picker = Picker(out animator);
        int changes = 0;
        picker.OnValuesChanged += () => changes++;

        picker.setPickerColumnOneValue("2");
        Assert.Equal("2", picker.pickerColumnOneValue);
        Assert.Equal("", picker.pickerColumnTwoValue);
        // One column set is not enough; the picker reports itself initialized only once both
        // columns have values.
        Assert.False(picker.IsInitialized);
        picker.setPickerColumnTwoValue("B");
        Assert.True(picker.IsInitialized);
        // Values set in code raise no OnValuesChanged event.
        Assert.Equal(0, changes);

        // A drag of -30, the height of one item, followed by its end moves column two from "B" to
        // "A" and raises one change.
        picker.GetPickerScrollRect(2).OnDrag(new PointerEventData { delta = new Vector2(0, -30) });
        picker.GetPickerScrollRect(2).OnEndDrag(new PointerEventData());
        Assert.Equal("A", picker.pickerColumnTwoValue);
        Assert.Equal(1, changes);

        picker.setPickerColumnOneValue("4");
        Host.Run(0.1f);
        // "4" is not yet an item, so the value stays "2" even after 0.1 s.
        Assert.Equal("2", picker.pickerColumnOneValue);
        picker.AddItemFromLast(1, "4");
        Host.Step(Host.FRAME_TIME);
        // Once "4" is added and a frame passes, the value asked for earlier takes effect and
        // raises a second change.
        Assert.Equal("4", picker.pickerColumnOneValue);
        Assert.Equal("4", picker.GetPickerScrollRect(1).GetSelectedItem().GetComponent<Text>().text);
        Assert.Equal(2, changes);

        picker.AddItemFromLast(2, "C");
        picker.AddItemFromLast(3, "D");
        Assert.True(picker.GetPickerScrollRect(2).HasItem("C"));
        Assert.Equal(4, picker.GetPickerScrollRect(1).ItemCount);
        // A third column does not exist: adding to it does not throw, and asking for it gives
        // null.
        Assert.Null(picker.GetPickerScrollRect(3));
    }

    [Fact]
    public void PickerOrdersItsColumnsGreysThemOutAndOpens()
    {
        Animator animator;
        SmallRowCellPicker picker = Picker(out animator);
        Transform one = picker.GetPickerScrollRect(1).transform;
        Transform two = picker.GetPickerScrollRect(2).transform;
        one.SetAsLastSibling();
        picker.SetColumnTwoToRight();
        // Each method puts the columns back in order, column one first and column two second,
        // after column one has been moved last.
        Assert.Equal(new[] { 0, 1 }, new[] { one.GetSiblingIndex(), two.GetSiblingIndex() });
        one.SetAsLastSibling();
        picker.SetColumnOneToLeft();
        Assert.Equal(new[] { 0, 1 }, new[] { one.GetSiblingIndex(), two.GetSiblingIndex() });
        Assert.Equal("ColumnOne", picker.GetColumnOneGameObjectName());
        Assert.Equal("ColumnTwo", picker.GetColumnTwoGameObjectName());

        picker.SetActiveState(false);
        // Inactive state turns every text gray and active state turns every text black.
        Assert.All(picker.GetComponentsInChildren<Text>(), text => Assert.Equal(Color.gray, text.color));
        picker.SetActiveState(true);
        Assert.All(picker.GetComponentsInChildren<Text>(), text => Assert.Equal(Color.black, text.color));

        picker.PlayOpenAnimation();
        // Opening and closing only switch the animator's isOpen bool.
        Assert.True(animator.GetBool("isOpen"));
        picker.PlayCloseAnimation();
        Assert.False(animator.GetBool("isOpen"));
    }

    [Fact]
    public void LearnMoreOpensFromClosedAndClosesFromOpen()
    {
        GameObject gameObject = Scene.Make("LearnMore", active: false);
        MediumRowCells_VerticalPanel_LearnMore panel = gameObject.AddComponent<MediumRowCells_VerticalPanel_LearnMore>();
        Animator animator = gameObject.AddComponent<Animator>();
        LayoutElement layoutElement = gameObject.AddComponent<LayoutElement>();
        TextMeshProUGUI shortText = Scene.Make("Short", gameObject, 200, 40).AddComponent<TextMeshProUGUI>();
        // The link wraps only "cd", the second half of the text; the tests click at x -50 and x
        // 50.
        shortText.text = "ab<link=\"Learn_More\">cd</link>";
        TextMeshProUGUI longText = Scene.Make("Long", gameObject, 200, 120).AddComponent<TextMeshProUGUI>();
        longText.text = "ab<link=\"Less\">cd</link>";
        Host.Set(panel, "m_learnMoreAnimator", animator);
        Host.Set(panel, "m_shortTextPro_withLearnMore", shortText);
        Host.Set(panel, "m_longTextPro", longText);
        Host.Set(panel, "m_transform_shortTextWithLearnMore", shortText.transform);
        Host.Set(panel, "m_transform_longText", longText.transform);
        Host.Set(panel, "m_currentLayoutElement", layoutElement);
        panel.SetContentCamera(Scene.Make("Camera").AddComponent<Camera>());
        // Starts in DrawerLessHold, the closed state; after 0.1 s the min height is the short
        // text's 40.
        animator.Play("DrawerLessHold");
        gameObject.SetActive(true);
        Host.Run(0.1f);
        Assert.Equal(40, layoutElement.minHeight);

        Input.mousePosition = new Vector3(-50, 0, 0);
        // A click at x -50 does not open the drawer, and a long-text click while closed does
        // nothing.
        panel.OnShortTextClick();
        Assert.False(animator.GetBool("isOpen"));
        Input.mousePosition = new Vector3(50, 0, 0);
        panel.OnLongTextClick();
        Assert.False(animator.GetBool("isOpen"));
        panel.OnShortTextClick();
        Assert.True(animator.GetBool("isOpen"));
        // Opening takes the long text's height, 120, and moves the long text to sibling index 1.
        Assert.Equal(120, layoutElement.minHeight);
        Assert.Equal(1, longText.transform.GetSiblingIndex());

        panel.OnLongTextClick();
        // While the animator is still in DrawerLessHold, a long-text click does not close the
        // drawer; it closes only from DrawerLearnMoreHold.
        Assert.True(animator.GetBool("isOpen"));
        animator.Play("DrawerLearnMoreHold");
        panel.OnLongTextClick();
        Assert.False(animator.GetBool("isOpen"));
        Assert.Equal(40, layoutElement.minHeight);
        Assert.Equal(1, shortText.transform.GetSiblingIndex());

        animator.Play("DrawerLessHold");
        panel.OnShortTextClick();
        animator.Play("DrawerLearnMoreHold");
        // Disabling the object while it is open puts everything back to closed: height 40, short
        // text at index 1, isOpen false and the DrawerLessHold state.
        gameObject.SetActive(false);
        Input.mousePosition = Vector3.zero;
        Assert.Equal(40, layoutElement.minHeight);
        Assert.Equal(1, shortText.transform.GetSiblingIndex());
        Assert.False(animator.GetBool("isOpen"));
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("DrawerLessHold"));
    }

    [Fact]
    public void FittersAndCharScalerSizeFromTheirRects()
    {
        GameObject scrollView = Scene.Make("ScrollView", null, 0, 900);
        GameObject content = Scene.Make("Content", null, 0, 600);
        GameObject filler = Scene.Make("Filler", content, active: false);
        LayoutElement fillerElement = filler.AddComponent<LayoutElement>();
        filler.AddComponent<LayoutElementHeightFitter>().scrollViewGameObject = (RectTransform)scrollView.transform;
        filler.SetActive(true);

        GameObject panel = Scene.Make("Panel", null, active: false);
        LayoutElement panelElement = panel.AddComponent<LayoutElement>();
        LearnMoreContentSizeFitter fitter = panel.AddComponent<LearnMoreContentSizeFitter>();
        fitter.m_textGameObject = Scene.Make("Text", panel, 0, 240);
        fitter.m_topMargin = 20;
        fitter.m_bottomMargin = 16;
        panel.SetActive(true);

        StudentHomePage_CharScaler scaler = Scene.Make("Character", null, 0, 200).AddComponent<StudentHomePage_CharScaler>();
        scaler.m_charReferenceHeight = 100;
        StudentHomePage_CharScaler unscaled = Scene.Make("Unscaled", null, 0, 200).AddComponent<StudentHomePage_CharScaler>();

        Host.Run(0.2f);
        // Filler height is the scroll view minus the content: 900 - 600 = 300.
        Assert.Equal(300, fillerElement.preferredHeight);
        // Text height plus both margins: 240 + 20 + 16 = 276.
        Assert.Equal(276, panelElement.preferredHeight);
        // Rect height over reference height gives the scale: 200 / 100 = 2 on x and y, with z left
        // at 1; the scaler left at its default reference height keeps scale one.
        Assert.Equal(new Vector3(2, 2, 1), scaler.transform.localScale);
        Assert.Equal(Vector3.one, unscaled.transform.localScale);
    }
}
