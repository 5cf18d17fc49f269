namespace UMappe.UI.Controls
{
    /// <summary>
    /// States of the thumb of <see cref="SliderControl"/> and <see cref="OneSideSliderControl"/>: at rest (on, off, in between)
    /// or being swiped from such a state to the left or to the right.
    /// </summary>
    public enum SlideStates
    {
        OnState,
        OffState,
        IndeterminateState,
        Middle,
        OnStateSwipeLeft,
        OnStateSwipeRight,
        OffStateSwipeLeft,
        OffStateSwipeRight,
        IndeterminateStateSwipeLeft,
        IndeterminateStateSwipeRight
    }
}
