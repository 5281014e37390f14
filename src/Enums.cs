/*
 * Serializable enumerations naming states of birds, frogs, plants and mobile buttons, plus
 * menu-button, pick-up and share-button kinds; no member has an explicit value or behavior here.
 */
using System;

[Serializable]
public enum BirdState
{
    Searching,
    Preparing,
    Flying
}

[Serializable]
public enum ButtonType
{
    Play,
    Score,
    Store
}

[Serializable]
public enum FrogState
{
    Idle,
    Shoot,
    Hold
}

[Serializable]
public enum MobileButonState
{
    Up,
    Down,
    Hold,
    Released
}

[Serializable]
public enum PickUpType
{
    Coin,
    Fruit,
    Enemy,
    Diamond
}

[Serializable]
public enum PlantStats
{
    Idle,
    Bitting
}

[Serializable]
public enum shareButtonType
{
    fbpost,
    logout,
    twpost
}
