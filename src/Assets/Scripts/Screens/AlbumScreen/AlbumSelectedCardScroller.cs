/*
 * Scrolls an album list so that the first of a set of new cards comes into view when this button
 * is clicked, then selects that card. SetNewCards supplies the list, and the button hides itself
 * when the list is empty or when cancel events from card data have removed every card. Click and
 * event handlers are attached only while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.ExtensionMethods;
using Assets.Scripts.Data.Cards;
using Assets.Scripts.Graphic.LeveledCards;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.AlbumScreen
{
    [RequireComponent(typeof(Button))]
    public class AlbumSelectedCardScroller : MonoBehaviour
    {
        public ScrollRect Scroller;
        public RectTransform ContentPanel;

        public float ScrollSpeed = 80.0f;
        public float DistanceToStop = 10.0f;

        public CardController CardToScrollTo;
        public List<CardController> NewCards;

        private Button _button;

        private void Awake()
        {
            _button = GetComponent<Button>();
        }

        private void OnEnable()
        {
            _button.onClick.AddListener(ScrollToObject);
            // The event is reached through the type, so OnDisable must remove this handler or it
            // would keep running on an inactive object.
            CardData.OnNewStateCancle += OnNewStateCancle;
        }

        private void OnDisable()
        {
            _button.onClick.RemoveListener(ScrollToObject);
            CardData.OnNewStateCancle -= OnNewStateCancle;
        }

        public void SetNewCards(List<CardController> newCards)
        {
            if (newCards == null || newCards.Count == 0)
                gameObject.SetActive(false);
            else
                NewCards = newCards;
        }

        private void ScrollToObject()
        {
            // Only the first remaining new card is targeted; cancelled cards are taken out of the
            // list by OnNewStateCancle.
            CardToScrollTo = NewCards[0];

            if (CardToScrollTo == null)
                return;

            var cardRect = CardToScrollTo.GetComponent<RectTransform>();

            // Layout is rebuilt first so that the positions read below are current.
            Canvas.ForceUpdateCanvases();
            Vector2 contentVectorDifference = Scroller.transform.InverseTransformPoint(ContentPanel.position) -
                                              Scroller.transform.InverseTransformPoint(cardRect.position);

            // Only y changes. Subtracting 0.7 of the card height shifts the target, so a card 200
            // units tall moves it by 140.
            StartCoroutine(ScrollTowardsTheCard(ContentPanel.anchoredPosition.WithY(contentVectorDifference.y - 0.7f * cardRect.rect.height), 
                CardToScrollTo));
        }


        private IEnumerator ScrollTowardsTheCard (Vector2 to, CardController  selectedCard)
        {
            // An overscrolled position below zero is set back to 0.1 so that the loop does not
            // break at once.
            if (Scroller.verticalNormalizedPosition < 0f)
                Scroller.verticalNormalizedPosition = .1f;

            while (Vector2.Distance(ContentPanel.anchoredPosition, to) > DistanceToStop)
            {
                if (Scroller.verticalNormalizedPosition < 0f)
                    break;

                ContentPanel.anchoredPosition =
                    Vector2.MoveTowards(ContentPanel.anchoredPosition, to, ScrollSpeed * Time.deltaTime);

                yield return null;
            }

            selectedCard.SelectCard();
        }
        private void OnNewStateCancle(CardData data)
        {
            // Each card whose cached data is the cancelled instance is removed.
            NewCards.RemoveAll(card => CardData.GetCachedCardData(card.LinkedCardID) == data);
            if (NewCards.Count == 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
