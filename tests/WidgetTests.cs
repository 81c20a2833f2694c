/*
 * Exercises a repeat button and a page-snapping scroll view by calling their event handlers
 * directly and stepping engine frames, then checking on state, page index and settled position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class WidgetTests
{
    public WidgetTests() { Engine.Reset(); }

    [Fact]
    public void ARepeatButtonTurnsOnOnlyAfterTheWholeDelayOfEachPress()
    {
        RepeatButton button = new GameObject("UP Button").AddComponent<RepeatButton>();
        button.DelayTime = 0.4f;

        // A second press checks that the delay restarts with each press.
        for (int press = 0; press < 2; press++)
        {
            button.OnPointerDown();
            // Two 0.15 s frames are 0.3 s, short of the 0.4 s delay; a third makes 0.45 s.
            Engine.Frames(2, 0.15f);
            Assert.False(button.IsOn);
            Engine.Frames(1, 0.15f);
            Assert.True(button.IsOn);
            Engine.Frames(3, 0.15f);
            Assert.True(button.IsOn);
            button.OnPointerUp();
            Assert.False(button.IsOn);
        }
    }

    [Fact]
    public void APageSnapSettlesOnTheNearestPageAfterADrag()
    {
        ScrollRectSnap snap = new GameObject("Scroll View").AddComponent<ScrollRectSnap>();
        Player.Frame(0.02f);

        snap.OnBeginDrag(new PointerEventData());
        snap.normalizedPosition = new Vector2(0.4f, 0f);
        // While dragging, the position is left where it was set.
        Engine.Frames(5, 0.02f);
        Assert.Equal(0.4f, snap.normalizedPosition.x);
        snap.OnEndDrag(new PointerEventData());
        // Page positions implied by the asserts are 0, 1/3, 2/3 and 1, so 0.4 is nearest index 1
        // and later 0.9 nearest index 3.
        Assert.Equal(1, snap.currentIndex);
        Engine.Frames(30, 0.02f);
        Assert.Equal(1f / 3f, snap.normalizedPosition.x);

        snap.OnBeginDrag(new PointerEventData());
        snap.normalizedPosition = new Vector2(0.9f, 0f);
        snap.OnEndDrag(new PointerEventData());
        Engine.Frames(30, 0.02f);
        Assert.Equal(3, snap.currentIndex);
        Assert.Equal(1f, snap.normalizedPosition.x, 5);

        // Pages is set while the object is inactive, so it is in place when the object is
        // activated.
        GameObject single = Engine.InactiveRoot("Single Page View");
        ScrollRectSnap onePage = single.AddComponent<ScrollRectSnap>();
        onePage.pages = 1;
        single.SetActive(true);
        onePage.OnBeginDrag(new PointerEventData());
        onePage.normalizedPosition = new Vector2(0.4f, 0f);
        onePage.OnEndDrag(new PointerEventData());
        Engine.Frames(30, 0.02f);
        Assert.Equal((0, 0f), (onePage.currentIndex, onePage.normalizedPosition.x));
    }
}
