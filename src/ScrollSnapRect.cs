using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Page scroller on the panel's ScrollRect, one page for each child of its content: it snaps to the
/// nearest page when the panel is let go, and moves one page right when moveScrollToRight is raised.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollSnapRect : MonoBehaviour {
	public static int _currentPage;
	public static bool moveScrollToRight;
	private ScrollRect _scrollRectComponent;
	private int _pageCount;

	void Start () {
		_scrollRectComponent = GetComponent<ScrollRect> ();
		_pageCount = _scrollRectComponent.content.childCount;
		SnapToNearestPage ();
	}

	void Update () {
		if (moveScrollToRight) {
			moveScrollToRight = false;
			if (_currentPage < _pageCount - 1) {
				SetPage (_currentPage + 1);
			}
		}
		// Let go: the page nearest to where the panel was dragged.
		if (Input.GetMouseButtonUp (0) && _scrollRectComponent.enabled) {
			SnapToNearestPage ();
		}
	}

	private void SnapToNearestPage () {
		SetPage (Mathf.RoundToInt (_scrollRectComponent.horizontalNormalizedPosition * (_pageCount - 1)));
	}

	private void SetPage (int aPageIndex) {
		_currentPage = aPageIndex;
		_scrollRectComponent.horizontalNormalizedPosition = _pageCount > 1 ? (float)aPageIndex / (_pageCount - 1) : 0;
	}
}
