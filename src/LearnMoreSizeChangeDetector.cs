using UnityEngine;

/// <summary>
/// Marks the learn-more panel's texts whose size changes.
/// </summary>
public class LearnMoreSizeChangeDetector : MonoBehaviour {
}
