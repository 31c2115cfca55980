/*
 * Treats two PickerScrollRect columns as one two-value picker. A column's value is the GameObject
 * name of its selected item, or empty. Setters run coroutines that wait until the column holds the
 * item; a successful ScrollTo marks that column as set. OnValuesChanged is raised on a change in
 * either column only when both are set and both values are non-empty. The animator's isOpen bool
 * drives opening and closing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Picker;

public class SmallRowCellPicker : MonoBehaviour {
    #region SerializeField

    [SerializeField] private PickerScrollRect m_pickerColumnOneScrollRect;
    [SerializeField] private PickerScrollRect m_pickerColumnTwoScrollRect;
    [SerializeField] private Animator m_pickerAnimator;

    #endregion

    [HideInInspector]
    public string pickerColumnOneValue {
        get {
            // The selected item needs a Text component or the value is empty, and the value is the
            // GameObject name, not the Text content.
            if (m_pickerColumnOneScrollRect != null
                && m_pickerColumnOneScrollRect.GetSelectedItem() != null
                && m_pickerColumnOneScrollRect.GetSelectedItem().GetComponent<Text>() != null)
                return m_pickerColumnOneScrollRect.GetSelectedItem().gameObject.name;
            return string.Empty;
        }
    }

    [HideInInspector]
    public string pickerColumnTwoValue {
        get {
            if (m_pickerColumnTwoScrollRect != null
                && m_pickerColumnTwoScrollRect.GetSelectedItem() != null
                && m_pickerColumnTwoScrollRect.GetSelectedItem().GetComponent<Text>() != null)
                return m_pickerColumnTwoScrollRect.GetSelectedItem().gameObject.name;
            return string.Empty;
        }
    }

    #region Event

    public delegate void ValuesChanged();

    public event ValuesChanged OnValuesChanged;

    #endregion

    public void SetActiveState(bool p_state) {
        // Black when active and gray otherwise, and GetComponentsInChildren without arguments
        // skips inactive children.
        var color = p_state ? Color.black : Color.gray;
        foreach (var text in m_pickerColumnOneScrollRect.GetComponentsInChildren<Text>())
            text.color = color;
        foreach (var text in m_pickerColumnTwoScrollRect.GetComponentsInChildren<Text>())
            text.color = color;
    }

    /// <summary>
    /// Set when the matching setter's ScrollTo succeeds and never cleared in this class.
    /// </summary>
    private bool oneSet = false;
    private bool twoSet = false;

    public bool IsInitialized {
        get { return oneSet && twoSet; }
    }

    #region Unity Methods

    private void Awake() {
        // Both columns share one handler, so a change in either column checks both values.
        m_pickerColumnOneScrollRect.OnValueChanged += OnAnyValuesChanged;
        m_pickerColumnTwoScrollRect.OnValueChanged += OnAnyValuesChanged;
    }

    #endregion

    #region Public Methods

    public void FixLayout() {
        m_pickerColumnOneScrollRect.FixLayout();
        m_pickerColumnTwoScrollRect.FixLayout();
    }

    public void InitColumns() {
        m_pickerColumnOneScrollRect.InitItems();
        m_pickerColumnTwoScrollRect.InitItems();
    }

    /// <summary>
    /// The column must be 1 or 2, since any other number gets null from GetPickerScrollRect and
    /// nothing is added.
    /// </summary>
    public void AddItemFromLast(int column, string name) {
        var scrollRect = GetPickerScrollRect(column);
        if (scrollRect != null)
            scrollRect.AddDuplicateItemFromLast(name);
    }

    public PickerScrollRect GetPickerScrollRect(int index) {
        PickerScrollRect scrollRect = null;
        switch (index) {
            case 1:
                scrollRect = m_pickerColumnOneScrollRect;
                break;
            case 2:
                scrollRect = m_pickerColumnTwoScrollRect;
                break;
            default:
                break;
        }
        return scrollRect;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Scrolling raises nothing until both setter coroutines have succeeded.
    /// </summary>
    private void OnAnyValuesChanged() {
        if (IsInitialized &&
            !string.IsNullOrEmpty(pickerColumnOneValue) &&
            !string.IsNullOrEmpty(pickerColumnTwoValue) &&
            OnValuesChanged != null)
            StartCoroutine(SendOnValuesChangedCoroutine());
    }

    private IEnumerator SendOnValuesChangedCoroutine() {
        // OnValuesChanged was non-null when this started, so the loop normally ends at once and
        // the event fires inside StartCoroutine.
        while (OnValuesChanged.GetInvocationList().Length < 1)
            yield return null;
        OnValuesChanged();
    }

    public void setPickerColumnOneValue(string value) {
        StartCoroutine(setPickerScrollRectValue(m_pickerColumnOneScrollRect, value, 1)); 
    }
    
    public void setPickerColumnTwoValue(string value) {
        StartCoroutine(setPickerScrollRectValue(m_pickerColumnTwoScrollRect, value, 2));
        
    }

    /// <summary>
    /// Waits frame by frame until the column exists, has items and holds the value, so a value can
    /// be requested before the items load, and a value that never appears keeps this waiting.
    /// </summary>
    private IEnumerator setPickerScrollRectValue(PickerScrollRect pRect, string value, int index) {
        while (pRect == null || pRect.ItemCount==0 || !pRect.HasItem(value)) {
            yield return null;
        } 

        // Only a true result from ScrollTo marks the column as set.
        if (pRect.ScrollTo(value, true)) {
            if (index == 1) {
                oneSet = true; 
            }

            if (index == 2) {
                twoSet = true;
            }
        } else {
            Debug.LogError("Picker scroll rect did not contain value: " + value);
        }
        
    }
    
    /// <summary>
    /// Both methods give the same order, with column one first and column two last.
    /// </summary>
    public void SetColumnOneToLeft()
    {
        m_pickerColumnOneScrollRect.transform.SetAsFirstSibling();
        m_pickerColumnTwoScrollRect.transform.SetAsLastSibling();        
    }

    public void SetColumnTwoToRight()
    {
        m_pickerColumnTwoScrollRect.transform.SetAsLastSibling();
        m_pickerColumnOneScrollRect.transform.SetAsFirstSibling();
    }

    public string GetColumnOneGameObjectName()
    {
        return m_pickerColumnOneScrollRect.gameObject.name;
    }

    public string GetColumnTwoGameObjectName()
    {
        return m_pickerColumnTwoScrollRect.gameObject.name;
    }

    /// <summary>
    /// These only set the animator's isOpen bool, and what plays depends on the controller's
    /// transitions.
    /// </summary>
    public void PlayOpenAnimation()
    {
        m_pickerAnimator.SetBool("isOpen", true);
    }

    public void PlayCloseAnimation()
    {
        m_pickerAnimator.SetBool("isOpen", false);
    }
    #endregion

}
