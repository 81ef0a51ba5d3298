/// <summary>
/// Game-wide enumerations for directions, button kinds, player characters, tutorial steps, animator
/// parameter kinds, ad sizes and types, and times of day.
/// </summary>
public enum Position
{
    left,
    right,
    up,
    down,
}

public enum ButtonType
{
    PickupButton,
    UseButton,
    OpenButton,
    InteractButton,
    AttackButton,
    TalkButton,
    HelpButton,
    duck,
    throwBall,
    pause,
    walk,
    run,
    ok,
    DigitalClock,
    Horn,
    ExitFromCar,
    EnterInCar,
    ct1,
    ct2
}

public enum PlayerTypes
{
    Dad,
    Mom,
    Boy,
    Girl
}

public enum _tutorial
{
    Joystick, UseButton, PickUp, Open, swipe, Level1, Level2, dressTap, insects, guitarTut, timer, foodTimer, snowmanOk, snomanScale, duckTutorial, throwBallTutorial, toggleWalkRunTutorial
}

public enum TennisAnimatorState
{
    Walk,
    AttackRight,
    AttackLeft,
    DoneStartWalk
}

public enum AnimationType
{
    Float,
    Int,
    Bool,
    Trigger
}

/// <summary>
/// PositionSet repeats Position's members in the same order, so casting between the two by
/// underlying value maps each direction to itself.
/// </summary>
public enum PositionSet
{
    left,
    right,
    up,
    down,
}

public enum Tasks
{
    NeighboursNeeds
}

public enum AdSizes
{
    Small,
    Medium,
    Large
}

public enum AdTypes
{
    CPOverAll,
    CPCategory,
    Video,
    Interstitial,
    Rewarded
}

public enum DayType
{
    DayTime,
    NightTime,
    RainTime
}
