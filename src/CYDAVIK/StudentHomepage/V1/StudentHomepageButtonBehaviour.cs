using System.Collections.Generic;
using CYDAVIK.Core.V1.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace CYDAVIK.StudentHomepage.V1
{
    /// <summary>
    /// What one homepage button does and shows: its ticket, its carousel dots, the markets it is
    /// hidden in and the events of a click and of a tap-and-hold.
    /// </summary>
    public class StudentHomepageButtonBehaviour : MonoBehaviour
    {
        [SerializeField] private bool m_isTapAnimated = true;
        [SerializeField] private string m_ticketText;
        [SerializeField] private int m_carouselDotNumber;
        [SerializeField] private List<MarketLocation> m_hiddenInMarkets = new List<MarketLocation>();
        [SerializeField] private UnityEvent m_onClick = new UnityEvent();
        [SerializeField] private UnityEvent m_onTapAndHold = new UnityEvent();

        /// <summary>
        /// Set by the view controller.
        /// </summary>
        public StudentHomepageButtonView view { get; set; }

        public bool isTapAnimated
        {
            get { return m_isTapAnimated; }
        }

        public string ticketText
        {
            get { return m_ticketText; }
        }

        public int carouselDotNumber
        {
            get { return m_carouselDotNumber; }
        }

        public void Init(MarketLocation location)
        {
            view.gameObject.SetActive(!m_hiddenInMarkets.Contains(location));
        }

        /// <summary>
        /// The pair is a resource folder and a sprite name; a null folder leaves the picture as it is.
        /// </summary>
        public void ChangeSprites(KeyValuePair<string, string> spriteNames)
        {
            if (spriteNames.Key == null)
                return;
            view.background.sprite = ResourceLoader.Load(spriteNames.Key + "/" + spriteNames.Value) as Sprite;
        }

        public void OnClickHandler()
        {
            m_onClick.Invoke();
        }

        public void TapAndHoldHandler()
        {
            m_onTapAndHold.Invoke();
        }
    }
}
